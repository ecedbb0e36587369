using System.Collections.Generic;
using System.ComponentModel;

namespace FlashBurner
{
    /// <summary>
    /// USB descriptor container
    /// </summary>
    class BOT_Descriptors
    {
        //================================================================================================
        //  BOT Descriptors
        //================================================================================================
        // Interface Descriptor: BOT Interface
        //------------------------------------------------------------------------------------------------
        private byte _bLength = 0x09;
        /// <summary>
        /// Alternate setting 0 of the mass-storage interface: one interface descriptor, then a
        /// bulk IN and a bulk OUT endpoint, each followed by its SuperSpeed endpoint companion.
        /// </summary>
        private byte _bDescriptorType = BaseDescriptors.USB_DT_INTERFACE;
        private byte _bInterfaceNumber = BaseDescriptors.UMS_INTERFACE_NUM;
        private byte _bAlternateSetting = 0x00;
        private byte _bNumEndpoints = 0x02;
        /// <summary>
        /// 0x08 is mass storage, subclass 0x06 is the SCSI transparent command set, and protocol
        /// 0x50 is Bulk-Only.
        /// </summary>
        private byte _bInterfaceClass = 0x08;
        private byte _bInterfaceSubClass = 0x06;
        private byte _bInterfaceProtocol = BaseDescriptors.BOT_INTERFACE_PROTCOL_CODE;
        private byte _iInterface;
        [Category("01. Interface (BOT)")]
        public string bLength { get { return _bLength.ToString("X2"); } }
        [Category("01. Interface (BOT)")]
        public string bDescriptorType { get { return _bDescriptorType.ToString("X2"); } }
        [Category("01. Interface (BOT)")]
        public string bInterfaceNumber { get { return _bInterfaceNumber.ToString("X2"); } }
        [Category("01. Interface (BOT)")]
        public string bAlternateSetting { get { return _bAlternateSetting.ToString("X2"); } }
        [Category("01. Interface (BOT)")]
        public string bNumEndpoints { get { return _bNumEndpoints.ToString("X2"); } }
        [Category("01. Interface (BOT)")]
        public string bInterfaceClass { get { return _bInterfaceClass.ToString("X2"); } }
        [Category("01. Interface (BOT)")]
        public string bInterfaceSubClass { get { return _bInterfaceSubClass.ToString("X2"); } }
        [Category("01. Interface (BOT)")]
        public string bInterfaceProtocol { get { return _bInterfaceProtocol.ToString("X2"); } }
        [Category("01. Interface (BOT)")]
        public string iInterface { get { return _iInterface.ToString("X2"); } }
        //------------------------------------------------------------------------------------------------
        // Endpoint Descriptor: BOT Bulk-In
        //------------------------------------------------------------------------------------------------
        private byte _bLength_2 = 0x07;
        /// <summary>
        /// 0x82 is IN endpoint 2; endpoint 1 belongs to the HID interface.
        /// </summary>
        private byte _bDescriptorType_2 = BaseDescriptors.USB_DT_ENDPOINT;
        private byte _bEndpointAddress = 0x82;
        private byte _bmAttributes = 0x02;
        private byte[] _wMaxPacketSize = { 0x00, 0x04 }; // 1024 bytes
        private byte _bInterval;
        [Category("02. Endpoint Descriptor: BOT Bulk-In")]
        public string bLength_2 { get { return _bLength_2.ToString("X2"); } }
        [Category("02. Endpoint Descriptor: BOT Bulk-In")]
        public string bDescriptorType_2 { get { return _bDescriptorType_2.ToString("X2"); } }
        [Category("02. Endpoint Descriptor: BOT Bulk-In")]
        public string bEndpointAddress { get { return _bEndpointAddress.ToString("X2"); } }
        [Category("02. Endpoint Descriptor: BOT Bulk-In")]
        public string bmAttributes { get { return _bmAttributes.ToString("X2"); } }
        [Category("02. Endpoint Descriptor: BOT Bulk-In")]
        public string wMaxPacketSize { get { return BaseDescriptors.MultipleBytesToString(_wMaxPacketSize); } }
        [Category("02. Endpoint Descriptor: BOT Bulk-In")]
        public string bInterval { get { return _bInterval.ToString("X2"); } }
        //------------------------------------------------------------------------------------------------
        // Endpoint Companion: BOT Bulk-In
        //------------------------------------------------------------------------------------------------
        private byte _bLength_3 = 0x06;
        /// <summary>
        /// Bulk-Only transfers use no streams, so bmAttributes stays 0.
        /// </summary>
        private byte _bDescriptorType_3 = BaseDescriptors.USB_DT_SUPERSPEED_ENDPT_COMPANION;
        private byte _bMaxBurst = BaseDescriptors.MAX_BURST_SIZE;
        private byte _bmAttributes_2;
        private byte[] _wBytesPerInterval = new byte[2];
        [Category("03. Endpoint Companion: BOT Bulk-In")]
        public string bLength_3 { get { return _bLength_3.ToString("X2"); } }
        [Category("03. Endpoint Companion: BOT Bulk-In")]
        public string bDescriptorType_3 { get { return _bDescriptorType_3.ToString("X2"); } }
        [Category("03. Endpoint Companion: BOT Bulk-In")]
        public string bMaxBurst { get { return _bMaxBurst.ToString("X2"); } }
        [Category("03. Endpoint Companion: BOT Bulk-In")]
        public string bmAttributes_2 { get { return _bmAttributes_2.ToString("X2"); } }
        [Category("03. Endpoint Companion: BOT Bulk-In")]
        public string wBytesPerInterval { get { return BaseDescriptors.MultipleBytesToString(_wBytesPerInterval); } }
        //------------------------------------------------------------------------------------------------
        // Endpoint Descriptor: BOT Bulk-Out
        //------------------------------------------------------------------------------------------------
        private byte _bLength_4 = 0x07;
        private byte _bDescriptorType_4 = BaseDescriptors.USB_DT_ENDPOINT;
        /// <summary>
        /// 0x02 is OUT endpoint 2.
        /// </summary>
        private byte _bEndpointAddress_2 = 0x02;
        private byte _bmAttributes_3 = 0x02;
        private byte[] _wMaxPacketSize_2 = { 0x00, 0x04 }; // 1024 bytes
        private byte _bInterval_2;
        [Category("04. Endpoint Descriptor: BOT Bulk-Out")]
        public string bLength_4 { get { return _bLength_4.ToString("X2"); } }
        [Category("04. Endpoint Descriptor: BOT Bulk-Out")]
        public string bDescriptorType_4 { get { return _bDescriptorType_4.ToString("X2"); } }
        [Category("04. Endpoint Descriptor: BOT Bulk-Out")]
        public string bEndpointAddress_2 { get { return _bEndpointAddress_2.ToString("X2"); } }
        [Category("04. Endpoint Descriptor: BOT Bulk-Out")]
        public string bmAttributes_3 { get { return _bmAttributes_3.ToString("X2"); } }
        [Category("04. Endpoint Descriptor: BOT Bulk-Out")]
        public string wMaxPacketSize_2 { get { return BaseDescriptors.MultipleBytesToString(_wMaxPacketSize_2); } }
        [Category("04. Endpoint Descriptor: BOT Bulk-Out")]
        public string bInterval_2 { get { return _bInterval_2.ToString("X2"); } }
        //------------------------------------------------------------------------------------------------
        // Endpoint Companion: BOT Bulk-Out
        //------------------------------------------------------------------------------------------------
        private byte _bLength_5 = 0x06;
        private byte _bDescriptorType_5 = BaseDescriptors.USB_DT_SUPERSPEED_ENDPT_COMPANION;
        private byte _bMaxBurst_2 = BaseDescriptors.MAX_BURST_SIZE;
        private byte _bmAttributes_4;
        private byte[] _wBytesPerInterval_2 = new byte[2];
        [Category("05. Endpoint Companion: BOT Bulk-Out")]
        public string bLength_5 { get { return _bLength_5.ToString("X2"); } }
        [Category("05. Endpoint Companion: BOT Bulk-Out")]
        public string bDescriptorType_5 { get { return _bDescriptorType_5.ToString("X2"); } }
        [Category("05. Endpoint Companion: BOT Bulk-Out")]
        public string bMaxBurst_2 { get { return _bMaxBurst_2.ToString("X2"); } }
        [Category("05. Endpoint Companion: BOT Bulk-Out")]
        public string bmAttributes_4 { get { return _bmAttributes_4.ToString("X2"); } }
        [Category("05. Endpoint Companion: BOT Bulk-Out")]
        public string wBytesPerInterval_2 { get { return BaseDescriptors.MultipleBytesToString(_wBytesPerInterval_2); } }
        //------------------------------------------------------------------------------------------------
        //================================================================================================

