/*
 * Shows a dialog that edits test settings stored on Test, for one of two pages picked by
 * ControlsIndex: 1 is test files and test duration, 0 is partition file system and quick format.
 * Whenever the form is shown or its visibility changes, ShowControls copies the stored settings
 * into the controls, and on page 0 first rebuilds the file system list from DiskSize and an exFAT
 * check. The radio buttons have AutoCheck off, so their Click handlers keep one choice checked in
 * each group and enable the matching inputs. OK runs SaveConfig, which checks the inputs, writes
 * them back to Test and then hides the form. Callers set DiskSize and ControlsIndex before showing
 * it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Microsoft.Win32;

namespace FlashBurner
{
    public partial class TestConfiguration : Form
    {
        /// <summary>
        /// Size in bytes that decides which file systems GetAvailableFileSystems offers. At 0 only
        /// the default entry passes the size checks.
        /// </summary>
        public  long      DiskSize = 0;      // Size of USB disk drive selected for burning and test 

        /// <summary>
        /// 1 selects the files transfer page and 0 the partition page. With any other value
        /// ShowControls and SaveConfig do nothing, and group visibility stays as it was.
        /// </summary>
        public ushort ControlsIndex = 1;     // Control that to be shown

        public TestConfiguration()
        {
            InitializeComponent();
        }

        // Initializes controls with values, shows and dissappears one group box and its contents
        private  void ShowControls()
        {

            // This method also runs on VisibleChanged, which fires when the form hides as well as
            // when it shows. Unsaved edits are therefore replaced by the stored settings every
            // time.
            if(ControlsIndex == 1)
            {
                // File transfer test group box
                //----------------------------------------------
                FilesTransferGroupBox.Text = "Files Transfer Integrity Testing";
                PartitionGroupBox.Visible   = false;
                TestFilesGroupBox.Visible   = true;
                TestDurationGroupBox.Visible    = true; 

                // Both buttons are set explicitly because AutoCheck is off, so checking one does
                // not clear the other.
                AutomaticRadioButton.Checked  = Test.AutomaticFileGeneration;
                ManualRadioButton.Checked     = !Test.AutomaticFileGeneration;

                if(!Test.AutomaticFileGeneration){
                    CustomPathTextBox.Enabled = true;
                    CustomPathTextBox.Text    = Test.CustomTestFilesdirectory; 
                }

                comboBox1.SelectedIndex  = Test.SelectedFileGenerationIndex;

                InfiniteRadioButton.Checked   = Test.InfiniteTestDuration;
                IterationsRadioButton.Checked = Test.IterationsTestDuration;
                IterationsTextBox.Enabled     = Test.IterationsTestDuration;

                IterationsTextBox.Text  = Test.MaxIterationsCount.ToString();
                TimeRadioButton.Checked = Test.TimeTestDuration;
                HoursTextBox.Enabled    = Test.TimeTestDuration;
                MinutesTextBox.Enabled  = Test.TimeTestDuration;

                // The duration is split into whole hours and the leftover minutes. For example, 90
                // minutes gives TotalHours 1.5, shown as "1", and Minutes 30.
                HoursTextBox.Text   = ((int)Test.MaxTestTime.TotalHours).ToString();
                MinutesTextBox.Text = Test.MaxTestTime.Minutes.ToString();
            }
            else if(ControlsIndex == 0)
            {
                // Partition creation group box
                //----------------------------------------------
                FilesTransferGroupBox.Text  = "Disk partition creation and formatting";

                TestFilesGroupBox.Visible       = false;
                TestDurationGroupBox.Visible    = false;
                PartitionGroupBox.Visible       = true;

                // The list must be rebuilt before the saved choice is looked up, because the items
                // depend on DiskSize.
                GetAvailableFileSystems();

                // Selects the appropriate filesystem based on the saved setting
                for(int i=0;i<FScomboBox.Items.Count;i++)
                {
                    // An item that does not match falls back to index 0. A saved name that is no
                    // longer offered leaves "Use Default File System" selected. For example, with
                    // items Default, NTFS, exFAT and "exFAT" saved, indexes 0 and 1 reset to 0 and
                    // index 2 matches. The default entry is always present, so the loop runs at
                    // least once and SaveConfig can read SelectedItem.
                    object ob = FScomboBox.Items[i];
                    if( ob.ToString() == Test.FileSystem)
                    {
                        FScomboBox.SelectedIndex = i;
                        break;
                    }
                    else 
                        FScomboBox.SelectedIndex = 0;      // Use Default Filesystem
                }

                QuickFormatCheckBox.Checked = Test.QuickFormat;   
            }

            // Processes pending window messages so the changed groups repaint before control
            // returns.
            Application.DoEvents();
        }

        // exFAT is an exclusive file system in Vista SP1 or Win7, so checks its existence
        private  bool IsExFATavailable()
        {

            // Returns true only when the driver file, the library and the service registry key all
            // exist.
            bool exFATavailable = false;

            string exFATdriver =  System.Environment.SystemDirectory + @"\Drivers\exfat.sys";
            string exFATdll =  System.Environment.SystemDirectory + @"\uexfat.dll";

            string exFATkey = @"SYSTEM\CurrentControlSet\services\exfat";

            if(File.Exists(exFATdriver) && File.Exists(exFATdll)){

                // OpenSubKey returns null when the key is missing, so a null result counts as not
                // available.
                RegistryKey subkey = Registry.LocalMachine.OpenSubKey(exFATkey);

                if(subkey != null){
                    exFATavailable = true;
                    subkey.Close();
                }      
            }

            return exFATavailable;
        }
 
         //Checks all file systems supported by OS and adds them in filesystems combo box
        private  void GetAvailableFileSystems()
        {
            // Byte multiples of 1024. TByte is 2^40, which fits easily in a long.
            long MByte = 1048576;
            long GByte = MByte * 1024;
            long TByte = GByte * 1024;

            FScomboBox.Items.Clear();

            // Default Windows selected file system
            FScomboBox.Items.Add("Use Default File System");

            // Both bounds are strict. For example, 16 GB (17179869184 bytes) offers FAT, while a
            // 64 GB or exactly 32 GB disk does not.
            if(DiskSize > 32*MByte && DiskSize < 32*GByte)
                FScomboBox.Items.Add("FAT");

            // exFAT is offered only inside the NTFS size range, so a disk outside 7 MB to 256 TB
            // gets only the default entry.
            if(DiskSize > 7*MByte && DiskSize < 256*TByte)
            {
                FScomboBox.Items.Add("NTFS");

                if(IsExFATavailable())            // exFAT in Vista or Win7
                    FScomboBox.Items.Add("exFAT");
            }
        }

        // Remove non digit characters from text box
        private  bool ValidateDecimalTextBox(TextBox tb)
        {
            // Removes only the first non-digit found. The recursive TextChanged call clears any
            // that remain. Empty text returns true.
            bool correct = true;

            if(tb.Text != "")
            { 
                char[] chars = tb.Text.ToCharArray();

                for(int i = 0; i < chars.Length; i++)
                {
                    char c = chars[i];

                    if (c < '0' || c > '9')
                    {
                        // Setting Text raises TextChanged again, so this method runs once more on
                        // the shortened text and removes the rest; chars no longer matches it.
                        tb.Text = tb.Text.Remove(i, 1);
                        // Puts the caret where the removed character was. For example, "1a2"
                        // becomes "12" with the caret at 1.
                        tb.SelectionStart = i;
                        correct = false;
                        break;
                    }
                }
            }
            return correct;
        }

        private  void SaveConfig()
        {
            // Each failed check shows a message and returns, leaving later settings unwritten.
            if(ControlsIndex == 1)
            {

                if(!AutomaticRadioButton.Checked)
                {

                    if(Directory.Exists(CustomPathTextBox.Text))
                    {
                        DirectoryInfo dirInfo = new DirectoryInfo(CustomPathTextBox.Text);

                        long dirSize = 0;

                        // Only files directly in the folder are counted. Subfolders add nothing.
                        foreach(FileInfo fi in dirInfo.GetFiles())
                            dirSize += fi.Length;

                        // 500 KB is 512000 bytes. A folder holding exactly that amount is
                        // accepted.
                        long minSize = 500 * 1024;

                        if(dirSize >= minSize)
                        {
                            Test.CustomTestFilesdirectory = CustomPathTextBox.Text;
                        }
                        else
                        {
                            MessageBox.Show("Total size of your test directory content must be at least greater than "
                            + Test.FormatCapacity(minSize) 
                            + "\n\n Please select a different folder from the \"Test Files\" group box "
                            + "or add more files in it.", "Test files size is too small", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                    }
                    else
                    {
                        MessageBox.Show("The selected directory does not exist. Please select a different test directory.", "Test files directory does not exist", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }

                // Reached only for automatic generation or a valid custom folder.
                Test.AutomaticFileGeneration = AutomaticRadioButton.Checked;
                Test.SelectedFileGenerationIndex   = comboBox1.SelectedIndex;

                Test.InfiniteTestDuration          = InfiniteRadioButton.Checked;
                Test.IterationsTestDuration        = IterationsRadioButton.Checked;
                if(Test.IterationsTestDuration)
                {
                    if(IterationsTextBox.Text != "")
                    {
                        // The text holds only digits and at most three characters, so the value is
                        // 0 to 999.
                        Test.MaxIterationsCount = Convert.ToUInt32(IterationsTextBox.Text);
                    }
                    else 
                    {
                        // The file settings and the duration mode flags above are already stored
                        // when this returns.
                        MessageBox.Show("Please enter the limit in iterations first.", "Missing Iterations Limit", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }

                Test.TimeTestDuration              = TimeRadioButton.Checked;
                if(Test.TimeTestDuration)
                {
                    if(HoursTextBox.Text != "" && MinutesTextBox.Text != "")
                    {
                        int hrs  = Convert.ToInt32(HoursTextBox.Text);
                        int mins = Convert.ToInt32(MinutesTextBox.Text);

                        // TimeSpan carries excess minutes into hours. For example, 0 hrs and 90
                        // mins is stored as 1:30, and ShowControls then shows 1 and 30.
                        Test.MaxTestTime = new TimeSpan(hrs, mins, 0);
                    }
                    else
                    {
                        MessageBox.Show("Please enter both the hours and minutes into the appropriate “Limit in time” fields.", "Missing Time Limit", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }                   
                }
            }
            else if(ControlsIndex == 0 )
            {
                Test.QuickFormat = QuickFormatCheckBox.Checked;
                // SelectedItem is set by ShowControls, which must have run for page 0 before OK is
                // clicked.
                Test.FileSystem = FScomboBox.SelectedItem.ToString();
            }
                
        }
        // OK button click, saves configuration, hides form
        private  void OkConfigButton_Click(object sender, EventArgs e)
        {
            // SaveConfig has no result, so the form hides whether or not the values were saved.
            SaveConfig();
            Application.DoEvents();
            this.Hide();
        }

        // Test minutes have changed, check validation
        private  void MinutesTextBox_TextChanged(object sender, EventArgs e)
        {
            ValidateDecimalTextBox(MinutesTextBox);
        }

        // Test hours have changed, check validation
        private  void HoursTextBox_TextChanged(object sender, EventArgs e)
        {
            ValidateDecimalTextBox(HoursTextBox);
        }

        // Test iterations have changed, check validation
        private  void IterationsTextBox_TextChanged(object sender, EventArgs e)
        {
            ValidateDecimalTextBox(IterationsTextBox);
        }

        // Select a custom test folder
        private  void ManualRadioButton_Click(object sender, EventArgs e)
        {
            // if not checked then open browse folder
            if (ManualRadioButton.Checked == false)
            {
                // If the dialog is cancelled, SelectedPath stays empty and the else branch falls
                // back to automatic generation.
                FolderBrowserDialog folderBrowserDialog1 = new FolderBrowserDialog();
                folderBrowserDialog1.ShowDialog();
                CustomPathTextBox.Text = folderBrowserDialog1.SelectedPath;  

                // This length check also keeps Length-1 below from going negative.
                if(CustomPathTextBox.Text.Length > 0 )
                {
                    ManualRadioButton.Checked = true;
                    AutomaticRadioButton.Checked = false;
                    comboBox1.Enabled = false;

                    // Moves the caret near the end and scrolls so the end of a long path is
                    // visible.
                    CustomPathTextBox.Select(CustomPathTextBox.Text.Length-1, 0);
                    CustomPathTextBox.ScrollToCaret();
                    CustomPathTextBox.Refresh();
                }
                else
                {
                    AutomaticRadioButton.Checked = true;
                }
            } 
        }

        // Infinite iterations click, uncheck every other radio button
        private  void InfiniteRadioButton_Click(object sender, EventArgs e)
        {
            // Acts only on an unchecked button, so clicking the current choice changes nothing.
            if(InfiniteRadioButton.Checked == false)
            {
                InfiniteRadioButton.Checked = true;
                IterationsRadioButton.Checked = false;
                IterationsTextBox.Enabled   = false;
                TimeRadioButton.Checked = false;
                HoursTextBox.Enabled    = false;
                MinutesTextBox.Enabled  = false;
            }

        }

        // Iteration limit click
        private void IterationsRadioButton_Click(object sender, EventArgs e)
        {

            if(IterationsRadioButton.Checked == false)
            {
                // The same pattern as the other duration buttons: check this one, clear the other
                // two and enable only this mode's text box.
                InfiniteRadioButton.Checked = false;
                IterationsRadioButton.Checked = true;
                IterationsTextBox.Enabled   = true;
                TimeRadioButton.Checked = false;
                HoursTextBox.Enabled    = false;
                MinutesTextBox.Enabled  = false;
            }
        }

        // Time limit click
        private  void TimeRadioButton_Click(object sender, EventArgs e)
        {
            if(TimeRadioButton.Checked == false)
            {
                // Enables both the hours and minutes boxes, because SaveConfig needs both to be
                // non-empty.
                InfiniteRadioButton.Checked   = false;
                IterationsRadioButton.Checked = false;
                IterationsTextBox.Enabled     = false;
                TimeRadioButton.Checked       = true;
                HoursTextBox.Enabled          = true;
                MinutesTextBox.Enabled        = true;
            }
        }
        // Cancel button, hides form
        private  void CancelConfigButton_Click(object sender, EventArgs e)
        {
            // Nothing is written back. The VisibleChanged reload restores the stored values into
            // the controls.
            this.Hide();
        }

        // Select automatic file generation
        private  void AutomaticRadioButton_Click(object sender, EventArgs e)
        {
            // if not checked then check automatic check box and enable combo box
            // empty custom test directory and uncheck custom test check box
            if(AutomaticRadioButton.Checked == false)
            {
                AutomaticRadioButton.Checked = true;
                ManualRadioButton.Checked = false;
                comboBox1.Enabled = true;
                CustomPathTextBox.Enabled = false;
                // Clearing the path means SaveConfig does not check a folder while automatic
                // generation is selected.
                CustomPathTextBox.Text = "";
            }

        }

        // Update controls as form is shown
        private  void TestConfiguration_Shown(object sender, EventArgs e)
        {
            // Shown fires once, on first display. Later Show calls reach ShowControls through
            // VisibleChanged.
            ShowControls();
        }

        // Update controls as visibility changes
        private  void TestConfiguration_VisibleChanged(object sender, EventArgs e)
        {
            ShowControls();
        }
    }
}
