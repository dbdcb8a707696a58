/*
 * Opens CANoe and starts the measurement, then blocks until a verdict arrives or measurement
 * stops.
 */
namespace CanoePro
{
    class Program
    {
        static void Main(string[] args)
        {


            canoe_start canoe_impl = new canoe_start();


            canoe_impl.CanoePro_Open();

            canoe_impl.CanoePro_state();


           


         
        }


    }
}
