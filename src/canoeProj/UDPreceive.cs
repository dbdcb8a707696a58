/*
 * Listens on a local UDP port on a background thread and turns each datagram's first four bytes
 * into a console verdict. StartReceive binds the socket and starts the thread. ReceiveMessage
 * loops while IsUdpcRecvStart stays true, and StopReceive ends the thread and closes the socket.
 * sendflag is set on a PASS or FAIL datagram, and canoe_start polls it to stop waiting.
 */
using System;
using System.Net.Sockets;
using System.Net;
using System.Threading;

namespace CanoePro
{
    internal class UDPreceive
    {

        public static byte[] bytRecv;
        public static UdpClient udpcRecv;
        public static IPEndPoint localIp = null;
        public static bool IsUdpcRecvStart;
        private static Thread thrRecv;
        public static bool sendflag = false;

        public static void StartReceive()
        {
            // The guard makes repeated calls do nothing while listening, so the port is bound only
            // once.
            if (IsUdpcRecvStart == false)
            {
                localIp = new IPEndPoint(IPAddress.Parse("127.0.0.1"), 9000);
                udpcRecv = new UdpClient(localIp);
                //最大接收缓存
                udpcRecv.Client.ReceiveBufferSize = 1024;

                thrRecv = new Thread(new ThreadStart(ReceiveMessage));
                // Set before Start so the thread's loop condition already holds when it begins.
                IsUdpcRecvStart = true;
                thrRecv.Start();

            }

        }

        public static void StopReceive()
        {
            if (IsUdpcRecvStart == true)
            {
               
                thrRecv.Abort();
                udpcRecv.Close();
                IsUdpcRecvStart = false;


            }
        }


        /// <summary>
        /// 后台线程监听收到的信息
        /// </summary>
        private static void ReceiveMessage()
        {
            while (IsUdpcRecvStart == true)
            {

                bytRecv = null;
                // Blocks until a datagram arrives and overwrites localIp with the sender's
                // endpoint.
                bytRecv = udpcRecv.Receive(ref localIp);

                // The length check keeps indexes 0 to 3 in range; a datagram shorter than four
                // bytes matches neither verdict.
                if (bytRecv.Length >= 4 &&
                bytRecv[0] == 'P' &&
                bytRecv[1] == 'A' &&
                bytRecv[2] == 'S' &&
                bytRecv[3] == 'S')
                {
                    Console.Write("PASS;CAN Communication is OK");
                    Delay(300);
                    Console.Write("PASS;CAN Communication is OK");
                    Delay(300);
                    Console.Write("PASS;CAN Communication is OK");
                    sendflag = true;
                }


                if (bytRecv.Length >= 4 &&
                 bytRecv[0] == 'F' &&
                 bytRecv[1] == 'A' &&
                 bytRecv[2] == 'I' &&
                 bytRecv[3] == 'L')
                {

                    Console.Write("FAIL;CAN Communication is Fail");
                    sendflag = true;
                }
               
            }



        }



       /// <summary>
       /// Spins rather than sleeps until the tick count has moved by milliSecond, e.g. 300 ms
       /// between PASS lines.
       /// </summary>
       public static void  Delay(int milliSecond)
        {
            int start = Environment.TickCount;
            while (Math.Abs(Environment.TickCount - start) < milliSecond);

        }


    }
}
