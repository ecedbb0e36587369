/*
 * Holds the bytes of a fixed UAS alternate setting and emits them as one descriptor block for a
 * SuperSpeed mass-storage interface. Values live in private byte fields. The public string
 * properties only format them as hex for a property grid, and GetDescriptors is the one place that
 * joins them. The block is an interface descriptor followed by four endpoint groups, each made of
 * an endpoint descriptor, its SuperSpeed companion and a UAS pipe usage descriptor, in Status,
 * Command, Data-In, Data-Out order. Burst size, stream count, descriptor types and the protocol
 * code come from BaseDescriptors constants, so their values are set there and not here.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace FlashBurner
{
    /// <summary>
    /// USB descriptor container
    /// </summary>
    class UAS_Descriptors
    {
        //================================================================================================
        //  UAS Descriptors
        //================================================================================================
        // Interface Descriptor: UAS Interface
        //------------------------------------------------------------------------------------------------
        private byte _bLength = 0x09;
        /// <summary>
        /// This is a fixed UAS interface: one interface descriptor, then for each of four bulk
        /// endpoints an endpoint descriptor, a SuperSpeed endpoint companion and a UAS pipe usage
        /// descriptor. No member here changes a field after construction.
        /// </summary>
        private byte _bDescriptorType = BaseDescriptors.USB_DT_INTERFACE;
        /// <summary>
        /// Has no initializer and nothing in the class assigns it, so the emitted interface number
        /// is 0. The HID descriptor class takes its interface number from a BaseDescriptors
        /// constant instead.
        /// </summary>
        private byte _bInterfaceNumber;
        /// <summary>
        /// Alternate setting 1 of interface bInterfaceNumber, which the host selects with
        /// SET_INTERFACE.
        /// </summary>
        private byte _bAlternateSetting = 0x01;
        /// <summary>
        /// Counts endpoint descriptors only. The companion and pipe usage descriptors that follow
        /// each endpoint do not add to it, so it stays 4 for the four groups that GetDescriptors
        /// appends.
        /// </summary>
        private byte _bNumEndpoints = 0x04;
        /// <summary>
        /// 0x08 is mass storage, subclass 0x06 is the SCSI transparent command set, and protocol
        /// 0x62 is UAS.
        /// </summary>
        private byte _bInterfaceClass = 0x08;
        /// <summary>
        /// The host reads class, subclass and protocol together as one triple. Changing any one of
        /// the three alone describes a different kind of interface.
        /// </summary>
        private byte _bInterfaceSubClass = 0x06;
        /// <summary>
        /// Taken from a shared constant rather than a literal, so the byte that the
        /// bInterfaceProtocol property shows is whatever BaseDescriptors defines.
        /// </summary>
        private byte _bInterfaceProtocol = BaseDescriptors.UAS_INTERFACE_PROTCOL_CODE;
        /// <summary>
        /// Zero means the interface has no string descriptor.
        /// </summary>
        private byte _iInterface;
        /// <summary>
        /// Each property returns its byte as two hex digits and has no setter, so a property grid
        /// shows these values read-only, grouped by the given category.
        /// </summary>
        [Category("01. Interface (UAS)")]
        public string bLength { get { return _bLength.ToString("X2"); } }
        /// <summary>
        /// Format X2 on a byte always yields exactly two uppercase hex digits. For example 0 shows
        /// as 00 and 0x82 as 82, so every single-byte property has the same width in the grid.
        /// </summary>
        [Category("01. Interface (UAS)")]
        public string bDescriptorType { get { return _bDescriptorType.ToString("X2"); } }
        /// <summary>
        /// Shows 00, because the backing field keeps its default value.
        /// </summary>
        [Category("01. Interface (UAS)")]
        public string bInterfaceNumber { get { return _bInterfaceNumber.ToString("X2"); } }
        /// <summary>
        /// Shows 01, so a grid view makes it plain that this block describes the alternate setting
        /// and not setting 0.
        /// </summary>
        [Category("01. Interface (UAS)")]
        public string bAlternateSetting { get { return _bAlternateSetting.ToString("X2"); } }
        /// <summary>
        /// Reads 04 to match the four endpoint groups further down.
        /// </summary>
        [Category("01. Interface (UAS)")]
        public string bNumEndpoints { get { return _bNumEndpoints.ToString("X2"); } }
        [Category("01. Interface (UAS)")]
        public string bInterfaceClass { get { return _bInterfaceClass.ToString("X2"); } }
        [Category("01. Interface (UAS)")]
        public string bInterfaceSubClass { get { return _bInterfaceSubClass.ToString("X2"); } }
        [Category("01. Interface (UAS)")]
        public string bInterfaceProtocol { get { return _bInterfaceProtocol.ToString("X2"); } }
        [Category("01. Interface (UAS)")]
        public string iInterface { get { return _iInterface.ToString("X2"); } }
        //------------------------------------------------------------------------------------------------
        // Endpoint Descriptor: UAS Bulk-In Status
        //------------------------------------------------------------------------------------------------
        private byte _bLength_2 = 0x07;
        /// <summary>
        /// Endpoint descriptors are 7 bytes of type 0x05. 0x82 is IN endpoint 2 (bit 7 set), and
        /// 0x02 in bmAttributes marks it as bulk.
        /// </summary>
        private byte _bDescriptorType_2 = BaseDescriptors.USB_DT_ENDPOINT;
        /// <summary>
        /// Status information flows from device to host, which is why this pipe carries the IN
        /// direction bit.
        /// </summary>
        private byte _bEndpointAddress = 0x82;
        /// <summary>
        /// The low two bits pick the transfer type. All four endpoints use the same bulk value,
        /// since UAS moves commands, status and data over bulk pipes.
        /// </summary>
        private byte _bmAttributes = 0x02;
        /// <summary>
        /// Stored low byte first: { 0x00, 0x04 } reads as 0x0400.
        /// </summary>
        private byte[] _wMaxPacketSize = { 0x00, 0x04 }; // 1024 bytes
        /// <summary>
        /// Left at 0 on this bulk endpoint, as on the other three.
        /// </summary>
        private byte _bInterval;
        /// <summary>
        /// The Category strings only group the properties in the grid. Their numbered prefixes set
        /// the order of the groups there and have no effect on the emitted bytes.
        /// </summary>
        [Category("02. Endpoint Descriptor: UAS Bulk-In STATUS")]
        public string bLength_2 { get { return _bLength_2.ToString("X2"); } }
        [Category("02. Endpoint Descriptor: UAS Bulk-In STATUS")]
        public string bDescriptorType_2 { get { return _bDescriptorType_2.ToString("X2"); } }
        [Category("02. Endpoint Descriptor: UAS Bulk-In STATUS")]
        public string bEndpointAddress { get { return _bEndpointAddress.ToString("X2"); } }
        [Category("02. Endpoint Descriptor: UAS Bulk-In STATUS")]
        public string bmAttributes { get { return _bmAttributes.ToString("X2"); } }
        /// <summary>
        /// Goes through MultipleBytesToString because the packet size is a two-byte array rather
        /// than a single byte.
        /// </summary>
        [Category("02. Endpoint Descriptor: UAS Bulk-In STATUS")]
        public string wMaxPacketSize { get { return BaseDescriptors.MultipleBytesToString(_wMaxPacketSize); } }
        [Category("02. Endpoint Descriptor: UAS Bulk-In STATUS")]
        public string bInterval { get { return _bInterval.ToString("X2"); } }
        //------------------------------------------------------------------------------------------------
        // Endpoint Companion: UAS Bulk-In Status
        //------------------------------------------------------------------------------------------------
        private byte _bLength_3 = 0x06;
        /// <summary>
        /// SuperSpeed endpoint companion, 6 bytes of type 0x30. bMaxBurst 0x0F allows bursts of 15
        /// + 1 = 16 packets.
        /// </summary>
        private byte _bDescriptorType_3 = BaseDescriptors.USB_DT_SUPERSPEED_ENDPT_COMPANION;
        /// <summary>
        /// All four companions read this same constant, so changing MAX_BURST_SIZE changes the
        /// burst of every endpoint at once.
        /// </summary>
        private byte _bMaxBurst = BaseDescriptors.MAX_BURST_SIZE;
        /// <summary>
        /// For bulk endpoints the low five bits give MaxStreams as a power of two, so 0x05 gives
        /// 2^5 = 32 streams.
        /// </summary>
        private byte _bmAttributes_2 = BaseDescriptors.MAX_STREAMS;
        /// <summary>
        /// wBytesPerInterval applies only to periodic endpoints, so it stays zero on these bulk
        /// ones.
        /// </summary>
        private byte[] _wBytesPerInterval = new byte[2];
        /// <summary>
        /// Same single-byte hex formatting as the interface properties.
        /// </summary>
        [Category("03. Endpoint Companion: UAS Bulk-In STATUS")]
        public string bLength_3 { get { return _bLength_3.ToString("X2"); } }
        [Category("03. Endpoint Companion: UAS Bulk-In STATUS")]
        public string bDescriptorType_3 { get { return _bDescriptorType_3.ToString("X2"); } }
        [Category("03. Endpoint Companion: UAS Bulk-In STATUS")]
        public string bMaxBurst { get { return _bMaxBurst.ToString("X2"); } }
        [Category("03. Endpoint Companion: UAS Bulk-In STATUS")]
        public string bmAttributes_2 { get { return _bmAttributes_2.ToString("X2"); } }
        /// <summary>
        /// Formats the two zero bytes of the array through the multi-byte helper.
        /// </summary>
        [Category("03. Endpoint Companion: UAS Bulk-In STATUS")]
        public string wBytesPerInterval { get { return BaseDescriptors.MultipleBytesToString(_wBytesPerInterval); } }
        //------------------------------------------------------------------------------------------------
        // Pipe Usage : UAS Bulk-In Status
        //------------------------------------------------------------------------------------------------
        private byte _bLength_6 = 0x04;
        /// <summary>
        /// UAS pipe usage descriptor, 4 bytes of class-specific type 0x24. Pipe ID 2 marks this
        /// endpoint as the Status pipe.
        /// </summary>
        private byte _bDescriptorType_6 = BaseDescriptors.USB_DT_PIPE_USAGE;
        /// <summary>
        /// UAS fixes pipe IDs 1 to 4 as Command, Status, Data-In and Data-Out. The host takes each
        /// endpoint's role from this ID, not from its address or position.
        /// </summary>
        private byte _bPipeID = 0x02;
        /// <summary>
        /// Reserved and kept 0. It brings the pipe usage descriptor to the 4 bytes that its length
        /// field states.
        /// </summary>
        private byte _reserved = 0x00;
        /// <summary>
        /// Properties for the four bytes of the status pipe usage descriptor, shown read-only like
        /// the rest.
        /// </summary>
        [Category("04. Pipe Usage: UAS Bulk-In STATUS")]
        public string bLength_6 { get { return _bLength_6.ToString("X2"); } }
        [Category("04. Pipe Usage: UAS Bulk-In STATUS")]
        public string bDescriptorType_6 { get { return _bDescriptorType_6.ToString("X2"); } }
        [Category("04. Pipe Usage: UAS Bulk-In STATUS")]
        public string bPipeID { get { return _bPipeID.ToString("X2"); } }
        /// <summary>
        /// Exposed only so the grid lists every byte that GetDescriptors emits, reserved ones
        /// included.
        /// </summary>
        [Category("04. Pipe Usage: UAS Bulk-In STATUS")]
        public string reserved { get { return _reserved.ToString("X2"); } }
        //------------------------------------------------------------------------------------------------
        // Endpoint Descriptor: UAS Bulk-Out COMMAND
        //------------------------------------------------------------------------------------------------
        private byte _bLength_4 = 0x07;
        /// <summary>
        /// Second group, the command pipe, where the host sends command units to the device.
        /// </summary>
        private byte _bDescriptorType_4 = BaseDescriptors.USB_DT_ENDPOINT;
        /// <summary>
        /// 0x02 is OUT endpoint 2, which has the same number as the status endpoint but the
        /// opposite direction.
        /// </summary>
        private byte _bEndpointAddress_2 = 0x02;
        /// <summary>
        /// Bulk, the same as the status endpoint.
        /// </summary>
        private byte _bmAttributes_3 = 0x02;
        /// <summary>
        /// Low byte first, so it reads as 0x0400 = 1024, the bulk packet size at SuperSpeed, as on
        /// the other three endpoints.
        /// </summary>
        private byte[] _wMaxPacketSize_2 = { 0x00, 0x04 }; // 1024 bytes
        /// <summary>
        /// No initializer, so this interval byte is 0.
        /// </summary>
        private byte _bInterval_2;
        /// <summary>
        /// Properties for the command endpoint, formatted the same way as the status endpoint.
        /// </summary>
        [Category("05. Endpoint Descriptor: UAS Bulk-Out COMMAND")]
        public string bLength_4 { get { return _bLength_4.ToString("X2"); } }
        [Category("05. Endpoint Descriptor: UAS Bulk-Out COMMAND")]
        public string bDescriptorType_4 { get { return _bDescriptorType_4.ToString("X2"); } }
        [Category("05. Endpoint Descriptor: UAS Bulk-Out COMMAND")]
        public string bEndpointAddress_2 { get { return _bEndpointAddress_2.ToString("X2"); } }
        [Category("05. Endpoint Descriptor: UAS Bulk-Out COMMAND")]
        public string bmAttributes_3 { get { return _bmAttributes_3.ToString("X2"); } }
        [Category("05. Endpoint Descriptor: UAS Bulk-Out COMMAND")]
        public string wMaxPacketSize_2 { get { return BaseDescriptors.MultipleBytesToString(_wMaxPacketSize_2); } }
        [Category("05. Endpoint Descriptor: UAS Bulk-Out COMMAND")]
        public string bInterval_2 { get { return _bInterval_2.ToString("X2"); } }
        //------------------------------------------------------------------------------------------------
        // Endpoint Companion: UAS Bulk-Out COMMAND
        //------------------------------------------------------------------------------------------------
        private byte _bLength_5 = 0x06;
        /// <summary>
        /// The companion type constant is the same one used by the other three companions.
        /// </summary>
        private byte _bDescriptorType_5 = BaseDescriptors.USB_DT_SUPERSPEED_ENDPT_COMPANION;
        /// <summary>
        /// Same burst constant as the status, Data-In and Data-Out companions.
        /// </summary>
        private byte _bMaxBurst_2 = BaseDescriptors.MAX_BURST_SIZE;
        /// <summary>
        /// Left at 0, so the command pipe has no streams, unlike the three others set to 0x05.
        /// </summary>
        private byte _bmAttributes_4;
        /// <summary>
        /// Two zero bytes, which GetDescriptors copies as they are.
        /// </summary>
        private byte[] _wBytesPerInterval_2 = new byte[2];
        /// <summary>
        /// Properties for the command companion. The bmAttributes_4 row shows 00, which sets it
        /// apart from the three stream-capable companions.
        /// </summary>
        [Category("06. Endpoint Companion: UAS Bulk-Out COMMAND")]
        public string bLength_5 { get { return _bLength_5.ToString("X2"); } }
        [Category("06. Endpoint Companion: UAS Bulk-Out COMMAND")]
        public string bDescriptorType_5 { get { return _bDescriptorType_5.ToString("X2"); } }
        [Category("06. Endpoint Companion: UAS Bulk-Out COMMAND")]
        public string bMaxBurst_2 { get { return _bMaxBurst_2.ToString("X2"); } }
        [Category("06. Endpoint Companion: UAS Bulk-Out COMMAND")]
        public string bmAttributes_4 { get { return _bmAttributes_4.ToString("X2"); } }
        [Category("06. Endpoint Companion: UAS Bulk-Out COMMAND")]
        public string wBytesPerInterval_2 { get { return BaseDescriptors.MultipleBytesToString(_wBytesPerInterval_2); } }
        //------------------------------------------------------------------------------------------------
        // Pipe Usage: UAS Bulk-Out COMMAND
        //------------------------------------------------------------------------------------------------
        private byte _bLength_7 = 0x04;
        /// <summary>
        /// Same pipe usage type as the other three groups. Only bPipeID tells the four pipe usage
        /// descriptors apart.
        /// </summary>
        private byte _bDescriptorType_7 = BaseDescriptors.USB_DT_PIPE_USAGE;
        /// <summary>
        /// Pipe ID 1 is the Command pipe.
        /// </summary>
        private byte _bPipeID_2 = 0x01;
        /// <summary>
        /// Reserved byte of the command pipe usage descriptor, kept 0.
        /// </summary>
        private byte _reserved_2 = 0x00;
        /// <summary>
        /// Properties for the command pipe usage descriptor.
        /// </summary>
        [Category("07. Pipe Usage: UAS Bulk-Out COMMAND")]
        public string bLength_7 { get { return _bLength_7.ToString("X2"); } }
        [Category("07. Pipe Usage: UAS Bulk-Out COMMAND")]
        public string bDescriptorType_7 { get { return _bDescriptorType_7.ToString("X2"); } }
        [Category("07. Pipe Usage: UAS Bulk-Out COMMAND")]
        public string bPipeID_2 { get { return _bPipeID_2.ToString("X2"); } }
        [Category("07. Pipe Usage: UAS Bulk-Out COMMAND")]
        public string reserved_2 { get { return _reserved_2.ToString("X2"); } }
        //------------------------------------------------------------------------------------------------
        // Endpoint Descriptor: UAS Bulk-In DATA
        //------------------------------------------------------------------------------------------------
        private byte _bLength_8 = 0x07;
        /// <summary>
        /// Third group, the Data-In pipe, which carries read data from device to host.
        /// </summary>
        private byte _bDescriptorType_8 = BaseDescriptors.USB_DT_ENDPOINT;
        /// <summary>
        /// 0x83 is IN endpoint 3.
        /// </summary>
        private byte _bEndpointAddress_3 = 0x83;
        /// <summary>
        /// Bulk transfer type, as on the other endpoints.
        /// </summary>
        private byte _bmAttributes_5 = 0x02;
        /// <summary>
        /// Reads as 0x0400 = 1024 bytes, low byte first.
        /// </summary>
        private byte[] _wMaxPacketSize_3 = { 0x00, 0x04 }; // 1024 bytes
        /// <summary>
        /// No initializer, so 0.
        /// </summary>
        private byte _bInterval_3;
        /// <summary>
        /// Properties for the Data-In endpoint descriptor.
        /// </summary>
        [Category("07. Endpoint Descriptor: UAS Bulk-In DATA")]
        public string bLength_8 { get { return _bLength_8.ToString("X2"); } }
        [Category("07. Endpoint Descriptor: UAS Bulk-In DATA")]
        public string bDescriptorType_8 { get { return _bDescriptorType_8.ToString("X2"); } }
        [Category("07. Endpoint Descriptor: UAS Bulk-In DATA")]
        public string bEndpointAddress_3 { get { return _bEndpointAddress_3.ToString("X2"); } }
        [Category("07. Endpoint Descriptor: UAS Bulk-In DATA")]
        public string bmAttributes_5 { get { return _bmAttributes_5.ToString("X2"); } }
        [Category("07. Endpoint Descriptor: UAS Bulk-In DATA")]
        public string wMaxPacketSize_3 { get { return BaseDescriptors.MultipleBytesToString(_wMaxPacketSize_3); } }
        [Category("07. Endpoint Descriptor: UAS Bulk-In DATA")]
        public string bInterval_3 { get { return _bInterval_3.ToString("X2"); } }
        //------------------------------------------------------------------------------------------------
        // Endpoint Companion: UAS Bulk-In DATA
        //------------------------------------------------------------------------------------------------
        private byte _bLength_9 = 0x06;
        /// <summary>
        /// Same companion type as the other groups. Because it sits right after the Data-In
        /// endpoint in GetDescriptors, the host links it to that endpoint.
        /// </summary>
        private byte _bDescriptorType_9 = BaseDescriptors.USB_DT_SUPERSPEED_ENDPT_COMPANION;
        /// <summary>
        /// Shared burst constant, equal to the other three companions.
        /// </summary>
        private byte _bMaxBurst_3 = BaseDescriptors.MAX_BURST_SIZE;
        /// <summary>
        /// Uses the same stream constant as the status and Data-Out companions. This lets several
        /// queued commands each have their own data stream on this pipe.
        /// </summary>
        private byte _bmAttributes_6 = BaseDescriptors.MAX_STREAMS;
        /// <summary>
        /// Zero bytes per interval, since this is not a periodic endpoint.
        /// </summary>
        private byte[] _wBytesPerInterval_3 = new byte[2];
        /// <summary>
        /// Properties for the Data-In companion.
        /// </summary>
        [Category("08. Endpoint Companion: UAS Bulk-In DATA")]
        public string bLength_9 { get { return _bLength_9.ToString("X2"); } }
        [Category("08. Endpoint Companion: UAS Bulk-In DATA")]
        public string bDescriptorType_9 { get { return _bDescriptorType_9.ToString("X2"); } }
        [Category("08. Endpoint Companion: UAS Bulk-In DATA")]
        public string bMaxBurst_3 { get { return _bMaxBurst_3.ToString("X2"); } }
        [Category("08. Endpoint Companion: UAS Bulk-In DATA")]
        public string bmAttributes_6 { get { return _bmAttributes_6.ToString("X2"); } }
        [Category("08. Endpoint Companion: UAS Bulk-In DATA")]
        public string wBytesPerInterval_3 { get { return BaseDescriptors.MultipleBytesToString(_wBytesPerInterval_3); } }
        //------------------------------------------------------------------------------------------------
        // Pipe Usage : UAS Bulk-In DATA
        //------------------------------------------------------------------------------------------------
        private byte _bLength_A = 0x04;
        /// <summary>
        /// Pipe usage type again. Its bPipeID is the only byte that differs from the status and
        /// command versions.
        /// </summary>
        private byte _bDescriptorType_A = BaseDescriptors.USB_DT_PIPE_USAGE;
        /// <summary>
        /// Pipe ID 3 is the Data-In pipe.
        /// </summary>
        private byte _bPipeID_3 = 0x03;
        /// <summary>
        /// Reserved, kept 0.
        /// </summary>
        private byte _reserved_3 = 0x00;
        /// <summary>
        /// Properties for the Data-In pipe usage descriptor.
        /// </summary>
        [Category("09. Pipe Usage: UAS Bulk-In DATA")]
        public string bLength_A { get { return _bLength_A.ToString("X2"); } }
        [Category("09. Pipe Usage: UAS Bulk-In DATA")]
        public string bDescriptorType_A { get { return _bDescriptorType_A.ToString("X2"); } }
        [Category("09. Pipe Usage: UAS Bulk-In DATA")]
        public string bPipeID_3 { get { return _bPipeID_3.ToString("X2"); } }
        [Category("09. Pipe Usage: UAS Bulk-In DATA")]
        public string reserved_3 { get { return _reserved_3.ToString("X2"); } }
        //------------------------------------------------------------------------------------------------
        // Endpoint Descriptor: UAS Bulk-Out DATA
        //------------------------------------------------------------------------------------------------
        private byte _bLength_B = 0x07;
        /// <summary>
        /// Fourth group, the Data-Out pipe, which carries write data from host to device.
        /// </summary>
        private byte _bDescriptorType_B = BaseDescriptors.USB_DT_ENDPOINT;
        /// <summary>
        /// 0x03 is OUT endpoint 3.
        /// </summary>
        private byte _bEndpointAddress_4 = 0x03;
        /// <summary>
        /// Bulk, the same as the other three endpoints.
        /// </summary>
        private byte _bmAttributes_7 = 0x02;
        /// <summary>
        /// 0x0400 = 1024 bytes, low byte first.
        /// </summary>
        private byte[] _wMaxPacketSize_4 = { 0x00, 0x04 }; // 1024 bytes
        /// <summary>
        /// No initializer, so 0.
        /// </summary>
        private byte _bInterval_4;
        /// <summary>
        /// Properties for the Data-Out endpoint descriptor.
        /// </summary>
        [Category("10. Endpoint Descriptor: UAS Bulk-Out DATA")]
        public string bLength_B { get { return _bLength_B.ToString("X2"); } }
        [Category("10. Endpoint Descriptor: UAS Bulk-Out DATA")]
        public string bDescriptorType_B { get { return _bDescriptorType_B.ToString("X2"); } }
        [Category("10. Endpoint Descriptor: UAS Bulk-Out DATA")]
        public string bEndpointAddress_4 { get { return _bEndpointAddress_4.ToString("X2"); } }
        [Category("10. Endpoint Descriptor: UAS Bulk-Out DATA")]
        public string bmAttributes_7 { get { return _bmAttributes_7.ToString("X2"); } }
        [Category("10. Endpoint Descriptor: UAS Bulk-Out DATA")]
        public string wMaxPacketSize_4 { get { return BaseDescriptors.MultipleBytesToString(_wMaxPacketSize_4); } }
        [Category("10. Endpoint Descriptor: UAS Bulk-Out DATA")]
        public string bInterval_4 { get { return _bInterval_4.ToString("X2"); } }
        //------------------------------------------------------------------------------------------------
        // Endpoint Companion: UAS Bulk-Out DATA
        //------------------------------------------------------------------------------------------------
        private byte _bLength_C = 0x06;
        /// <summary>
        /// Companion for the Data-Out endpoint. It has to follow that endpoint directly in the
        /// emitted bytes.
        /// </summary>
        private byte _bDescriptorType_C = BaseDescriptors.USB_DT_SUPERSPEED_ENDPT_COMPANION;
        /// <summary>
        /// Shared burst constant.
        /// </summary>
        private byte _bMaxBurst_4 = BaseDescriptors.MAX_BURST_SIZE;
        /// <summary>
        /// Streams enabled through the same constant as the status and Data-In companions.
        /// </summary>
        private byte _bmAttributes_8 = BaseDescriptors.MAX_STREAMS;
        /// <summary>
        /// Two zero bytes.
        /// </summary>
        private byte[] _wBytesPerInterval_4 = new byte[2];
        /// <summary>
        /// Properties for the Data-Out companion.
        /// </summary>
        [Category("11. Endpoint Companion: UAS Bulk-Out DATA")]
        public string bLength_C { get { return _bLength_C.ToString("X2"); } }
        [Category("11. Endpoint Companion: UAS Bulk-Out DATA")]
        public string bDescriptorType_C { get { return _bDescriptorType_C.ToString("X2"); } }
        [Category("11. Endpoint Companion: UAS Bulk-Out DATA")]
        public string bMaxBurst_4 { get { return _bMaxBurst_4.ToString("X2"); } }
        [Category("11. Endpoint Companion: UAS Bulk-Out DATA")]
        public string bmAttributes_8 { get { return _bmAttributes_8.ToString("X2"); } }
        [Category("11. Endpoint Companion: UAS Bulk-Out DATA")]
        public string wBytesPerInterval_4 { get { return BaseDescriptors.MultipleBytesToString(_wBytesPerInterval_4); } }
        //------------------------------------------------------------------------------------------------
        // Pipe Usage: UAS Bulk-Out DATA
        //------------------------------------------------------------------------------------------------
        private byte _bLength_D = 0x04;
        /// <summary>
        /// Last pipe usage descriptor in the block.
        /// </summary>
        private byte _bDescriptorType_D = BaseDescriptors.USB_DT_PIPE_USAGE;
        /// <summary>
        /// Pipe ID 4 is the Data-Out pipe.
        /// </summary>
        private byte _bPipeID_4 = 0x04;
        /// <summary>
        /// Reserved, kept 0. It is the final byte, at offset 76 of the 77-byte block.
        /// </summary>
        private byte _reserved_4 = 0x00;
        /// <summary>
        /// Properties for the Data-Out pipe usage descriptor.
        /// </summary>
        [Category("12. Pipe Usage: UAS Bulk-Out DATA")]
        public string bLength_D { get { return _bLength_D.ToString("X2"); } }
        [Category("12. Pipe Usage: UAS Bulk-Out DATA")]
        public string bDescriptorType_D { get { return _bDescriptorType_D.ToString("X2"); } }
        [Category("12. Pipe Usage: UAS Bulk-Out DATA")]
        public string bPipeID_4 { get { return _bPipeID_4.ToString("X2"); } }
        [Category("12. Pipe Usage: UAS Bulk-Out DATA")]
        public string reserved_4 { get { return _reserved_4.ToString("X2"); } }
        //------------------------------------------------------------------------------------------------
        //================================================================================================

        /// <summary>
        /// Returns list of UAS descriptors concatenated
        /// </summary>
        /// <returns>List of UAS descriptors concatenated</returns>
        public List<byte> GetDescriptors()
        {
            // Bytes go out in wire order: the 9-byte interface, then for each endpoint its
            // descriptor, companion and pipe usage, with two-byte fields low byte first. The total
            // is 9 + 4 × (7 + 6 + 4) = 77 bytes. bNumEndpoints = 4 has to match the number of
            // endpoint groups added here, and reordering the Add calls changes the layout the
            // device receives.
            List<byte> DescriptorList = new List<byte>();

            // Interface descriptor, bytes 0 to 8. Nine single Add calls match the 9 in _bLength.
            DescriptorList.Add(_bLength);
            DescriptorList.Add(_bDescriptorType);
            DescriptorList.Add(_bInterfaceNumber);
            DescriptorList.Add(_bAlternateSetting);
            DescriptorList.Add(_bNumEndpoints);
            DescriptorList.Add(_bInterfaceClass);
            DescriptorList.Add(_bInterfaceSubClass);
            DescriptorList.Add(_bInterfaceProtocol);
            DescriptorList.Add(_iInterface);
            // Status group starts at offset 9. The endpoint descriptor fills bytes 9 to 15, with
            // the packet size taking two of them.
            DescriptorList.Add(_bLength_2);
            DescriptorList.Add(_bDescriptorType_2);
            DescriptorList.Add(_bEndpointAddress);
            DescriptorList.Add(_bmAttributes);
            // AddRange appends both array bytes in order, so 0x00 lands before 0x04 and the host
            // reads 1024.
            DescriptorList.AddRange(_wMaxPacketSize);
            DescriptorList.Add(_bInterval);
            // Status companion, bytes 16 to 21. It must come straight after its endpoint
            // descriptor.
            DescriptorList.Add(_bLength_3);
            DescriptorList.Add(_bDescriptorType_3);
            DescriptorList.Add(_bMaxBurst);
            DescriptorList.Add(_bmAttributes_2);
            DescriptorList.AddRange(_wBytesPerInterval);
            // Status pipe usage, bytes 22 to 25, which closes the 17-byte group (7 + 6 + 4).
            DescriptorList.Add(_bLength_6);
            DescriptorList.Add(_bDescriptorType_6);
            DescriptorList.Add(_bPipeID);
            DescriptorList.Add(_reserved);
            // Command group starts at offset 26 = 9 + 17.
            DescriptorList.Add(_bLength_4);
            DescriptorList.Add(_bDescriptorType_4);
            DescriptorList.Add(_bEndpointAddress_2);
            DescriptorList.Add(_bmAttributes_3);
            DescriptorList.AddRange(_wMaxPacketSize_2);
            DescriptorList.Add(_bInterval_2);
            // Command companion, bytes 33 to 38. Its attribute byte is 0, so this pipe has no
            // streams.
            DescriptorList.Add(_bLength_5);
            DescriptorList.Add(_bDescriptorType_5);
            DescriptorList.Add(_bMaxBurst_2);
            DescriptorList.Add(_bmAttributes_4);
            DescriptorList.AddRange(_wBytesPerInterval_2);
            // Command pipe usage, bytes 39 to 42.
            DescriptorList.Add(_bLength_7);
            DescriptorList.Add(_bDescriptorType_7);
            DescriptorList.Add(_bPipeID_2);
            DescriptorList.Add(_reserved_2);
            // Data-In group starts at offset 43 = 26 + 17.
            DescriptorList.Add(_bLength_8);
            DescriptorList.Add(_bDescriptorType_8);
            DescriptorList.Add(_bEndpointAddress_3);
            DescriptorList.Add(_bmAttributes_5);
            DescriptorList.AddRange(_wMaxPacketSize_3);
            DescriptorList.Add(_bInterval_3);
            // Data-In companion, bytes 50 to 55.
            DescriptorList.Add(_bLength_9);
            DescriptorList.Add(_bDescriptorType_9);
            DescriptorList.Add(_bMaxBurst_3);
            DescriptorList.Add(_bmAttributes_6);
            DescriptorList.AddRange(_wBytesPerInterval_3);
            // Data-In pipe usage, bytes 56 to 59.
            DescriptorList.Add(_bLength_A);
            DescriptorList.Add(_bDescriptorType_A);
            DescriptorList.Add(_bPipeID_3);
            DescriptorList.Add(_reserved_3);
            // Data-Out group starts at offset 60 = 43 + 17.
            DescriptorList.Add(_bLength_B);
            DescriptorList.Add(_bDescriptorType_B);
            DescriptorList.Add(_bEndpointAddress_4);
            DescriptorList.Add(_bmAttributes_7);
            DescriptorList.AddRange(_wMaxPacketSize_4);
            DescriptorList.Add(_bInterval_4);
            // Data-Out companion, bytes 67 to 72.
            DescriptorList.Add(_bLength_C);
            DescriptorList.Add(_bDescriptorType_C);
            DescriptorList.Add(_bMaxBurst_4);
            DescriptorList.Add(_bmAttributes_8);
            DescriptorList.AddRange(_wBytesPerInterval_4);
            // Data-Out pipe usage, bytes 73 to 76, so the list ends with Count = 77.
            DescriptorList.Add(_bLength_D);
            DescriptorList.Add(_bDescriptorType_D);
            DescriptorList.Add(_bPipeID_4);
            DescriptorList.Add(_reserved_4);

            // Each call builds a new list of copied byte values, so a caller that edits the result
            // does not change these fields or later results.
            return DescriptorList;
        }
    }
}
