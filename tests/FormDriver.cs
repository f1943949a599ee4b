using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Drives a form as a user would: its controls by their Designer names, and every window that
    /// a handler opens answered from a timer inside that window's message loop.
    /// </summary>
    static class FormDriver
    {
        public static T Get<T>(this Form form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        public static void Set(this Form form, string name, object value)
        {
            form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, value);
        }

        public static string[] ReadValue(this Form form)
        {
            return form.Get<TextBox>("textBoxReadValue").Text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        public static void Fill(this Form form, string slave, string sub, string value = "", string counts = "", bool word = false)
        {
            form.Get<TextBox>("textBoxI2CSlaveAddress").Text = slave;
            form.Get<TextBox>("textBoxSubAddress").Text = sub;
            form.Get<TextBox>("textBoxWriteValue").Text = value;
            form.Get<TextBox>("textBoxReadCounts").Text = counts;
            form.Get<CheckBox>("checkBoxWordAddressMode").Checked = word;
        }

        /// <summary>Reads as the fields say and gives the line that the read added.</summary>
        public static string Read(this Form form, string slave, string sub, string counts, bool word = false)
        {
            form.Fill(slave, sub, "", counts, word);
            Assert.Empty(form.Press("buttonRead"));
            return form.ReadValue().Last();
        }

        public static void Write(this Form form, string slave, string sub, string value, bool word = false)
        {
            form.Fill(slave, sub, value, "", word);
            Assert.Empty(form.Press("buttonWrite"));
        }

        /// <summary>Replays the script from byte mode and gives the messages that it showed.</summary>
        public static string ReplayScript(this Form form, string script)
        {
            string path = Path.Combine(Path.GetTempPath(), "replayed-script.txt");
            File.WriteAllText(path, script);
            form.Set("settingFileName", path);
            form.Get<CheckBox>("checkBoxWordAddressMode").Checked = false;
            // The first window is the file dialog, opened on the last file.
            return string.Join("|", form.Press("buttonSettingFileWrite").Skip(1));
        }

        /// <summary>Clicks the button and gives the messages that the click showed.</summary>
        public static List<string> Press(this Form form, string button)
        {
            return Answering(() => form.Get<Button>(button).PerformClick());
        }

        /// <summary>
        /// Runs the action and gives the text of each window opened meanwhile: a message box is
        /// closed with OK, the file dialog opened on the file it shows, and any other window handed
        /// to answer, or closed.
        /// </summary>
        public static List<string> Answering(Action action, Action<Form> answer = null)
        {
            var seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            var shown = new List<string>();
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
                    foreach (var form in Application.OpenForms.Cast<Form>().Where(seen.Add).ToList())
                    {
                        var message = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        shown.Add(message != null ? (string)message.GetValue(form) : form.Text);
                        form.BeginInvoke((Action)(() =>
                        {
                            if (form.AcceptButton != null)
                                form.AcceptButton.PerformClick();
                            else
                                (answer ?? (window => window.Close()))(form);
                        }));
                    }
                };
                timer.Start();
                action();
            }
            return shown;
        }
    }
}
