/*
 * Runs the device classes against the devices described by the file named in STUB_DEVICES. Disks
 * enumerates the interface GUID with parent lookup and wraps each device as a
 * UsbMassStorageDevice, Bridge picks one device by PID, and FlashFile finds a flash image kept
 * beside that file. Tests write those flash files directly to set up flash contents and check
 * them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DeviceContainer;
using Xunit;

namespace FlashBurner.Tests
{
    /// <summary>
    /// The program's device classes against the stand-in's stubs/devices.txt.
    /// </summary>
    public class StandInDeviceTests
    {
        static readonly Guid DiskGuid = new Guid("53F56307-B6BF-11D0-94F2-00A0C91EFB8B");

        internal static List<UsbMassStorageDevice> Disks()
        {
            return new DeviceCollection(DiskGuid, DeviceAccess.ParentLevel.Parent).Devices.Select(d => new UsbMassStorageDevice(d)).ToList();
        }

        internal static UsbMassStorageDevice Bridge(ushort pid)
        {
            // Single throws unless exactly one disk reports the PID.
            return Disks().Single(d => d.SCSI_Get_Pid() == pid);
        }

        internal static string FlashFile(string name)
        {
            // If STUB_DEVICES is unset, GetDirectoryName returns null and Path.Combine throws.
            return Path.Combine(Path.GetDirectoryName(Environment.GetEnvironmentVariable("STUB_DEVICES")), name);
        }

        [Fact]
        public void BridgesReportPidFirmwareSpeedAndSerial()
        {
            List<UsbMassStorageDevice> disks = Disks();
            Assert.Equal(new ushort[] { 0x9261, 0x9260, 0x6387 }, disks.Select(d => d.SCSI_Get_Pid()));

            Assert.Equal(new[] { "1.03", "3.0", "0123456789AB" }, new[] { disks[0].FirmwareVersion, disks[0].USBSpeed, disks[0].SerialNumber });
            Assert.Equal(new[] { "1.02", "2.0", "FEDCBA987654" }, new[] { disks[1].FirmwareVersion, disks[1].USBSpeed, disks[1].SerialNumber });
            Assert.Equal(@"USB\VID_0451&PID_9261\0123456789AB", disks[0].ParentPath);
            Assert.Equal(1, disks[0].DiskNumber);
            // 64023257088 bytes at 512 bytes per sector is 125045424 sectors.
            Assert.Equal(64023257088, disks[0].DiskSize);
            Assert.Equal(512, disks[0].BytesPerSector);
        }

        [Fact]
        public void OnlyTheFirstBridgeHasAReachableVolume()
        {
            List<DeviceAccess.VolumeInfo> volumes = Bridge(0x9261).GetDiskVolumes();
            Assert.Single(volumes);
            Assert.Equal("/", volumes[0].DriveLetter);
            Assert.Equal(1, volumes[0].VolumeNumber);

            Assert.Empty(Bridge(0x9260).GetDiskVolumes());
        }

        [Fact]
        public void FlashEraseNeedsUnlockAndReadsBackBlank()
        {
            UsbMassStorageDevice bridge = Bridge(0x9261);
            byte[] content = Enumerable.Range(0, 65536).Select(i => (byte)(i % 251)).ToArray();
            File.WriteAllBytes(FlashFile("bridge1.bin"), content);
            byte[] read = new byte[128];

            // Reads 128 bytes at 0x0100, which must match the same slice of the written file.
            Assert.True(bridge.Send_SCSI_Command_ReadFlash(0x0100, 128, ref read));
            Assert.Equal(content.Skip(0x100).Take(128), read);

            // Without an unlock the erase fails and leaves the flash file unchanged.
            Assert.False(bridge.SCSI_Flash_Erase());
            Assert.Equal(content, File.ReadAllBytes(FlashFile("bridge1.bin")));

            Assert.True(bridge.SCSI_Flash_Unlock());
            Assert.True(bridge.SCSI_Flash_Erase());
            // 0xFF80 + 128 reaches 0x10000, so this reads the last bytes of the 64 KiB image.
            Assert.True(bridge.Send_SCSI_Command_ReadFlash(0xFF80, 128, ref read));
            Assert.All(read, b => Assert.Equal(0xFF, b));
            // An unlock is used up by one erase; a second erase needs a new unlock.
            Assert.False(bridge.SCSI_Flash_Erase());
        }

        [Fact]
        public void OnlyTheBridgeInHidModeIsFound()
        {
            List<Hid_9260device> bridges = new Hid_9260collection(DeviceAccess.ParentLevel.NoParent).TUSB9260devices;
            Assert.Single(bridges);
            Assert.Contains("pid_9260", bridges[0].Path);
            Assert.Equal("HIDClass", bridges[0].Class);
        }
    }
}
