using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Drives a dialog through its controls; modal windows it opens are handled from a WinForms timer.</summary>
    public static class Ui
    {
        public static T Get<T>(Form form, string name) where T : Control
        {
            // The search includes nested controls. Single throws if the name is missing or appears
            // twice.
            return (T)form.Controls.Find(name, true).Single();
        }

        public static void Click(Form form, string button)
        {
            Get<Button>(form, button).PerformClick();
        }

        public static void Leave(Control control)
        {
            // Calls the protected OnLeave so Leave handlers run without moving focus.
            typeof(Control).GetMethod("OnLeave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        /// <summary>Runs the action; every message box it shows is closed and its text returned.
        /// Another modal form is handed to onModal, which closes it.</summary>
        public static List<string> Run(Action action, Action<Form> onModal = null, Form shown = null)
        {
            List<string> messages = new List<string>();
            // Forms already open, plus the dialog being shown, are never treated as modals.
            HashSet<Form> known = new HashSet<Form>(Application.OpenForms.Cast<Form>()) { shown };
            // A WinForms timer ticks on the UI thread, including inside the message loop of a
            // modal that is blocking action.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form modal in Application.OpenForms.Cast<Form>().Where(f => !known.Contains(f) && f.Visible).ToList())
                {
                    known.Add(modal);
                    // Only forms with a private msgbox_text field count as message boxes.
                    FieldInfo text = modal.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (text != null)
                    {
                        messages.Add((string)text.GetValue(modal));
                        modal.Close();
                    }
                    else
                    {
                        // onModal is null unless passed, so any other modal then throws here.
                        onModal(modal);
                    }
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                // Stopped in finally, so a failing action never leaves the timer closing later
                // forms.
                timer.Stop();
                timer.Dispose();
            }
            return messages;
        }

        /// <summary>Shows the dialog (its Load runs) and returns the messages shown meanwhile.</summary>
        public static List<string> Show(Form form)
        {
            return Run(() =>
            {
                form.Show();
                // Pumps messages so Load runs and any message box it opens is caught by the timer.
                Application.DoEvents();
            }, null, form);
        }
    }
}
