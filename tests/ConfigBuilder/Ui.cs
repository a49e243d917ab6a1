using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EZConfiguration;

namespace Tests.ConfigBuilder
{
    /// <summary>
    /// What the ConfigBuilder tests share: the configuration MainForm loads (services.xml, or services.apppc, beside
    /// EZConfiguration.dll, put back afterwards), its private controls, and the dialogs and message boxes a click
    /// opens, each handed to an answer inside its own modal loop.
    /// </summary>
    static class Ui
    {
        public static string ConfigDir
        {
            get { return Path.GetDirectoryName(typeof(GlobalConfiguration).Assembly.Location); }
        }

        /// <summary>Runs the test with this file as the only configuration; the one there before is put back.</summary>
        public static void WithConfiguration(string fileName, Action<string> write, Action<string> test)
        {
            string xml = Path.Combine(ConfigDir, "services.xml"), kept = xml + "." + Guid.NewGuid().ToString("N");
            File.Move(xml, kept);
            string path = Path.Combine(ConfigDir, fileName);
            try
            {
                write(path);
                test(path);
            }
            finally
            {
                File.Delete(path);
                File.Move(kept, xml);
            }
        }

        public static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        public static void Call(object form, string method)
        {
            form.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, EventArgs.Empty });
        }

        /// <summary>Runs action; every form it opens is handed to answer, which must close it. Returns them.</summary>
        public static List<Form> Answer(Action action, Action<Form> answer)
        {
            var before = Application.OpenForms.Cast<Form>().ToList();
            var opened = new List<Form>();
            var timer = new Timer { Interval = 20 };
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    if (form.Visible && !before.Contains(form) && !opened.Contains(form))
                    {
                        opened.Add(form);
                        answer(form);
                    }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Dispose();
            }
            return opened;
        }

        /// <summary>The texts of the message boxes the action shows, each closed at once.</summary>
        public static List<string> Messages(Action action)
        {
            return Answer(action, box => box.Close()).Select(MessageText).ToList();
        }

        public static string MessageText(Form box)
        {
            return (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
        }
    }
}
