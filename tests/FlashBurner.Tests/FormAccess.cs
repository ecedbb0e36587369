using System;
using System.ComponentModel;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace FlashBurner.Tests
{
    /// <summary>
    /// Reaches a form's controls and calls its own event handlers, as the controls would.
    /// </summary>
    static class FormAccess
    {
        public static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(form);
        }

        public static void Handle(object form, string handler)
        {
            form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, new CancelEventArgs() });
        }

        /// <summary>
        /// Pumps the UI thread's messages until the condition holds.
        /// </summary>
        public static void PumpUntil(Func<bool> done, int seconds = 120)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done())
            {
                Assert.True(DateTime.Now < end, "Timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }
    }
}
