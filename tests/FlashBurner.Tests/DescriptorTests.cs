/*
 * xUnit tests that build each descriptor block and check its bytes, its sizes and what the
 * editable properties show or refuse. The descriptor classes read Program's static option fields
 * when they are built or reconfigured. The constructor therefore resets those fields, and since
 * xUnit makes a new instance per test, each test starts from the same options. Walk parses a block
 * through its bLength fields into the list of descriptor types, failing when the lengths don't add
 * up, and most tests compare that list or count within it.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace FlashBurner.Tests
{
    public class DescriptorTests
    {
        public DescriptorTests()
        {
            Program.TUSB9260_Environment = false;
            Program.HID_Enable = false;
            Program.DeviceIsSelfPowered = true;
            Program.RemoteWakeUpCapable = false;
            Program.USeDieIDinSerNum = true;
        }

        /// <summary>
        /// Walks a block descriptor by descriptor through bLength, skipping the HID report
        /// descriptor by the length the HID descriptor gives; returns the descriptor types.
        /// </summary>
        static List<byte> Walk(List<byte> block)
        {
            List<byte> types = new List<byte>();
            int i = 0;
            while (i < block.Count)
            {
                // A zero bLength would leave i unchanged and loop forever, so it fails the test
                // instead.
                Assert.True(block[i] > 0);
                types.Add(block[i + 1]);
                int next = i + block[i];
                if (block[i + 1] == BaseDescriptors.USB_DT_HID)
                {
                    // Bytes 7 and 8 of the HID descriptor hold the report descriptor's length, low
                    // byte first; with 2F 00 there and bLength 9, Walk jumps 9 + 47.
                    next += block[i + 7] | (block[i + 8] << 8);
                }
                i = next;
            }
            // Ending exactly on Count proves the last bLength does not run past the block.
            Assert.Equal(block.Count, i);
            return types;
        }

        [Fact]
        public void BaseDescriptorsBlockMatchesItsLengthFields()
        {
            BaseDescriptors desc = new BaseDescriptors();
            List<byte> bytes = desc.GetDescriptors();

            // Under the constructor's options the block is 18 device + 10 qualifier + 4 + 50 + 62
            // + 34 strings + 42 BOS + 9 configuration = 229 bytes.
            Assert.Equal(229, bytes.Count);
            Assert.Equal(desc.GetDescriptorsSize(), bytes.Count);
            // Device, device qualifier, string zero and three strings, BOS, its three
            // capabilities, then configuration.
            Assert.Equal(new byte[] { 0x01, 0x06, 0x03, 0x03, 0x03, 0x03, 0x0F, 0x10, 0x10, 0x10, 0x02 }, Walk(bytes));
            // BOS wTotalLength covers the BOS header and its three capabilities.
            int bos = 18 + 10 + 4 + 50 + 62 + 34;
            Assert.Equal(5 + 7 + 10 + 20, bytes[bos + 2] | (bytes[bos + 3] << 8));
            // Byte 4 of the BOS header is bNumDeviceCapabilities.
            Assert.Equal(3, bytes[bos + 4]);
            Assert.Equal("0451", desc.idVendor);
            // TUSB9260_Environment is false here; ConfigurationFollowsTheOptions covers 9260.
            Assert.Equal("9261", desc.idProduct);
        }

        [Fact]
        public void StringEditsKeepLengthsAndContainerIdInStep()
        {
            BaseDescriptors desc = new BaseDescriptors();
            desc.Manufacturer_String = "ACME";
            desc.Serial_String = "ABCDEF0123";

            List<byte> bytes = desc.GetDescriptors();
            // bLength is 2 plus two bytes per character: ACME gives 10 (0A), and the 10-character
            // serial gives 22 (16).
            Assert.Equal("0A", desc.Manufacturer_bLength);
            Assert.Equal("16", desc.Serial_bLength);
            Assert.Equal(desc.GetDescriptorsSize(), bytes.Count);
            Walk(bytes);
            Assert.Equal("ABCDEF0123", desc.Serial_String);
            // containerID holds the serial's bytes AB CD EF 01 23 reversed as 23 01 EF CD AB,
            // left-padded with zeros to 16 bytes.
            Assert.Equal("00000000000000000000002301EFCDAB", desc.containerID);

            // A serial that is not hex is refused before anything changes.
            Assert.Throws<System.FormatException>(() => desc.Serial_String = "SN-01");
            Assert.Equal("ABCDEF0123", desc.Serial_String);
            Assert.Equal("16", desc.Serial_bLength);
            Assert.Equal("00000000000000000000002301EFCDAB", desc.containerID);
        }

        [Fact]
        public void ConfigurationFollowsTheOptions()
        {
            BaseDescriptors desc = new BaseDescriptors();
            // With HID off there is one interface; self-powered without remote wakeup gives C0,
            // bit 7 plus bit 6.
            Assert.Equal("01", desc.bNumInterfaces);
            Assert.Equal("C0", desc.bmAttributes_3);

            Program.HID_Enable = true;
            Program.DeviceIsSelfPowered = false;
            Program.RemoteWakeUpCapable = true;
            // Reconfiguring the same instance gives two interfaces, and A0 is bit 7 plus the
            // remote-wakeup bit 5.
            desc.SetDescriptorConfigurationOptions();
            Assert.Equal("02", desc.bNumInterfaces);
            Assert.Equal("A0", desc.bmAttributes_3);

            Program.TUSB9260_Environment = true;
            // The product ID and text follow TUSB9260_Environment only at construction, so a new
            // instance is needed.
            desc = new BaseDescriptors();
            Assert.Equal("9260", desc.idProduct);
            Assert.Equal("TUSB9260 USB3.0 to SATA Bridge", desc.Product_String);
        }

        [Fact]
        public void SerialMarkerGoesOnlyIntoTheWrittenDescriptors()
        {
            Program.USeDieIDinSerNum = false;
            BaseDescriptors desc = new BaseDescriptors();

            List<byte> first = desc.GetDescriptors();
            // Equal results from two calls show that GetDescriptors leaves nothing behind that
            // piles up.
            List<byte> second = desc.GetDescriptors();

            Assert.Equal(first, second);
            // The descriptors before the serial string plus its own 2-byte header.
            int serial = 18 + 10 + 4 + 50 + 62 + 2;
            // Only the output carries 0xCA as the first character's high byte; Serial_String and
            // its bLength (2 + 2 × 16 = 0x22) stay plain.
            Assert.Equal(new byte[] { (byte)'1', 0xCA, (byte)'2', 0x00 }, first.Skip(serial).Take(4));
            Assert.Equal("1234123412341234", desc.Serial_String);
            Assert.Equal("22", desc.Serial_bLength);
        }

        [Fact]
        public void EditableFieldsAcceptValidValuesAndRefuseOthers()
        {
            BaseDescriptors desc = new BaseDescriptors();
            // Capture returns the texts of the message boxes shown while the action runs, one per
            // refused assignment and in assignment order.
            List<string> shown = MessageBoxes.Capture(() =>
            {
                desc.idVendor = "ABC";
                desc.idProduct = "123456";
                desc.bMaxPower = "71";
                desc.wU2DevExitLat = "0800";
                desc.Manufacturer_String = new string('M', 31);
                desc.Product_String = new string('P', 31);
                desc.Serial_String = new string('1', 65);
            });
            Assert.Equal(7, shown.Count);
            Assert.Contains("Value must be 4 character long.", shown[0]);
            Assert.Contains("Maximum value = 0x70", shown[2]);
            Assert.Contains("Maximum value = 0x7FF", shown[3]);
            Assert.Contains("Maximum value length is 30 characters.", shown[4]);
            Assert.Contains("Maximum value length is 64 characters.", shown[6]);
            // Refused values leave the bytes equal to those of a fresh instance.
            Assert.Equal(new BaseDescriptors().GetDescriptors(), desc.GetDescriptors());

            desc.idVendor = "1234";
            desc.bMaxPower = "70";
            desc.wU2DevExitLat = "07FF";
            List<byte> bytes = desc.GetDescriptors();
            // idVendor sits at offset 8, low byte first. bMaxPower is the configuration header's
            // last byte, which also ends the block.
            Assert.Equal(new byte[] { 0x34, 0x12 }, bytes.Skip(8).Take(2));
            Assert.Equal(0x70, bytes[bytes.Count - 1]);
            Assert.Equal("07FF", desc.wU2DevExitLat);
        }

        [Fact]
        public void BotBlockIsBulkOnlyWithTwoBulkEndpointsAndCompanions()
        {
            List<byte> bytes = new BOT_Descriptors().GetDescriptors();

            // 9-byte interface + two 7-byte endpoints + two 6-byte companions.
            Assert.Equal(35, bytes.Count);
            Assert.Equal(new byte[] { 0x04, 0x05, 0x30, 0x05, 0x30 }, Walk(bytes));
            // Interface number 0, alternate 0, two endpoints, then class 08, subclass 06, protocol
            // 50: mass storage, SCSI, bulk-only.
            Assert.Equal(new byte[] { 0x00, 0x00, 0x02, 0x08, 0x06, 0x50 }, bytes.Skip(2).Take(6));
            // The addresses are at 9 + 2 and 9 + 7 + 6 + 2, with their attributes one byte later;
            // each attribute must be 02, bulk.
            byte[] addresses = { bytes[11], bytes[24] };
            Assert.Contains(addresses, a => (a & 0x80) != 0);
            Assert.Contains(addresses, a => (a & 0x80) == 0);
            // One endpoint must be IN (bit 7 set) and one OUT, and neither may be endpoint number
            // 1.
            Assert.DoesNotContain(addresses, a => a == 0x81 || a == 0x01);
            Assert.All(new[] { bytes[12], bytes[25] }, a => Assert.Equal(0x02, a));
        }

        [Fact]
        public void UasBlockCountsItsFourPipes()
        {
            List<byte> bytes = new UAS_Descriptors().GetDescriptors();

            Assert.Equal(77, bytes.Count);
            List<byte> types = Walk(bytes);
            // The interface's bNumEndpoints at offset 4 must equal the endpoints Walk found, and
            // byte 7 is the interface protocol.
            Assert.Equal(bytes[4], types.Count(t => t == BaseDescriptors.USB_DT_ENDPOINT));
            Assert.Equal(4, types.Count(t => t == BaseDescriptors.USB_DT_PIPE_USAGE));
            Assert.Equal(0x62, bytes[7]);
        }

        [Fact]
        public void HidBlockReportLengthMatchesTheReportDescriptor()
        {
            List<byte> bytes = new HID_Descriptors().GetDescriptors();

            List<byte> types = Walk(bytes);
            // Interface, HID descriptor (its report descriptor skipped by Walk), then two
            // endpoints with their companions.
            Assert.Equal(new byte[] { 0x04, 0x21, 0x05, 0x30, 0x05, 0x30 }, types);
            Assert.Equal(bytes[4], types.Count(t => t == BaseDescriptors.USB_DT_ENDPOINT));
            Assert.Equal(BaseDescriptors.HID_INTERFACE_NUM, bytes[2]);
            // The report descriptor ends with its end collection right before the IN endpoint.
            Assert.Equal(0xC0, bytes[9 + 9 + 47 - 1]);
        }
    }
}
