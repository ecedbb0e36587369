/*
 * Starts the flash burner's window as a single instance and holds settings that other code reads
 * as static fields. Main takes a named mutex, and the first process to create it shows the
 * FlashBurner form. A later process finds another process with the same name, restores its window
 * and brings it forward, then exits. Exceptions on the UI thread are reported in a message box.
 */
using System;
using System.Windows.Forms;
using FlashBurner;
using System.Threading;

namespace FlashBurner
{
    static class Program
    {
        public static bool TUSB9260_Environment = false;
        /// <summary>
        /// Interrupt transfer is the starting HID transfer type.
        /// </summary>
        public static DeviceContainer.HidAccess.HID_TransferTypes TransferType = DeviceContainer.HidAccess.HID_TransferTypes.InterruptTransfer;
        /// <summary>
        /// The USB descriptors container
        /// </summary>
        public static BaseDescriptors BaseDesc;
        public static BOT_Descriptors BOTdesc;
        public static UAS_Descriptors UASdesc;
        public static HID_Descriptors HIDdesc;
        public static bool BOT_Enable = true;
        public static bool UAS_Enable = true;
        public static bool HID_Enable = false;
        public static bool DeviceIsSelfPowered = true;
        public static bool RemoteWakeUpCapable = false;
        public static bool OverrideRestrictions = false;
        /// <summary>
        /// Options.dat is looked for in the folder that holds the executable.
        /// </summary>
        public static string OptionsFile = Application.StartupPath + @"\Options.dat";
        public static bool SerialNumberAutoGen = true;
        public static bool GetDescriptorsFromFile = false;
        /// <summary>
        /// Holds the text "null", not a null reference.
        /// </summary>
        public static string DescriptorsFilePath = "null";
        public static bool USeDieIDinSerNum = true;

        // Needed to bring the existing application to front
        #region DLLImport
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
        /// <summary>
        /// ShowWindow command that restores a minimized or maximized window to its normal size and
        /// position.
        /// </summary>
        const Int32 SW_RESTORE = 9; 
        #endregion

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            bool createdNew;
            // The mutex is held until the using block ends. For the first instance, that is after
            // Application.Run returns when the form closes.
            using (new Mutex(true, "TUSB926x_Burner", out createdNew))
            {
                if (createdNew)
                {
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);

                    Application.Run(new FlashBurner());
                }
                else
                {
                    // Bring it to front if it is already running
                    System.Diagnostics.Process currentProcess = System.Diagnostics.Process.GetCurrentProcess();

                    // Only the first other process found is brought forward.
                    foreach (System.Diagnostics.Process process in System.Diagnostics.Process.GetProcessesByName(currentProcess.ProcessName))
                    {
                        if (process.Id != currentProcess.Id)
                        {
                            ShowWindow(process.MainWindowHandle, SW_RESTORE);
                            SetForegroundWindow(process.MainWindowHandle);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// With this handler attached, an exception on the UI thread shows its message and the
        /// application keeps running instead of closing.
        /// </summary>
        static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            MessageBox.Show("Error: " + e.Exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }


    }
}
