using System;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

namespace DeviceContainer
{
    /// <summary>
    /// File and device I/O declarations, the disk IOCTL codes and the SCSI pass-through
    /// structures that carry the bridge's vendor commands.
    /// </summary>
    public static class FilesAccess
    {
        public const uint FILE_SHARE_READ = 0x00000001;
        public const uint FILE_SHARE_WRITE = 0x00000002;
        public const uint OPEN_EXISTING = 3;
        public const uint FILE_ATTRIBUTE_NORMAL = 0x00000080;

        public const uint IOCTL_DISK_GET_DRIVE_GEOMETRY_EX = 0x000700A0;
        public const uint IOCTL_DISK_DELETE_DRIVE_LAYOUT = 0x0007C100;
        public const uint IOCTL_STORAGE_GET_DEVICE_NUMBER = 0x002D1080;
        public const uint IOCTL_SCSI_PASS_THROUGH_DIRECT = 0x0004D014;

        public enum DataDirection : byte
        {
            Read = 1 // SCSI_IOCTL_DATA_IN
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct SCSI_PASS_THROUGH_DIRECT
        {
            public ushort Length;
            public byte ScsiStatus;
            public byte PathId;
            public byte TargetId;
            public byte Lun;
            public byte CdbLength;
            public byte SenseInfoLength;
            public byte DataIn;
            public uint DataTransferLength;
            public uint TimeOutValue;
            public IntPtr DataBuffer;
            public uint SenseInfoOffset;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] Cdb;
        }

        /// <summary>
        /// Six-byte CDB of the query commands: opcode, LUN, page, reserved, allocation length,
        /// control.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct CDB_INQUIRY
        {
            public byte OperationCode;
            public byte Reserved_N_LUN;
            public byte PageCode;
            public byte Reserved;
            public byte AllocationLength;
            public byte Control;
        }

        /// <summary>
        /// The 16-bit answer of a vendor query command, low byte first.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SCSI_INQUIRY_STD_DATA
        {
            public ushort retVal;
        }

        /// <summary>
        /// Six-byte vendor CDB: opcode and five data bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct CDB6_VENDOR_SPECIFIC
        {
            public byte Opcode;
            public byte bData0;
            public byte bData1;
            public byte bData2;
            public byte bData3;
            public byte bData4;
        }

        /// <summary>
        /// One read-flash transfer; its size goes into a byte of the CDB.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SCSI_OUT_DATA_BUFFER
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
            public byte[] Data;
        }

        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern SafeFileHandle CreateFile(string lpFileName, uint dwDesiredAccess, uint dwShareMode, IntPtr lpSecurityAttributes, uint dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool DeviceIoControl(SafeFileHandle hDevice, uint dwIoControlCode, IntPtr lpInBuffer, int nInBufferSize, IntPtr lpOutBuffer, int nOutBufferSize, out int lpBytesReturned, IntPtr lpOverlapped);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool WriteFile(SafeFileHandle hFile, byte[] lpBuffer, int nNumberOfBytesToWrite, ref int lpNumberOfBytesWritten, IntPtr lpOverlapped);
    }
}
