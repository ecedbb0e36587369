/*
 * xUnit tests that drive the disk-test window (Test) and its TestConfiguration dialog through
 * FormAccess helpers: Field fetches a named member of a form, Handle runs a named event handler,
 * and PumpUntil waits for a condition. Test's settings are statics that outlive each test, so the
 * constructor sets all of them and the bridge list before opening a new window, and Dispose closes
 * it. RunTest starts a run, waits until it ends and returns the message-box texts shown. Each test
 * checks these together with labels, tree icons and the log file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static FlashBurner.Tests.FormAccess;

namespace FlashBurner.Tests
{
    /// <summary>
    /// The disk-test window and its configuration, run on the stand-in's bridges and volume.
    /// </summary>
    public class DiskTestTests : IDisposable
    {
        readonly Test Window;

        public DiskTestTests()
        {
            // The test reads diskpart.exe's version from its start directory, where start.sh runs it.
            Directory.SetCurrentDirectory(Path.Combine(Path.GetDirectoryName(Environment.GetEnvironmentVariable("STUB_DEVICES")), "build"));
            // Every static is set here, so a test that changes one gets it back at the next
            // construction.
            Test.AutomaticFileGeneration = true;
            Test.CustomTestFilesdirectory = "";
            Test.SelectedFileGenerationIndex = 3;
            Test.InfiniteTestDuration = false;
            Test.IterationsTestDuration = true;
            Test.TimeTestDuration = false;
            Test.MaxIterationsCount = 5;
            Test.QuickFormat = true;
            Test.FileSystem = "Use Default File System";
            // This is the same PID filter FillDevicesList applies, because the window lists
            // whatever this static holds.
            FlashBurner.UsbMassStorageDevices = StandInDeviceTests.Disks().Where(d => d.SCSI_Get_Pid() == 0x9260 || d.SCSI_Get_Pid() == 0x9261).ToList();
            Window = new Test();
            Window.Show();
        }

        public void Dispose()
        {
            Window.Close();
        }

        TreeView Tree { get { return Window.treeView1; } }

        TestConfiguration Config { get { return Field<TestConfiguration>(Window, "TestConfig"); } }

        string Text(string control) { return Field<Control>(Window, control).Text; }

        List<string> RunTest()
        {
            return MessageBoxes.Capture(() =>
            {
                // Starting flips the button to Stop at once; the run is over when it reads Start
                // again.
                Handle(Window, "button1_Click");
                Assert.Equal("Stop", Text("StartButton"));
                PumpUntil(() => Text("StartButton") == "Start");
            });
        }

        [Fact]
        public void PartitionAndTwoIterationsPassOnTheFirstBridge()
        {
            // The first bridge has one volume node and the second has none.
            Assert.Equal(new[] { 1, 0 }, Tree.Nodes.Cast<TreeNode>().Select(n => n.Nodes.Count));
            Tree.SelectedNode = Tree.Nodes[0].Nodes[0];
            Assert.Equal("/ [/]", Tree.SelectedNode.Text);
            Assert.True(Field<GroupBox>(Window, "VolumeInfoGroupBox").Visible);
            Tree.SelectedNode = Tree.Nodes[0];
            // Selecting the disk node itself shows the disk size.
            Assert.Equal("59.63 GB", Text("DiskSizeLabel"));

            Handle(Window, "PartitionConfigButton_Click");
            ComboBox fileSystems = Field<ComboBox>(Config, "FScomboBox");
            // This disk offers only the default and NTFS; OK copies the choice into
            // Test.FileSystem.
            Assert.Equal(new[] { "Use Default File System", "NTFS" }, fileSystems.Items.Cast<string>());
            fileSystems.SelectedIndex = 1;
            Handle(Config, "OkConfigButton_Click");
            Assert.Equal("NTFS", Test.FileSystem);

            Handle(Window, "FileTransferConfigButton_Click");
            Field<ComboBox>(Config, "comboBox1").SelectedIndex = 0;
            Field<TextBox>(Config, "IterationsTextBox").Text = "2";
            Handle(Config, "OkConfigButton_Click");
            // Reopening shows the saved values, and Cancel leaves them in place.
            Handle(Window, "FileTransferConfigButton_Click");
            Assert.Equal("2", Field<TextBox>(Config, "IterationsTextBox").Text);
            Assert.Equal(0, Field<ComboBox>(Config, "comboBox1").SelectedIndex);
            Handle(Config, "CancelConfigButton_Click");

            // A file left on the volume must be gone afterwards, showing the run formatted it.
            File.WriteAllText("/:/left-over.txt", "formatted away");
            Assert.Empty(RunTest());

            Assert.Equal("Passed", Text("StatusLabel"));
            Assert.Equal("0", Text("ErrorsLabel"));
            // A pass shows ImageIndex 2; SecondBridgeWithoutVolumeFails sees 1 on failure.
            Assert.Equal(2, Tree.Nodes[0].ImageIndex);
            Assert.False(File.Exists("/:/left-over.txt"));
            Assert.Equal(512000, new FileInfo("/:/TempFile_000.test").Length);
            string log = File.ReadAllText(Text("LogFileTextBox"));
            Assert.Contains("Partition creation and formatting succeeded.", log);
            Assert.Contains("===> Iteration #: 1 ===> Error Count = 0", log);
            Assert.Contains("===> Iteration #: 2 ===> Error Count = 0", log);
            // Only two iterations run, because the dialog's limit of 2 replaced the constructor's
            // 5.
            Assert.DoesNotContain("Iteration #: 3", log);
            Assert.Contains("Done with 0 errors.", log);
        }

        [Fact]
        public void SecondBridgeWithoutVolumeFails()
        {
            Tree.SelectedNode = Tree.Nodes[1];

            List<string> shown = RunTest();

            // With no volume the run ends with one message and one error.
            Assert.Equal(new[] { "No volumes to test: No volume was found on the selected disk" }, shown);
            Assert.Equal("Failed!!!", Text("StatusLabel"));
            Assert.Equal("1", Text("ErrorsLabel"));
            Assert.Equal(1, Tree.Nodes[1].ImageIndex);
            Assert.Contains("Done with 1 errors.", File.ReadAllText(Text("LogFileTextBox")));
        }

        [Fact]
        public void CustomFilesHeldOpenElsewherePassTheCompare()
        {
            string custom = Path.Combine(Path.GetTempPath(), "FlashBurnerCustom" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(custom);
            string file = Path.Combine(custom, "custom.test");
            // The file is 500 × 1024 = 512000 bytes of a repeating 0 to 250 pattern, one byte
            // above the size the configuration test refuses.
            File.WriteAllBytes(file, Enumerable.Range(0, 500 * 1024).Select(i => (byte)(i % 251)).ToArray());
            // With automatic generation off, the run copies and compares the files in
            // CustomTestFilesdirectory, once.
            Test.AutomaticFileGeneration = false;
            Test.CustomTestFilesdirectory = custom;
            Test.MaxIterationsCount = 1;
            Tree.SelectedNode = Tree.Nodes[0];

            List<string> shown;
            // Another program reads the file all through the test.
            using (new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                // While this handle is open, other opens of the file succeed only for reading, so
                // a pass shows the run only reads it.
                shown = RunTest();
            }
            Directory.Delete(custom, true);

            Assert.Empty(shown);
            Assert.Equal("Passed", Text("StatusLabel"));
            Assert.Contains("Files are identical.", File.ReadAllText(Text("LogFileTextBox")));
        }

        [Fact]
        public void ConfigurationRefusesBadValuesAndKeepsTheEarlierSettings()
        {
            Tree.SelectedNode = Tree.Nodes[1];
            Handle(Window, "PartitionConfigButton_Click");
            // Unlike the first disk, the second also offers FAT.
            Assert.Equal(new[] { "Use Default File System", "FAT", "NTFS" }, Field<ComboBox>(Config, "FScomboBox").Items.Cast<string>());
            Handle(Config, "CancelConfigButton_Click");

            string small = Path.Combine(Path.GetTempPath(), "FlashBurnerSmall" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(small);
            // This is one byte short of 512000, so the size check refuses the directory.
            File.WriteAllBytes(Path.Combine(small, "one.test"), new byte[500 * 1024 - 1]);
            Handle(Window, "FileTransferConfigButton_Click");
            Field<RadioButton>(Config, "ManualRadioButton").Checked = true;
            Field<RadioButton>(Config, "AutomaticRadioButton").Checked = false;
            Field<TextBox>(Config, "CustomPathTextBox").Text = small;
            Field<ComboBox>(Config, "comboBox1").SelectedIndex = 0;
            List<string> shown = MessageBoxes.Capture(() => Handle(Config, "OkConfigButton_Click"));
            Directory.Delete(small, true);

            Assert.Single(shown);
            Assert.StartsWith("Test files size is too small: Total size of your test directory content must be at least greater than 500 KB", shown[0]);
            // The refused OK keeps automatic generation, the empty custom path and index 3.
            Assert.True(Test.AutomaticFileGeneration);
            Assert.Equal("", Test.CustomTestFilesdirectory);
            Assert.Equal(3, Test.SelectedFileGenerationIndex);

            Handle(Window, "FileTransferConfigButton_Click");
            TextBox iterations = Field<TextBox>(Config, "IterationsTextBox");
            iterations.Text = "1x2";
            // The box drops non-digits as they are entered: 1x2 becomes 12 and a1b becomes 1.
            Assert.Equal("12", iterations.Text);
            iterations.Text = "a1b";
            Assert.Equal("1", iterations.Text);
            iterations.Text = "";
            shown = MessageBoxes.Capture(() => Handle(Config, "OkConfigButton_Click"));
            Assert.Equal(new[] { "Missing Iterations Limit: Please enter the limit in iterations first." }, shown);
            // An empty limit is refused, and MaxIterationsCount stays at the constructor's 5.
            Assert.Equal(5u, Test.MaxIterationsCount);

            // A time limit of a day or more is shown whole and saved back unchanged.
            Test.IterationsTestDuration = false;
            Test.TimeTestDuration = true;
            Test.MaxTestTime = new TimeSpan(30, 15, 0);
            Handle(Window, "FileTransferConfigButton_Click");
            // TimeSpan(30, 15, 0) has Days 1 and Hours 6, but the box shows all 30 hours.
            Assert.Equal("30", Field<TextBox>(Config, "HoursTextBox").Text);
            Handle(Config, "OkConfigButton_Click");
            Assert.Equal(new TimeSpan(30, 15, 0), Test.MaxTestTime);
        }
    }
}
