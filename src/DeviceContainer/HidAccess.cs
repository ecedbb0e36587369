using System;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

namespace DeviceContainer
{
    /// <summary>
    /// HID class declarations: the interface class GUID and the feature report read.
    /// </summary>
    public static class HidAccess
    {
        public enum HID_TransferTypes
        {
            ControlTransfer,
            InterruptTransfer
        }

        [DllImport("hid.dll", SetLastError = true)]
        private static extern void HidD_GetHidGuid(out Guid HidGuid);

        [DllImport("hid.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool HidD_GetFeature(SafeFileHandle HidDeviceObject, byte[] ReportBuffer, int ReportBufferLength);

        public static Guid GetHidGuid()
        {
            Guid HidGuid;
            HidD_GetHidGuid(out HidGuid);
            return HidGuid;
        }
    }
}
