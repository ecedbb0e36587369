using System.Collections.Generic;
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

        public FlashBurner()
        {
            InitializeComponent();
        }
    }
}
