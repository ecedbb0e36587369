/*
 * Main window of a tool that flashes bridges attached either as USB disks or in HID mode.
 * FillDevicesList puts both kinds in DevicesListView but keeps only the SCSI ones in the static
 * UsbMassStorageDevices, which the disk-test window reads; the erase, reset and read buttons act
 * on the selected row through SelectedBridge. Option check boxes write Program's static bool
 * fields by reflection. Those fields are loaded from Program.OptionsFile at start, saved there on
 * close, and steer the descriptor objects shown in the property grid. BuildImage joins the enabled
 * descriptor blocks with firmware read from Intel HEX, and SaveImage writes images and flash dumps
 * as binary or Intel HEX.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using DeviceContainer;

namespace FlashBurner
{
    public partial class FlashBurner : Form
    {
        /// <summary>
        /// The bridges found as USB disks; the disk-test window lists these.
        /// </summary>
        public static List<UsbMassStorageDevice> UsbMassStorageDevices = new List<UsbMassStorageDevice>();

        /// <summary>
        /// Interface class GUID handed to DeviceCollection in FillDevicesList; every device it
        /// yields is then probed for its PID.
        /// </summary>
        private Guid DiskGuid = new Guid("53F56307-B6BF-11D0-94F2-00A0C91EFB8B");

        /// <summary>
        /// Program settings kept in Program.OptionsFile as name=value lines, one check box each.
        /// </summary>
        private static readonly string[] OptionNames = { "TUSB9260_Environment", "BOT_Enable", "UAS_Enable", "HID_Enable", "DeviceIsSelfPowered", "RemoteWakeUpCapable", "USeDieIDinSerNum" };

        /// <summary>
        /// The first 64 KiB of the flash are read back.
        /// </summary>
        private const int FLASH_READ_SIZE = 0x10000;

        /// <summary>
        /// The firmware loaded from Intel HEX; null until a file is accepted.
        /// </summary>
        private List<byte> Firmware = null;

        public FlashBurner()
        {
            // The options decide how the descriptors are built, so they are read first.
            LoadOptions();
            // The four objects live in Program's static fields: the property grid edits these same
            // instances in place, and BuildImage reads them.
            Program.BaseDesc = new BaseDescriptors();
            Program.BOTdesc = new BOT_Descriptors();
            Program.UASdesc = new UAS_Descriptors();
            Program.HIDdesc = new HID_Descriptors();

            InitializeComponent();

            // Index 0 selects BaseDesc in the array built by
            // DescriptorsComboBox_SelectedIndexChanged.
            DescriptorsComboBox.SelectedIndex = 0;
            foreach (CheckBox Option in OptionsGroupBox.Controls)
            {
                // Each box starts from the value LoadOptions left in the field its Tag names; a
                // Tag naming no Program field makes GetField return null and this line throw.
                Option.Checked = (bool)typeof(Program).GetField((string)Option.Tag).GetValue(null);
            }
        }

        #region Devices
        /// <summary>
        /// Lists the bridges attached as USB disks (PID 0x9260 or 0x9261) and those in HID mode.
        /// </summary>
        private void FillDevicesList()
        {
            // Both lists are emptied together, so UsbMassStorageDevices holds exactly the SCSI
            // rows of the new list.
            DevicesListView.Items.Clear();
            UsbMassStorageDevices.Clear();

            DeviceCollection Disks = new DeviceCollection(DiskGuid, DeviceAccess.ParentLevel.Parent);
            foreach (Device Disk in Disks.Devices)
            {
                UsbMassStorageDevice Bridge = new UsbMassStorageDevice(Disk);
                // Every disk is asked for its PID over SCSI, and other USB disks are dropped; X4
                // shows 0x9261 as "9261".
                ushort Pid = Bridge.SCSI_Get_Pid();
                if (Pid == 0x9260 || Pid == 0x9261)
                {
                    UsbMassStorageDevices.Add(Bridge);
                    ListViewItem Item = new ListViewItem(new string[] { Bridge.FriendlyName, "SCSI", Pid.ToString("X4"), Bridge.FirmwareVersion, Bridge.USBSpeed, Bridge.SerialNumber });
                    Item.Tag = Bridge;
                    DevicesListView.Items.Add(Item);
                }
            }

            // HID-mode bridges go only into the list view; their third column shows
            // FeatureReportValue instead of a PID, and Description stands in when FriendlyName is
            // null.
            Hid_9260collection HidBridges = new Hid_9260collection(DeviceAccess.ParentLevel.Parent);
            foreach (Hid_9260device HidBridge in HidBridges.TUSB9260devices)
            {
                ListViewItem Item = new ListViewItem(new string[] { HidBridge.FriendlyName ?? HidBridge.Description, "HID", HidBridge.FeatureReportValue, "", "", "" });
                Item.Tag = HidBridge;
                DevicesListView.Items.Add(Item);
            }
        }

        private UsbMassStorageDevice SelectedBridge()
        {
            if (DevicesListView.SelectedItems.Count > 0)
            {
                // The as cast yields null for a HID row, so the SCSI buttons report that no device
                // is selected when a HID bridge is chosen.
                return DevicesListView.SelectedItems[0].Tag as UsbMassStorageDevice;
            }
            return null;
        }

        private void FlashBurner_Load(object sender, EventArgs e)
        {
            FillDevicesList();
        }

        private void RefreshButton_Click(object sender, EventArgs e)
        {
            FillDevicesList();
        }

        private void EraseButton_Click(object sender, EventArgs e)
        {
            // Unlock is sent first, and because && short-circuits, erase follows only a successful
            // unlock; either one failing reports a failed erase.
            UsbMassStorageDevice Bridge = SelectedBridge();
            if (Bridge == null)
            {
                StatusLabel.Text = "Please select a device first";
            }
            else if (Bridge.SCSI_Flash_Unlock() && Bridge.SCSI_Flash_Erase())
            {
                StatusLabel.Text = "Flash erase succeeded.";
            }
            else
            {
                StatusLabel.Text = "Flash erase failed.";
            }
        }

        private void ResetButton_Click(object sender, EventArgs e)
        {
            UsbMassStorageDevice Bridge = SelectedBridge();
            if (Bridge == null)
            {
                StatusLabel.Text = "Please select a device first";
            }
            else if (Bridge.SCSI_Device_Reset())
            {
                // Rebuilding the list also clears the selection, so the next command needs a row
                // chosen again.
                FillDevicesList();
                StatusLabel.Text = "Device reset succeeded.";
            }
            else
            {
                StatusLabel.Text = "Device reset failed.";
            }
        }

        private void ReadFlashButton_Click(object sender, EventArgs e)
        {
            if (SelectedBridge() == null)
            {
                StatusLabel.Text = "Please select a device first";
            }
            else
            {
                readFlashDialog.ShowDialog();
            }
        }

        /// <summary>
        /// Reads the flash in transfers the size of SCSI_OUT_DATA_BUFFER and saves it to the file
        /// chosen.
        /// </summary>
        private void readFlashDialog_FileOk(object sender, CancelEventArgs e)
        {
            UsbMassStorageDevice Bridge = SelectedBridge();
            // Address advances by the marshalled buffer size, so 0x10000 / ReadSize reads are made
            // (64 bytes would give 1024). Flash is always a whole number of transfers long.
            int ReadSize = Marshal.SizeOf(typeof(FilesAccess.SCSI_OUT_DATA_BUFFER));
            byte[] Data = new byte[ReadSize];
            List<byte> Flash = new List<byte>();

            for (uint Address = 0; Address < FLASH_READ_SIZE; Address += (uint)ReadSize)
            {
                // Data is reused for every read and AddRange copies it out each time; the first
                // failure ends the loop before anything is saved.
                if (!Bridge.Send_SCSI_Command_ReadFlash(Address, (byte)ReadSize, ref Data))
                {
                    StatusLabel.Text = "Flash read failed.";
                    return;
                }
                Flash.AddRange(Data);
            }

            SaveImage(Flash, readFlashDialog.FileName, readFlashDialog.FilterIndex);
            StatusLabel.Text = "Flash read succeeded: " + readFlashDialog.FileName;
        }

        private void DiskTestButton_Click(object sender, EventArgs e)
        {
            // Shown modeless; it lists the bridges found by the last FillDevicesList.
            Test DiskTest = new Test();
            DiskTest.Show();
        }
        #endregion

        #region Descriptors and options
        private void DescriptorsComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The order must match the combo box items. The array is rebuilt on each call, so it
            // picks up a BaseDesc replaced in OptionCheckBox_CheckedChanged.
            object[] Descriptors = { Program.BaseDesc, Program.BOTdesc, Program.UASdesc, Program.HIDdesc };
            DescriptorsPropertyGrid.SelectedObject = Descriptors[DescriptorsComboBox.SelectedIndex];
        }

        /// <summary>
        /// Each option check box names its Program field in its Tag.
        /// </summary>
        private void OptionCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox Option = (CheckBox)sender;
            // The field is written first because both the rebuilt BaseDescriptors and
            // SetDescriptorConfigurationOptions read the Program fields.
            typeof(Program).GetField((string)Option.Tag).SetValue(null, Option.Checked);

            // The product text and ID are chosen only when BaseDescriptors is constructed.
            if ((string)Option.Tag == "TUSB9260_Environment")
            {
                // The new object drops any grid edits to the base descriptors, and the combo box
                // handler then points the grid away from the old instance.
                Program.BaseDesc = new BaseDescriptors();
                DescriptorsComboBox_SelectedIndexChanged(sender, e);
            }
            // Runs for every option, so the interface count and configuration attributes follow
            // HID_Enable, DeviceIsSelfPowered and RemoteWakeUpCapable.
            Program.BaseDesc.SetDescriptorConfigurationOptions();
            DescriptorsPropertyGrid.Refresh();
        }

        private static void LoadOptions()
        {
            if (File.Exists(Program.OptionsFile))
            {
                foreach (string Line in File.ReadAllLines(Program.OptionsFile))
                {
                    // A field changes only for a line of exactly name=value whose name is in
                    // OptionNames and whose value bool.TryParse accepts. "HID_Enable=True" sets
                    // it, while "HID_Enable=yes" or "Foo=True" is skipped; with no file, every
                    // field keeps its default.
                    string[] NameValue = Line.Split('=');
                    bool Value;
                    if (NameValue.Length == 2 && Array.IndexOf(OptionNames, NameValue[0]) >= 0 && bool.TryParse(NameValue[1], out Value))
                    {
                        typeof(Program).GetField(NameValue[0]).SetValue(null, Value);
                    }
                }
            }
        }

        private void FlashBurner_FormClosed(object sender, FormClosedEventArgs e)
        {
            List<string> Lines = new List<string>();
            foreach (string Name in OptionNames)
            {
                // A bool prints as True or False, which LoadOptions parses back. The whole file is
                // rewritten with every option.
                Lines.Add(Name + "=" + typeof(Program).GetField(Name).GetValue(null));
            }
            File.WriteAllLines(Program.OptionsFile, Lines.ToArray());
        }
        #endregion

        #region Firmware and image
        private void OpenFirmwareButton_Click(object sender, EventArgs e)
        {
            openFirmwareDialog.ShowDialog();
        }

        private void openFirmwareDialog_FileOk(object sender, CancelEventArgs e)
        {
            List<byte> BinData = new List<byte>();
            string Message = "";

            // On success Firmware is replaced and the count is shown grouped (12345 as 12,345
            // under a comma culture). On failure Firmware is cleared, so SaveImageButton_Click
            // refuses, and Hex2bin's message is shown.
            if (new Hex2bin(openFirmwareDialog.FileName).GetBinData(ref BinData, ref Message))
            {
                Firmware = BinData;
                FirmwareLabel.Text = openFirmwareDialog.FileName + " (" + Firmware.Count.ToString("#,##0") + " bytes)";
            }
            else
            {
                Firmware = null;
                FirmwareLabel.Text = Message;
            }
        }

        private void SaveImageButton_Click(object sender, EventArgs e)
        {
            if (Firmware == null)
            {
                StatusLabel.Text = "Please open a firmware file first.";
            }
            else
            {
                saveImageDialog.ShowDialog();
            }
        }

        private void saveImageDialog_FileOk(object sender, CancelEventArgs e)
        {
            // BuildImage needs Firmware, which SaveImageButton_Click checks before opening this
            // dialog.
            SaveImage(BuildImage(), saveImageDialog.FileName, saveImageDialog.FilterIndex);
            StatusLabel.Text = "Image saved: " + saveImageDialog.FileName;
        }

        /// <summary>
        /// The flash image: the signature 0x60 0x92, then the descriptors section (0x01) and the
        /// firmware section (0x02), each as its type, its length in 4 bytes low byte first, its
        /// bytes and their 8-bit sum.
        /// </summary>
        private List<byte> BuildImage()
        {
            // Base descriptors always come first, followed by the BOT, UAS and HID blocks, each
            // only when its option is on. All of them share one section.
            List<byte> Descriptors = Program.BaseDesc.GetDescriptors();
            if (Program.BOT_Enable) Descriptors.AddRange(Program.BOTdesc.GetDescriptors());
            if (Program.UAS_Enable) Descriptors.AddRange(Program.UASdesc.GetDescriptors());
            if (Program.HID_Enable) Descriptors.AddRange(Program.HIDdesc.GetDescriptors());

            // The image length is 2 + (6 + descriptors) + (6 + firmware); for example, 264
            // descriptor bytes and 1000 firmware bytes give 1278.
            List<byte> Image = new List<byte> { 0x60, 0x92 };
            AddImageSection(Image, 0x01, Descriptors);
            AddImageSection(Image, 0x02, Firmware);
            return Image;
        }

        private static void AddImageSection(List<byte> Image, byte SectionType, List<byte> Data)
        {
            // The byte sum wraps modulo 256, so data FF 02 gives 01. The sum covers the data only,
            // not the type or length bytes.
            byte Checksum = 0;
            foreach (byte B in Data)
            {
                Checksum += B;
            }
            Image.Add(SectionType);
            // 1000 (0x3E8) is written E8 03 00 00.
            Image.AddRange(new byte[] { (byte)Data.Count, (byte)(Data.Count >> 8), (byte)(Data.Count >> 16), (byte)(Data.Count >> 24) });
            Image.AddRange(Data);
            Image.Add(Checksum);
        }

        /// <summary>
        /// The dialogs' file types: 1 is binary, 2 to 4 are Intel HEX with 8, 16 or 32 data bytes
        /// per record.
        /// </summary>
        private static void SaveImage(List<byte> Data, string FileName, int FilterIndex)
        {
            // FileDialog counts FilterIndex from 1, so index 1 writes raw bytes.
            if (FilterIndex <= 1)
            {
                File.WriteAllBytes(FileName, Data.ToArray());
            }
            else
            {
                Bin2Hex.IhexType[] HexTypes = { Bin2Hex.IhexType.I8HEX, Bin2Hex.IhexType.I16HEX, Bin2Hex.IhexType.I32HEX };
                // Subtracting 2 maps index 2, 3 and 4 to I8HEX, I16HEX and I32HEX, and any larger
                // index is clamped to 4.
                Bin2Hex Hex = new Bin2Hex(Data, HexTypes[Math.Min(FilterIndex, 4) - 2], true, ":020000040000FA");
                File.WriteAllLines(FileName, Hex.HexData.ToArray());
            }
        }
        #endregion
    }
}
