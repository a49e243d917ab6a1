using System;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace EldeTro
{
    public class SystemHelpers
    {
        /// <summary>
        /// The layout holds addresses and the PID in 32-bit fields, so it matches the native
        /// structure only in a 32-bit process.
        /// </summary>
        private struct PROCESS_BASIC_INFORMATION
        {
            public readonly int ExitStatus;
            public readonly int PebBaseAddress;
            public readonly int AffinityMask;
            public readonly int BasePriority;
            public readonly UInt32 UniqueProcessId;
            public readonly UInt32 InheritedFromUniqueProcessId;
        }

        [DllImport("ntdll.dll", PreserveSig = true)]
        private static extern int NtQueryInformationProcess(IntPtr hProcess, int processInformationClass, ref PROCESS_BASIC_INFORMATION processBasicInformation, uint processInformationLength, out UInt32 returnLength);


        [DllImport("kernel32.dll")]
        private static extern bool TerminateProcess(UInt32 hProcess, int exitCode);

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
                    // InheritedFromUniqueProcessId.
                    NtQueryInformationProcess(process.Handle, 0, ref pbInfo, (uint)Marshal.SizeOf(pbInfo), out returnLength);
                    if (pbInfo.InheritedFromUniqueProcessId == processID)
                    {
                        // Recursion ends only when no more children are found; a reused PID can
                        // pull in processes that are not true descendants.
                        TerminateProcessTree(process.Handle, pbInfo.UniqueProcessId, exitCode); 
                    }
                }
                catch (Exception)
                { 
                }
            }

            // The handle is cast to a 32-bit value, which holds the full value only in a 32-bit
            // process.
            TerminateProcess((UInt32)hProcess, exitCode);
        }
    }
}
