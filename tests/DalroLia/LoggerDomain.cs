using System;
using System.IO;

namespace Tests.DalroLia
{
    /// <summary>
    /// Logger.Instance reads the dalroLia section of its AppDomain's config file once, as in an exe. Each run gets a
    /// new AppDomain (in bin/, beside DalroLia.dll) whose config file holds the given loggers and the codes table.
    /// </summary>
    internal static class LoggerDomain
    {
        private const string Config =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><configSections>" +
            "<section name=\"dalroLia\" type=\"dalroLia.Configuration.LoggerConfigSectionHandler, DalroLia\" />" +
            "</configSections><dalroLia logErrorsToEventLog=\"false\">{0}<codes>" +
            "<defaultDebug value=\"D00\" /><defaultInfo value=\"I00\" /><defaultWarning value=\"W00\" />" +
            "<defaultError value=\"E00\" /><defaultSuccess value=\"S00\" /><alertAlive value=\"I10\" />" +
            "<alertError value=\"E10\" /></codes></dalroLia></configuration>";

        public static string Console(string inclusive, string exclusive)
        {
            return string.Format("<consoleLog><c name=\"c\" inclusiveCodeFilter=\"{0}\" exclusiveCodeFilter=\"{1}\" /></consoleLog>",
                inclusive, exclusive);
        }

        public static string Daily(string folder, string inclusive, string exclusive)
        {
            return string.Format("<fileLog2><d name=\"d\" folderName=\"{0}\" fileName=\"app\" ext=\".log\" logNum=\"14\" " +
                "inclusiveCodeFilter=\"{1}\" exclusiveCodeFilter=\"{2}\" /></fileLog2>", folder, inclusive, exclusive);
        }

        /// <summary>
        /// Runs body in a new AppDomain configured with loggers, then disposes its logger. Returns what the domain
        /// wrote to the console; body reads GetData("input") and may hand back a value with SetData("result", ...).
        /// </summary>
        public static string Run(string loggers, CrossAppDomainDelegate body, out object result, object input = null)
        {
            string config = Path.Combine(TestHost.NewTempDir(), "app.config");
            File.WriteAllText(config, string.Format(Config, loggers));
            AppDomain domain = AppDomain.CreateDomain("dalroLia" + Guid.NewGuid().ToString("N"), null,
                new AppDomainSetup { ApplicationBase = TestHost.BinDir, ConfigurationFile = config });
            try
            {
                domain.SetData("input", input);
                domain.DoCallBack(() =>
                {
                    StringWriter console = new StringWriter();
                    System.Console.SetOut(console);
                    AppDomain.CurrentDomain.SetData("console", console);
                });
                domain.DoCallBack(body);
                domain.DoCallBack(() =>
                {
                    global::DalroLia.Logger.Instance.Dispose();
                    AppDomain.CurrentDomain.SetData("console", AppDomain.CurrentDomain.GetData("console").ToString());
                });
                result = domain.GetData("result");
                return (string)domain.GetData("console");
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        public static string Run(string loggers, CrossAppDomainDelegate body)
        {
            object result;
            return Run(loggers, body, out result);
        }
    }
}
