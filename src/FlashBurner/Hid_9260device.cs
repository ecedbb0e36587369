using System;

using DeviceContainer;
using Microsoft.Win32.SafeHandles;

namespace FlashBurner
{
    /// <summary>
    /// A HID interface that may be the bridge in HID mode; its feature report tells.
    /// </summary>
    public class Hid_9260device : Device
    {
        /// <summary>
        /// Report ID followed by the two bytes of the feature report.
        /// </summary>
        private const int FEATURE_REPORT_LENGTH = 3;

        public Hid_9260device(Device Dev)
        {
            _class = Dev.Class;
            _classGuid = Dev.ClassGuid;
            _description = Dev.Description;
            _friendlyName = Dev.FriendlyName;
            _parentPath = Dev.ParentPath;
            _path = Dev.Path;
            _friendlyPath = Dev._friendlyPath;
        }

        /// <summary>
        /// The feature report's bytes after the report ID as hex text, or null when the interface
        /// cannot be opened or read.
        /// </summary>
        public string FeatureReportValue
        {
            get
            {
                using (SafeFileHandle hDevice = FilesAccess.CreateFile(_path, 0, FilesAccess.FILE_SHARE_READ | FilesAccess.FILE_SHARE_WRITE, IntPtr.Zero, FilesAccess.OPEN_EXISTING, 0, IntPtr.Zero))
                {
                    byte[] Report = new byte[FEATURE_REPORT_LENGTH];
                    if (hDevice.IsInvalid || !HidAccess.HidD_GetFeature(hDevice, Report, Report.Length))
                    {
                        return null;
                    }
                    return BitConverter.ToString(Report, 1).Replace("-", "");
                }
            }
        }
    }
}
