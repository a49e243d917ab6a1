using System;
using System.IO;
using System.Reflection;

namespace EldeTro.Utils
{
    // Useful for work with multiple integration test which needs several configs in its directory
    public class Configuration
    {
        // copy the config to the search path of the assembly and also the working directory (if different)
        public static void CopyToWorkingFolder(string sourceFileName, Type locationAssembly)
        {
            string source = Path.Combine(Environment.CurrentDirectory, Path.Combine("TestConfigurations", sourceFileName));
            // The destination is always named services, keeping the source extension, e.g. a.apppc
            // becomes services.apppc.
            string fileName = Path.ChangeExtension("services.xml", Path.GetExtension(sourceFileName));

            string destination = Path.Combine(Path.GetDirectoryName(Assembly.GetAssembly(locationAssembly).Location), fileName);
            string destination2 = Path.Combine(Environment.CurrentDirectory, fileName);

            // Clears both known config names first, so a stale file of the other extension cannot
            // linger; File.Copy overwrites an earlier copy of any other extension.
            DeleteFromWorkingFolder(locationAssembly);

            File.Copy(source, destination, true);

            // Skips the second copy when both folders are the same.
            if (destination != destination2)
                File.Copy(source, destination2, true);
        }

        public static void DeleteFromWorkingFolder(Type locationAssembly)
        {
            // Only these two names are removed; a config with any other extension stays behind.
            string[] configFiles = { "services.xml", "services.apppc" };

            foreach (var configFile in configFiles)
            {
                string destination = Path.Combine(Path.GetDirectoryName(Assembly.GetAssembly(locationAssembly).Location), configFile);
                string destination2 = Path.Combine(Environment.CurrentDirectory, configFile);

                if (File.Exists(destination))
                    File.Delete(destination);

                if (File.Exists(destination2))
                    File.Delete(destination2);
            }
        }
    }
}
