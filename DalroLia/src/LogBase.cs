/*
 * Base class for log sinks that carry a name plus inclusive and exclusive code filters. Subclasses
 * override the Log overloads and DisposeMe, while the constructor compiles each filter entry once
 * into a case-insensitive regex. A "*" entry sets a match-all flag instead of becoming a regex.
 * Callers test a code with the two Match methods, and Dispose forwards to DisposeMe.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Diagnostics;

namespace DalroLia
{
    class LogBase : IDisposable
    {
        protected string _name;
        protected string[] _inclusiveCodeFilter;
        protected string[] _exclusiveCodeFilter;
        protected Regex[] _exclusiveRegex;
        protected Regex[] _inclusiveRegex;
        protected bool _inclusiveAll;
        protected bool _exclusiveAll;

        public string Name { get { return _name; } }
        public string[] InclusiveCodeFilter { get { return _inclusiveCodeFilter; } }
        public string[] ExclusiveCodeFilter { get { return _exclusiveCodeFilter; } }

        public virtual void Log(string code, string msg1, string msg2)
        {
        }
        public virtual void Log(string code, string msg1, string msg2, EventLogEntryType type)
        {
        }
        public virtual void Log(string code, string msg1, string msg2, EventLogEntryType type, string stackTrace)
        {
        }
        public virtual bool MatchInclusiveCodeFilter(string code)
        {
            // With no regex array (a null filter, or one holding only "*" entries), every code
            // passes. For example, filter {"*"} leaves _inclusiveRegex null, so this check returns
            // true before the flag is read.
            if (_inclusiveRegex == null) return true;
            if (_inclusiveAll) return true;

            foreach (Regex r in _inclusiveRegex)
            {
                // IsMatch finds an unanchored pattern anywhere in the code, ignoring case: "d"
                // matches "XD1", while "^D" needs a leading D.
                if (r.IsMatch(code)) return true;
            }

            return false;
        }
        public virtual bool MatchExclusiveCodeFilter(string code)
        {
            if (_exclusiveAll) return true;
            // The flag is checked first so that a "*"-only exclusive filter, whose regex array
            // stays null, still excludes every code; a null filter excludes none.
            if (_exclusiveRegex == null) return false;

            foreach (Regex r in _exclusiveRegex)
            {
                if (r.IsMatch(code)) return true;
            }

            return false;
        }
        public LogBase(string name, Array inclusiveCodeFilter, Array exclusiveCodeFilter)
        {
            _name = name;

            if (inclusiveCodeFilter != null)
            {
                _inclusiveCodeFilter = new string[inclusiveCodeFilter.Length];
                // Each element of the Array argument must be a string, or CopyTo throws.
                inclusiveCodeFilter.CopyTo(_inclusiveCodeFilter, 0);
                var regex_list = new List<Regex>();
                for (int i = 0; i < _inclusiveCodeFilter.Length; i++)
                {
                    // An invalid pattern makes the Regex constructor throw ArgumentException, so
                    // the object is never built.
                    if (_inclusiveCodeFilter[i] == "*") _inclusiveAll = true;
                    else regex_list.Add(new Regex(_inclusiveCodeFilter[i], RegexOptions.IgnoreCase));
                }
                // The array stays null when no regex was made, and the match methods read that as
                // "no regex filter".
                if (regex_list.Count > 0)
                {
                    _inclusiveRegex = new Regex[regex_list.Count];
                    regex_list.CopyTo(_inclusiveRegex, 0);
                }
            }
            if (exclusiveCodeFilter != null)
            {
                _exclusiveCodeFilter = new string[exclusiveCodeFilter.Length];
                exclusiveCodeFilter.CopyTo(_exclusiveCodeFilter, 0);
                var regex_list = new List<Regex>();
                for (int i = 0; i < _exclusiveCodeFilter.Length; i++)
                {
                    if (_exclusiveCodeFilter[i] == "*") _exclusiveAll = true;
                    else regex_list.Add(new Regex(_exclusiveCodeFilter[i], RegexOptions.IgnoreCase));
                }
                if (regex_list.Count > 0)
                {
                    _exclusiveRegex = new Regex[regex_list.Count];
                    regex_list.CopyTo(_exclusiveRegex, 0);
                }
            }
        }

        #region IDisposable Members

        public virtual void DisposeMe()
        {
        }
        public void Dispose()
        {
            // All cleanup lives in overrides of DisposeMe.
            DisposeMe();
        }
        #endregion

        public bool IsDebugLog
        {
            get
            {
                // Compares raw filter strings rather than regexes, and exclusion wins. Inclusive
                // {"^D"} with null exclusive gives true, but adding exclusive {"^D"} gives false.
                // A pattern such as "D" that also matches these codes does not count.
                if (_exclusiveCodeFilter != null)
                {
                    foreach (string s in _exclusiveCodeFilter)
                    {
                        if (s == "*" || s == "^D")
                        {
                            return false;
                        }
                    }
                }

                if (_inclusiveCodeFilter != null)
                {
                    foreach (string s in _inclusiveCodeFilter)
                    {
                        if (s == "*" || s == "^D")
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }
    }
}
