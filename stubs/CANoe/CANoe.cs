// Stands in for Vector CANoe's COM automation server, which can't be had here.
// Only the members that canoeProj calls; each call that acts on CANoe writes one line on standard error.
// On a Windows machine with CANoe, CANoe's own interop assembly takes its place.
using System;

namespace CANoe
{
    public class Application
    {
        public Measurement Measurement { get; } = new Measurement();
        public Configuration Configuration { get; } = new Configuration();

        /// <summary>
        /// Opens nothing and ignores autoSave and promptUser, unlike CANoe, which loads the
        /// configuration.
        /// </summary>
        public void Open(string path, bool autoSave, bool promptUser)
        {
            Console.Error.WriteLine("CANoe: open " + path);
        }

        public void Quit()
        {
            Console.Error.WriteLine("CANoe: quit");
        }
    }

    public class Measurement
    {
        public bool Running { get; private set; }

        public void Start()
        {
            Console.Error.WriteLine("CANoe: start measurement");
            Running = true;
        }

        public void Stop()
        {
            Console.Error.WriteLine("CANoe: stop measurement");
            Running = false;
        }
    }

    public class Configuration
    {
        public OpenConfigurationResult OpenConfigurationResult { get; } = new OpenConfigurationResult();
    }

    public class OpenConfigurationResult
    {
        // 0: CANoe opened the configuration
        public int result { get; }
    }
}
