using System.Collections.Generic;

using DeviceContainer;

namespace FlashBurner
{
    /// <summary>
    /// HID interfaces filtered down to those whose feature report reads "9260"; the parent level
    /// chooses which ancestor's ID each device records.
    /// </summary>
    public class Hid_9260collection : DeviceCollection
    {
        // Collection of devices with several parameters that identify them and control device I/O operations at the driver level.
        internal List<Hid_9260device> _TUSB9260devices;

        public Hid_9260collection(DeviceAccess.ParentLevel ParentLevel)
            : base(HidAccess.GetHidGuid(), ParentLevel)
        {


            // List of devices with the target device GUID which fulfills the HID class API. The GUID for these HID
            // devices is the HidAccess.GetHidGuid().
            _TUSB9260devices = new List<Hid_9260device>();


            foreach (Device device in this.Devices)
            {
                // Analyze each device with the target GUID for the connected HID class devices
                // and keep those whose feature report value is "9260".

                Hid_9260device TUSB9260Device = new Hid_9260device(device);

                // The match is an exact string comparison, so any other report value, including
                // null, excludes the device.
                if (TUSB9260Device.FeatureReportValue == "9260") 
                {


                    _TUSB9260devices.Add(TUSB9260Device);


                }

            }


        }


        public List<Hid_9260device> TUSB9260devices
        {
            get { return _TUSB9260devices; }
        }


    }
}
