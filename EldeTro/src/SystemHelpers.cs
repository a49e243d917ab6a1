using System;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace EldeTro
{
    public class SystemHelpers
    {
        /// <summary>
        /// The addresses and the PIDs are pointer-sized, so the layout matches the native
        /// structure in a 32-bit and in a 64-bit process.
        /// </summary>
        private struct PROCESS_BASIC_INFORMATION
        {
            public readonly int ExitStatus;
            public readonly IntPtr PebBaseAddress;
            public readonly UIntPtr AffinityMask;
            public readonly int BasePriority;
            public readonly UIntPtr UniqueProcessId;
            public readonly UIntPtr InheritedFromUniqueProcessId;
        }

        [DllImport("ntdll.dll", PreserveSig = true)]
        private static extern int NtQueryInformationProcess(IntPtr hProcess, int processInformationClass, ref PROCESS_BASIC_INFORMATION processBasicInformation, uint processInformationLength, out UInt32 returnLength);


        [DllImport("kernel32.dll")]
        private static extern bool TerminateProcess(IntPtr hProcess, int exitCode);

        /// <summary>
        /// Kills child processes first, depth-first, matched by parent PID, and then kills the
        /// given handle.
        /// </summary>
        public static void TerminateProcessTree(IntPtr hProcess, UInt32 processID, int exitCode)
        {
            var processes = Process.GetProcesses();
            foreach (var process in processes)
            {
                var pbInfo = new PROCESS_BASIC_INFORMATION();
                uint returnLength;
                try
                {
                    // Class 0 is ProcessBasicInformation, which supplies the parent PID in
                    // InheritedFromUniqueProcessId; a status other than 0 (STATUS_SUCCESS) leaves it unfilled.
                    if (NtQueryInformationProcess(process.Handle, 0, ref pbInfo, (uint)Marshal.SizeOf(pbInfo), out returnLength) == 0
                        && (UInt32)pbInfo.InheritedFromUniqueProcessId == processID)
                    {
                        // Recursion ends only when no more children are found; a reused PID can
                        // pull in processes that are not true descendants.
                        TerminateProcessTree(process.Handle, (UInt32)pbInfo.UniqueProcessId, exitCode); 
                    }
                }
                catch (Exception)
                { 
                }
                finally
                {
                    process.Dispose();
                }
            }

            TerminateProcess(hProcess, exitCode);
        }
    }
}
