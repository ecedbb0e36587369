/*
 * Wraps a USB mass-storage disk so that its geometry, disk number, volumes and serial number can
 * be read, and vendor-specific SCSI commands can be sent to it. Each disk query opens the device
 * path, issues one DeviceIoControl request, marshals the result out of unmanaged memory, and
 * closes the handle again. The constructor snapshots the drive geometry, while the disk number,
 * firmware version, USB speed and serial number are resolved lazily and cached in fields. Volume
 * listing and dismounting match system volume devices against DiskNumber. The SCSI wrappers pass
 * results back through the shared SCSI_RetVal field, which each wrapper presets before calling
 * Send_SCSI_Command.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using Microsoft.Win32.SafeHandles;
using static DeviceContainer.DeviceAccess;

namespace DeviceContainer
{
    public class UsbMassStorageDevice : Device
    {
        #region "Constants"
        /// <summary>
        /// Vendor-specific SCSI opcodes. Send_SCSI_Command compares against this range, so 0xE3 to
        /// 0xE5 are the commands whose reply value is read back.
        /// </summary>
        private const byte SCSI_TI_FLASH_UNLOCK = 0xE1;
        private const byte SCSI_TI_FLASH_ERASE = 0xE2;
        private const byte SCSI_TI_GET_PID = 0xE3;
        private const byte SCSI_TI_GET_FW_VERSION = 0xE4;
        private const byte SCSI_TI_GET_USB_SPEED = 0xE5;
        private const byte SCSI_TI_DEVICE_RESET = 0xE6;
        private const byte SCSI_TI_READ_FLASH = 0xE7;

        /// <summary>
        /// Written into the CDB byte that carries the reserved bits and LUN.
        /// </summary>
        private const byte Reserved_LUN = 0x10;
        /// <summary>
        /// Size in bytes of the sense area placed directly after the SCSI_PASS_THROUGH_DIRECT
        /// structure in the same unmanaged buffer.
        /// </summary>
        private const byte SENSE_BUFFER_LENGTH = 96;
        #endregion

        #region "Filed Variables"
        /// <summary>
        /// Captured once in the constructor and never refreshed. It stays all zero if the geometry
        /// query fails.
        /// </summary>
        private DISK_GEOMETRY_EX _diskGeometry;
        private string _serialNumber = "";
        private string _FWversion = "";
        private string _UsbSpeed = "";
        /// <summary>
        /// -1 means not resolved yet. DiskNumber keeps retrying the query while the value is still
        /// -1.
        /// </summary>
        private int _diskNumber = -1;
        Guid DiskGuid = new Guid("53F56307-B6BF-11D0-94F2-00A0C91EFB8B");
        /// <summary>
        /// Set by the timer's Elapsed handler and polled by the wait loop in GetDiskVolumes. The
        /// loop resets it to false after each wait.
        /// </summary>
        private bool TimerExpired = false;
        /// <summary>
        /// Shared result slot. Send_SCSI_Command fills it only for commands that return data. A
        /// caller reads whatever preset value is left if the command fails.
        /// </summary>
        private ushort SCSI_RetVal = 0;
        #endregion

        #region "Public Methods"
        /// <summary>
        /// Copies the identity fields of an already enumerated device, then opens the disk right
        /// away to read its geometry. The path must therefore be openable at construction time for
        /// the geometry properties to be non-zero.
        /// </summary>
        public UsbMassStorageDevice(Device BaseDevice)
        {
            _class = BaseDevice.Class;
            _classGuid = BaseDevice.ClassGuid;
            _description = BaseDevice.Description;
            _friendlyName = BaseDevice.FriendlyName;
            _parentPath = BaseDevice.ParentPath;
            _path = BaseDevice.Path;            
            _friendlyPath = BaseDevice._friendlyPath;
            _diskGeometry = GetDiskGeometry();
        }

        /// <summary>
        /// Returns one entry per volume that lists this disk among its DiskNumbers. For each match
        /// it waits up to about 3 seconds for the drive to become ready. The first volume that
        /// never becomes ready ends the scan early, and only the volumes collected so far are
        /// returned.
        /// </summary>
        public List<VolumeInfo> GetDiskVolumes()
        {
            List<VolumeInfo> VolList = new List<VolumeInfo>();            
            Guid VolumeGuid = new Guid("53F5630D-B6BF-11D0-94F2-00A0C91EFB8B");

            // Enumerates every volume device interface in the system. Volumes that belong to other
            // disks are filtered out below.
            DeviceCollection Volumes = new DeviceCollection(VolumeGuid, ParentLevel.Parent);
            Volume DiskVolume = null;

            foreach (Device Disk in Volumes.Devices)
            {                
                DiskVolume = new Volume(Disk);

                // A volume can span several disks, so every disk number it reports is checked
                // against this disk.
                if (DiskVolume.DiskNumbers != null && DiskVolume.DiskNumbers.Length > 0)
                {
                    foreach (int VolDiskNumber in DiskVolume.DiskNumbers)
                    {
                        if (VolDiskNumber == DiskNumber)
                        {
                            VolumeInfo vol = new VolumeInfo();
                            
                            DriveInfo driveInfo = new DriveInfo(DiskVolume.LogicalDrive);
                            // The loop below polls IsReady without sleeping until either the drive
                            // reports ready or the Elapsed handler sets TimerExpired.
                            System.Timers.Timer TimeOut = new System.Timers.Timer(3000);
                            TimeOut.Elapsed += new System.Timers.ElapsedEventHandler(TimeOut_Elapsed);
                            TimeOut.Start();
                            while (!driveInfo.IsReady)
                            {
                                if (TimerExpired == true)
                                {                                    
                                    break;
                                }
                            }

                            TimeOut.Stop();
                            // Reset so that the next matching volume gets a fresh timeout.
                            TimerExpired = false;
                            if (driveInfo.IsReady)
                            {
                                vol.VolumePath = DiskVolume.Path;
                                vol.DriveLetter = DiskVolume.LogicalDrive;
                                string label = "";
                                // An empty label is shown as "Local Disk" rather than left blank.
                                if (driveInfo.VolumeLabel == "")
                                {
                                    label = "Local Disk";
                                }
                                else
                                {
                                    label = driveInfo.VolumeLabel;
                                }
                                vol.VolumeLabel = label;
                                vol.VolumeNumber = DiskVolume.VolumeNumber;
                                VolList.Add(vol);
                            }
                            else
                            {
                                return VolList;
                            }
                        }
                    }
                }
            }

            return VolList;
        }

        /// <summary>
        /// Tries to dismount every volume that lies on this disk and keeps going after a failure.
        /// It returns true only if every attempt succeeded. It also returns true when no volume
        /// matches at all, because bDismounted starts as true.
        /// </summary>
        public bool DismountDiskVolumes()
        {
            bool bRetVal = false;
            Guid VolumeGuid = new Guid("53F5630D-B6BF-11D0-94F2-00A0C91EFB8B");

            DeviceCollection Volumes = new DeviceCollection(VolumeGuid, ParentLevel.Parent);
            Volume DiskVolume = null;

            bool bDismounted = true;

            foreach (Device Disk in Volumes.Devices)
            {                
                DiskVolume = new Volume(Disk);

                if (DiskVolume.DiskNumbers != null && DiskVolume.DiskNumbers.Length > 0)
                {
                    foreach (int VolDiskNumber in DiskVolume.DiskNumbers)
                    {
                        if (VolDiskNumber == DiskNumber)
                        {                            
                            if (!DiskVolume.DismountVolume())
                            {
                                bDismounted = false;
                            }
                        }
                    }
                }
            }
            if (bDismounted == true)
            {
                bRetVal = bDismounted;
            }   
         
            return bRetVal;
        }

        /// <summary>
        /// Opens the disk read-only and asks for IOCTL_DISK_GET_DRIVE_GEOMETRY_EX into a 1024-byte
        /// buffer. On success it returns the marshalled structure. On any failure it returns a
        /// default structure whose fields are all zero.
        /// </summary>
        DISK_GEOMETRY_EX GetDiskGeometry()
        {
            SafeFileHandle hDisk = FilesAccess.CreateFile(_path,
                                    (uint)FileAccess.Read,
                                    FilesAccess.FILE_SHARE_READ | FilesAccess.FILE_SHARE_WRITE,
                                    IntPtr.Zero,
                                    FilesAccess.OPEN_EXISTING,
                                    0,
                                    IntPtr.Zero);

            if (!hDisk.IsInvalid)
            {
                Int32 dwRet = 0;
                int dwSize = 1024;

                IntPtr memory = Marshal.AllocHGlobal(dwSize);
               
                bool bReturnCode = FilesAccess.DeviceIoControl(hDisk, FilesAccess.IOCTL_DISK_GET_DRIVE_GEOMETRY_EX,
                                                            IntPtr.Zero,
                                                            0,
                                                            memory,
                                                            dwSize,
                                                            out dwRet,
                                                            IntPtr.Zero
                                                            );
                // A zero byte count is treated as failure, so a structure is never read from an
                // unfilled buffer.
                if (bReturnCode == true && dwRet > 0)
                {
                    DISK_GEOMETRY_EX dg_output = (DISK_GEOMETRY_EX)Marshal.PtrToStructure(memory, typeof(DISK_GEOMETRY_EX));
                    Marshal.FreeHGlobal(memory);
                    // The success path frees its memory and closes the handle here, because it
                    // returns early. The other paths reach the Close call below.
                    hDisk.Close();
                    return dg_output;
                }
                Marshal.FreeHGlobal(memory);
            }
            hDisk.Close();

            return new DISK_GEOMETRY_EX();
        }        

        /// <summary>
        /// Opens the disk for read and write and sends IOCTL_DISK_DELETE_DRIVE_LAYOUT with no input
        /// or output buffer. It returns the IOCTL result, and returns false if the disk cannot be
        /// opened.
        /// </summary>
        public bool RemoveDiskPartitions()
        {
            bool bRetVal = false;
            SafeFileHandle hDisk = FilesAccess.CreateFile(_path,
                                    (uint)FileAccess.Read | (uint)FileAccess.Write,
                                    FilesAccess.FILE_SHARE_READ | FilesAccess.FILE_SHARE_WRITE,
                                    IntPtr.Zero,
                                    FilesAccess.OPEN_EXISTING,
                                    0,
                                    IntPtr.Zero);

            if (!hDisk.IsInvalid)
            {
                Int32 dwRet = 0;
                int dwSize = 1024;

                IntPtr memory = Marshal.AllocHGlobal(dwSize);
              
                bRetVal = FilesAccess.DeviceIoControl(hDisk, FilesAccess.IOCTL_DISK_DELETE_DRIVE_LAYOUT,
                                                            IntPtr.Zero,
                                                            0,
                                                            IntPtr.Zero,
                                                            0,
                                                            out dwRet,
                                                            IntPtr.Zero
                                                            );
                Marshal.FreeHGlobal(memory);
            }
            hDisk.Close();

            return bRetVal;
        }   
        #endregion

        #region "Properties"
        /// <summary>
        /// This and the other geometry properties read the snapshot taken in the constructor. They
        /// return 0 if that query failed.
        /// </summary>
        public Int64 DiskSize
        {
            get
            {
                return _diskGeometry.DiskSize;
            }
        }

        public Int64 Cylinders
        {
            get
            {
                return _diskGeometry.Geometry.Cylinders;
            }
        }

        public int TracksPerCylinder
        {
            get
            {
                return _diskGeometry.Geometry.TracksPerCylinder;
            }
        }

        public int SectorsPerTrack
        {
            get
            {
                return _diskGeometry.Geometry.SectorsPerTrack;
            }
        }

        public int BytesPerSector
        {
            get
            {
                return _diskGeometry.Geometry.BytesPerSector;
            }
        }
        
        /// <summary>
        /// Built on first use from the 16-bit reply: the high byte is the major number and the low
        /// byte is the minor number, padded to two digits. For example, 0x0107 gives "1.07". A
        /// failed query leaves 0, which gives "0.00". Because that string is non-empty, it is
        /// cached and never retried.
        /// </summary>
        public string FirmwareVersion
        {
            get
            {
                int FW_Major = 0;
                int FW_Minor = 0;
                if (_FWversion == "")
                {
                    ushort temp = SCSI_Get_FW_Version();
                    FW_Major = (temp & 0xFF00) >> 8;
                    FW_Minor = (temp & 0xFF);
                    _FWversion = FW_Major.ToString() + "." + FW_Minor.ToString("00");
                }
                return _FWversion;
            }
        }

        /// <summary>
        /// Computed on first use from the low byte of the reply, then cached. If the command fails,
        /// the 0xFFFF preset in SCSI_Get_Usb_Speed masks to 0xFF, which falls through to "Unable to
        /// get USB Speed". Values 0 and 1 both map to "1.1".
        /// </summary>
        public string USBSpeed 
        {
            get
            {
                if (_UsbSpeed == "")
                {
                    ushort usb_speed = SCSI_Get_Usb_Speed();
                    usb_speed &= 0xFF;
                    if (usb_speed < 2)
                    {
                        _UsbSpeed = "1.1";
                    }
                    else if (usb_speed == 2)
                    {
                        _UsbSpeed = "2.0";
                    }
                    else if (usb_speed == 3)
                    {
                        _UsbSpeed = "3.0";
                    }
                    else if (usb_speed == 4)
                    {
                        _UsbSpeed = "Unknown Speed";
                    }
                    else
                    {
                        _UsbSpeed = "Unable to get USB Speed";
                    }
                }
                return _UsbSpeed;
            }
        }

        /// <summary>
        /// Taken from the last backslash-separated segment of the friendly path. If that segment
        /// contains '&amp;', everything from its last '&amp;' onward is dropped. If another '&amp;'
        /// remains, only the text after it is kept. For example, "...\AB&amp;CD&amp;0" gives
        /// "AB&amp;CD&amp;0", then "AB&amp;CD", then "CD". A segment with no '&amp;' is returned
        /// whole.
        /// </summary>
        public string SerialNumber
        {
            get
            {
                if (_serialNumber == "")
                {
                    _serialNumber = _friendlyPath.Substring(_friendlyPath.LastIndexOf("\\") + 1);
                    if (_serialNumber.Contains("&"))
                    {
                        _serialNumber = _serialNumber.Substring(0, _serialNumber.LastIndexOf("&"));
                        if (_serialNumber.Contains("&"))
                        {
                            _serialNumber = _serialNumber.Substring(_serialNumber.LastIndexOf("&") + 1);
                        }
                    }
                }
                return _serialNumber;
            }
        }

        /// <summary>
        /// Resolved on first access with IOCTL_STORAGE_GET_DEVICE_NUMBER. A failed query leaves -1,
        /// so the query runs again on the next access. GetDiskVolumes and DismountDiskVolumes match
        /// volumes against this value.
        /// </summary>
        public int DiskNumber
        {
            get
            {
                if (_diskNumber == -1)
                {
                    SafeFileHandle   hDisk = FilesAccess.CreateFile(_path,
                                            (uint)FileAccess.Read,
                                            FilesAccess.FILE_SHARE_READ | FilesAccess.FILE_SHARE_WRITE,
                                            IntPtr.Zero,
                                            FilesAccess.OPEN_EXISTING,
                                            0,
                                            IntPtr.Zero);

                    if (!hDisk.IsInvalid)
                    {
                        Int32 dwRet = 0;
                        int dwSize = 1024;

                        IntPtr memory = Marshal.AllocHGlobal(dwSize);

                        bool bReturnCode = FilesAccess.DeviceIoControl(hDisk, FilesAccess.IOCTL_STORAGE_GET_DEVICE_NUMBER,
                                                                    IntPtr.Zero,
                                                                    0,
                                                                    memory,
                                                                    dwSize,
                                                                    out dwRet,
                                                                    IntPtr.Zero
                                                                    );
                        if (bReturnCode == true && dwRet > 0)
                        {                            
                            STORAGE_DEVICE_NUMBER dn_output = (STORAGE_DEVICE_NUMBER)Marshal.PtrToStructure(memory, typeof(STORAGE_DEVICE_NUMBER));
                            _diskNumber = dn_output.DeviceNumber;
                        }
                        Marshal.FreeHGlobal(memory);
                    }
                    hDisk.Close();
                }
                return _diskNumber;
            }
        }
        #endregion

        #region "Private Methods"

        /// <summary>
        /// Runs on a timer thread and only raises the flag that the wait loop in GetDiskVolumes
        /// polls.
        /// </summary>
        private void TimeOut_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            TimerExpired = true;
        }

        /// <summary>
        /// Sends one vendor opcode through IOCTL_SCSI_PASS_THROUGH_DIRECT, using the inquiry CDB
        /// layout with its opcode replaced. A single unmanaged buffer holds the pass-through
        /// structure followed by the sense area and serves as both input and output. It returns the
        /// IOCTL result, or false if the device cannot be opened. All three unmanaged buffers are
        /// freed on every path.
        /// </summary>
        bool Send_SCSI_Command(byte Command)
        {
            bool bRetVal = false;

            SafeFileHandle hDevice = FilesAccess.CreateFile(Path,
                                                             (uint)FileAccess.Read | (uint)FileAccess.Write,
                                                             FilesAccess.FILE_SHARE_READ | FilesAccess.FILE_SHARE_WRITE,
                                                             IntPtr.Zero,
                                                             FilesAccess.OPEN_EXISTING,
                                                             FilesAccess.FILE_ATTRIBUTE_NORMAL,
                                                             IntPtr.Zero);
            
            FilesAccess.SCSI_PASS_THROUGH_DIRECT sptd = new FilesAccess.SCSI_PASS_THROUGH_DIRECT();
            FilesAccess.CDB_INQUIRY cdb_inquiry = new FilesAccess.CDB_INQUIRY();
            FilesAccess.SCSI_INQUIRY_STD_DATA inqStdDataBuffer = new FilesAccess.SCSI_INQUIRY_STD_DATA();


            int psptd_output_length_with_buffer = Marshal.SizeOf(sptd) + SENSE_BUFFER_LENGTH; //sptd + sense buffer length        
            IntPtr psptd_output_buffer = Marshal.AllocHGlobal(psptd_output_length_with_buffer); //buffer which contains full sptd + sense buffer

            // Asks for as many bytes as the reply structure holds. The value is zeroed below for
            // commands that return no data.
            cdb_inquiry.AllocationLength = (byte)Marshal.SizeOf(inqStdDataBuffer);
            cdb_inquiry.OperationCode = Command;

            cdb_inquiry.Reserved_N_LUN = Reserved_LUN;
            IntPtr pcdb_input_buffer = Marshal.AllocHGlobal((byte)Marshal.SizeOf(cdb_inquiry));

            IntPtr pdataBuffer = Marshal.AllocHGlobal((byte)Marshal.SizeOf(inqStdDataBuffer));

            // Unlock, erase and reset have no data phase, so both the CDB allocation length and
            // the transfer length are set to 0 for them.
            if (Command == SCSI_TI_FLASH_UNLOCK || Command == SCSI_TI_FLASH_ERASE || Command == SCSI_TI_DEVICE_RESET)
            {
                cdb_inquiry.AllocationLength = 0;
            }
            Marshal.StructureToPtr(cdb_inquiry, pcdb_input_buffer, true);

            sptd.Cdb = new byte[16];
            // The CDB is marshalled to unmanaged memory and copied into the fixed 16-byte Cdb
            // array. CdbLength tells the driver how many of those bytes are valid.
            Marshal.Copy(pcdb_input_buffer, sptd.Cdb, 0, (byte)Marshal.SizeOf(cdb_inquiry));

            sptd.DataBuffer = pdataBuffer;
            sptd.DataTransferLength = (byte)Marshal.SizeOf(inqStdDataBuffer);
            sptd.DataIn = (int)FilesAccess.DataDirection.Read;            
            sptd.CdbLength = (byte)Marshal.SizeOf(cdb_inquiry);
            sptd.Length = (byte)Marshal.SizeOf(sptd);
            sptd.SenseInfoLength = SENSE_BUFFER_LENGTH;            
            // The sense offset equals the structure size, so sense data lands in the 96 bytes
            // reserved right after the structure.
            sptd.SenseInfoOffset = (byte)Marshal.SizeOf(sptd);
            sptd.TimeOutValue = 6000;

            if (Command == SCSI_TI_FLASH_UNLOCK || Command == SCSI_TI_FLASH_ERASE || Command == SCSI_TI_DEVICE_RESET)
            {
                sptd.DataTransferLength = 0;
            }
            
            Marshal.StructureToPtr(sptd, psptd_output_buffer, false);

            int retval = 0;

            {
                if (!hDevice.IsInvalid)
                {
                    bRetVal = FilesAccess.DeviceIoControl(hDevice, FilesAccess.IOCTL_SCSI_PASS_THROUGH_DIRECT,
                             psptd_output_buffer,
                             Marshal.SizeOf(sptd) + SENSE_BUFFER_LENGTH,
                             psptd_output_buffer,
                             Marshal.SizeOf(sptd) + SENSE_BUFFER_LENGTH,
                             out retval,
                             IntPtr.Zero);

                    // Only opcodes strictly between 0xE2 and 0xE6 are parsed, that is 0xE3 (PID),
                    // 0xE4 (firmware version) and 0xE5 (USB speed). The other commands leave
                    // SCSI_RetVal at the caller's preset.
                    if (bRetVal && Command > SCSI_TI_FLASH_ERASE && Command < SCSI_TI_DEVICE_RESET)
                    {
                        // The structure is read back from the shared buffer to get the data
                        // pointer the driver returned. The reply value is then taken from that
                        // data.
                        sptd = (FilesAccess.SCSI_PASS_THROUGH_DIRECT)Marshal.PtrToStructure(psptd_output_buffer, typeof(FilesAccess.SCSI_PASS_THROUGH_DIRECT));
                    
                        inqStdDataBuffer = (FilesAccess.SCSI_INQUIRY_STD_DATA)Marshal.PtrToStructure(sptd.DataBuffer, typeof(FilesAccess.SCSI_INQUIRY_STD_DATA));
                        SCSI_RetVal = inqStdDataBuffer.retVal;
                    }
                }
            }
            hDevice.Close();
            Marshal.FreeHGlobal(psptd_output_buffer);
            Marshal.FreeHGlobal(pcdb_input_buffer);
            Marshal.FreeHGlobal(pdataBuffer);
            return bRetVal;
        }

        /// <summary>
        /// Reads flash through vendor opcode 0xE7. The CDB carries the 32-bit address most
        /// significant byte first, followed by ReadSize. The transfer length is always the size of
        /// SCSI_OUT_DATA_BUFFER, whatever ReadSize is.
        /// </summary>
        public bool Send_SCSI_Command_ReadFlash(UInt32 Address, byte ReadSize, ref byte []FlashData)
        {
            bool bRetVal = false;

            SafeFileHandle hDevice = FilesAccess.CreateFile(Path,
                                                            (uint)FileAccess.Read | (uint)FileAccess.Write,
                                                            FilesAccess.FILE_SHARE_READ | FilesAccess.FILE_SHARE_WRITE,
                                                            IntPtr.Zero,
                                                            FilesAccess.OPEN_EXISTING,
                                                            FilesAccess.FILE_ATTRIBUTE_NORMAL,
                                                            IntPtr.Zero);
                        
            FilesAccess.SCSI_PASS_THROUGH_DIRECT sptd = new FilesAccess.SCSI_PASS_THROUGH_DIRECT();
            FilesAccess.CDB6_VENDOR_SPECIFIC cdb_inquiry = new FilesAccess.CDB6_VENDOR_SPECIFIC();
            FilesAccess.SCSI_OUT_DATA_BUFFER flashData = new FilesAccess.SCSI_OUT_DATA_BUFFER();

            flashData.Data = new byte[Marshal.SizeOf(flashData)];


            int psptd_output_length_with_buffer = Marshal.SizeOf(sptd) + SENSE_BUFFER_LENGTH; //sptd + sense buffer length
            IntPtr psptd_output_buffer = Marshal.AllocHGlobal(psptd_output_length_with_buffer); //buffer which contains full sptd + sense buffer
                        
            cdb_inquiry.Opcode = SCSI_TI_READ_FLASH;
            // For example, Address 0x00012345 is sent as bData0..bData3 = 00 01 23 45.
            cdb_inquiry.bData0 = (byte)(Address >> 24);
            cdb_inquiry.bData1 = (byte)((Address & 0x00FF0000) >> 16);
            cdb_inquiry.bData2 = (byte)((Address & 0x0000FF00) >> 8);
            cdb_inquiry.bData3 = (byte)(Address & 0x000000FF);
            cdb_inquiry.bData4 = ReadSize;

            IntPtr pcdb_input_buffer = Marshal.AllocHGlobal((byte)Marshal.SizeOf(cdb_inquiry));

            IntPtr pdataBuffer = Marshal.AllocHGlobal((byte)Marshal.SizeOf(flashData));

            Marshal.StructureToPtr(cdb_inquiry, pcdb_input_buffer, true);

            sptd.Cdb = new byte[16];
            Marshal.Copy(pcdb_input_buffer, sptd.Cdb, 0, (byte)Marshal.SizeOf(cdb_inquiry));

            sptd.DataBuffer = pdataBuffer;
            sptd.DataTransferLength = (byte)Marshal.SizeOf(flashData);
            sptd.DataIn = (int)FilesAccess.DataDirection.Read;
            sptd.CdbLength = (byte)Marshal.SizeOf(cdb_inquiry);
            sptd.Length = (byte)Marshal.SizeOf(sptd);
            sptd.SenseInfoLength = SENSE_BUFFER_LENGTH;
            sptd.SenseInfoOffset = (byte)Marshal.SizeOf(sptd);
            sptd.TimeOutValue = 6000;
           
            Marshal.StructureToPtr(sptd, psptd_output_buffer, false);

            int retval = 0;

            {
                if (!hDevice.IsInvalid)
                {
                    bRetVal = FilesAccess.DeviceIoControl(hDevice, FilesAccess.IOCTL_SCSI_PASS_THROUGH_DIRECT,
                             psptd_output_buffer,
                             Marshal.SizeOf(sptd) + SENSE_BUFFER_LENGTH,
                             psptd_output_buffer,
                             Marshal.SizeOf(sptd) + SENSE_BUFFER_LENGTH,
                             out retval,
                             IntPtr.Zero);

                    if (bRetVal)
                    {
                        sptd = (FilesAccess.SCSI_PASS_THROUGH_DIRECT)Marshal.PtrToStructure(psptd_output_buffer, typeof(FilesAccess.SCSI_PASS_THROUGH_DIRECT));
                        
                        // Copies DataTransferLength bytes, as returned by the driver, into the
                        // caller's array. FlashData must already exist and be at least that long,
                        // or Marshal.Copy throws. The array is filled in place rather than
                        // replaced.
                        Marshal.Copy(pdataBuffer, FlashData, 0, (int)sptd.DataTransferLength);
                    }
                }
            }
            hDevice.Close();
            Marshal.FreeHGlobal(psptd_output_buffer);
            Marshal.FreeHGlobal(pcdb_input_buffer);
            Marshal.FreeHGlobal(pdataBuffer);
            
            return bRetVal;
        }
        #endregion

        #region "Public SCSI Commands To Device"
        /// <summary>
        /// Returns only whether the IOCTL succeeded. This command carries no reply value.
        /// </summary>
        public bool SCSI_Flash_Unlock()
        {
            SCSI_RetVal = 0;
            bool bRetVal = Send_SCSI_Command(SCSI_TI_FLASH_UNLOCK);
            return bRetVal;
        }

        public bool SCSI_Flash_Erase()
        {
            SCSI_RetVal = 0;
            bool bRetVal = Send_SCSI_Command(SCSI_TI_FLASH_ERASE);
            return bRetVal;
        }

        /// <summary>
        /// Returns the reply value, or 0 if the command failed, because the preset is left
        /// untouched in that case.
        /// </summary>
        public ushort SCSI_Get_Pid()
        {
            SCSI_RetVal = 0;
            Send_SCSI_Command(SCSI_TI_GET_PID);
            return SCSI_RetVal;
        }

        public ushort SCSI_Get_FW_Version()
        {
            SCSI_RetVal = 0;
            Send_SCSI_Command(SCSI_TI_GET_FW_VERSION);
            return SCSI_RetVal;
        }

        /// <summary>
        /// Presets 0xFFFF rather than 0, so that USBSpeed can tell a failed query apart from a
        /// reported speed of 0.
        /// </summary>
        public ushort SCSI_Get_Usb_Speed()
        {
            SCSI_RetVal = 0xFFFF;
            Send_SCSI_Command(SCSI_TI_GET_USB_SPEED);
            return SCSI_RetVal;
        }

        /// <summary>
        /// Like unlock and erase, this is sent with no data phase and reports only IOCTL success.
        /// </summary>
        public bool SCSI_Device_Reset()
        {
            SCSI_RetVal = 0;
            bool bRetVal = Send_SCSI_Command(SCSI_TI_DEVICE_RESET);
            return bRetVal;
        }        
        #endregion
    }
}
