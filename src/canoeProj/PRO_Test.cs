/*
 * Opens a CANoe configuration through the CANoe COM Application object, starts its measurement and
 * starts the UDP listener. It then waits until the measurement stops or the listener reports a
 * verdict. CanoePro_Open must run before CanoePro_state, which reads the application and
 * measurement it stores and polls the static flag shared with UDPreceive.
 */
using System;
using System.Runtime.InteropServices;
using CANoe;

namespace CanoePro
{
    class canoe_start
    {
        public delegate void DelSafeInvocationWithParam(string sysvarName, object value);
        public delegate void DelSafeInvocation();

        //CANoe important object
        public CANoe.Measurement mCANoeMeasurement;
        public CANoe.Application mCANoeApp;

        //CANoe configuration  path
        public string mAbsoluteConfigPath;
        public string mRelativeConfigPath = @"D:\UDP_Autolibrary_Project\canoeProj\Configuration1.cfg";


        public void CanoePro_Open()
        {

            mAbsoluteConfigPath = mRelativeConfigPath;
            mCANoeApp = new CANoe.Application();

            //get measurement
            mCANoeMeasurement = mCANoeApp.Measurement;

            //stop is exist
            if (mCANoeMeasurement.Running)
            {
                mCANoeMeasurement.Stop();
            }

            if (!(mCANoeApp is null))
            {
                //open configuration
                mCANoeApp.Open(mAbsoluteConfigPath, true, true);

                //whether open successfully or not.
                 if (mCANoeApp.Configuration.OpenConfigurationResult.result == 0)
                {
                    mCANoeMeasurement.Start();
               
                    UDPreceive.StartReceive();
 
                }

            }



        }

        public void CanoePro_state()
        {
            System.Threading.Thread.Sleep(3000);

            // Exits when sendflag turns true, or quits CANoe early if the measurement has stopped.
            do
            {
                if (!mCANoeMeasurement.Running)
                {
                    mCANoeApp.Quit();
                    break;
                }
            } while (UDPreceive.sendflag == false);


            // Runs on both exits; it does nothing if the listener never started.
            UDPreceive.StopReceive();

        }


    }

}
