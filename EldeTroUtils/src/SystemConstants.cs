/*
 * Detects a 64-bit OS even from a 32-bit process and picks the matching 32-bit Program Files
 * folder.
 */
using System;

namespace EldeTro.Utils
{
    public static class SystemConstants
    {
        public static bool Is64Bit() => 8 == IntPtr.Size || !String.IsNullOrEmpty(Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432"));

        public static string ProgramFilesX86() => Environment.GetEnvironmentVariable(Is64Bit() ? "ProgramFiles(x86)" : "ProgramFiles");
    }
}
