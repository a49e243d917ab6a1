using System;
using System.IO;
using System.Xml;
using System.Linq;
using EldeTro.Extenstions;
using EZConfiguration;

namespace EldeTro
{

    /// <summary>
    ///     Provide access to the global cached configuration and maintain.
    /// </summary>
    public class WebserviceCachedConfig
    {
        #region Constructor.

        /// <summary>
        ///     Configuration constructor.
        /// </summary>
        public WebserviceCachedConfig(ILogger logger)
        {
            // The logger may be null; every log call below checks for that.
            this.logger = logger;
        }
        #endregion

        #region Statics.

        /// <summary>
        ///     Configuration singletone instance.
        /// </summary>
        public static WebserviceCachedConfig Instance
        {
            // All access goes through one lock, so a reload never runs at the same time as another
            // reader of Instance.
            get
            {
                lock (Padlock)
                {
                    if (instance == null)
                    {
                        // Create new one CachedSettings object.
                        instance = new WebserviceCachedConfig(new CommonLogger());

                        // ... and load configuration from file.
                        instance.LoadConfigurationFromFile();

                        // A first load that stops early because there is no HTTP request leaves
                        // NeedReload true, so the next access tries again.
                        return instance;
                    }
                    // Check if we need to reload settings!
                    if (instance.NeedReload)
                    {
                        // Reloads when a previous load did not finish, or when the file changed.
                        instance.LoadConfigurationFromFile();
                    }

                    return instance;
                }
            }
        }

        #endregion

        #region Public properties.

        /// <summary>
        ///     Specifies whether access control module is required.
        /// </summary>
        public bool IsAccessControlModuleRequired { get; private set; }

        /// <summary>
        ///     Specifies that only errors are audited.
        /// </summary>
        public bool IsPerformanceAuditErrorsOnly { get; private set; }

        /// <summary>
        ///     Specifies whether performance audit is required.
        /// </summary>
        public bool IsPerformanceAuditOn { get; private set; }

        /// <summary>
        ///     True - if local configuration need to reload , false - otherwise.
        /// </summary>
        public bool NeedReload { get; private set; }

        /// <summary>
        ///     Returns connection string for performance audit database.
        /// </summary>
        public string PerformanceAuditConnectionString { get; private set; }

        #endregion

        #region Public methods.

        /// <summary>
        ///     Get connection string from cache by key.
        /// </summary>
        /// <param name="key">Key.</param>
        /// <returns>Connection string.</returns>
        public string GetConnectionString(string key)
        {
            if (logger != null)
            {
                logger.LogDebug(GetType().Name, string.Format("Requesting connection string by key: {0}.", key));
            }
            if (string.IsNullOrEmpty(key))
            {
                if (logger != null)
                {
                    logger.LogError(GetType().Name, "Null or empty key.");
                }
                return null;
            }

            // A reload on the watcher's thread fills the table under the same lock.
            lock (Padlock)
            {
                if (connectionStrings.ContainsKey(key))
                {
                    var connectionString = (string)connectionStrings[key];
                    if (logger != null)
                    {
                        logger.LogDebug(GetType().Name,
                                        string.Format("Connection string for the {0} has been found.",
                                                      key));
                    }
                    return connectionString;
                }
            }

            if (logger != null)
            {
                logger.LogWarning(GetType().Name, string.Format("Connection string for the {0} has not been found.", key));
            }
            return null;
        }

        #endregion

        #region Private methods.

