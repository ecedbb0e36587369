using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace FlashBurner.Tests
{
    /// <summary>
    /// Runs an action that may show modal message boxes and closes each one as it appears,
    /// returning their texts. A WinForms timer ticks inside the message box's modal loop.
    /// </summary>
    static class MessageBoxes
    {
        public static List<string> Capture(Action action)
        {
            List<string> shown = new List<string>();
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                    {
                        FieldInfo text = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        shown.Add(box.Text + ": " + text.GetValue(box));
                        box.Close();
                    }
                };
                timer.Start();
                action();
            }
            return shown;
        }
    }
}
