/*
 * Sets up log4net console logging, loads the configuration from the configured path into
 * NavXtender.config, then asks the company select form for a company and logs it.
 */
using log4net;
using log4net.Config;
using NavXtender.Forms;
using System;

namespace NavXtender
{
    public static class Program
    {
        //logger shared by the whole program
        public static readonly ILog log = LogManager.GetLogger(typeof(Program));

        [STAThread]
        static void Main()
        {
            BasicConfigurator.Configure();
            NavXtender.config = Config.Load(Properties.Settings.Default.ConfigPath);
            log.Debug("Company in use: " + new ManualCompanySelectForm().GetCompany(null));
        }
    }
}