        /// <summary>
        ///     Load local configuration from disk.
        /// </summary>
        private void LoadConfigurationFromFile()
        {
            if (logger != null)
            {
                logger.Log(GetType().Name, "Loading configuration from disk.");
            }

            // Set before loading and cleared only at the very end, so any early return or
            // exception forces another attempt later.
            NeedReload = true;
            GlobalConfiguration localConfig;
            try
            {
                localConfig = new GlobalConfiguration();
                localConfig.Load();
            }
            catch (Exception ex)
            {
                if (logger != null)
                {
                    logger.LogError(GetType().Name, ex);
                }
                // Failures are rethrown as SOAP server faults so web service callers receive a
                // fault instead of an unhandled error.
                throw new System.Web.Services.Protocols.SoapException(ex.Message, System.Web.Services.Protocols.SoapException.ServerFaultCode);
            }
            
            try
            {
                // A new watcher is created on every load and the old one is disposed; the
                // handler detaches itself from the watcher that raised the change.
                if (watcher != null)
                {
                    watcher.Dispose();
                }
                watcher = new FileSystemWatcher(Path.GetDirectoryName(localConfig.FilePath))
                       {
                           Filter = Path.GetFileName(localConfig.FilePath),
                           NotifyFilter = NotifyFilters.LastWrite,
                           IncludeSubdirectories = false
                       };
                // Removing first stops the handler from being attached twice to the same watcher.
                watcher.Changed -= WatcherChanged;
                watcher.Changed += WatcherChanged;
                watcher.EnableRaisingEvents = true;
            }
            catch (Exception ex)
            {
                if (logger != null)
                {
                    logger.LogError(GetType().Name, ex);
                }
                throw new System.Web.Services.Protocols.SoapException(ex.Message, System.Web.Services.Protocols.SoapException.ServerFaultCode);
            }

            // Check if application path has been specified.
            if (string.IsNullOrEmpty(applicationPath))
            {
                // The application path is taken from the first HTTP request and cached, so later
                // reloads also work outside a request.
                if (System.Web.HttpContext.Current != null)
                {
                    applicationPath = System.Web.HttpContext.Current.Request.ApplicationPath;
                }
                else
                {
                    if (logger != null)
                    {
                        logger.LogWarning(GetType().Name, "Configuration cannot be loaded yet. Waiting for valid HTTP request.");
                    }
                    return;
                }
            }

            // Extract connection strings.
            connectionStrings = new System.Collections.Hashtable();
            // Connection strings are replaced with a new table before parsing, so keys from the
            // previous load do not remain.
            XmlNode localConfigNode = localConfig.Get(ConfigurationKind.WS).AsXmlNode();

            try
            {
                // Get all service nodes.
                XmlNodeList serviceNodes = localConfigNode.SelectNodes("service");
                if (serviceNodes == null)
                {
                    throw new NullReferenceException("serviceNodes");
                }

                // The Where only checks that the logger exists; it does not filter nodes.
                foreach (var serviceNode in serviceNodes.Cast<XmlNode>().Where(node => logger != null))
                {
                    logger.LogDebug(GetType().Name,
                        string.Format("Service configuration found: {0}.", serviceNode.Attributes["localpath"].Value));
                }

                // A service matches when its localpath without the last "/" segment equals the
                // application path without a trailing "/", ignoring case. For example, "/app/svc.asmx"
                // matches "/app", and "/svc.asmx" matches the site root "/".
                var serv = serviceNodes.Cast<XmlNode>()
                                .Select(node => new {node, localPath = node.Attributes["localpath"].Value.ToLower()})
                                .Select(e => new {e, localDir = e.localPath.Substring(0, e.localPath.LastIndexOf("/"))})
                                .Where(e => e.localDir == applicationPath.TrimEnd('/').ToLower())
                                .Select(e => e.e.node)
                                .FirstOrDefault();
                // Without a matching service the load still counts as complete; the flags keep
                // their old values and no connection strings are loaded.
                if(serv==null)
                {
                    if (logger != null)
                    {
                        logger.LogWarning(GetType().Name,
                                          string.Format("Working service configuration not found: {0}.", applicationPath));
                    }
                }
                else
                {
                    // Load access control flag.
                    IsAccessControlModuleRequired = bool.Parse(serv.Attributes["accessControl"].Value);
                    if (IsAccessControlModuleRequired)
                    {
                        if (logger != null)
                        {
                            logger.Log(GetType().Name, string.Format("Access control module is required: {0}", applicationPath));
                        }
                    }

                    // Load performance audit flag.
                    IsPerformanceAuditOn = bool.Parse(serv.Attributes["performanceAudit"].Value);
                    if (IsPerformanceAuditOn)
                    {
                        if (logger != null)
                        {
                            logger.Log(GetType().Name, string.Format("Performance audit is on: {0}", applicationPath));
                        }

                        // The audit connection string is read from the root node, while the
                        // errors-only flag is read from the service node.
                        PerformanceAuditConnectionString = localConfigNode.Attributes["performanceAuditConnectionString"].Value;
                        IsPerformanceAuditErrorsOnly = bool.Parse(serv.Attributes["performanceAuditErrorsOnly"].Value);
                    }

                    // Get all key nodes.
                    var keyNodes = serv.SelectNodes("key");
                    if (keyNodes == null)
                    {
                        throw new NullReferenceException("keyNodes");
                    }

                    // Process every key node.
                    foreach (
                        var keyNode in
                            keyNodes.Cast<XmlNode>()
                                .Where(keyNode => !connectionStrings.ContainsKey(keyNode.Attributes["name"].Value)))
                    {
                        connectionStrings.Add(keyNode.Attributes["name"].Value, keyNode.Attributes["value"].Value);
                        if (logger != null)
                        {
                            logger.Log(GetType().Name, string.Format("Found new key: {0}.", keyNode.Attributes["name"].Value));
                        }
                    }
                    // Result output.
                    foreach (string key in connectionStrings.Keys)
                    {
                        if (logger != null)
                        {
                            logger.LogDebug(GetType().Name, string.Format("Total key list: {0}.", key));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (logger != null)
                {
                    logger.LogError(GetType().Name, ex);
                }
                throw new System.Web.Services.Protocols.SoapException(ex.Message, System.Web.Services.Protocols.SoapException.ServerFaultCode);
            }
            NeedReload = false;
        }

        /// <summary>
        ///     This method will be called when configuration file changed.
        /// </summary>
        /// <param name="sender">File system watcher.</param>
        /// <param name="e">File system information.</param>
        private void WatcherChanged(object sender, FileSystemEventArgs e)
        {
            // The handler detaches itself because watchers often raise several Changed events for
            // one save; the reload then attaches a new watcher.
            ((FileSystemWatcher)sender).Changed -= WatcherChanged;
            if (logger != null)
            {
                logger.LogWarning(GetType().Name,
                                  string.Format("Global configuration reload (file changed) ({0})", applicationPath));
            }

            // The reload runs on the watcher's thread under Padlock, so it never overlaps with
            // Instance calls, connection string lookups or another reload. A failed reload is not
            // thrown on this thread: it leaves NeedReload set, so the next Instance call loads again.
            try
            {
                lock (Padlock)
                {
                    LoadConfigurationFromFile();
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region Private fields.

        /// <summary>
        /// Guards creating the singleton, every reload and the connection string lookups.
        /// </summary>
        private static readonly object Padlock = new object();
        private readonly ILogger logger;
        private static WebserviceCachedConfig instance;
        private string applicationPath;
        private System.Collections.Hashtable connectionStrings;
        private FileSystemWatcher watcher;

        #endregion
    }
}
