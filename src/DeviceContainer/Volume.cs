/*
 * Wraps a Windows storage volume found by device enumeration and answers questions about it
 * through lazily cached properties. The constructor copies the identity fields of a Device.
 * VolumeName resolves the device path to a volume GUID name, and LogicalDrive matches that name
 * against every drive letter. DiskNumbers uses the drive letter to ask the volume which physical
 * disks hold its extents. VolumeNumber and DismountVolume open the device path directly and send a
 * control code; failed lookups leave their cache unset, so the next read tries again.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Management;
using Microsoft.Win32.SafeHandles;

namespace DeviceContainer
{
    public class Volume : Device
    {
        private string _logicalDrive;

        private string _volumeName;

        /// <summary>
        /// Null means no lookup has finished yet, while an empty array means a lookup finished and
        /// found no disks.
        /// </summary>
        private int[] _diskNumbers;

        /// <summary>
        /// -1 marks the number as not yet read, and a failed read leaves it at -1.
        /// </summary>
        private int _volumeNumber = -1;


        public Volume(Device Dev)
        {
            _class = Dev.Class;
            _classGuid = Dev.ClassGuid;
            _description = Dev.Description;
            _friendlyName = Dev.FriendlyName;
            _parentPath = Dev.ParentPath;
            _path = Dev.Path;
        }

        public string VolumeName
        {
            get
            {
                if (_volumeName == null)
                {
                    StringBuilder vn = new StringBuilder(1024);
                    // The mount-point query expects a path ending in a backslash. Only the
                    // result's length is checked, so an empty result keeps the field null and the
                    // query runs again on the next read.
                    DeviceAccess.GetVolumeNameForVolumeMountPoint(this.Path + "\\", vn, vn.Capacity);

                    if (vn.Length > 0)
                    {
                        _volumeName = vn.ToString();
                    }
               }

                return _volumeName;
            }
        }

        public string LogicalDrive
        {
            get
            {
                // Every drive is checked without stopping at a match, so if two letters map to the
                // same volume the last one wins. While VolumeName is null no name compares equal,
                // so the field stays null and the scan repeats on the next read.
                if (_logicalDrive == null)
                {
                    string[] logicalDrives = Environment.GetLogicalDrives();
                    foreach (string logicalDrive in logicalDrives)
                    {
                        StringBuilder vn = new StringBuilder(1024);
                        if (DeviceAccess.GetVolumeNameForVolumeMountPoint(logicalDrive, vn, vn.Capacity))
                        {
                            if (vn.ToString() == this.VolumeName)
                            {
                                // "E:\" becomes "E:", the form GetDiskNumbers appends to "\\.\".
                                _logicalDrive = logicalDrive.Replace("\\", "");
                            }
                        }
                    }
                }
                return _logicalDrive;
            }
        }

        private void GetDiskNumbers()
        {
            List<int> diskNumbers = new List<int>();
            // A volume with no drive letter, or whose letter is A, is skipped and ends with an
            // empty array.
            if ((((LogicalDrive != null) && (LogicalDrive.Substring(0, 1) != "A"))))
            {
                // "\\.\E:" opens the volume itself.
                SafeFileHandle devHandle = FilesAccess.CreateFile("\\\\.\\" + LogicalDrive, (uint)DeviceAccess.DesiredAccess.GenericRead, (int)DeviceAccess.ShareMode.Share, IntPtr.Zero, FilesAccess.OPEN_EXISTING, 0, IntPtr.Zero);
                if (!devHandle.IsInvalid)
                {
                    int buffSize = 1024;
                    IntPtr outBuff = Marshal.AllocHGlobal(buffSize);

                    int retVal = 0;
                    bool success = FilesAccess.DeviceIoControl(devHandle, (uint)DeviceAccess.EIOControlCode.VolumeGetVolumeDiskExtents, IntPtr.Zero, 0, outBuff, buffSize, out retVal, IntPtr.Zero);
                    if (success && (retVal > 0))
                    {
                        // The reply begins with the extent count, and one DISK_EXTENT entry
                        // follows for each counted extent.
                        int numberOfDiskExtents = (int)Marshal.PtrToStructure(outBuff, typeof(int));

                        for (int i = 0; i < numberOfDiskExtents; i++)
                        {
                            // The first entry sits 8 bytes in, past the count and its padding.
                            // Entry i adds i times the marshalled DISK_EXTENT size, so entry 2
                            // starts at 8 plus twice that size.
                            IntPtr diskExtentPtr = new IntPtr(outBuff.ToInt64() + Marshal.SizeOf(typeof(Int64)) + (i * Marshal.SizeOf(typeof(DeviceAccess.DISK_EXTENT))));
                            DeviceAccess.DISK_EXTENT diskExtent = (DeviceAccess.DISK_EXTENT)Marshal.PtrToStructure(diskExtentPtr, typeof(DeviceAccess.DISK_EXTENT));
                            diskNumbers.Add(diskExtent.DiskNumber);
                        }
                    }
                    Marshal.FreeHGlobal(outBuff);
                }
                devHandle.Close();
            }
            // This is set on every path, so a finished lookup is never repeated. The array is
            // filled before it is published, so a reader never sees it half done.
            _diskNumbers = diskNumbers.ToArray();
        }

        public bool DismountVolume()
        {
            // The handle is opened for reading and writing because the dismount request needs
            // both. The method returns false when the handle can't be opened or the request fails.
            SafeFileHandle devHandle = FilesAccess.CreateFile(_path, (uint)(DeviceAccess.DesiredAccess.GenericRead | DeviceAccess.DesiredAccess.GenericWrite), (int)DeviceAccess.ShareMode.Share, IntPtr.Zero, FilesAccess.OPEN_EXISTING, 0, IntPtr.Zero);

            bool success = false;

            if (!devHandle.IsInvalid)
            {
                int buffSize = 1024;
                IntPtr outBuff = Marshal.AllocHGlobal(buffSize);

                int retVal = 0;
                success = FilesAccess.DeviceIoControl(devHandle, (uint)DeviceAccess.EIOControlCode.VolumeDismount, IntPtr.Zero, 0, IntPtr.Zero, 0, out retVal, IntPtr.Zero);
                Marshal.FreeHGlobal(outBuff);
            }
            devHandle.Close();

            return success;
        }

        public int[] DiskNumbers
        {
            get
            {
                if (_diskNumbers == null)
                {
                    Thread diskNumbersThread = new Thread(GetDiskNumbers);
                    diskNumbersThread.Start();

                    // Waits at most 5 seconds. If the lookup is still running, null is returned
                    // and the next read starts another thread.
                    diskNumbersThread.Join(5000);
                }
                return _diskNumbers;
            }
        }

        public int VolumeNumber
        {
            get
            {
                if (_volumeNumber == -1)
                {
                    SafeFileHandle devHandle = FilesAccess.CreateFile(_path, (uint)DeviceAccess.DesiredAccess.GenericRead, (int)DeviceAccess.ShareMode.Share, IntPtr.Zero, FilesAccess.OPEN_EXISTING, 0, IntPtr.Zero);
                    if (!devHandle.IsInvalid)
                    {
                        int buffSize = 1024;
                        IntPtr outBuff = Marshal.AllocHGlobal(buffSize);

                        int retVal = 0;
                        // Asks for the storage device number. Only DeviceNumber is kept from the
                        // reply, and only when the call succeeds and returns bytes.
                        bool success = FilesAccess.DeviceIoControl(devHandle, (uint)DeviceAccess.EIOControlCode.StorageGetDeviceNumber, IntPtr.Zero, 0, outBuff, buffSize, out retVal, IntPtr.Zero);
                        if (success && (retVal > 0))
                        {
                            DeviceAccess.STORAGE_DEVICE_NUMBER volStorageDeviceNumber = (DeviceAccess.STORAGE_DEVICE_NUMBER)Marshal.PtrToStructure(outBuff, typeof(DeviceAccess.STORAGE_DEVICE_NUMBER));
                            _volumeNumber = volStorageDeviceNumber.DeviceNumber;
                        }
                        Marshal.FreeHGlobal(outBuff);
                    }
                    devHandle.Close();
                }
                return _volumeNumber;
            }
        }
    }
}
