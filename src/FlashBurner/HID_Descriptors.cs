/*
 * Holds the fixed byte values of a USB HID interface block: an interface descriptor, a HID class
 * descriptor, a HID report descriptor, and an interrupt IN and an interrupt OUT endpoint, each
 * endpoint followed by a SuperSpeed endpoint companion descriptor. Each value lives in a private
 * byte or byte array field and is exposed only through a read-only string property tagged with a
 * Category, so a property browser can show it as hex grouped by descriptor. GetDescriptors
 * concatenates every field in wire order into one list of 91 bytes. No shown code writes the
 * fields after initialisation, so each call returns the same bytes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace FlashBurner
{
	/// <summary>
	/// A class for HID Descriptors
	/// </summary>
	class HID_Descriptors
	{
		#region Interface (HID)
		/// <summary>
		/// Interface descriptor length. Nine one-byte fields, from this one to _iInterface, are
		/// emitted for this block, so 0x09 must change if a field is added or removed.
		/// </summary>
		private Byte _bLength = 0x09;
		/// <summary>
		/// The "01." style prefixes make a name-ordered sort of the categories follow the order in
		/// which GetDescriptors emits the blocks.
		/// </summary>
		[Category("01. Interface (HID)")]
		public string bLength
		{
			// X2 gives two uppercase hex digits with a leading zero, so 9 shows as "09".
			get { return (_bLength.ToString("X2")); }
		}

		private Byte _bDescriptorType = BaseDescriptors.USB_DT_INTERFACE;
		[Category("01. Interface (HID)")]
		public string bDescriptorType
		{
			get { return (_bDescriptorType.ToString("X2")); }
		}

		private Byte _bInterfaceNumber = BaseDescriptors.HID_INTERFACE_NUM;
		[Category("01. Interface (HID)")]
		public string bInterfaceNumber
		{
			get { return (_bInterfaceNumber.ToString("X2")); }
		}

		private Byte _bAlternateSetting = 0x00;
		[Category("01. Interface (HID)")]
		public string bAlternateSetting
		{
			get { return (_bAlternateSetting.ToString("X2")); }
		}

		/// <summary>
		/// Two endpoint descriptors follow in GetDescriptors (0x81 IN and 0x01 OUT), and this count
		/// must match them.
		/// </summary>
		private Byte _bNumEndpoints = 0x02;
		[Category("01. Interface (HID)")]
		public string bNumEndpoints
		{
			get { return (_bNumEndpoints.ToString("X2")); }
		}

		/// <summary>
		/// 0x03 is the HID class code in the USB standard, which is why a HID class descriptor
		/// follows this interface block.
		/// </summary>
		private Byte _bInterfaceClass = 0x03;
		[Category("01. Interface (HID)")]
		public string bInterfaceClass
		{
			get { return (_bInterfaceClass.ToString("X2")); }
		}

        private Byte _bInterfaceSubClass = 0x00;
        [Category("01. Interface (HID)")]
        public string bInterfaceSubClass
        {
            get { return (_bInterfaceSubClass.ToString("X2")); }
        }

        private Byte _bInterfaceProtocol = 0x00;
        [Category("01. Interface (HID)")]
        public string bInterfaceProtocol
        {
            get { return (_bInterfaceProtocol.ToString("X2")); }
        }

        private Byte _iInterface = 0x00;
        [Category("01. Interface (HID)")]
        public string iInterface
        {
            get { return (_iInterface.ToString("X2")); }
        }
		#endregion

		#region HID Descriptor
		/// <summary>
		/// HID class descriptor length: 1+1+2 (bcdHID)+1+1+1+2 (report length) = 9 bytes, matching
		/// what GetDescriptors emits for this block.
		/// </summary>
		private Byte _bLength_6 = 0x09;
		[Category("02. HID Descriptor")]
		public string bLength_6
		{
			get { return (_bLength_6.ToString("X2")); }
		}

		private Byte _bDescriptorType_6 = BaseDescriptors.USB_DT_HID;
		[Category("02. HID Descriptor")]
		public string bDescriptorType_6
		{
			get { return (_bDescriptorType_6.ToString("X2")); }
		}

		/// <summary>
		/// Two bytes in little-endian order, low byte first.
		/// </summary>
		private byte[] _bcdHID = new byte[] { 0x10, 0x01 };
		[Category("02. HID Descriptor")]
		public string bcdHID
		{
			// Read as a little-endian word this is 0x0110, HID version 1.10. The string comes from
			// BaseDescriptors.MultipleBytesToString, so its layout depends on that helper.
			get { return (BaseDescriptors.MultipleBytesToString(_bcdHID)); }
		}

        private Byte _bCountryCode = 0x00;
        [Category("02. HID Descriptor")]
        public string bCountryCode
        {
            get { return (_bCountryCode.ToString("X2")); }
        }

        /// <summary>
        /// One class descriptor is listed: the report descriptor described by the next two fields.
        /// </summary>
        private Byte _bNumDescriptor = 0x01;
        [Category("02. HID Descriptor")]
        public string bNumDescriptor
        {
            get { return (_bNumDescriptor.ToString("X2")); }
        }

        private Byte _bDescriptorType_7 = BaseDescriptors.USB_DT_REPORT;
        [Category("02. HID Descriptor")]
        public string bDescriptorType_7
        {
            get { return (_bDescriptorType_7.ToString("X2")); }
        }

		/// <summary>
		/// Little-endian 0x002F = 47, the byte count of the report descriptor below: 3+2+2 for the
		/// header items, 13 each for the Input and Output blocks, and 13 for the Feature block plus
		/// 1 for End Collection. Change it whenever a report item is added, removed or resized.
		/// </summary>
		private byte[] _wReportDescriptorLength = new byte[] { 0x2F, 0x00 };
		[Category("02. HID Descriptor")]
		public string wReportDescriptorLength
		{
			get { return (BaseDescriptors.MultipleBytesToString(_wReportDescriptorLength)); }
		}
		#endregion

		#region HID Report Descriptor
		/// <summary>
		/// Each report descriptor array is one HID short item: a prefix byte whose low two bits
		/// give the data size, then that many data bytes. Here 0x06 is Usage Page with two data
		/// bytes, giving page 0xFFB0 in the vendor-defined range.
		/// </summary>
		private byte[] _usagePage = new byte[] { 0x06, 0xB0, 0xFF };
		[Category("03. HID Report Descriptor")]
		public string UsagePage
		{
			get { return (BaseDescriptors.MultipleBytesToString(_usagePage)); }
		}

		private byte[] _usageID = new byte[] { 0x09, 0x01 };
		[Category("03. HID Report Descriptor")]
		public string UsageID
		{
			get { return (BaseDescriptors.MultipleBytesToString(_usageID)); }
		}

		/// <summary>
		/// 0xA1 opens a collection, and data 0x01 makes it an Application collection. It is closed
		/// by _endCollection at the end of the Feature block.
		/// </summary>
		private byte[] _collection = new byte[] { 0xA1, 0x01 };
		[Category("03. HID Report Descriptor")]
		public string Collection
		{
			get { return (BaseDescriptors.MultipleBytesToString(_collection)); }
		}

		#endregion

		#region The Input report
		private byte[] _usageID_2 = new byte[] { 0x09, 0x03 };
		[Category("04. The Input report")]
		public string UsageID_2
		{
			get { return (BaseDescriptors.MultipleBytesToString(_usageID_2)); }
		}

        /// <summary>
        /// 0x15 is Logical Minimum with one data byte, here 0.
        /// </summary>
        private byte[] _logicalMinimum = new byte[] { 0x15, 0x00 };
        [Category("04. The Input report")]
        public string LogicalMinimum
        {
            get { return (BaseDescriptors.MultipleBytesToString(_logicalMinimum)); }
        }

        /// <summary>
        /// 0x26 carries two data bytes, so 0xFF 0x00 reads as 255. The high zero byte stops the
        /// value being read as signed -1, which a one-byte 0xFF would give.
        /// </summary>
        private byte[] _logicalMaximum = new byte[] { 0x26, 0xFF, 0x00 };
        [Category("04. The Input report")]
        public string LogicalMaximum
        {
            get { return (BaseDescriptors.MultipleBytesToString(_logicalMaximum)); }
        }

        /// <summary>
        /// 0x75 is Report Size: each field is 8 bits.
        /// </summary>
        private byte[] _reportSize = new byte[] { 0x75, 0x08 };
        [Category("04. The Input report")]
        public string ReportSize
        {
            get { return (BaseDescriptors.MultipleBytesToString(_reportSize)); }
        }

        /// <summary>
        /// 0x95 is Report Count: nine 8-bit fields make a 9-byte Input report, matching the 9-byte
        /// wMaxPacketSize of the IN endpoint.
        /// </summary>
        private byte[] _reportCount = new byte[] { 0x95, 0x09 };
        [Category("04. The Input report")]
        public string ReportCount
        {
            get { return (BaseDescriptors.MultipleBytesToString(_reportCount)); }
        }

        /// <summary>
        /// 0x81 is the Input main item, and data 0x02 marks the fields as data, variable, absolute.
        /// The logical range, size and count are global items that persist, yet each block restates
        /// them, so one block can be changed alone.
        /// </summary>
        private byte[] _Input = new byte[] { 0x81, 0x02 };
        [Category("04. The Input report")]
        public string Input
        {
            get { return (BaseDescriptors.MultipleBytesToString(_Input)); }
        }
		#endregion

		#region The Output report
		private byte[] _usageID_3 = new byte[] { 0x09, 0x04 };
		[Category("05. The Output report")]
		public string UsageID_3
		{
			get { return (BaseDescriptors.MultipleBytesToString(_usageID_3)); }
		}

		private byte[] _logicalMinimum_2 = new byte[] { 0x15, 0x00 };
		[Category("05. The Output report")]
		public string LogicalMinimum_2
		{
			get { return (BaseDescriptors.MultipleBytesToString(_logicalMinimum_2)); }
		}

		private byte[] _logicalMaximum_2 = new byte[] { 0x26, 0xFF, 0x00 };
		[Category("05. The Output report")]
		public string LogicalMaximum_2
		{
			get { return (BaseDescriptors.MultipleBytesToString(_logicalMaximum_2)); }
		}

		private byte[] _reportSize_2 = new byte[] { 0x75, 0x08 };
		[Category("05. The Output report")]
		public string ReportSize_2
		{
			get { return (BaseDescriptors.MultipleBytesToString(_reportSize_2)); }
		}

		/// <summary>
		/// Nine bytes again, matching the 9-byte wMaxPacketSize_2 of the OUT endpoint.
		/// </summary>
		private byte[] _reportCount_2 = new byte[] { 0x95, 0x09 };
		[Category("05. The Output report")]
		public string ReportCount_2
		{
			get { return (BaseDescriptors.MultipleBytesToString(_reportCount_2)); }
		}

        /// <summary>
        /// 0x91 is the Output main item, with the same 0x02 flags as Input.
        /// </summary>
        private byte[] _Output = new byte[] { 0x91, 0x02 };
        [Category("05. The Output report")]
        public string Output
        {
            get { return (BaseDescriptors.MultipleBytesToString(_Output)); }
        }
		#endregion

		#region The Feature report
		private byte[] _usageID_4 = new byte[] { 0x09, 0x05 };
		[Category("06. The Feature report")]
		public string UsageID_4
		{
			get { return (BaseDescriptors.MultipleBytesToString(_usageID_4)); }
		}

		private byte[] _logicalMinimum_3 = new byte[] { 0x15, 0x00 };
		[Category("06. The Feature report")]
		public string LogicalMinimum_3
		{
			get { return (BaseDescriptors.MultipleBytesToString(_logicalMinimum_3)); }
		}

		private byte[] _logicalMaximum_3 = new byte[] { 0x26, 0xFF, 0x00 };
		[Category("06. The Feature report")]
		public string LogicalMaximum_3
		{
			get { return (BaseDescriptors.MultipleBytesToString(_logicalMaximum_3)); }
		}

		private byte[] _reportSize_3 = new byte[] { 0x75, 0x08 };
		[Category("06. The Feature report")]
		public string ReportSize_3
		{
			get { return (BaseDescriptors.MultipleBytesToString(_reportSize_3)); }
		}

		/// <summary>
		/// Only two 8-bit fields, so the Feature report is 2 bytes, unlike the 9-byte Input and
		/// Output reports.
		/// </summary>
		private byte[] _reportCount_3 = new byte[] { 0x95, 0x02 };
		[Category("06. The Feature report")]
		public string ReportCount_3
		{
			get { return (BaseDescriptors.MultipleBytesToString(_reportCount_3)); }
		}

        /// <summary>
        /// 0xB1 is the Feature main item, with the same 0x02 flags.
        /// </summary>
        private byte[] _Feature = new byte[] { 0xB1, 0x02 };
        [Category("06. The Feature report")]
        public string Feature
        {
            get { return (BaseDescriptors.MultipleBytesToString(_Feature)); }
        }

        /// <summary>
        /// 0xC0 is End Collection, a single byte with no data, so it is a Byte rather than an
        /// array. It closes the collection opened by _collection and ends the 47 bytes counted in
        /// _wReportDescriptorLength.
        /// </summary>
        private Byte _endCollection = 0xC0;
        [Category("06. The Feature report")]
        public string EndCollection
        {
            get { return (_endCollection.ToString("X2")); }
        }
		#endregion

		#region Endpoint Descriptor: Burner HID Interrupt IN
		/// <summary>
		/// Endpoint descriptor length: 1+1+1+1+2+1 = 7 bytes.
		/// </summary>
		private Byte _bLength_2 = 0x07;
		[Category("07. Endpoint Descriptor: Burner HID Interrupt IN")]
		public string bLength_2
		{
			get { return (_bLength_2.ToString("X2")); }
		}

		private Byte _bDescriptorType_2 = BaseDescriptors.USB_DT_ENDPOINT;
		[Category("07. Endpoint Descriptor: Burner HID Interrupt IN")]
		public string bDescriptorType_2
		{
			get { return (_bDescriptorType_2.ToString("X2")); }
		}

		/// <summary>
		/// Bit 7 set marks direction IN, and the low bits give endpoint number 1. The OUT endpoint
		/// uses the same number with bit 7 clear (0x01).
		/// </summary>
		private Byte _bEndpointAddress = 0x81;
		[Category("07. Endpoint Descriptor: Burner HID Interrupt IN")]
		public string bEndpointAddress
		{
			get { return (_bEndpointAddress.ToString("X2")); }
		}

		/// <summary>
		/// Low two bits 11 select the interrupt transfer type.
		/// </summary>
		private Byte _bmAttributes = 0x03;
		[Category("07. Endpoint Descriptor: Burner HID Interrupt IN")]
		public string bmAttributes
		{
			get { return (_bmAttributes.ToString("X2")); }
		}

		/// <summary>
		/// Little-endian 9: one full 9-byte Input report fits in each packet.
		/// </summary>
		private byte[] _wMaxPacketSize = new byte[] { 0x09, 0x00 };
		[Category("07. Endpoint Descriptor: Burner HID Interrupt IN")]
		public string wMaxPacketSize
		{
			get { return (BaseDescriptors.MultipleBytesToString(_wMaxPacketSize)); }
		}

        private Byte _bInterval = 0x02;
        [Category("07. Endpoint Descriptor: Burner HID Interrupt IN")]
        public string bInterval
        {
            get { return (_bInterval.ToString("X2")); }
        }
		#endregion

		#region Endpoint Companion: Burner HID Interrupt IN
		/// <summary>
		/// Companion length: 1+1+1+1+2 = 6 bytes. In USB 3 a companion must directly follow its
		/// endpoint descriptor, which the order in GetDescriptors keeps.
		/// </summary>
		private Byte _bLength_3 = 0x06;
		[Category("08. Endpoint Companion: Burner HID Interrupt IN")]
		public string bLength_3
		{
			get { return (_bLength_3.ToString("X2")); }
		}

		private Byte _bDescriptorType_3 = BaseDescriptors.USB_DT_SUPERSPEED_ENDPT_COMPANION;
		[Category("08. Endpoint Companion: Burner HID Interrupt IN")]
		public string bDescriptorType_3
		{
			get { return (_bDescriptorType_3.ToString("X2")); }
		}

		/// <summary>
		/// A zero burst value means one packet per burst.
		/// </summary>
		private Byte _bMaxBurst = 0x00;
		[Category("08. Endpoint Companion: Burner HID Interrupt IN")]
		public string bMaxBurst
		{
			get { return (_bMaxBurst.ToString("X2")); }
		}

		private Byte _bmAttributes_2 = 0x00;
		[Category("08. Endpoint Companion: Burner HID Interrupt IN")]
		public string bmAttributes_2
		{
			get { return (_bmAttributes_2.ToString("X2")); }
		}

		private byte[] _wBytesPerInterval = new byte[2] { 0x00, 0x00 };
		[Category("08. Endpoint Companion: Burner HID Interrupt IN")]
		public string wBytesPerInterval
		{
			get { return (BaseDescriptors.MultipleBytesToString(_wBytesPerInterval)); }
		}
		#endregion

		#region Endpoint Descriptor: Burner HID Interrupt OUT
		private Byte _bLength_4 = 0x07;
		[Category("09. Endpoint Descriptor: Burner HID Interrupt OUT")]
		public string bLength_4
		{
			get { return (_bLength_4.ToString("X2")); }
		}

		private Byte _bDescriptorType_4 = BaseDescriptors.USB_DT_ENDPOINT;
		[Category("09. Endpoint Descriptor: Burner HID Interrupt OUT")]
		public string bDescriptorType_4
		{
			get { return (_bDescriptorType_4.ToString("X2")); }
		}

		/// <summary>
		/// OUT counterpart of 0x81: endpoint 1 with the direction bit clear.
		/// </summary>
		private Byte _bEndpointAddress_2 = 0x01;
		[Category("09. Endpoint Descriptor: Burner HID Interrupt OUT")]
		public string bEndpointAddress_2
		{
			get { return (_bEndpointAddress_2.ToString("X2")); }
		}

		private Byte _bmAttributes_3 = 0x03;
		[Category("09. Endpoint Descriptor: Burner HID Interrupt OUT")]
		public string bmAttributes_3
		{
			get { return (_bmAttributes_3.ToString("X2")); }
		}

		/// <summary>
		/// Little-endian 9: one full 9-byte Output report fits in each packet.
		/// </summary>
		private byte[] _wMaxPacketSize_2 = new byte[] { 0x09, 0x00 };
		[Category("09. Endpoint Descriptor: Burner HID Interrupt OUT")]
		public string wMaxPacketSize_2
		{
			get { return (BaseDescriptors.MultipleBytesToString(_wMaxPacketSize_2)); }
		}

        private Byte _bInterval_2 = 0x02;
        [Category("09. Endpoint Descriptor: Burner HID Interrupt OUT")]
        public string bInterval_2
        {
            get { return (_bInterval_2.ToString("X2")); }
        }
		#endregion

		#region Endpoint Companion: Burner HID Interrupt OUT
		/// <summary>
		/// Same 6-byte companion layout as the IN side, again placed right after its endpoint.
		/// </summary>
		private Byte _bLength_5 = 0x06;
		[Category("10. Endpoint Companion: Burner HID Interrupt OUT")]
		public string bLength_5
		{
			get { return (_bLength_5.ToString("X2")); }
		}

		private Byte _bDescriptorType_5 = BaseDescriptors.USB_DT_SUPERSPEED_ENDPT_COMPANION;
		[Category("10. Endpoint Companion: Burner HID Interrupt OUT")]
		public string bDescriptorType_5
		{
			get { return (_bDescriptorType_5.ToString("X2")); }
		}

		private Byte _bMaxBurst_2 = 0x00;
		[Category("10. Endpoint Companion: Burner HID Interrupt OUT")]
		public string bMaxBurst_2
		{
			get { return (_bMaxBurst_2.ToString("X2")); }
		}

		private Byte _bmAttributes_4 = 0x00;
		[Category("10. Endpoint Companion: Burner HID Interrupt OUT")]
		public string bmAttributes_4
		{
			get { return (_bmAttributes_4.ToString("X2")); }
		}

		private byte[] _wBytesPerInterval_2 = new byte[2] { 0x00, 0x00 };
		[Category("10. Endpoint Companion: Burner HID Interrupt OUT")]
		public string wBytesPerInterval_2
		{
			get { return (BaseDescriptors.MultipleBytesToString(_wBytesPerInterval_2)); }
		}
		#endregion

		#region Functions
		/// <summary>
		/// Get all bytes
		/// </summary>
		/// <returns></returns>
		public List<byte> GetDescriptors()
		{
			// A new list is built on each call and the arrays are copied in by AddRange, so
			// callers may change the result without affecting this object.
			List<byte> temp = new List<byte>();
			// Interface descriptor block first, 9 bytes.
			temp.Add(_bLength);
			temp.Add(_bDescriptorType);
			temp.Add(_bInterfaceNumber);
			temp.Add(_bAlternateSetting);
			temp.Add(_bNumEndpoints);
			temp.Add(_bInterfaceClass);
            temp.Add(_bInterfaceSubClass);
            temp.Add(_bInterfaceProtocol);
            temp.Add(_iInterface);

            // HID class descriptor, 9 bytes, placed directly after the interface it belongs to.
            temp.Add(_bLength_6);
			temp.Add(_bDescriptorType_6);
			temp.AddRange(_bcdHID);
            temp.Add(_bCountryCode);
            temp.Add(_bNumDescriptor);
            temp.Add(_bDescriptorType_7);
			temp.AddRange(_wReportDescriptorLength);

			// The 47 report descriptor bytes are emitted inline here, right after the HID
			// descriptor that gives their length.
			temp.AddRange(_usagePage);
			temp.AddRange(_usageID);
			temp.AddRange(_collection);

			temp.AddRange(_usageID_2);
			temp.AddRange(_logicalMinimum);
			temp.AddRange(_logicalMaximum);
			temp.AddRange(_reportSize);
			temp.AddRange(_reportCount);
			temp.AddRange(_Input);

			temp.AddRange(_usageID_3);
			temp.AddRange(_logicalMinimum_2);
			temp.AddRange(_logicalMaximum_2);
			temp.AddRange(_reportSize_2);
			temp.AddRange(_reportCount_2);
			temp.AddRange(_Output);

			temp.AddRange(_usageID_4);
			temp.AddRange(_logicalMinimum_3);
			temp.AddRange(_logicalMaximum_3);
			temp.AddRange(_reportSize_3);
			temp.AddRange(_reportCount_3);
			temp.AddRange(_Feature);
            temp.Add(_endCollection);

			// Endpoint IN, then its companion, then endpoint OUT, then its companion. Moving a
			// companion away from its endpoint would break that pairing.
			temp.Add(_bLength_2);
			temp.Add(_bDescriptorType_2);
			temp.Add(_bEndpointAddress);
			temp.Add(_bmAttributes);
			temp.AddRange(_wMaxPacketSize);
            temp.Add(_bInterval);

			temp.Add(_bLength_3);
			temp.Add(_bDescriptorType_3);
			temp.Add(_bMaxBurst);
			temp.Add(_bmAttributes_2);
			temp.AddRange(_wBytesPerInterval);

			temp.Add(_bLength_4);
			temp.Add(_bDescriptorType_4);
			temp.Add(_bEndpointAddress_2);
			temp.Add(_bmAttributes_3);
			temp.AddRange(_wMaxPacketSize_2);
            temp.Add(_bInterval_2);

			temp.Add(_bLength_5);
			temp.Add(_bDescriptorType_5);
			temp.Add(_bMaxBurst_2);
			temp.Add(_bmAttributes_4);
			temp.AddRange(_wBytesPerInterval_2);

			// The list totals 9+9+47+7+6+7+6 = 91 bytes.
			return temp;
		}
		#endregion
	}
}
