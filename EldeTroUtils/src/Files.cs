using System.IO;

namespace EldeTro.Utils
{
    public static class Files
    {
        /// <summary>
        /// Existing target files are overwritten; extra files already in the target are kept.
        /// </summary>
        public static void RecursiveCopy(string sourcePath, string destinationPath)
        {
            DirectoryInfo dir = new DirectoryInfo(sourcePath);

            DirectoryInfo dirTarget = new DirectoryInfo(destinationPath);
            // if the target directory does not exist, then create it e.x ".git\\hooks"
            if (!dirTarget.Exists) { dirTarget.Create(); }

            var files = dir.GetFiles();
            foreach (var file in files)
                file.CopyTo(Path.Combine(dirTarget.FullName, file.Name), true);

            // recursively create directories and files  e.x .git\hooks with the files inside it
            var dirs = dir.GetDirectories();
            // Each subfolder is copied depth first into a folder of the same name under the
            // target.
            foreach (var subdir in dirs)
            {
                var tmppath = Path.Combine(dirTarget.FullName, subdir.Name);
                RecursiveCopy(subdir.FullName, tmppath);
            }
        }
    }
}
