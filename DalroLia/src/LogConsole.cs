/*
 * Writes log lines to the console, filtered by code and coloured by the first letter of the code.
 * Every overload ends in the four-argument Log, which holds the lock, applies the filters, formats
 * the line and picks the colour.
 */
using System;
using System.Diagnostics;

namespace DalroLia
{
	internal class LogConsole : DalroLia.LogBase
	{
		public static string NODE_NAME = "consoleLog";

		//--------------------------------------//

        public LogConsole(string name, Array inclusiveCodeFilter, Array exclusiveCodeFilter)
			: base(name, inclusiveCodeFilter, exclusiveCodeFilter)
		{
        } // LogConsole

        //--------------------------------------//

        public override void Log(string code,
                        string msg1,
                        string msg2,
                        EventLogEntryType type)
        {
            // The lock on the instance keeps concurrent callers from interleaving their console
            // writes.
            lock (this)
            {
                // A line is written only when the code passes the inclusive filter and fails the
                // exclusive one.
                if (MatchInclusiveCodeFilter(code) && !MatchExclusiveCodeFilter(code))
                {
                    // The braces are passed as arguments because literal braces inside a format
                    // string would need escaping. The result reads "<timestamp> : [code] {msg1}
                    // msg2", with the timestamp down to milliseconds.
                    string line = string.Format("{0} : [{1}] {2}{3}{4} {5}",
                                                        DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss fff"),
                                                        code,
                                                        "{",
                                                        msg1,
                                                        "}",
                                                        msg2);
                    // Colour comes from the code alone, and the type argument plays no part. The
                    // prefix checks run in order D, W, E and are case-sensitive, so "E10" prints
                    // red, "e10" prints white and anything else prints white.
                    if (_IsDebugLog(code))
                    {
                        ConsoleColours.Foreground(ConsoleColor.Gray, delegate() { Console.WriteLine(line); });
                    }
                    else if (_IsWarningLog(code))
                    {
                        ConsoleColours.Foreground(ConsoleColor.Yellow, delegate() { Console.WriteLine(line); });
                    }
                    else if (_IsErrorLog(code))
                    {
                        ConsoleColours.Foreground(ConsoleColor.Red, delegate() { Console.WriteLine(line); });
                    }
                    else
                    {
                        ConsoleColours.Foreground(ConsoleColor.White, delegate() { Console.WriteLine(line); });
                    }
                }
            }
        }

        //--------------------------------------//

        private static bool _IsErrorLog(string code)
        {
            return code.StartsWith("E");
        }

        //--------------------------------------//

        private static bool _IsWarningLog(string code)
        {
            return code.StartsWith("W");
        }

        //--------------------------------------//

        private static bool _IsDebugLog(string code)
        {
            return code.StartsWith("D");
        }

        //--------------------------------------//

		public override void Log(string code, string msg1, string msg2)
		{
			// Without a type, the entry is treated as Information.
			Log(code, msg1, msg2, EventLogEntryType.Information);
		}

        //--------------------------------------//

        public override void Log(string code,
                                string msg1,
                                string msg2,
                                EventLogEntryType type,
                                string stackTrace)
        {
            // The passed type and the stack trace are not forwarded, so the console line carries
            // only code, msg1 and msg2.
            Log(code, msg1, msg2, EventLogEntryType.Information);
        }
    } // class LogConsole
} // namespace DalroLia
