/*
 * Tests a USB mass-storage disk chosen from a tree of disks and their volumes. It can first wipe
 * and repartition the disk with diskpart (plus format.com on older systems), then repeatedly
 * copies a set of test files onto it and compares them byte by byte. FillVolumesList builds the
 * tree, treeView1_AfterSelect records the chosen disk and drive letter in SelectedDisk and DUT,
 * and Start or Ctrl+Shift+S hands off to RunTests, which resets the counters and runs TestDisk on
 * its own thread. That thread and a one-second System.Timers timer share the counters and the log,
 * and reach the UI only through the BeginInvoke calls in PrintToLog, UpdateResult and
 * TestComplete. TestComplete runs from TestDisk's finally block, restoring the controls and
 * marking the disk as passed or failed for the next tree rebuild.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.Timers;
using FlashBurner;
using DeviceContainer;
using System.IO;
using System.Security.Principal;
using System.Diagnostics;
using Microsoft.Win32.SafeHandles;
using System.Runtime.InteropServices;
using System.Media;
using System.Linq;
using System.Drawing;

namespace FlashBurner
{
    public partial class Test : Form
    {
        private System.Guid DiskGuid = new Guid("53f56307-b6bf-11d0-94f2-00a0c91efb8b");

        /// <summary>
        /// Test settings with their defaults. Being public static, they are shared by every
        /// instance and can be set from other classes without a reference to this form.
        /// IterationsTestDuration with MaxIterationsCount caps the copy/compare loop (5 passes by
        /// default). TimeTestDuration with MaxTestTime lets the progress timer abort the run (10
        /// minutes by default).
        /// </summary>
        public static bool AutomaticFileGeneration = true;
        public static bool InfiniteTestDuration = false;
        public static bool IterationsTestDuration = true;
        public static bool TimeTestDuration = false;

        /// <summary>
        /// QuickFormat adds QUICK to the diskpart format line and /Q to format.com. FileSystem is
        /// matched against "FAT", "NTFS" and "exFAT"; any other text, such as the default, leaves
        /// diskpart on its own default and makes format.com use NTFS. SelectedFileGenerationIndex
        /// is the highest GetTestFileSize index generated, so the default 3 creates four files: 500
        /// KB, 1 MB, 10 MB and 100 MB.
        /// </summary>
        public static bool QuickFormat = true;
        public static string FileSystem = "Use Default File System";
        public static string CustomTestFilesdirectory = "";
        public static int SelectedFileGenerationIndex = 3;
        public static uint MaxIterationsCount = 5;
        public static TimeSpan MaxTestTime = new TimeSpan ( 0, 10, 0 );

        /// <summary>
        /// Delegate signatures used with BeginInvoke, so the test thread can hand log lines,
        /// completion and counter refreshes to the UI thread.
        /// </summary>
        public delegate void LogDelegate ( string Message );
        public delegate void TestCompletedDelegate ( string TestedDisk );
        public delegate void UpdateResultsDelegate ( string Action, object Value );

        /// <summary>
        /// Device paths of disks whose last finished test passed or failed.
        /// TestCompletedDelegateMethod keeps a path in at most one list, and FillVolumesList uses
        /// the lists to pick each disk's icon.
        /// </summary>
        private List<string> PassedDisks = new List<string>();
        private List<string> FailedDisks = new List<string>();


        /// <summary>
        /// UI-side copies of the checkbox states, each updated by its CheckedChanged or Click
        /// handler and read by TestDisk and PrintToLog; the initial true values match the boxes the
        /// designer leaves checked. LocalTestFilesDirectory receives the automatically generated
        /// test files, which are deleted again before the next generation.
        /// </summary>
        private bool TestIsRunning = false;
        private bool StopOnFirstError = true;
        private bool LogToFile = true;
        private bool PartitionNformat = true;
        private bool DataTransferIntegrityTest = true;
        private string LocalTestFilesDirectory = Application.StartupPath + "\\TestFiles";
        /// <summary>
        /// A single configuration window created with the form. The constructor hides it, and both
        /// Config buttons show this same instance instead of creating a new one.
        /// </summary>
        private TestConfiguration TestConfig = new TestConfiguration();

        //*Statistics Variables*/
        private uint CurrentIteration = 0;
        /// <summary>
        /// Set by AbortTestNow to end the copy loop, and to keep copy failures during an abort from
        /// being counted as errors.
        /// </summary>
        private bool AbortTest = false;
        /// <summary>
        /// ElapsedTime is recomputed from StartTime on each timer tick rather than accumulated, so
        /// a late or missed tick does not make the display drift.
        /// </summary>
        private TimeSpan ElapsedTime = new TimeSpan ( 0, 0, 0 );
        private DateTime StartTime = new DateTime();
        private DateTime CurrentTime = new DateTime();

        /// <summary>
        /// Counts every failure in a run: copy, compare, partitioning, missing files or a vanished
        /// device. A count of zero at the end marks the disk as passed.
        /// </summary>
        private uint ErrorsCount = 0;

        //*Disk Controll function variables*/
        private bool EnumerationInProcess = false;

        /*Test function variables*/
        private string DUT = "";
        /// <summary>
        /// SelectedDisk is the disk of the selected tree node; a volume node resolves to its parent
        /// disk. DUT holds only the drive letter of the volume under test, set either by selecting
        /// a volume or, in TestDisk, from the disk's first volume. VolumeIsSelected tells TestDisk
        /// whether DUT already came from the user's selection.
        /// </summary>
        private UsbMassStorageDevice SelectedDisk = null;
        private bool VolumeIsSelected = false;
        /// <summary>
        /// Background thread that runs TestDisk; AbortTestNow aborts it.
        /// </summary>
        private Thread TestThread;

        public Test ()
        {
            // Must run first, because every following line touches controls that it creates.
            InitializeComponent ();

            TestConfig.Visible = false;
            // Default log path on the system drive, for example C:\TUSB926x_TestLog.txt when
            // %SystemDrive% expands to C:.
            LogFileTextBox.Text = Environment.ExpandEnvironmentVariables ( "%SystemDrive%" ) + "\\TUSB926x_TestLog.txt";

            // Nothing is selected yet, so the Start button stays disabled and both info panels
            // stay hidden until treeView1_AfterSelect turns them on.
            StartButton.Enabled = false;
            DiskInfoGroupBox.Visible = false;
            VolumeInfoGroupBox.Visible = false;
            UsbVersionLabel.Text = "";

        }

        /*Fill the volume list*/
        public void FillVolumesList ()
        {
            // Guards against re-entry, because the Application.DoEvents below can dispatch another
            // call to this method while the tree is half built. The finally block clears the flag
            // even when enumeration throws; the exception itself is swallowed and the tree stays
            // partly filled.
            if ( !EnumerationInProcess )
            {
                EnumerationInProcess = true;

                try
                {
                    // The tree is not rebuilt while a test runs, so the node under test and its
                    // Tag objects stay in place. TestCompletedDelegateMethod clears TestIsRunning
                    // and then calls this method again.
                    if ( !TestIsRunning )
                    {
                        treeView1.Nodes.Clear ();
                        // Lets the cleared tree repaint before the device enumeration below.
                        Application.DoEvents ();

                        for ( int i = 0; i < FlashBurner.UsbMassStorageDevices.Count; i++ )
                        {
                            UsbMassStorageDevice Device = FlashBurner.UsbMassStorageDevices[i];

                            TreeNode node = new TreeNode ();
                            node.Text = Device.FriendlyName;
                            node.ImageIndex = 0;
                            node.SelectedImageIndex = 0;

                            // Icon choice by device path: 0 for untested, 1 after a failed test, 2
                            // after a passed one.
                            if ( FailedDisks.Contains ( Device.Path ) )
                            {
                                node.ImageIndex = 1;
                                node.SelectedImageIndex = 1;
                            }
                            if ( PassedDisks.Contains ( Device.Path ) )
                            {
                                node.ImageIndex = 2;
                                node.SelectedImageIndex = 2;
                            }

                            // Disk nodes carry the device object and volume nodes carry the
                            // drive-letter string. treeView1_AfterSelect and GetDiskSize rely on
                            // this two-level layout and on these Tag types.
                            node.Tag = Device;

                            treeView1.Nodes.Add ( node );

                            foreach ( DeviceAccess.VolumeInfo Volume in Device.GetDiskVolumes () )
                            {
                                TreeNode subnode = new TreeNode ();
                                subnode.Text = Volume.DriveLetter + " [" + Volume.VolumeLabel + "]";
                                subnode.Tag = Volume.DriveLetter;

                                node.Nodes.Add ( subnode );
                            }
                        }

                        if ( treeView1.Nodes.Count > 0 )
                        {
                            treeView1.ExpandAll ();
                            // Selecting the first disk fires treeView1_AfterSelect, which enables
                            // Start and fills the disk panel. When there are no devices, the else
                            // branch resets those controls instead.
                            treeView1.SelectedNode = treeView1.Nodes[0];
                        }
                        else
                        {
                            StartButton.Enabled = false;
                            DiskInfoGroupBox.Visible = false;
                            VolumeInfoGroupBox.Visible = false;
                            UsbVersionLabel.Text = "";
                        }
                    }
                }
                catch { }
                finally { EnumerationInProcess = false; }
            }

        }

        /*Auxiliary function*/
        public static String FormatCapacity ( long SizeInBytes )
        {
            // Picks the binary range the size falls in, divides by the matching power of 1024 and
            // prints up to two decimals. For example, 1536 bytes gives "1.5 KB" and 116,903,936
            // bytes gives "111.49 MB". A negative size matches no range, so cap is returned
            // unchanged.
            string cap = "";

            if ( ( SizeInBytes >= 0 ) && ( SizeInBytes < 1024 ) )
            {
                cap = ( (double)SizeInBytes ).ToString ( "#,##0.##" ) + " bytes";
            }
            if ( ( SizeInBytes >= 1024 ) && ( SizeInBytes < 1048576 ) )
            {
                cap = ( ( (double)SizeInBytes ) / 1024 ).ToString ( "#,##0.##" ) + " KB";
            }
            if ( ( SizeInBytes >= 1048576 ) && ( SizeInBytes < 1073741824 ) )
            {
                cap = ( ( (double)SizeInBytes ) / 1024 / 1024 ).ToString ( "#,##0.##" ) + " MB";
            }
            if ( ( SizeInBytes >= 1073741824 ) && ( SizeInBytes < 1099511627776 ) )
            {
                cap = ( ( (double)SizeInBytes ) / 1024 / 1024 / 1024 ).ToString ( "#,##0.##" ) + " GB";
            }
            if ( SizeInBytes >= 1099511627776 )
            {
                cap = ( ( (double)SizeInBytes ) / 1024 / 1024 / 1024 / 1024 ).ToString ( "#,##0.##" ) + " TB";
            }

            return cap;
        }

        /// <summary>
        /// Fills the file with SizeInBytes / 1024 blocks of random bytes, so any remainder below 1
        /// KB is dropped. A request for 1500 bytes writes 1024, and anything under 1024 leaves an
        /// empty file but still returns true. All sizes from GetTestFileSize are multiples of 1024,
        /// so they come out exact.
        /// </summary>
        private bool CreateTestFile ( long SizeInBytes, String FileName )
        {
            int BytesWritten = 0;
            SafeFileHandle FileHandle = null;

            try
            {
                // Disposition 2 recreates the file even if it already exists, so a new generation
                // overwrites old files of the same name.
                FileHandle = FilesAccess.CreateFile ( FileName, (uint)DeviceAccess.DesiredAccess.GenericWrite, FilesAccess.FILE_SHARE_WRITE, IntPtr.Zero, 2 /*CREATE_ALWAYS*/, 0, IntPtr.Zero );

                // An invalid handle or any failed write returns false at once; the finally block
                // still closes the handle in both cases.
                if ( FileHandle.IsInvalid )
                {
                    return false;
                }

                Random RandomGenerator = new Random ();
                byte[] TestBuffer = new byte[1024];

                // The buffer is refilled with new random bytes before every write, so consecutive
                // blocks differ.
                for ( long i = 0; i < ( SizeInBytes / TestBuffer.Length ); i++ )
                {
                    RandomGenerator.NextBytes ( TestBuffer );

                    bool Success = FilesAccess.WriteFile ( FileHandle, TestBuffer, TestBuffer.Length, ref BytesWritten, IntPtr.Zero );

                    if ( !Success )
                    {
                        return false;
                    }
                }
            }
            finally
            {
                if ( FileHandle != null )
                {
                    FileHandle.Close ();
                }
            }

            return true;
        }

        /// <summary>
        /// Writes each line in two places. It is appended to the log file only if that file already
        /// exists (RunTests recreates it at each start). It is also queued to the on-screen log
        /// with BeginInvoke, which returns without waiting, so the test thread is not held up by
        /// the UI. Failures in either step are swallowed, so logging cannot stop a test.
        /// </summary>
        public void PrintToLog ( string Text )
        {
            if ( LogToFile && File.Exists ( LogFileTextBox.Text ) )
            {
                try
                {
                    using ( StreamWriter w = File.AppendText ( LogFileTextBox.Text ) )
                    {
                        w.WriteLine ( Text );
                        w.Flush ();
                    }
                }
                catch { }
            }

            try
            {
                LogDelegate ld = new LogDelegate ( this.PrintLogDelegateMethod );
                textBox1.BeginInvoke ( ld, new object[] { Text } );
            }
            catch { }
        }

        public void PrintLogDelegateMethod ( string Text )
        {
            // Keeps the on-screen log short: once more than 100 lines are shown, the box is
            // cleared before the next line is added, so only the file keeps the full history.
            if ( textBox1.Lines.Length > 100 )
            {
                textBox1.Text = "";
            }

            textBox1.AppendText ( Text + Environment.NewLine );
            textBox1.Refresh ();
        }

        /// <summary>
        /// Called from TestDisk's finally block on the test thread. Only the device path crosses to
        /// the UI thread, where TestCompletedDelegateMethod does the work.
        /// </summary>
        public void TestComplete ( UsbMassStorageDevice TestedDisk )
        {
            this.groupBox1.BeginInvoke ( new TestCompletedDelegate ( this.TestCompletedDelegateMethod ), new object[] { TestedDisk.Path } );
        }

        public void TestCompletedDelegateMethod ( string TestedDisk )
        {
            // Re-enables what RunTests disabled and clears TestIsRunning, so the FillVolumesList
            // call at the end will rebuild the tree.
            groupBox1.Enabled = true;
            groupBox5.Enabled = true;
            LogCheckBox.Enabled = true;
            this.ControlBox = true;
            TestIsRunning = false;
            StartButton.Text = "Start";

            PrintToLog ( "" );
            PrintToLog ( "Done with " + ErrorsCount.ToString () + " errors." );

            // A disk passes only with zero errors. Its path is moved between PassedDisks and
            // FailedDisks so it is never in both; a disk that failed before and now passes loses
            // its failed mark. A pass beeps once, a failure three times, 200 ms apart.
            if ( ErrorsCount == 0 )
            {
                pictureBox1.Image = imageList2.Images[2];
                StatusLabel.Text = "Passed";

                if ( !PassedDisks.Contains ( TestedDisk ) )
                {
                    PassedDisks.Add ( TestedDisk );
                }

                if ( FailedDisks.Contains ( TestedDisk ) )
                {
                    FailedDisks.Remove ( TestedDisk );
                }

                SystemSounds.Beep.Play ();
            }
            else
            {
                pictureBox1.Image = imageList2.Images[3];
                StatusLabel.Text = "Failed!!!";

                if ( PassedDisks.Contains ( TestedDisk ) )
                {
                    PassedDisks.Remove ( TestedDisk );
                }

                if ( !FailedDisks.Contains ( TestedDisk ) )
                {
                    FailedDisks.Add ( TestedDisk );
                }

                SystemSounds.Beep.Play ();
                Thread.Sleep ( 200 );
                SystemSounds.Beep.Play ();
                Thread.Sleep ( 200 );
                SystemSounds.Beep.Play ();
            }

            // Rebuilds the tree so the new pass or fail icon shows; this also reselects the first
            // disk.
            FillVolumesList ();
        }

        /// <summary>
        /// Value is passed along, but the handler reads the counters itself. The labels therefore
        /// show the values current when the UI thread runs the call, not when it was queued.
        /// </summary>
        public void UpdateResult ( string Action, object Value )
        {
            this.groupBox1.BeginInvoke ( new UpdateResultsDelegate ( this.UpdateResultDelegateMethod ), new object[] { Action, Value } );
        }

        public void UpdateResultDelegateMethod ( string Action, object Value )
        {

            // Action names must match exactly; an unknown name falls to default and only pumps
            // messages.
            switch ( Action )
            {
                case "UpdateIterationNumber":
                    IterationLabel.Text = ( CurrentIteration ).ToString ( "#,##0" );
                    break;
                case "UpdateErrorsNumber":
                    ErrorsLabel.Text = ( ErrorsCount ).ToString ( "#,##0" );
                    break;
                case "UpdateElapsedTime":
                    // Shows hours, minutes and seconds with two digits each, so 1 h 5 min 9 s
                    // reads "01 : 05 : 09". Only the Hours component is used, so the display wraps
                    // to 00 after a full day.
                    ElapsedTimeLabel.Text = ElapsedTime.Hours.ToString ( "d2" ) + " : " + ElapsedTime.Minutes.ToString ( "d2" ) + " : " + ElapsedTime.Seconds.ToString ( "d2" );
                    break;
                default:
                    break;
            }

            Application.DoEvents ();

        }

        /// <summary>
        /// Paints every node white, recursing through child nodes, so only the newly selected node
        /// keeps the gray highlight.
        /// </summary>
        private void ClearBackColor ()
        {
            TreeNodeCollection nodes = treeView1.Nodes;
            foreach ( TreeNode n in nodes )
            {
                n.BackColor = Color.White;
                ClearRecursive ( n );
            }
        }

        private void ClearRecursive ( TreeNode treeNode )
        {
            foreach ( TreeNode tn in treeNode.Nodes )
            {
                tn.BackColor = Color.White;
                ClearRecursive ( tn );
            }
        }

        /// <summary>
        /// Body of the test thread. It runs partition creation and formatting, then the
        /// copy/compare loop, each only if its checkbox was ticked. A failing step counts an error
        /// and returns early. The finally block reports completion and stops the one-second
        /// progress timer on every exit path, including an abort.
        /// </summary>
        private void TestDisk ()
        {
            System.Timers.Timer ProgressTimer = new System.Timers.Timer ( 1000 );
            ProgressTimer.Elapsed += new ElapsedEventHandler ( ProgressTimer_Elapsed );

            // Local copy, so selecting another node during the run does not change which disk is
            // tested or reported.
            UsbMassStorageDevice TestedDisk = SelectedDisk;

            try
            {
                // The major version of diskpart.exe decides the path below. Version 6 or higher
                // lets diskpart format the new partition itself; lower versions fall back to
                // format.com once diskpart has created the partition.
                FileVersionInfo fvInfo = FileVersionInfo.GetVersionInfo ( Path.Combine ( Environment.SystemDirectory, "diskpart.exe" ) );

                /************ PARTITION CREATION & FORMAT ***************/

                if ( PartitionNformat )
                {
                    Process myProcess;
                    string formatArgs = "";
                    string diskpartScript = "";

                    //********* Format Options **************
                    if ( ( FileSystem == "FAT" ) || ( FileSystem == "NTFS" ) || ( FileSystem == "exFAT" ) )
                    {
                        // Builds both option strings from the settings. For example, FileSystem
                        // "FAT" with QuickFormat gives " FS=FAT QUICK" for diskpart and "
                        // /FS:FAT32 /Q" for format.com.
                        diskpartScript += " FS=" + FileSystem;

                        if ( FileSystem == "FAT" )
                        {
                            formatArgs += " /FS:FAT32";
                        }
                        else
                        {
                            formatArgs += " /FS:" + FileSystem;
                        }
                    }
                    else
                    {
                        formatArgs +=" /FS:NTFS";
                    }

                    if ( QuickFormat )
                    {
                        diskpartScript += " QUICK";
                        formatArgs += " /Q";
                    }

                    //************* Dismounting Volumes **************
                    PrintToLog ( "Dismounting the current volumes on your disk..." );

                    // Volumes are dismounted and partitions removed before diskpart creates a
                    // fresh partition. A failure here is logged with the last Win32 error code,
                    // and the run continues.
                    bool DismountsuccessValue = TestedDisk.DismountDiskVolumes ();

                    if ( !DismountsuccessValue )
                    {
                        PrintToLog ( "(" + Marshal.GetLastWin32Error () + "): Unable to dismount the volumes on your disk. Please make sure your disk is not being used by another application and try again." );
                        PrintToLog ( "" );
                    }

                    PrintToLog ( "Dismount volumes succeeded." );
                    PrintToLog ( "" );

                    //************* Remove Partitions ****************
                    PrintToLog ( "Removing current partitions on your disk..." );
                    bool RemovesuccessValue = TestedDisk.RemoveDiskPartitions ();

                    if ( !RemovesuccessValue )
                    {
                        PrintToLog ( "(" + Marshal.GetLastWin32Error () + "): Unable to remove the current partitions on your disk. Please make sure your disk is not being used by another application and try again." );
                        PrintToLog ( "" );
                    }

                    PrintToLog ( "Remove partitions succeeded." );
                    PrintToLog ( "" );

                    /************* Partition Creation and Format with diskpart For W7 Format choice ***************/
                    Thread.Sleep ( 500 );
                    // Snapshot of the drive roots, taken after a 500 ms pause and before the new
                    // partition gets a letter. The older-system branch compares against it to find
                    // the newly assigned drive.
                    string[] LogicalDrives1 = Environment.GetLogicalDrives ();

                    PrintToLog ( "Creating partition and formatting..." );
                    if ( !QuickFormat )
                    {
                        PrintToLog ( "You didn't selected quick format, so this operation might take several minutes. Please be patient..." );
                    }

                    //Create the script file for diskpart
                    string file = Application.StartupPath + "\\ScriptInstructions.txt";
                    // Script for diskpart: select the disk by number, create one primary
                    // partition, format it when supported, then assign a drive letter. For
                    // example: "select disk 2", "create partition primary", "format FS=NTFS
                    // QUICK", "assign".
                    List<string> ListDiskpartScript = new List<string> ();
                    ListDiskpartScript.Add ( "select disk " + TestedDisk.DiskNumber );
                    ListDiskpartScript.Add ( "create partition primary" );
                    //When OS W7, it can do the format by itself
                    if ( fvInfo.FileMajorPart >= 6 )
                    {
                        ListDiskpartScript.Add ( "format" + diskpartScript );
                    }
                    ListDiskpartScript.Add ( "assign" );

                    string[] StringArray = ListDiskpartScript.ToArray ();
                    File.WriteAllLines ( file, StringArray );

                    ProcessStartInfo DiskpartProcessInfo = new ProcessStartInfo ();

                    DiskpartProcessInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    DiskpartProcessInfo.FileName = "diskpart";
                    DiskpartProcessInfo.Arguments = "/s \"" + file + "\"";

                    Application.DoEvents ();

                    int DiskpartExitCode = -1;
                    string TextDiskpart = "";
                    // Blocks the test thread until diskpart exits; only exit code 0 counts as
                    // success.
                    using ( myProcess = Process.Start ( DiskpartProcessInfo ) )
                    {
                        myProcess.WaitForExit ();
                        DiskpartExitCode = myProcess.ExitCode;
                    }

                    if ( DiskpartExitCode == 0 )
                    {

                        /*Older systems: format the new partition with format.com*/
                        if ( fvInfo.FileMajorPart < 6 )
                        {
                            // The two flags allow three polls, two seconds apart, for a new drive
                            // letter. The first miss clears ExitWhile, the second clears
                            // ExitAllWhile, and the third logs that no drive was found, counts an
                            // error and returns.
                            bool ExitAllWhile = true;
                            bool ExitWhile = true;

                            while ( true )
                            {
                                Thread.Sleep ( 2000 );
                                string[] LogicalDrives2 = Environment.GetLogicalDrives ();
                                string NewDriveLetter = "";

                                foreach ( string TestDrive in LogicalDrives2 )
                                {
                                    // Any root missing from the earlier snapshot is taken as the
                                    // new partition; if several appear, the last one listed wins.
                                    if ( !LogicalDrives1.Contains ( TestDrive ) )
                                    {
                                        NewDriveLetter = TestDrive;
                                    }
                                }

                                if ( NewDriveLetter != "" )
                                {
                                    ProcessStartInfo myProcessInfo = new ProcessStartInfo ();
                                    myProcessInfo.WindowStyle = ProcessWindowStyle.Hidden;
                                    myProcessInfo.UseShellExecute = false;
                                    myProcessInfo.RedirectStandardOutput = true;
                                    myProcessInfo.RedirectStandardInput = true;

                                    myProcessInfo.FileName = Environment.SystemDirectory + "\\format.com";
                                    // Formats by drive letter with an empty volume label, for
                                    // example "E:" + " /FS:NTFS /Q" + " /X /V: ".
                                    myProcessInfo.Arguments = NewDriveLetter.Substring ( 0, 1 ) + ":" + formatArgs + " /X /V: ";

                                    Application.DoEvents ();

                                    int FormatExitCode = -1;
                                    string text = "";

                                    using ( myProcess = Process.Start ( myProcessInfo ) )
                                    {
                                        Thread.Sleep ( 1000 );
                                        // After a one-second wait, a "y" line on redirected
                                        // standard input answers format.com's confirmation prompt.
                                        // Its output is read after exit, so it can be logged on
                                        // failure.
                                        StreamWriter myStreamWriter = myProcess.StandardInput;
                                        //The format application waits for a y/n from user.
                                        //So it sends a y and Entar character to it using the Standard input stream
                                        myStreamWriter.WriteLine ( "y" );
                                        myProcess.WaitForExit ();
                                        FormatExitCode = myProcess.ExitCode;

                                        text = myProcess.StandardOutput.ReadToEnd ();
                                    }

                                    // Success leaves the polling loop; failure logs format.com's
                                    // output, counts an error and ends the test.
                                    if ( FormatExitCode == 0 )
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        PrintToLog ( "Partition formatting failed." );
                                        PrintToLog ( "" );
                                        PrintToLog ( text );

                                        ErrorsCount++;
                                        UpdateResult ( "UpdateErrorsNumber", null );

                                        return;
                                    }
                                }

                                if ( ExitAllWhile )
                                {
                                    if ( ExitWhile )
                                    {
                                        ExitWhile = false;
                                    }
                                    else
                                    {
                                        ExitAllWhile = false;
                                    }
                                }
                                else
                                {
                                    PrintToLog ( "No drive to format was found" );

                                    ErrorsCount++;
                                    UpdateResult ( "UpdateErrorsNumber", null );

                                    return;
                                }
                            }
                        }

                        //********************
                        PrintToLog ( "Partition creation and formatting succeeded." );
                        PrintToLog ( "" );
                        PrintToLog ( TextDiskpart );

                    }
                    else
                    {
                        PrintToLog ( "Partition creation and formatting failed." );
                        PrintToLog ( "" );

                        ErrorsCount++;
                        UpdateResult ( "UpdateErrorsNumber", null );

                        return;
                    }
                }

                /************ VALIDATE THE DATA TRANSFER INTEGRITY ***************/
                if ( DataTransferIntegrityTest )
                {
                    // When partitions were just recreated, or a whole disk rather than a volume
                    // was picked, DUT is taken from the disk's first volume; otherwise the user's
                    // selected volume stays the target. A disk with no volumes shows a message,
                    // counts an error and ends the test.
                    if ( PartitionNformat || ( !VolumeIsSelected ) )
                    {
                        List<DeviceAccess.VolumeInfo> Volumes = TestedDisk.GetDiskVolumes ();

                        if ( Volumes.Count > 0 )
                        {
                            DUT = Volumes[0].DriveLetter.Substring ( 0, 1 );
                        }
                        else
                        {
                            MessageBox.Show ( "No volume was found on the selected disk", "No volumes to test", MessageBoxButtons.OK, MessageBoxIcon.Error );
                            ErrorsCount++;
                            UpdateResult ( "UpdateErrorsNumber", null );
                            return;
                        }
                    }

                    string TestFilesDirectory = "";

                    // GetTestDirectory either generates files locally or validates the custom
                    // folder, and returns the folder to copy from. The checks below still guard
                    // against that folder vanishing or being empty.
                    if ( GetTestDirectory ( ref TestFilesDirectory ) )
                    {

                        if ( Directory.Exists ( TestFilesDirectory ) )
                        {
                            DirectoryInfo TestDirectoryInfo = new DirectoryInfo ( TestFilesDirectory );

                            FileInfo[] TestFiles = TestDirectoryInfo.GetFiles ();

                            if ( TestFiles.Length > 0 )
                            {
                                // Timing starts here, so file generation is not counted as test
                                // time.
                                StartTime = DateTime.Now;
                                ProgressTimer.Start ();

                                // Each pass copies every file to the root of the test drive,
                                // overwriting the previous copy, then compares each copy against
                                // its source. The loop ends on abort, when the drive root
                                // disappears, after MaxIterationsCount passes when iteration
                                // limiting is on, or after an error when StopOnFirstError is set.
                                while ( !AbortTest )
                                {
                                    if ( Directory.Exists ( DUT + ":\\" ) )
                                    {
                                        CurrentIteration++;

                                        // The counter rises before the check. With
                                        // MaxIterationsCount 5, passes 1 to 5 run and the sixth
                                        // increment breaks out, while the label still shows 5
                                        // because it is updated only after the check. Errors are
                                        // checked at the start of the next pass, so a pass with an
                                        // error still finishes its comparisons.
                                        if ( ( IterationsTestDuration && ( CurrentIteration > MaxIterationsCount ) ) || ( StopOnFirstError && ( ErrorsCount > 0 ) ) )
                                        {
                                            break;
                                        }

                                        UpdateResult ( "UpdateIterationNumber", null );

                                        PrintToLog ( "" );
                                        PrintToLog ( "===> Iteration #: " + ( CurrentIteration ).ToString ( "#,##0" ) + " ===> Error Count = " + ErrorsCount.ToString ( "#,##0" ) );
                                        PrintToLog ( "" );

                                        bool Error = false;

                                        PrintToLog ( "Copying Test Files. From " + TestFilesDirectory + " To " + DUT + ":\\" );

                                        foreach (FileInfo File in TestFiles)
                                        {
                                            string SourceFile = File.Directory + "\\" + File.Name;
                                            string DestinationFile = DUT + ":\\" + File.Name;

                                            try
                                            {
                                                System.IO.File.Copy(SourceFile, DestinationFile, true);
                                            }
                                            catch
                                            {
                                                // Copy errors during an abort are not counted, so a
                                                // user stop does not mark the disk as failed.
                                                if (!AbortTest)
                                                {
                                                    PrintToLog("Error copying " + SourceFile + " file.");

                                                    ErrorsCount++;
                                                    UpdateResult("UpdateErrorsNumber", null);

                                                    Error = true;
                                                }
                                            }
                                        }

                                        if (!Error)
                                        {
                                            PrintToLog("Success.");
                                        }

                                        Error = false;

                                        PrintToLog("Comparing Files… ");

                                        foreach (FileInfo File in TestFiles)
                                        {
                                            string SourceFile = File.Directory + "\\" + File.Name;
                                            string DestinationFile = DUT + ":\\" + File.Name;

                                            // Every file is compared even after a mismatch, so one
                                            // pass can add several errors.
                                            if (!CompareFiles(SourceFile, DestinationFile))
                                            {
                                                PrintToLog("Error: Files are different. (" + SourceFile + ", " + DestinationFile + ")");

                                                ErrorsCount++;
                                                UpdateResult("UpdateErrorsNumber", null);

                                                Error = true;
                                            }
                                        }
                                        if (!Error)
                                        {
                                            PrintToLog("Files are identical.");
                                        }
                                    }
                                    else
                                    {
                                        // If the drive root vanishes, for example because the
                                        // device was unplugged, one error is counted and the loop
                                        // ends.
                                        PrintToLog("");
                                        PrintToLog("Test device is no longer available");

                                        ErrorsCount++;
                                        UpdateResult("UpdateErrorsNumber", null);

                                        break;
                                    }
                                }
                            }
                            else
                            {
                                PrintToLog("The selected directory is empty. Please note that the content of the selected directory will be used to test file transfers into your disk drive.\n\nPlease select a non-empty directory.");

                                ErrorsCount++;
                                UpdateResult("UpdateErrorsNumber", null);
                            }
                        }
                        else
                        {
                            PrintToLog ( "Source directory containing your test files does not exist. " + TestFilesDirectory );

                            ErrorsCount++;
                            UpdateResult ( "UpdateErrorsNumber", null );
                        }
                    }
                    else
                    {
                        PrintToLog ( "Unable to get the directory containing your test files." );

                        ErrorsCount++;
                        UpdateResult ( "UpdateErrorsNumber", null );
                    }
                }

            }
            finally
            {
                TestComplete ( TestedDisk );
                ProgressTimer.Stop ();
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread every second while the copy loop runs. With time-limited
        /// testing, it aborts the test thread once MaxTestTime (10 minutes by default) has elapsed.
        /// </summary>
        private void ProgressTimer_Elapsed ( object sender, ElapsedEventArgs e )
        {
            CurrentTime = DateTime.Now;

            ElapsedTime = ( CurrentTime - StartTime );

            UpdateResult ( "UpdateElapsedTime", null );

            if ( TimeTestDuration )
            {
                if ( ElapsedTime >= MaxTestTime )
                {
                    AbortTestNow ();
                }
            }
        }

        /// <summary>
        /// Size of the generated file with this index, in powers of 1024: 0 is 500 KB (512,000
        /// bytes), 1 is 1 MB, 2 is 10 MB, 3 is 100 MB, 4 is 1 GB and 5 is 10 GB. Any other index
        /// gives 1024 bytes.
        /// </summary>
        private long GetTestFileSize ( int index )
        {
            long sizeInBytes = 1024;

            switch ( index )
            {
                case 0:
                    sizeInBytes = sizeInBytes * 500;
                    break;
                case 1:
                    sizeInBytes = sizeInBytes * 1024;
                    break;
                case 2:
                    sizeInBytes = sizeInBytes * 10240;
                    break;
                case 3:
                    sizeInBytes = sizeInBytes * 102400;
                    break;
                case 4:
                    sizeInBytes = sizeInBytes * 1048576;
                    break;
                case 5:
                    sizeInBytes = sizeInBytes * 1048576 * 10;
                    break;
                default:
                    break;
            }

            return sizeInBytes;
        }

        /// <summary>
        /// Returns true and sets TestDirectory only when a usable source folder exists and the
        /// drives have room; each other path logs or shows a message box and returns false. The
        /// test drive root must exist first; if it does not, false is returned without any message.
        /// </summary>
        private bool GetTestDirectory ( ref string TestDirectory )
        {
            bool TestDirectoryFound = false;

            if ( Directory.Exists ( DUT + ":\\" ) )
            {
                DriveInfo DUTInfo = new DriveInfo ( DUT );
                long TestFileSize = 0;

                if ( AutomaticFileGeneration )
                {
                    /*Testing File Generation*/
                    #region

                    for ( int i = 0; i <= SelectedFileGenerationIndex; i++ )
                    {
                        // The total to generate is the sum over indices 0 to
                        // SelectedFileGenerationIndex: 116,903,936 bytes for the default of 3.
                        TestFileSize = TestFileSize + GetTestFileSize ( i );
                    }

                    if ( Directory.Exists ( LocalTestFilesDirectory ) )
                    {
                        try
                        {
                            // Old generated files are deleted before new ones are made. If
                            // deletion fails, for example because a file is still open, the method
                            // stops here.
                            Directory.Delete ( LocalTestFilesDirectory, true );
                        }
                        catch
                        {
                            PrintToLog ( "" );
                            PrintToLog ( "Unable to remove previously generated test files. The directory might still be in use from a previous test." );
                            PrintToLog ( "Please check you are not accessing any of the test files and try again." );
                            PrintToLog ( "" );
                            return false;
                        }
                    }

                    // The local free-space check uses the drive whose letter begins the
                    // application's startup path.
                    DriveInfo LocalDriveInfo = new DriveInfo ( Application.StartupPath.Substring ( 0, 1 ) );

                    PrintToLog ( "Local drive available space: " + FormatCapacity ( LocalDriveInfo.AvailableFreeSpace ) );
                    PrintToLog ( "Test drive available space: " + FormatCapacity ( DUTInfo.AvailableFreeSpace ) );
                    PrintToLog ( "" );

                    // Both the test drive and the local drive must hold the full total before any
                    // file is generated.
                    if ( DUTInfo.AvailableFreeSpace >= TestFileSize )
                    {
                        if ( LocalDriveInfo.AvailableFreeSpace >= TestFileSize )
                        {
                            string TempFileHeader = "TempFile_";
                            bool GenerationSucceeded = false;

                            PrintToLog ( "Test files generation process started..." );
                            PrintToLog ( "" );
                            PrintToLog ( "Creating a directory on your local drive to store temporary test files: " + Application.StartupPath + "\\TestFiles" );
                            PrintToLog ( "" );

                            Directory.CreateDirectory ( LocalTestFilesDirectory );

                            for ( int i = 0; i <= SelectedFileGenerationIndex; i++ )
                            {
                                long FileSize = GetTestFileSize ( i );

                                // Files are named TempFile_000.test, TempFile_001.test and so on,
                                // with the index padded to three digits.
                                string FileName = LocalTestFilesDirectory + "\\" + TempFileHeader + i.ToString ( "d3" ) + ".test";

                                PrintToLog ( "Creating TestFile: " + FileName.Substring ( FileName.LastIndexOf ( "\\" ) ) + " (" + FileSize.ToString ( "#,##0.##" ) + " bytes)" );

                                if ( CreateTestFile ( FileSize, FileName ) )
                                {
                                    PrintToLog ( "File Creation Succeeded." );
                                    GenerationSucceeded = true;
                                }
                                else
                                {
                                    PrintToLog ( "File Creation Failed." );
                                }
                            }

                            // Generation counts as successful if at least one file was created,
                            // even if others failed.
                            if ( !GenerationSucceeded )
                            {
                                PrintToLog ( "Unable to generate the necessary test files." );
                            }
                            else
                            {
                                TestDirectoryFound = true;
                                TestDirectory = LocalTestFilesDirectory;
                            }
                        }
                        else
                        {
                            MessageBox.Show ( "There's not enough space on your local drive (" + LocalTestFilesDirectory + ") to generate your test files. Minimum space required = " + FormatCapacity ( TestFileSize ) + ".\n\n Please make sure you have enough available free space or config your \"Data Transfer Integrity Testing\" to generate smaller files.", "Not Enough Free Space", MessageBoxButtons.OK, MessageBoxIcon.Warning );
                        }
                    }
                    else
                    {
                        MessageBox.Show ( "There's not enough space on your test drive (" + DUT + ":\\) for the generated test files. Minimum space required = " + FormatCapacity ( TestFileSize ) + ".\n\n Please make sure you have enough available free space or config your \"Data Transfer Integrity Testing\" to generate smaller files.", "Not Enough Free Space", MessageBoxButtons.OK, MessageBoxIcon.Warning );
                    }
                    #endregion
                }
                else
                {
                    /*Using Custom Directory*/
                    #region
                    if ( Directory.Exists ( CustomTestFilesdirectory ) )
                    {
                        DirectoryInfo TestFilesDirectory = new DirectoryInfo ( CustomTestFilesdirectory );

                        FileInfo[] TestFiles = TestFilesDirectory.GetFiles ();

                        TestFileSize = 0;

                        foreach ( FileInfo TestFile in TestFiles )
                        {
                            TestFileSize = TestFileSize + TestFile.Length;
                        }

                        // A custom folder must hold at least 512,000 bytes in its top-level files;
                        // subfolders are not counted. The test drive must also have room for all
                        // of those files.
                        if ( TestFileSize >= 1024 * 500 )
                        {
                            if ( DUTInfo.AvailableFreeSpace >= TestFileSize )
                            {
                                TestDirectoryFound = true;
                                TestDirectory = CustomTestFilesdirectory;
                            }
                            else
                            {
                                MessageBox.Show ( "There's not enough space on your test drive to copy the required test files. Minimum space required = " + FormatCapacity ( TestFileSize ), "Not enough space on your test drive", MessageBoxButtons.OK, MessageBoxIcon.Warning );
                            }
                        }
                        else
                        {
                            MessageBox.Show ( "Total size of your test directory content must be at least greater than " + FormatCapacity ( 1024 * 500 ) + "\n\n Please select a different folder from the \"Test Files\" group box or add more files in it.", "Test files size is too small", MessageBoxButtons.OK, MessageBoxIcon.Warning );
                        }
                    }
                    else
                    {
                        MessageBox.Show ( "The selected directory no longer exists.", "Test files directory does not exist", MessageBoxButtons.OK, MessageBoxIcon.Warning );
                    }
                    #endregion
                }
            }

            return TestDirectoryFound;

        }

        /// <summary>
        /// Compares byte by byte until a mismatch or until either file ends. Files of different
        /// length differ: "abc" against "abcd" reads -1 against 'd' at the fourth byte. A missing
        /// file, one that another program holds open for writing, or a read exception also returns
        /// false. Both files are opened for reading only, so read-only copies compare too.
        /// </summary>
        private bool CompareFiles ( string file1, string file2 )
        {
            int file1byte;
            int file2byte;
            FileStream fs1 = null;
            FileStream fs2 = null;
            bool AreEqual = true;

            try
            {
                // Make sure both files exist.
                if ( File.Exists ( file1 ) && File.Exists ( file2 ) )
                {
                    // Open the two files.
                    using ( fs1 = new FileStream ( file1, FileMode.Open, FileAccess.Read ) )
                    using ( fs2 = new FileStream ( file2, FileMode.Open, FileAccess.Read ) )
                    {
                        // The mismatch check comes before the loop condition, so two files that
                        // end together leave AreEqual true; two empty files compare equal on the
                        // first read.
                        do
                        {
                            // Read one byte from each file.
                            try
                            {
                                file1byte = fs1.ReadByte ();
                                file2byte = fs2.ReadByte ();
                            }
                            catch
                            {
                                return false;
                            }

                            if ( file1byte != file2byte )
                            {
                                AreEqual = false;
                                break;
                            }

                        }
                        while ( ( file1byte != -1 ) && ( file2byte != -1 ) );
                    }
                }
                else
                {
                    PrintToLog ( "Error comparing files." );

                    return false;
                }
            }
            catch ( IOException e )
            {
                PrintToLog ( "Error comparing files. " + e.Message );

                return false;
            }

            return AreEqual;
        }

        /// <summary>
        /// Toggles between starting and stopping; the Start button and Ctrl+Shift+S both land here.
        /// Stopping aborts the test thread and resets the status right away. TestDisk's finally
        /// block still queues its completion, which then marks the disk and restores the controls.
        /// </summary>
        void Start ()
        {
            if ( !TestIsRunning )
            {
                TestIsRunning = true;
                StartButton.Text = "Stop";
                Application.DoEvents ();
                RunTests ();
            }
            else
            {
                AbortTestNow ();

                pictureBox1.Image = imageList2.Images[0];
                StatusLabel.Text = "Stopped";
                TestIsRunning = false;
                StartButton.Text = "Start";
            }
        }

		/// <summary>
		/// Prepares a run on the UI thread and starts TestDisk. The log file is recreated first,
		/// holding one empty line, because PrintToLog only appends to a file that already exists.
		/// If that fails, the user can continue without the file or cancel; cancelling restores the
		/// controls and clears TestIsRunning.
		/// </summary>
		void RunTests()
		{
			/*Overwriting the log file*/
			if (LogToFile)
			{
				try
				{
					if ( File.Exists(LogFileTextBox.Text) )
					{
						File.Delete (LogFileTextBox.Text );
					}

					string[] EmptyString = new string[] { "" };

					File.WriteAllLines ( LogFileTextBox.Text, EmptyString );
				}
				catch (Exception e)
				{
					if (MessageBox.Show(this, e.Message + "\nUnable to create the selected log file. Would you like to continue without logging this test?", "Cannot create log file.", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						LogCheckBox.Checked = false;
					}
					else
					{
						groupBox1.Enabled = true;
						groupBox5.Enabled = true;
						LogCheckBox.Enabled = true;
						this.ControlBox = true;
						TestIsRunning = false;
						StartButton.Text = "Start";
						return;
					}
				}
			}

			// A selected node is required. Counters and labels are reset, and disk selection, test
			// options, the log checkbox and the close box are disabled until
			// TestCompletedDelegateMethod enables them again.
			if (treeView1.SelectedNode != null)
			{
				textBox1.Text = "";
				AbortTest = false;
				CurrentIteration = 0;
				ErrorsCount = 0;

				ErrorsLabel.Text = "0";
				IterationLabel.Text = "0";
				ElapsedTimeLabel.Text = "00 : 00 : 00";

				pictureBox1.Image = imageList2.Images[1];
				StatusLabel.Text = "Running";

				groupBox1.Enabled = false;
				groupBox5.Enabled = false;
				LogCheckBox.Enabled = false;
				this.ControlBox = false;

				TestThread = new Thread(TestDisk);
				TestThread.Start();
			}
			else
			{
				MessageBox.Show("Please select a volume to test first", "Select a volume to test", MessageBoxButtons.OK, MessageBoxIcon.Information);
				groupBox1.Enabled = true;
				groupBox5.Enabled = true;
				LogCheckBox.Enabled = true;
				this.ControlBox = true;
				TestIsRunning = false;
				StartButton.Text = "Start";
			}
		}

		/// <summary>
		/// Reports the size of the disk behind the selected node, with a volume node resolving to
		/// its parent disk. Returns false and shows a message when nothing is selected, or when a
		/// node deeper than a volume is selected.
		/// </summary>
		bool GetDiskSize(ref long DiskSize)
		{
			bool HasDiskSize = false;

			if (treeView1.SelectedNode != null)
			{
				if ((treeView1.SelectedNode.Level >= 0) && (treeView1.SelectedNode.Level <= 1))
				{
					UsbMassStorageDevice Disk = null;

					if (treeView1.SelectedNode.Level == 1)
					{//Volume level
						Disk = (UsbMassStorageDevice)treeView1.SelectedNode.Parent.Tag;
					}
					else
					{//Disk level
						if (treeView1.SelectedNode.Level == 0)
						{
							Disk = (UsbMassStorageDevice)treeView1.SelectedNode.Tag;
						}
					}

					DiskSize = Disk.DiskSize;
					HasDiskSize = true;
				}
				else
				{
					MessageBox.Show("Please select a valid device first", "Select a valid device", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			else
			{
				MessageBox.Show("Please select a device first", "Select a device", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}

			return HasDiskSize;
		}

		/// <summary>
		/// Sets AbortTest before aborting, so the test thread's copy error handler does not count
		/// errors while unwinding. The abort unwinds TestDisk through its finally block, and
		/// DoEvents then lets queued UI updates run.
		/// </summary>
		private void AbortTestNow()
		{
			if (TestThread != null)
			{
				AbortTest = true;
				TestThread.Abort();
			}

			Application.DoEvents();
		}

        /// <summary>
        /// Updates the panels for the new selection. A disk node shows the disk geometry and clears
        /// VolumeIsSelected. A volume node sets SelectedDisk to its parent disk and DUT to the
        /// first character of its drive-letter tag, then shows the volume's format, type and space.
        /// </summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (treeView1.SelectedNode != null)
            {
                ClearBackColor();
                treeView1.SelectedNode.BackColor = Color.LightGray;

                StartButton.Enabled = true;
                DiskInfoGroupBox.Visible = true;
                VolumeInfoGroupBox.Visible = true;

                if (treeView1.SelectedNode.Level == 0)
                {
                    DiskInfoGroupBox.Visible = true;
                    VolumeInfoGroupBox.Visible = false;

                    SelectedDisk = (UsbMassStorageDevice)treeView1.SelectedNode.Tag;
                    VolumeIsSelected = false;

                    DiskSizeLabel.Text = FormatCapacity(SelectedDisk.DiskSize);
                    CylindersLabel.Text = SelectedDisk.Cylinders.ToString("#,##0");
                    TracksLabel.Text = SelectedDisk.TracksPerCylinder.ToString("#,##0");
                    SectorsLabel.Text = SelectedDisk.SectorsPerTrack.ToString("#,##0");
                    BytesLabel.Text = SelectedDisk.BytesPerSector.ToString("#,##0");
                }

                if (treeView1.SelectedNode.Level == 1)
                {
                    DiskInfoGroupBox.Visible = false;
                    VolumeInfoGroupBox.Visible = true;
                    SelectedDisk = (UsbMassStorageDevice)treeView1.SelectedNode.Parent.Tag;
                    DUT = treeView1.SelectedNode.Tag.ToString().Substring(0, 1);
                    VolumeIsSelected = true;

                    DriveInfo DUTInfo = new DriveInfo(DUT);

                    VolumeSize.Text = FormatCapacity(DUTInfo.TotalSize);
                    FormatLabel.Text = DUTInfo.DriveFormat;
                    DriveTypeLabel.Text = DUTInfo.DriveType.ToString();
                    // Used space is total size minus total free space, so 8 GB total with 3 GB
                    // free shows "5 GB".
                    UsedSpaceLabel.Text = FormatCapacity(DUTInfo.TotalSize - DUTInfo.TotalFreeSpace);
                    FreeSpaceLabel.Text = FormatCapacity(DUTInfo.TotalFreeSpace);
                }
            }
            else
            {
                StartButton.Enabled = false;
                DiskInfoGroupBox.Visible = false;
                VolumeInfoGroupBox.Visible = false;
                UsbVersionLabel.Text = "";
                USBlogoPictureBox.Image = null;
            }
        }

		/// <summary>
		/// Wired to the Start button's Click event in the designer.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			Start();
		}

		private void StopButton_Click(object sender, EventArgs e)
		{
			AbortTestNow ();
			pictureBox1.Image = imageList2.Images[0];
			StatusLabel.Text = "Stopped";
		}

		private void textBox1_TextChanged(object sender, EventArgs e)
		{
			// Keeps the newest log line in view; DoEvents lets the box repaint while lines arrive
			// in bursts.
			textBox1.ScrollToCaret();
			textBox1.Refresh();
			Application.DoEvents();
		}

		private void checkBox1_CheckedChanged(object sender, EventArgs e)
		{
			// The copy loop reads this at the start of each pass, so changing the box mid-run
			// takes effect from the next pass.
			StopOnFirstError = checkBox1.Checked;
		}

		private void openFileDialog1_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The dialog accepts names of files that do not exist yet; choosing one turns file
			// logging on.
			LogFileTextBox.Text = openFileDialog1.FileName;

			if (LogFileTextBox.Text != "")
			{
				LogCheckBox.Checked = true;
				LogToFile = true;
			}
		}

		/// <summary>
		/// The designer turns AutoCheck off, so a click does not toggle the box by itself. A
		/// checked box is unchecked here and file logging stops; an unchecked box opens the file
		/// dialog, and only openFileDialog1_FileOk checks it again.
		/// </summary>
		private void LogCheckBox_Click(object sender, EventArgs e)
		{
			if (LogCheckBox.Checked)
			{
				LogCheckBox.Checked = false;
				LogToFile = false;
			}
			else
			{
				openFileDialog1.ShowDialog();
			}
		}

		private void FileTransferConfigButton_Click(object sender, EventArgs e)
		{
			long DiskSize = 0;

			if (GetDiskSize(ref DiskSize))
			{
				// ControlsIndex 1 here versus 0 in PartitionConfigButton_Click. Both pass the
				// selected disk's size and show the shared TestConfig window.
				TestConfig.ControlsIndex = 1;
				TestConfig.DiskSize = DiskSize;
				TestConfig.Show();
			}
		}

		private void Test_KeyUp(object sender, KeyEventArgs e)
		{
			// KeyPreview is on in the designer, so the form sees this key even when a child
			// control has focus.
			Keys KeyData = e.KeyCode;

			if (KeyData == Keys.S )
			{
				if (e.Control && e.Shift)
				{
					e.Handled = true;
					Start();
				}
			}

		}

		private void PartitionConfigButton_Click(object sender, EventArgs e)
		{
			long DiskSize = 0;

			if (GetDiskSize(ref DiskSize))
			{
				// ControlsIndex 0 for the partition settings; otherwise this matches
				// FileTransferConfigButton_Click.
				TestConfig.ControlsIndex = 0;
				TestConfig.DiskSize = DiskSize;
				TestConfig.Show();
			}
		}

		private void PartitionCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			// Read by TestDisk when the run starts; the box's group is disabled during a run, so
			// the value cannot change mid-test.
			PartitionNformat = PartitionCheckBox.Checked;
		}

		private void DataIntegrityTestCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			// Read by TestDisk when the run starts; like PartitionCheckBox, it is disabled while a
			// test runs.
			DataTransferIntegrityTest = DataIntegrityTestCheckBox.Checked;
		}

        private void Test_Load(object sender, EventArgs e)
        {
            // Fills the tree when the form first loads, which also selects the first disk if one
            // is present.
            FillVolumesList();
        }

        private void button1_Click_1(object sender, EventArgs e)
        {
            FillVolumesList();
        }
    }
}
