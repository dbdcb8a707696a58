/*
 * Exercises canoe_start against the CANoe stub: each test gets a fresh instance, captures console
 * output, calls CanoePro_Open, sends UDP datagrams to local port 9000, then runs CanoePro_state on
 * a task. AssertWaitEnds allows that task ten seconds, then requires standard output to equal the
 * expected verdict text exactly and UDPreceive.IsUdpcRecvStart to be false.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace CanoePro
{
    // The tests share port 9000 and UDPreceive's static state: xunit runs one class's tests one after another.
    public class CanoeProTests
    {
        private readonly StringWriter output = new StringWriter();
        private readonly StringWriter errors = new StringWriter();
        private readonly canoe_start canoe = new canoe_start();

        public CanoeProTests()
        {
            // Redirected before CanoePro_Open so that the stub's standard-error lines are captured
            // for the quit check.
            Console.SetOut(output);
            Console.SetError(errors);
            UDPreceive.sendflag = false;
            canoe.CanoePro_Open();
        }

        private static void Send(string datagram)
        {
            using (UdpClient client = new UdpClient())
            {
                // ASCII gives one byte per character, so the string length is the byte count:
                // "PASS" sends 4 bytes.
                client.Send(Encoding.ASCII.GetBytes(datagram), datagram.Length, "127.0.0.1", 9000);
            }
        }

        private void AssertWaitEnds(Task state, string verdict)
        {
            Assert.True(state.Wait(TimeSpan.FromSeconds(10)), "CanoePro_state still waits");
            Assert.Equal(verdict, output.ToString());
            Assert.False(UDPreceive.IsUdpcRecvStart);
        }

        [Fact]
        public void PassVerdictIsPrintedThriceAfterShortDatagramIsIgnored()
        {
            // the 1024-byte receive buffer holds two small datagrams: a third sent at once may be dropped
            Send("PA");
            Send("PASS");
            string pass = "PASS;CAN Communication is OK";
            AssertWaitEnds(Task.Run(canoe.CanoePro_state), pass + pass + pass);
        }

        [Fact]
        public void FailVerdictIsPrinted()
        {
            Send("FAIL");
            AssertWaitEnds(Task.Run(canoe.CanoePro_state), "FAIL;CAN Communication is Fail");
        }

        [Fact]
        public void CanoeIsToldToQuitWhenMeasurementStopsBeforeVerdict()
        {
            canoe.mCANoeMeasurement.Stop();
            AssertWaitEnds(Task.Run(canoe.CanoePro_state), "");
            // Exactly one quit line must appear on standard error.
            Assert.Single(Regex.Matches(errors.ToString(), "CANoe: quit"));
        }
    }
}
