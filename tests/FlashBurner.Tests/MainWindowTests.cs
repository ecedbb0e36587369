/*
 * Drives the main FlashBurner window by setting its controls and dialogs and running its event
 * handlers through FormAccess, then checks the status text, the device list, saved images and the
 * options file. Each test gets a fresh window and its own temporary directory. The constructor
 * sets the Program statics and OptionsFile before building the window, because the window reads
 * the options when it is constructed and writes them when it closes. A saved image holds three
 * header bytes, a four-byte descriptor length, the descriptors and their checksum byte, then a
 * five-byte firmware header, the firmware and its checksum byte.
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
    /// The main window's own handlers, on the stand-in devices.
    /// </summary>
    public class MainWindowTests : IDisposable
    {
        /// <summary>
        /// A new GUID per test instance keeps each test's options file and written images apart.
        /// </summary>
        readonly string Dir = Path.Combine(Path.GetTempPath(), "FlashBurnerTests" + Guid.NewGuid().ToString("N"));
        readonly FlashBurner Window;

        public MainWindowTests()
        {
            Directory.CreateDirectory(Dir);
            Program.OptionsFile = Path.Combine(Dir, "Options.dat");
            Program.TUSB9260_Environment = false;
            Program.BOT_Enable = true;
            Program.UAS_Enable = true;
            Program.HID_Enable = false;
            Program.DeviceIsSelfPowered = true;
            Program.RemoteWakeUpCapable = false;
            Program.USeDieIDinSerNum = true;
            Window = new FlashBurner();
            Window.Show();
        }

        public void Dispose()
        {
            // Closing writes the options file into Dir, so the window must close before the
            // directory is deleted.
            Window.Close();
            Directory.Delete(Dir, true);
        }

        string Status { get { return Field<Label>(Window, "StatusLabel").Text; } }

        void Select(int row)
        {
            Field<ListView>(Window, "DevicesListView").Items[row].Selected = true;
        }

        /// <summary>
        /// Opens firmware through the window's dialog handler.
        /// </summary>
        void OpenFirmware(string[] lines)
        {
            string file = Path.Combine(Dir, "firmware.hex");
            File.WriteAllLines(file, lines);
            Field<OpenFileDialog>(Window, "openFirmwareDialog").FileName = file;
            Handle(Window, "openFirmwareDialog_FileOk");
        }

        /// <summary>
        /// Bytes wrap past 255, so entry 100 is 300 &amp; 0xFF = 44. The length of 300 also gives
        /// the 44, 1 asserted in the firmware header below.
        /// </summary>
        static readonly List<byte> Firmware = Enumerable.Range(0, 300).Select(i => (byte)(i * 3)).ToList();

        void OpenFirmware()
        {
            OpenFirmware(new Bin2Hex(Firmware, Bin2Hex.IhexType.I16HEX, true, ":020000040000FA").HexData.ToArray());
        }

        string SaveImage(int filterIndex, string name = "image.bin")
        {
            SaveFileDialog dialog = Field<SaveFileDialog>(Window, "saveImageDialog");
            dialog.FileName = Path.Combine(Dir, name);
            // In these tests FilterIndex 1 saves the binary image and 3 saves it as Intel HEX.
            dialog.FilterIndex = filterIndex;
            Handle(Window, "saveImageDialog_FileOk");
            return dialog.FileName;
        }

        static List<byte> Descriptors(byte[] image)
        {
            // The descriptor length sits in bytes 3–6, after the three header bytes, and
            // BitConverter reads it in the machine's byte order. The descriptors start at byte 7.
            int length = BitConverter.ToInt32(image, 3);
            return image.Skip(7).Take(length).ToList();
        }

        [Fact]
        public void ListsTheBridgesOfBothInterfaces()
        {
            ListView list = Field<ListView>(Window, "DevicesListView");
            Assert.Equal(new[] { "Northwind TUSB9261 Bridge USB Device", "SCSI", "9261", "1.03", "3.0", "0123456789AB" }, list.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
            Assert.Equal(new[] { "SCSI", "9260", "1.02", "2.0", "FEDCBA987654" }, list.Items[1].SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(1).Select(s => s.Text));
            Assert.Equal(new[] { "HID-compliant vendor-defined device", "HID", "9260" }, list.Items[2].SubItems.Cast<ListViewItem.ListViewSubItem>().Take(3).Select(s => s.Text));
            Assert.Equal(3, list.Items.Count);
            // The device layer also reports a third disk with PID 0x6387, but the window does not
            // keep it, so only these two bridges are listed.
            Assert.Equal(new ushort[] { 0x9261, 0x9260 }, FlashBurner.UsbMassStorageDevices.Select(d => d.SCSI_Get_Pid()));

            // Refreshing rebuilds the list rather than appending to it, so both counts stay the
            // same.
            Handle(Window, "RefreshButton_Click");
            Assert.Equal(3, list.Items.Count);
            Assert.Equal(2, FlashBurner.UsbMassStorageDevices.Count);
        }

        [Fact]
        public void ImageHoldsTheEditedDescriptorsAndTheFirmware()
        {
            OpenFirmware();
            Assert.EndsWith("firmware.hex (300 bytes)", Field<Label>(Window, "FirmwareLabel").Text);
            ((BaseDescriptors)Field<PropertyGrid>(Window, "DescriptorsPropertyGrid").SelectedObject).idVendor = "1234";

            byte[] image = File.ReadAllBytes(SaveImage(1));
            Assert.Equal("Image saved: " + Path.Combine(Dir, "image.bin"), Status);

            List<byte> descriptors = Descriptors(image);
            Assert.Equal(new byte[] { 0x60, 0x92, 0x01 }, image.Take(3));
            // 229 base bytes, then the 35-byte BOT block, then 77 more bytes under the
            // constructor's UAS-on, HID-off options.
            Assert.Equal(229 + 35 + 77, descriptors.Count);
            // idVendor "1234" lands in descriptor bytes 8–9, low byte first.
            Assert.Equal(new byte[] { 0x34, 0x12 }, descriptors.Skip(8).Take(2));
            Assert.Equal(new BOT_Descriptors().GetDescriptors(), descriptors.Skip(229).Take(35));
            // The checksum is the byte sum of the descriptors, truncated to 8 bits.
            Assert.Equal((byte)descriptors.Sum(b => b), image[7 + descriptors.Count]);

            int firmware = 7 + descriptors.Count + 1;
            // 0x02, then the firmware length as four bytes, low byte first: 300 = 44 + 1 × 256.
            Assert.Equal(new byte[] { 0x02, 44, 1, 0, 0 }, image.Skip(firmware).Take(5));
            Assert.Equal(Firmware, image.Skip(firmware + 5).Take(300));
            Assert.Equal((byte)Firmware.Sum(b => b), image.Last());
            // With 341 descriptor bytes the firmware header starts at 349, and the image is 349 +
            // 5 + 300 + 1 = 655 bytes.
            Assert.Equal(firmware + 5 + 300 + 1, image.Length);
        }

        [Fact]
        public void HidOptionAddsTheHidInterface()
        {
            OpenFirmware();
            Field<CheckBox>(Window, "HIDCheckBox").Checked = true;
            Field<CheckBox>(Window, "UASCheckBox").Checked = false;

            List<byte> descriptors = Descriptors(File.ReadAllBytes(SaveImage(1)));
            // The base block's last 9 bytes form a descriptor whose byte 4 holds the interface
            // count. It becomes 2 once HID is added, matching bNumInterfaces.
            Assert.Equal(2, descriptors[229 - 9 + 4]);
            // With UAS off its block is gone, and HID's descriptors follow BOT's.
            Assert.Equal(229 + 35 + new HID_Descriptors().GetDescriptors().Count, descriptors.Count);
            Assert.Equal("02", Program.BaseDesc.bNumInterfaces);
        }

        [Fact]
        public void RefusedFirmwareLeavesNothingToSave()
        {
            OpenFirmware(new[] { ":020000040000FA", ":0300000001020AF1", ":00000001FF" });
            // A refused file shows the reader's message after "Invalid File. " and keeps no
            // firmware, so saving asks for a file.
            Assert.Equal("Invalid File. Checksum @ line 2 does not match.", Field<Label>(Window, "FirmwareLabel").Text);

            Handle(Window, "SaveImageButton_Click");
            Assert.Equal("Please open a firmware file first.", Status);
        }

        [Fact]
        public void ImageSavedAsIntelHexReadsBackAsTheBinary()
        {
            OpenFirmware();
            byte[] image = File.ReadAllBytes(SaveImage(1));
            string hex = SaveImage(3, "image.hex");

            // The 655-byte image makes 40 full 16-byte records and one of 15 bytes. Skipping the
            // first line and the last two (that short record and end of file) leaves only ":10"
            // records.
            Assert.All(File.ReadAllLines(hex).Skip(1).Reverse().Skip(2), line => Assert.StartsWith(":10", line));
            List<byte> read = new List<byte>();
            string message = "";
            Assert.True(new Hex2bin(hex).GetBinData(ref read, ref message), message);
            Assert.Equal(image, read);
        }

        [Fact]
        public void EraseThenReadFlashGivesBlankFlash()
        {
            // Fills the first bridge's flash with 0x5A, so all-0xFF output can only come from the
            // erase.
            File.WriteAllBytes(StandInDeviceTests.FlashFile("bridge1.bin"), Enumerable.Repeat((byte)0x5A, 65536).ToArray());
            Handle(Window, "EraseButton_Click");
            Assert.Equal("Please select a device first", Status);
            // Row 2 is the HID entry, which erase treats as no selection.
            Select(2);
            Handle(Window, "EraseButton_Click");
            Assert.Equal("Please select a device first", Status);

            Select(0);
            Handle(Window, "EraseButton_Click");
            Assert.Equal("Flash erase succeeded.", Status);

            SaveFileDialog dialog = Field<SaveFileDialog>(Window, "readFlashDialog");
            dialog.FileName = Path.Combine(Dir, "flash.bin");
            dialog.FilterIndex = 1;
            Handle(Window, "readFlashDialog_FileOk");
            Assert.Equal("Flash read succeeded: " + dialog.FileName, Status);
            byte[] flash = File.ReadAllBytes(dialog.FileName);
            // The read returns the whole 64 KiB of flash.
            Assert.Equal(65536, flash.Length);
            Assert.All(flash, b => Assert.Equal(0xFF, b));
        }

        [Fact]
        public void ResetRefreshesTheList()
        {
            Select(1);
            Handle(Window, "ResetButton_Click");
            Assert.Equal("Device reset succeeded.", Status);
            // Reset refreshes the list, which still holds the same three rows.
            Assert.Equal(3, Field<ListView>(Window, "DevicesListView").Items.Count);
        }

        [Fact]
        public void OptionsAreWrittenOnCloseAndReadAtStart()
        {
            Field<CheckBox>(Window, "TUSB9260CheckBox").Checked = true;
            Assert.Equal("9260", Program.BaseDesc.idProduct);
            // Ticking the TUSB9260 box switches the descriptor set, and the grid is pointed at the
            // new BaseDesc object.
            Assert.Same(Program.BaseDesc, Field<PropertyGrid>(Window, "DescriptorsPropertyGrid").SelectedObject);
            Field<CheckBox>(Window, "BOTCheckBox").Checked = false;
            Field<CheckBox>(Window, "RemoteWakeUpCheckBox").Checked = true;
            Assert.Equal("E0", Program.BaseDesc.bmAttributes_3);
            Window.Close();

            Assert.Contains("BOT_Enable=False", File.ReadAllLines(Program.OptionsFile));
            // Resetting the statics proves that the next window takes its values from the file,
            // not from what this window left behind.
            Program.TUSB9260_Environment = false;
            Program.BOT_Enable = true;
            Program.RemoteWakeUpCapable = false;

            using (FlashBurner again = new FlashBurner())
            {
                Assert.True(Program.TUSB9260_Environment);
                Assert.False(Program.BOT_Enable);
                Assert.True(Program.RemoteWakeUpCapable);
                Assert.Equal("9260", Program.BaseDesc.idProduct);
                Assert.False(Field<CheckBox>(again, "BOTCheckBox").Checked);
                // UAS stayed ticked from the constructor, so its saved value comes back too.
                Assert.True(Field<CheckBox>(again, "UASCheckBox").Checked);
            }
        }

        [Fact]
        public void DiskTestOpens()
        {
            Handle(Window, "DiskTestButton_Click");
            // Single fails unless exactly one Test form opened; closing it keeps later tests from
            // finding it.
            Test test = Application.OpenForms.OfType<Test>().Single();
            Assert.True(test.Visible);
            Assert.Equal(2, test.treeView1.Nodes.Count);
            test.Close();
        }
    }
}
