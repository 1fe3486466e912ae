namespace CalveRix.Erp.Processor
{
    using log4net;

    /// <summary>
    /// Program class
    /// </summary>
    internal class Program
    {
       /// <summary>
        /// The log
        /// </summary>
       protected readonly static ILog log =
           LogManager.GetLogger(typeof(Program));

        /// <summary>
        /// Program starting point
        /// </summary>
        /// <param name="args">Main arguments</param>
        private static void Main(string[] args)
        {
            // log4net has to be configured from the application config before the first log call.
            // Otherwise the messages from this job are not written anywhere.
            log4net.Config.XmlConfigurator.Configure();

            log.Info("Start Processing d-force articles and groups");            
            // Processing runs on the calling thread. Main returns only after every step, including
            // the cache refresh, has finished.
            new Processor(log).Execute();
            log.Info("End Processing d-force articles and groups");            
        }
    }
}
