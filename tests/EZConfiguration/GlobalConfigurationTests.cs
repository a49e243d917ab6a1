/*
 * Tests the global configuration loader and the services built on it. The loader finds
 * services.xml beside its assembly and exposes its root attributes and sections. Other tests cover
 * creating and saving a section, reading an encrypted services.apppc, and a web service cache that
 * reloads on change. Read-only tests use bin/ directly. Writing tests go through InShadowDomain,
 * which creates a ShadowProbe inside a shadow-copying AppDomain and calls it through a
 * MarshalByRefObject proxy, so the probe hands back plain strings for comparison.
 */
using System;
using System.IO;
using System.Threading;
using System.Web;
using System.Web.Hosting;
using System.Xml.Linq;
using EldeTro;
using EZConfiguration;
using Xunit;

namespace Tests.EZConfiguration
{
    public class GlobalConfigurationTests
    {
        [Fact]
        public void FindsAndReadsTheServicesXmlBesideItsDll()
        {
            var cfg = new GlobalConfiguration();
            cfg.Load();

            // The file must be found beside the GlobalConfiguration assembly. Id, Version and
            // SystemName must equal the root attributes of that same file.
            Assert.Equal(Path.Combine(Path.GetDirectoryName(typeof(GlobalConfiguration).Assembly.Location), "services.xml"), cfg.FilePath);
            Assert.False(cfg.Encrypted);
            var root = XElement.Load(cfg.FilePath);
            Assert.Equal((string)root.Attribute("id"), cfg.Id);
            Assert.Equal((string)root.Attribute("version"), cfg.Version);
            Assert.Equal((string)root.Attribute("systemName"), cfg.SystemName);
            // The section name and the EH kind must return the same element. The UPD kind must
            // give null, as bin/services.xml has no such section.
            Assert.Same(cfg.Get("ezEventHandler"), cfg.Get(ConfigurationKind.EH));
            Assert.NotNull(cfg.Get(ConfigurationKind.EH));
            Assert.Null(cfg.Get(ConfigurationKind.UPD));
        }

        [Fact]
        public void ProviderServiceAndCidProviderReadTheConfiguration()
        {
            var cfg = new GlobalConfiguration();
            cfg.Load();
            var provider = new GlobalConfigurationProviderService();

            Assert.Equal("ezEventHandler", provider.Load(ConfigurationKind.EH).Name);
            // Loading by name returns an XmlNode whose OuterXml must match the XElement serialized
            // without formatting.
            Assert.Equal(cfg.Get("ezEventHandler").ToString(SaveOptions.DisableFormatting), provider.Load("ezEventHandler").OuterXml);
            // DefaultCidProvider.Obtain must give the configuration's Id.
            Assert.Equal(cfg.Id, new DefaultCidProvider().Obtain());
        }

        // Writing tests run in an AppDomain that shadow-copies bin/: EZConfiguration.dll then sits in a folder of its
        // own, where these tests put services.xml or services.apppc, and bin/services.xml stays untouched.
        [Fact]
        public void CreatesASectionAndSaves()
        {
            InShadowDomain(probe =>
            {
                // The bin/ file is copied into the shadow folder, so the save below changes only
                // that copy.
                File.Copy(Path.Combine(TestHost.BinDir, "services.xml"), Path.Combine(probe.ConfigDir, "services.xml"));
                string[] result = probe.CreateAndSave();

                // Create(SH) adds a section that reloads as ezScheduler, and Save must leave a
                // non-empty timestamp attribute on the root.
                Assert.Equal("ezScheduler", result[0]);
                Assert.NotEmpty(result[1]);
            });
        }

        [Fact]
        public void LoadsAnEncryptedApppc()
        {
            InShadowDomain(probe =>
            {
                string id = Guid.NewGuid().ToString();
                string path = Path.Combine(probe.ConfigDir, "services.apppc");
                // GlobalConfiguration reads .apppc files with the empty password.
                global::EZCryptoZipper.EZCryptoZipper.EncryptAndSave(path,
                    "<prisaZa id=\"" + id + "\" version=\"2.5\" systemName=\"s\"><ezEventHandler /></prisaZa>", "");
                string[] result = probe.Load();

                Assert.Equal(new[] { path, "True", id, "2.5", "ezEventHandler" }, result);
            });
        }