        /// <summary>
        /// Returns list of BOT descriptors concatenated
        /// </summary>
        /// <returns>List of BOT descriptors concatenated</returns>
        public List<byte> GetDescriptors()
        {
            // Wire order: the 9-byte interface, then each endpoint followed by its companion,
            // 9 + 2 × (7 + 6) = 35 bytes.
            List<byte> DescriptorList = new List<byte>();

            DescriptorList.Add(_bLength);
            DescriptorList.Add(_bDescriptorType);
            DescriptorList.Add(_bInterfaceNumber);
            DescriptorList.Add(_bAlternateSetting);
            DescriptorList.Add(_bNumEndpoints);
            DescriptorList.Add(_bInterfaceClass);
            DescriptorList.Add(_bInterfaceSubClass);
            DescriptorList.Add(_bInterfaceProtocol);
            DescriptorList.Add(_iInterface);
            DescriptorList.Add(_bLength_2);
            DescriptorList.Add(_bDescriptorType_2);
            DescriptorList.Add(_bEndpointAddress);
            DescriptorList.Add(_bmAttributes);
            DescriptorList.AddRange(_wMaxPacketSize);
            DescriptorList.Add(_bInterval);
            DescriptorList.Add(_bLength_3);
            DescriptorList.Add(_bDescriptorType_3);
            DescriptorList.Add(_bMaxBurst);
            DescriptorList.Add(_bmAttributes_2);
            DescriptorList.AddRange(_wBytesPerInterval);
            DescriptorList.Add(_bLength_4);
            DescriptorList.Add(_bDescriptorType_4);
            DescriptorList.Add(_bEndpointAddress_2);
            DescriptorList.Add(_bmAttributes_3);
            DescriptorList.AddRange(_wMaxPacketSize_2);
            DescriptorList.Add(_bInterval_2);
            DescriptorList.Add(_bLength_5);
            DescriptorList.Add(_bDescriptorType_5);
            DescriptorList.Add(_bMaxBurst_2);
            DescriptorList.Add(_bmAttributes_4);
            DescriptorList.AddRange(_wBytesPerInterval_2);

            return DescriptorList;
        }
    }
}
