using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Infragistics.Win.UltraWinEditors;

namespace Tests.ConfigBuilderEditors
{
    /// <summary>
    /// Drives an editor as MainForm opens it on an entry, but shown without a modal loop: Ok is
    /// clicked on the shown form, and the message box it opens to refuse is read and closed
    /// (Ui.Messages of the ConfigBuilder tests).
    /// </summary>
    static class Editor
    {
        public static XmlElement Entry(string xml)
        {
            var document = new XmlDocument();
            document.LoadXml(xml);
            return document.DocumentElement;
        }

        public static T Show<T>(T form) where T : Form
        {
            form.Show();
            return form;
        }

        /// <summary>The named control, with its tab brought to the front, as a user would.</summary>
        public static Control Get(Form form, string name)
        {
            var control = form.Controls.Find(name, true).Single();
            for (var parent = control.Parent; parent != null; parent = parent.Parent)
                if (parent is TabPage)
                    ((TabControl)parent.Parent).SelectedTab = (TabPage)parent;
            return control;
        }

        public static void Set(Form form, string name, object value)
        {
            var control = Get(form, name);
            if (control is UltraNumericEditor)
                ((UltraNumericEditor)control).Value = value;
            else if (control is CheckBox)
                ((CheckBox)control).Checked = (bool)value;
            else
                control.Text = (string)value;
        }

        /// <summary>Clicks Ok; returns the message of the box it showed (closed at once), or null.</summary>
        public static string Ok(Form form, string button = "OkBtn")
        {
            return Tests.ConfigBuilder.Ui.Messages(() => ((Button)Get(form, button)).PerformClick()).SingleOrDefault();
        }
    }
}