        [Fact]
        public void WebserviceConfigServesTheSiteRootAndReloadsOnChange()
        {
            InShadowDomain(probe => Assert.Equal(new[] { "one", "two" }, probe.WebserviceConfigAtSiteRoot()));
        }

        private static void InShadowDomain(Action<ShadowProbe> test)
        {
            string cache = TestHost.NewTempDir();
            var setup = new AppDomainSetup
            {
                ApplicationBase = TestHost.BinDir,
                ApplicationName = "ezconfig",
                ShadowCopyFiles = "true",
                CachePath = cache,
                ConfigurationFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile
            };
            AppDomain domain = AppDomain.CreateDomain("ezconfig", null, setup);
            try
            {
                var probe = (ShadowProbe)domain.CreateInstanceAndUnwrap(typeof(ShadowProbe).Assembly.FullName, typeof(ShadowProbe).FullName);
                // The shadow folder must lie outside bin/, or the writing tests would overwrite
                // bin/services.xml. TrimEnd drops a trailing slash so both paths compare in one
                // form.
                Assert.NotEqual(Path.GetFullPath(TestHost.BinDir).TrimEnd('/'), probe.ConfigDir);
                test(probe);
            }
            finally
            {
                // The domain is unloaded before the cache is deleted, so the shadow-copied
                // assemblies it loaded are released first.
                AppDomain.Unload(domain);
                Directory.Delete(cache, true);
            }
        }
    }

    public class ShadowProbe : MarshalByRefObject
    {
        public string ConfigDir
        {
            // Inside the shadow domain this is the cache folder the assembly was copied to, not
            // bin/.
            get { return Path.GetDirectoryName(typeof(GlobalConfiguration).Assembly.Location); }
        }

        public string[] Load()
        {
            var cfg = new GlobalConfiguration();
            cfg.Load();
            return new[] { cfg.FilePath, cfg.Encrypted.ToString(), cfg.Id, cfg.Version, cfg.Get(ConfigurationKind.EH).Name.LocalName };
        }

        // An application at the site root ("/") with one service, whose file then changes.
        public string[] WebserviceConfigAtSiteRoot()
        {
            string path = Path.Combine(ConfigDir, "services.xml");
            string xml = "<prisaZa id=\"1\" version=\"1\" systemName=\"s\"><ezWebservice performanceAuditConnectionString=\"\">" +
                         "<service localpath=\"/Svc.asmx\" accessControl=\"false\" performanceAudit=\"false\"><key name=\"db\" value=\"{0}\" /></service>" +
                         "</ezWebservice></prisaZa>";
            File.WriteAllText(path, string.Format(xml, "one"));
            // The first load, before any HTTP request, waits for one (and sets the logger up outside a request).
            WebserviceCachedConfig config = WebserviceCachedConfig.Instance;
            // Fakes a request for Svc.asmx at virtual path / mapped to the shadow folder, matching
            // the service's localpath in the XML. Instance is then read again under this context.
            HttpContext.Current = new HttpContext(new SimpleWorkerRequest("/", ConfigDir, "Svc.asmx", "", new StringWriter()));
            config = WebserviceCachedConfig.Instance;
            string first = config.GetConnectionString("db");

            // The watcher reloads the changed file on its own thread.
            File.WriteAllText(path, string.Format(xml, "two"));
            // Polls up to 100 times at 100 ms each, about ten seconds, then returns the last value
            // read. A reload that never happens therefore shows as one, one.
            for (int i = 0; i < 100 && config.GetConnectionString("db") != "two"; i++)
            {
                Thread.Sleep(100);
            }
            return new[] { first, config.GetConnectionString("db") };
        }

        public string[] CreateAndSave()
        {
            var cfg = new GlobalConfiguration();
            cfg.Load();
            cfg.Create(ConfigurationKind.SH);
            cfg.Save();

            // A new instance reads the saved file back from disk, so the check covers what Save
            // wrote rather than what is held in memory.
            var reloaded = new GlobalConfiguration();
            reloaded.Load();
            return new[] { reloaded.Get(ConfigurationKind.SH).Name.LocalName, (string)XElement.Load(reloaded.FilePath).Attribute("timestamp") };
        }
    }
}
