/*
 * Entry point of the service process: builds the single SettingsService and passes it to
 * ServiceBase.Run, which works only when the process is started by the service control manager and
 * blocks until the service stops.
 */
namespace SELRANO.Settings.Server
{
    static class Program
    {
        /// <summary>
        // The main entry point for the process
        /// </summary>
        static void Main()
        {
            System.ServiceProcess.ServiceBase[] ServicesToRun;

            // More than one user Service may run within the same process. To add
            // another service to this process, change the following line to
            // create a second service object. For example,
            //
            //   ServicesToRun = new System.ServiceProcess.ServiceBase[] {new Service1(), new MySecondUserService()};
            //
            ServicesToRun = new System.ServiceProcess.ServiceBase[] { new SettingsService() };

            System.ServiceProcess.ServiceBase.Run(ServicesToRun);
        }
    }
}
