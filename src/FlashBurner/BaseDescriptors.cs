/*
 * Builds the block of USB descriptor bytes for a device: device, device qualifier, language and
 * string descriptors, BOS with its three capabilities, and the configuration header. Each field is
 * kept as raw bytes in wire order and is exposed as a hex-string property grouped by Category,
 * with setters for a few editable values. The constructor encodes the three strings, derives their
 * length bytes and the container ID from the serial, and then applies the interface count and
 * power attributes from flags on Program. GetDescriptors concatenates every field in a fixed
 * order, and GetDescriptorsSize sums the length bytes to give the same count. When a length or
 * range check fails, the setter shows a message box and keeps the old value.
 */
using System;
using System.Collections.Generic;

namespace FlashBurner
{
    public class BaseDescriptors
    {
        /// <summary>
        /// Descriptor type codes as the USB specifications define them; the ones this class uses
        /// fill the second byte of each descriptor it writes.
        /// </summary>
        public const byte USB_DT_DEVICE = 0x01;
        public const byte USB_DT_CONFIG = 0x02;
        public const byte USB_DT_STRING = 0x03;
        public const byte USB_DT_INTERFACE = 0x04;
        public const byte USB_DT_ENDPOINT = 0x05;
        public const byte USB_DT_DEVICE_QUALIFIER = 0x06;
        public const byte USB_DT_OTHER_SPEED_CONFIG = 0x07;
        public const byte USB_DT_INTERFACE_POWER = 0x08;
        /* these are from a minor usb 2.0 revision (ECN) */
        public const byte USB_DT_OTG = 0x09;
        public const byte USB_DT_DEBUG = 0x0a;
        public const byte USB_DT_INTERFACE_ASSOCIATION = 0x0b;
        /* these are from the Wireless USB spec */
        public const byte USB_DT_BOS = 0x0f;
        public const byte USB_DT_DEVICE_CAPABILITY = 0x10;
        public const byte USB_DT_HID = 0x21;
        public const byte USB_DT_REPORT = 0x22;
        public const byte USB_DT_PHYSICAL_DESCRIPTOR = 0x23;
        public const byte USB_DT_PIPE_USAGE = 0x24;

        /* USB 3.0 Superspeed Descriptors*/
        public const byte USB_DT_SUPERSPEED_ENDPT_COMPANION = 0x30;

        public const byte UMS_INTERFACE_NUM = 0x00;
        public const byte HID_INTERFACE_NUM = 0x01;
        public const byte MAX_BURST_SIZE = 0x0f;
        public const byte MAX_STREAMS = 0x05;
        public const byte BOT_INTERFACE_PROTCOL_CODE = 0x50; /* Supports Bulk-Only Mass-Storage protocol (clause 3.5) */
        public const byte UAS_INTERFACE_PROTCOL_CODE = 0x62; /* Supports USB UAS protocol (clause 4) */

        /// <summary>
        /// Static and writable, so every instance shares it; SetDescriptorConfigurationOptions
        /// rewrites it from the HID flag each time it runs.
        /// </summary>
        public static byte TOTAL_NUM_INTERFACES = 2;

        #region Fields/Props
        /// <summary>
        /// Device descriptor fields in the order GetDescriptors writes them. Two-byte fields are
        /// stored low byte first, so _bcdUSB {0x00, 0x03} is sent as 00 03 and shown as "0300". Of
        /// these fields, only idVendor and idProduct have setters.
        /// </summary>
        byte _bLength = 18;
        byte _bDescriptorType = USB_DT_DEVICE;
        byte[] _bcdUSB = { 0x00, 0x03 };
        byte _bDeviceClass = 0x00;
        byte _bDeviceSubClass = 0x00;
        byte _bDeviceProtocol = 0x00;
        byte _bMaxPktSize = 9;
        byte[] _idVendor = { 0x51, 0x04 };
        byte[] _idProduct = { 0x61, 0x92 };
        byte[] _bcdDevice = { 0x00, 0x01 };
        byte _iManufacturer = 0x01;
        byte _iProduct = 0x02;
        byte _iSerialNumber = 0x03;
        byte _bNumConfigurations = 0x01;

        /// <summary>
        /// Device qualifier fields, written as 10 bytes, matching _bLength_1.
        /// </summary>
        byte _bLength_1 = 10;
        byte _bDescriptorType_1 = USB_DT_DEVICE_QUALIFIER;
        byte[] _bcdUSB_1 = { 0x10, 0x02 };
        byte _bDeviceClass_1 = 0x00;
        byte _bDeviceSubClass_1 = 0x00;
        byte _bDeviceProtocol_1 = 0x00;
        byte _bMaxPktSize_1 = 0x40;
        byte _bNumConfigurations_1 = 0x01;
        byte _reserved = 0x00;

        /// <summary>
        /// The first string descriptor is 4 bytes and lists the one language ID; the three string
        /// descriptors after it take their length bytes from the encoded text.
        /// </summary>
        byte _bLength_2 = 4;
        byte _bDescriptorType_2 = USB_DT_STRING;
        byte[] _wLangID = { 0x09, 0x04 }; //unicode langID for engilsh
        byte _Manufacturer_bLength; //calculated in cnstructor
        byte _Manufacturer_bDescriptorType = USB_DT_STRING;
        byte[] _Manufacturer_String; //calculated in cnstructor
        byte _Product_bLength; //calculated in cnstructor
        byte _Product_bDescriptorType = USB_DT_STRING;
        byte[] _Product_String; //calculated in cnstructor
        byte _Serial_bLength; //calculated in cnstructor
        byte _Serial_bDescriptorType = USB_DT_STRING;
        byte[] _Serial_String; //calculated in cnstructor

        byte _bLength_3 = 5; //BOS
        byte _bDescriptorType_3 = USB_DT_BOS;
        /// <summary>
        /// 0x2A is 42, which equals 5 + 7 + 10 + 20: the BOS header plus the three capability
        /// descriptors that GetDescriptors writes after it. The value is fixed, so it has to be
        /// changed by hand if a capability's size changes.
        /// </summary>
        byte[] _wTotalLength = { 0x2a, 0x00 }; //continer UID (16 byte) + 2.0 extension + U2 capability + bLength field 
        byte _bNumDeviceCaps = 3;

        byte _bLength_4 = 7; //USB 2.0 Extension Capability
        byte _bDescriptorType_4 = USB_DT_DEVICE_CAPABILITY;
        byte _bDevCapabilityType = 2;
        byte[] _bmAttributes = { 0x02, 0x00, 0x00, 0x00 };//LPM capability

        byte _bLength_5 = 10; //SuperSpeed USB Device Capability
        byte _bDescriptorType_5 = USB_DT_DEVICE_CAPABILITY;
        byte _bDevCapabilityType_2 = 3;
        byte _bmAttributes_2 = 0x00; //D7..1 Reserved.(0)   D0   LTM
        byte[] _wSpeedsSupported = { 0x0E, 0x00 };
        byte _bFunctionalitySupport = 0x01;
        byte _bU1DevExitLat = 0x0A;
        /// <summary>
        /// Low byte first, this is 0x07FF = 2047, the largest value the wU2DevExitLat setter
        /// accepts.
        /// </summary>
        byte[] _wU2DevExitLat = { 0xFF, 0x07 };

        /// <summary>
        /// The Container ID capability is 20 bytes: four header bytes and the 16-byte ID, which
        /// Get_BOT_UUID_From_Serial fills from the serial.
        /// </summary>
        byte _bLength_6 = 20; //Container ID
        byte _bDescriptorType_6 = USB_DT_DEVICE_CAPABILITY;
        byte _bDevCapabilityType_3 = 4;
        byte _reserved_2 = 0;
        byte[] _containerID = new byte[16];

        byte _bLength_7 = 9; //Configuration Descriptor
        byte _bDescriptorType_7 = USB_DT_CONFIG;
        byte[] _wTotalLength_2 = { 0x26, 0x00 }; //total configuration length = 38 bytes
        /// <summary>
        /// Instance field initializers run before the constructor body, so this takes the static
        /// value as it stands at that moment; SetDescriptorConfigurationOptions then overwrites it.
        /// </summary>
        byte _bNumInterfaces = TOTAL_NUM_INTERFACES;
        byte _bConfigurationValue = 0x01;
        byte _iConfiguration = 0x00;
        /// <summary>
        /// The constructor always calls SetDescriptorConfigurationOptions, which replaces this
        /// value before anything can read it.
        /// </summary>
        byte _bmAttributes_3 = 0xE0;
        byte _bMaxPower = 112; //0x70 = 112 in unit of 2mA (224mA)
        #endregion

        /// <summary>
        /// The order of steps matters. Get_BOT_UUID_From_Serial reads Serial_String, which decodes
        /// _Serial_String, so the serial bytes must be set first. Each length byte is the encoded
        /// size plus 2 for the length and type bytes; the default 16-character serial gives 32 + 2
        /// = 34. The configuration options are applied last, replacing the initializer values of
        /// _bNumInterfaces and _bmAttributes_3.
        /// </summary>
        public BaseDescriptors()
        {
            string Manufacturer = "Northwind Semiconductors";
            string Product = "TUSB9261 USB3.0 to SATA Bridge";
            if (Program.TUSB9260_Environment == true)
            {
                Product = "TUSB9260 USB3.0 to SATA Bridge";
                // Only the low byte of the product ID changes. The array comes from this
                // instance's own field initializer, so other instances keep their own value.
                _idProduct[0] = 0x60;
            }
            string Serial = "1234123412341234";
            _Manufacturer_String = GetBytesFromStringDescriptor(Manufacturer);
            _Product_String = GetBytesFromStringDescriptor(Product);
            _Serial_String = GetBytesFromStringDescriptor(Serial);

            Get_BOT_UUID_From_Serial();

            _Manufacturer_bLength = Convert.ToByte(_Manufacturer_String.Length + 2);
            _Product_bLength = Convert.ToByte(_Product_String.Length + 2);
            _Serial_bLength = Convert.ToByte(_Serial_String.Length + 2);

            SetDescriptorConfigurationOptions();
        }

        #region Properties

        #region Device Descriptor

        /// <summary>
        /// Each property shows its field as at least two uppercase hex digits, or as
        /// MultipleBytesToString's most-significant-first form for multi-byte fields. The numeric
        /// prefix on each category name makes the names sort in descriptor order.
        /// </summary>
        [System.ComponentModel.Category("01. Device Descriptor")]
        public string bLength
        {
            get { return _bLength.ToString("X2"); }
        }
        [System.ComponentModel.Category("01. Device Descriptor")]
        public string bDescriptorType
        {
            get { return _bDescriptorType.ToString("X2"); }
        }
        [System.ComponentModel.Category("01. Device Descriptor")]
        public string bcdUSB
        {
            get { return MultipleBytesToString(_bcdUSB); }
        }
        [System.ComponentModel.Category("01. Device Descriptor")]
        public string bDeviceClass
        {
            get { return _bDeviceClass.ToString("X2"); }
        }
        [System.ComponentModel.Category("01. Device Descriptor")]
        public string bDeviceSubClass
        {
            get { return _bDeviceSubClass.ToString("X2"); }
        }
        [System.ComponentModel.Category("01. Device Descriptor")]
        public string bDeviceProtocol
        {
            get { return _bDeviceProtocol.ToString("X2"); }
        }
        [System.ComponentModel.Category("01. Device Descriptor")]
        public string bMaxPktSize
        {
            get { return _bMaxPktSize.ToString("X2"); }
        }
        [System.ComponentModel.Category("01. Device Descriptor")]
        public string idVendor
        {
            get { return MultipleBytesToString(_idVendor); }
            // Accepts exactly four hex digits, most significant first, and StringToMultipleBytes
            // stores them low byte first, so "1234" becomes {0x34, 0x12}. Pairs are parsed from
            // the right, so a non-hex leading pair throws FormatException after the low byte has
            // already been stored.
            set
            {
                if (ValidateStringLenght(value, 4))
                {
                    StringToMultipleBytes(value, ref _idVendor);
                }
            }
        }
        [System.ComponentModel.Category("01. Device Descriptor")]
        public string idProduct
        {
            get { return MultipleBytesToString(_idProduct); }
            // Same four-digit rule and byte order as idVendor; a value set here also replaces the
            // low byte the constructor may have changed.
            set
            {
                if (ValidateStringLenght(value, 4))
                {
                    StringToMultipleBytes(value, ref _idProduct);
                }
            }
        }
        [System.ComponentModel.Category("01. Device Descriptor")]
        public string bcdDevice
        {
            get { return MultipleBytesToString(_bcdDevice); }
        }
        [System.ComponentModel.Category("01. Device Descriptor")]
        public string iManufacturer
        {
            get { return _iManufacturer.ToString("X2"); }
        }
        [System.ComponentModel.Category("01. Device Descriptor")]
        public string iProduct
        {
            get { return _iProduct.ToString("X2"); }
        }
        [System.ComponentModel.Category("01. Device Descriptor")]
        public string iSerialNumber
        {
            get { return _iSerialNumber.ToString("X2"); }
        }
        [System.ComponentModel.Category("01. Device Descriptor")]
        public string bNumConfigurations
        {
            get { return _bNumConfigurations.ToString("X2"); }
        }
        #endregion

        #region Device Qualifier Descriptor

        [System.ComponentModel.Category("02. Device Qualifier Descriptor")]
        public string bLength_1
        {
            get { return _bLength_1.ToString("X2"); }
        }
        [System.ComponentModel.Category("02. Device Qualifier Descriptor")]
        public string bDescriptorType_1
        {
            get { return _bDescriptorType_1.ToString("X2"); }
        }
        [System.ComponentModel.Category("02. Device Qualifier Descriptor")]
        public string bcdUSB_1
        {
            get { return MultipleBytesToString(_bcdUSB_1); }
        }
        [System.ComponentModel.Category("02. Device Qualifier Descriptor")]
        public string bDeviceClass_1
        {
            get { return _bDeviceClass_1.ToString("X2"); }
        }
        [System.ComponentModel.Category("02. Device Qualifier Descriptor")]
        public string bDeviceSubClass_1
        {
            get { return _bDeviceSubClass_1.ToString("X2"); }
        }
        [System.ComponentModel.Category("02. Device Qualifier Descriptor")]
        public string bDeviceProtocol_1
        {
            get { return _bDeviceProtocol_1.ToString("X2"); }
        }
        [System.ComponentModel.Category("02. Device Qualifier Descriptor")]
        public string bMaxPktSize_1
        {
            get { return _bMaxPktSize_1.ToString("X2"); }
        }
        [System.ComponentModel.Category("02. Device Qualifier Descriptor")]
        public string bNumConfigurations_1
        {
            get { return _bNumConfigurations_1.ToString("X2"); }
        }
        [System.ComponentModel.Category("02. Device Qualifier Descriptor")]
        public string Reserved
        {
            get { return _reserved.ToString("X2"); }
        }
        #endregion

        #region String Descriptors

        [System.ComponentModel.Category("03. String Descriptors")]
        public string bLength_2
        {
            get { return _bLength_2.ToString("X2"); }
        }
        [System.ComponentModel.Category("03. String Descriptors")]
        public string bDescriptorType_2
        {
            get { return _bDescriptorType_2.ToString("X2"); }
        }
        [System.ComponentModel.Category("03. String Descriptors")]
        public string wLangID
        {
            get { return MultipleBytesToString(_wLangID); }
        }
        [System.ComponentModel.Category("03. String Descriptors")]
        public string Manufacturer_bLength
        {
            get { return _Manufacturer_bLength.ToString("X2"); }
        }
        [System.ComponentModel.Category("03. String Descriptors")]
        public string Manufacturer_bDescriptorType
        {
            get { return _Manufacturer_bDescriptorType.ToString("X2"); }
        }
        [System.ComponentModel.Category("03. String Descriptors")]
        public string Manufacturer_String
        {
            get { return GetStringDescriptorFromBytes(_Manufacturer_String); }
            // Allows at most 30 characters, so the descriptor is at most 30 * 2 + 2 = 62 bytes.
            // The length byte is recomputed together with the array, which keeps
            // GetDescriptorsSize equal to the byte count GetDescriptors writes. A character above
            // U+00FF makes encoding throw OverflowException before either field changes.
            set
            {
                if (ValidateMaximumStringLenght(value, 30))
                {
                    _Manufacturer_String = GetBytesFromStringDescriptor(value);
                    _Manufacturer_bLength = Convert.ToByte(_Manufacturer_String.Length + 2);
                }
            }
        }
        [System.ComponentModel.Category("03. String Descriptors")]
        public string Product_bLength
        {
            get { return _Product_bLength.ToString("X2"); }
        }
        [System.ComponentModel.Category("03. String Descriptors")]
        public string Product_bDescriptorType
        {
            get { return _Product_bDescriptorType.ToString("X2"); }
        }
        [System.ComponentModel.Category("03. String Descriptors")]
        public string Product_String
        {
            get { return GetStringDescriptorFromBytes(_Product_String); }
            // Same 30-character limit and length update as Manufacturer_String.
            set
            {
                if (ValidateMaximumStringLenght(value, 30))
                {
                    _Product_String = GetBytesFromStringDescriptor(value);
                    _Product_bLength = Convert.ToByte(_Product_String.Length + 2);
                }
            }
        }
        [System.ComponentModel.Category("03. String Descriptors")]
        public string Serial_bLength
        {
            get { return _Serial_bLength.ToString("X2"); }
        }
        [System.ComponentModel.Category("03. String Descriptors")]
        public string Serial_bDescriptorType
        {
            get { return _Serial_bDescriptorType.ToString("X2"); }
        }
        [System.ComponentModel.Category("03. String Descriptors")]
        public string Serial_String
        {
            get { return GetStringDescriptorFromBytes(_Serial_String); }
            // Up to 64 characters gives a 130-byte descriptor, which still fits in the length
            // byte. After the parse check, the text, then its length byte, then the container ID
            // are refreshed, because Get_BOT_UUID_From_Serial reads the new serial back through
            // the Serial_String getter.
            set
            {
                if (ValidateMaximumStringLenght(value, 64))
                {
                    // The container ID is made from the serial's hex digits, so a serial that is
                    // not hex throws FormatException here, before anything is replaced.
                    byte[] SerialDigits = new byte[(value.Length + 1) / 2];
                    // (value.Length + 1) / 2 rounds up, so an odd trailing digit has a slot; 5
                    // characters need 3 bytes. The parsed bytes serve only as the check and are
                    // not kept.
                    StringToMultipleBytes2(value, ref SerialDigits);
                    _Serial_String = GetBytesFromStringDescriptor(value);
                    _Serial_bLength = Convert.ToByte(_Serial_String.Length + 2);
                    Get_BOT_UUID_From_Serial();

                }
            }
        }
        #endregion

        #region BOS
        [System.ComponentModel.Category("04. BOS")]
        public string bLength_3
        {
            get { return _bLength_3.ToString("X2"); }
        }
        [System.ComponentModel.Category("04. BOS")]
        public string bDescriptorType_3
        {
            get { return _bDescriptorType_3.ToString("X2"); }
        }
        [System.ComponentModel.Category("04. BOS")]
        public string wTotalLength
        {
            get { return MultipleBytesToString(_wTotalLength); }
        }
        [System.ComponentModel.Category("04. BOS")]
        public string bNumDeviceCaps
        {
            get { return _bNumDeviceCaps.ToString("X2"); }
        }
        #endregion

        #region USB 2.0 Extension Capability
        [System.ComponentModel.Category("05. USB 2.0 Extension Capability")]
        public string bLength_4
        {
            get { return _bLength_4.ToString("X2"); }
        }
        [System.ComponentModel.Category("05. USB 2.0 Extension Capability")]
        public string bDescriptorType_4
        {
            get { return _bDescriptorType_4.ToString("X2"); }
        }
        [System.ComponentModel.Category("05. USB 2.0 Extension Capability")]
        public string bDevCapabilityType
        {
            get { return _bDevCapabilityType.ToString("X2"); }
        }
        [System.ComponentModel.Category("05. USB 2.0 Extension Capability")]
        public string bmAttributes
        {
            get { return MultipleBytesToString(_bmAttributes); }
        }
        #endregion

        #region SuperSpeed Capability
        [System.ComponentModel.Category("06. SuperSpeed Capability")]
        public string bLength_5
        {
            get { return _bLength_5.ToString("X2"); }
        }
        [System.ComponentModel.Category("06. SuperSpeed Capability")]
        public string bDescriptorType_5
        {
            get { return _bDescriptorType_5.ToString("X2"); }
        }
        [System.ComponentModel.Category("06. SuperSpeed Capability")]
        public string bDevCapabilityType_2
        {
            get { return _bDevCapabilityType_2.ToString("X2"); }
        }
        [System.ComponentModel.Category("06. SuperSpeed Capability")]
        public string bmAttributes_2
        {
            get { return _bmAttributes_2.ToString("X2"); }
        }
        [System.ComponentModel.Category("06. SuperSpeed Capability")]
        public string wSpeedsSupported
        {
            get { return MultipleBytesToString(_wSpeedsSupported); }
        }
        [System.ComponentModel.Category("06. SuperSpeed Capability")]
        public string bFunctionalitySupport
        {
            get { return _bFunctionalitySupport.ToString("X2"); }
        }
        [System.ComponentModel.Category("06. SuperSpeed Capability")]
        public string bU1DevExitLat
        {
            get { return _bU1DevExitLat.ToString("X2"); }
        }
        [System.ComponentModel.Category("06. SuperSpeed Capability")]
        public string wU2DevExitLat
        {
            get { return MultipleBytesToString(_wU2DevExitLat); }
            // Needs exactly four hex digits, and the parsed value may not exceed 2047. The message
            // shows that maximum as 0x7FF, because X2 is only a minimum width. Accepted values are
            // stored low byte first, like idVendor.
            set
            {
                UInt16 Max_wU2DevExitLat = 2047;
                if (ValidateStringLenght(value, 4))
                {
                    UInt16 temp = UInt16.Parse(value, System.Globalization.NumberStyles.HexNumber);
                    if (temp <= Max_wU2DevExitLat)
                    {
                        StringToMultipleBytes(value, ref _wU2DevExitLat);

                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("Invalid wU2DevExitLat value. Maximum value = 0x" + Max_wU2DevExitLat.ToString("X2"), "Invalid Value", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    }
                }
            }
        }
        #endregion

        #region Container ID
        [System.ComponentModel.Category("07. Container ID")]
        public string bLength_6
        {
            get { return _bLength_6.ToString("X2"); }
        }
        [System.ComponentModel.Category("07. Container ID")]
        public string bDescriptorType_6
        {
            get { return _bDescriptorType_6.ToString("X2"); }
        }
        [System.ComponentModel.Category("07. Container ID")]
        public string bDevCapabilityType_3
        {
            get { return _bDevCapabilityType_3.ToString("X2"); }
        }
        [System.ComponentModel.Category("07. Container ID")]
        public string reserved_2
        {
            get { return _reserved_2.ToString("X2"); }
        }
        [System.ComponentModel.Category("07. Container ID")]
        public string containerID
        {
            get { return MultipleBytesToString(_containerID); }
        }
        #endregion

        #region Configuration
        [System.ComponentModel.Category("08. Configuration")]
        public string bLength_7
        {
            get { return _bLength_7.ToString("X2"); }
        }
        [System.ComponentModel.Category("08. Configuration")]
        public string bDescriptorType_7
        {
            get { return _bDescriptorType_7.ToString("X2"); }
        }
        [System.ComponentModel.Category("08. Configuration")]
        public string wTotalLength_2
        {
            get { return MultipleBytesToString(_wTotalLength_2); }
        }
        [System.ComponentModel.Category("08. Configuration")]
        public string bNumInterfaces
        {
            get { return _bNumInterfaces.ToString("X2"); }
        }
        [System.ComponentModel.Category("08. Configuration")]
        public string bConfigurationValue
        {
            get { return _bConfigurationValue.ToString("X2"); }
        }
        [System.ComponentModel.Category("08. Configuration")]
        public string iConfiguration
        {
            get { return _iConfiguration.ToString("X2"); }
        }
        [System.ComponentModel.Category("08. Configuration")]
        public string bmAttributes_3
        {
            get { return _bmAttributes_3.ToString("X2"); }
        }
        [System.ComponentModel.Category("08. Configuration")]
        public string bMaxPower
        {
            get { return _bMaxPower.ToString("X2"); }
            // Takes two hex digits as one byte and caps the value at 0x70, the same as the
            // default. A single byte needs no reordering, so the parsed value is stored directly.
            set
            {
                if (ValidateStringLenght(value, 2))
                {
                    byte Max_bMaxPower = 0x70;
                    byte temp = byte.Parse(value, System.Globalization.NumberStyles.HexNumber);

                    if (temp <= Max_bMaxPower)
                    {
                        _bMaxPower = temp;
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("Invalid bMaxPower value. Maximum value = 0x" + Max_bMaxPower.ToString("X2"), "Invalid Value", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    }
                }
            }
        }
        #endregion

        #endregion

        #region Conversion Functions

        /// <summary>
        /// Walks the array from the last element to the first, so low-byte-first fields read most
        /// significant first: {0x00, 0x03} gives "0300". An empty array gives an empty string, and
        /// the 16-byte container ID gives 32 digits.
        /// </summary>
        public static string MultipleBytesToString(byte[] ByteArray)
        {
            string ReturnValue = "";
            for (int i = ByteArray.Length - 1; i >= 0; i--)
            {
                ReturnValue += ByteArray[i].ToString("X2");
            }
            return ReturnValue;
        }        
        /// <summary>
        /// The reverse of MultipleBytesToString. It takes two-character pairs from the right end
        /// and writes them to ascending indexes, so "0300" gives {0x00, 0x03}. With an odd length
        /// the leftmost character is never read, and bytes past the parsed pairs keep their old
        /// values. More pairs than the array holds throw IndexOutOfRangeException, which is why
        /// callers check the length first.
        /// </summary>
        public static void StringToMultipleBytes(string StringValue, ref byte[] ReturnBytes)
        {
            int CurrentPosition = StringValue.Length;
            int ReturnByteIndex = 0;

            while (CurrentPosition - 2 >= 0)
            {
                CurrentPosition = CurrentPosition - 2;
                string SubString = StringValue.Substring(CurrentPosition, 2);
                ReturnBytes[ReturnByteIndex] = Byte.Parse(SubString, System.Globalization.NumberStyles.HexNumber);
                ReturnByteIndex++;
            }
        }
        /// <summary>
        /// Reads pairs from left to right into ascending indexes, keeping the string's order. "ABC"
        /// gives 0xAB and then 0xC0, with the lone last digit padded with a zero on its right. The
        /// array must hold at least (length + 1) / 2 bytes.
        /// </summary>
        public static void StringToMultipleBytes2(string StringValue, ref byte[] ReturnBytes)
        {
            //this function is used to call xxx string (not 2xxx string)
            int CurrentPosition = 0;
            int ReturnByteIndex = 0;
            while (CurrentPosition + 2 <= StringValue.Length)
            {
                string SubString = StringValue.Substring(CurrentPosition, 2);
                CurrentPosition += 2;
                ReturnBytes[ReturnByteIndex] = Byte.Parse(SubString, System.Globalization.NumberStyles.HexNumber);
                ReturnByteIndex++;
            }
            if ((StringValue.Length % 2) == 1)//then do the last one
            {
                string SubString = StringValue.Substring((StringValue.Length - 1), 1);
                SubString += "0";
                ReturnBytes[ReturnByteIndex] = Byte.Parse(SubString, System.Globalization.NumberStyles.HexNumber);
            }
        }
        #endregion

        /// <summary>
        /// Requires an exact length. On a mismatch it shows a message box and returns false, and
        /// callers then leave their field unchanged.
        /// </summary>
        public bool ValidateStringLenght(string Val, int Len)
        {
            if (Val.Length != Len)
            {
                System.Windows.Forms.MessageBox.Show("Value must be " + Len + " character long.", "Invalid vaulue", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Allows any length up to Len, including an empty string; a longer value gets a message
        /// box and false.
        /// </summary>
        public bool ValidateMaximumStringLenght(string Val, int Len)
        {
            if (Val.Length > Len)
            {
                System.Windows.Forms.MessageBox.Show("Maximum value length is " + Len + " characters.", "Invalid vaulue", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Turns each non-zero byte into the character with that code and drops zero bytes. This
        /// undoes GetBytesFromStringDescriptor for characters up to U+00FF: {0x41, 0x00, 0x42,
        /// 0x00} gives "AB".
        /// </summary>
        public string GetStringDescriptorFromBytes(byte[] ByteValues)
        {
            string ReturnString = "";
            foreach (byte EachByte in ByteValues)
            {
                if (EachByte != 0) //not null char?
                {
                    ReturnString = ReturnString + Convert.ToChar(EachByte);
                }
            }
            return ReturnString;
        }

        /// <summary>
        /// Encodes each character as two bytes, its code followed by 0x00, which is the
        /// little-endian UTF-16 form for codes up to U+00FF; "AB" becomes {0x41, 0x00, 0x42, 0x00}.
        /// Convert.ToByte throws OverflowException for a higher code. The result holds only the
        /// text, and callers add 2 for the length and type bytes.
        /// </summary>
        public byte[] GetBytesFromStringDescriptor(string Val)
        {
            byte[] ReturnValue = new byte[((Val.Length) * 2)];
            char[] Characters = Val.ToCharArray();
            int index = 0;
            foreach (char eachChar in Characters)
            {
                ReturnValue[index] = Convert.ToByte(eachChar);
                ReturnValue[index + 1] = 0x00;
                index = index + 2;
            }

            return ReturnValue;
        }

        #region Get Descriptors
        /// <summary>
        /// Builds a new list on each call, in a fixed order: device, device qualifier, language and
        /// string descriptors, BOS, its three capabilities, and the configuration header. With
        /// default values the fixed-size parts give 18 + 10 + 4 + 5 + 7 + 10 + 20 + 9 = 83 bytes,
        /// plus the three string descriptors. The count equals GetDescriptorsSize only while every
        /// length field matches what is written.
        /// </summary>
        public List<byte> GetDescriptors()
        {
            List<byte> ReturnValue = new List<byte>();

            /*******************************************
             * Device Descriptor
             * *****************************************/
            ReturnValue.Add(_bLength);
            ReturnValue.Add(_bDescriptorType);
            ReturnValue.AddRange(_bcdUSB);
            ReturnValue.Add(_bDeviceClass);
            ReturnValue.Add(_bDeviceSubClass);
            ReturnValue.Add(_bDeviceProtocol);
            ReturnValue.Add(_bMaxPktSize);
            ReturnValue.AddRange(_idVendor);
            ReturnValue.AddRange(_idProduct);
            ReturnValue.AddRange(_bcdDevice);
            ReturnValue.Add(_iManufacturer);
            ReturnValue.Add(_iProduct);
            ReturnValue.Add(_iSerialNumber);
            ReturnValue.Add(_bNumConfigurations);

            /*******************************************
             * Device Qualifier Descriptor
             * *****************************************/
            ReturnValue.Add(_bLength_1);
            ReturnValue.Add(_bDescriptorType_1);
            ReturnValue.AddRange(_bcdUSB_1);
            ReturnValue.Add(_bDeviceClass_1);
            ReturnValue.Add(_bDeviceSubClass_1);
            ReturnValue.Add(_bDeviceProtocol_1);
            ReturnValue.Add(_bMaxPktSize_1);
            ReturnValue.Add(_bNumConfigurations_1);
            ReturnValue.Add(_reserved);

            /*******************************************
            * String Descriptors
            * *****************************************/
            ReturnValue.Add(_bLength_2);
            ReturnValue.Add(_bDescriptorType_2);
            ReturnValue.AddRange(_wLangID);
            ReturnValue.Add(_Manufacturer_bLength);
            ReturnValue.Add(_Manufacturer_bDescriptorType);
            ReturnValue.AddRange(_Manufacturer_String);
            ReturnValue.Add(_Product_bLength);
            ReturnValue.Add(_Product_bDescriptorType);
            ReturnValue.AddRange(_Product_String);
            ReturnValue.Add(_Serial_bLength);
            ReturnValue.Add(_Serial_bDescriptorType);
            
            // When the flag is false, byte 1 of a copy, the high byte of the serial's first
            // character, is replaced by 0xCA. This needs a serial of at least one character: an
            // empty serial has no index 1, and the assignment throws IndexOutOfRangeException.
            if (!Program.USeDieIDinSerNum)
            {
                // A copy of the serial bytes, so that the marker goes only into the written
                // descriptors and the stored serial stays as it is.
                byte[] _SN_String = (byte[])_Serial_String.Clone();
                _SN_String[1] = 0xCA;
                ReturnValue.AddRange(_SN_String);
            }
            else
            {
                ReturnValue.AddRange(_Serial_String);
            }

            /*******************************************
             * BOS
             * *****************************************/
            ReturnValue.Add(_bLength_3);
            ReturnValue.Add(_bDescriptorType_3);
            ReturnValue.AddRange(_wTotalLength);
            ReturnValue.Add(_bNumDeviceCaps);

            /*******************************************
             * USB 2.0 Extension Capability
             * *****************************************/
            ReturnValue.Add(_bLength_4); //USB 2.0 Extension Capability
            ReturnValue.Add(_bDescriptorType_4);
            ReturnValue.Add(_bDevCapabilityType);
            ReturnValue.AddRange(_bmAttributes);

            /*******************************************
             * SuperSpeed USB Capability
             * *****************************************/
            ReturnValue.Add(_bLength_5); //SuperSpeed USB Device Capability
            ReturnValue.Add(_bDescriptorType_5);
            ReturnValue.Add(_bDevCapabilityType_2);
            ReturnValue.Add(_bmAttributes_2);
            ReturnValue.AddRange(_wSpeedsSupported);
            ReturnValue.Add(_bFunctionalitySupport);
            ReturnValue.Add(_bU1DevExitLat);
            ReturnValue.AddRange(_wU2DevExitLat);

            /*******************************************
            * Conatiner ID
            * *****************************************/
            ReturnValue.Add(_bLength_6); //Container ID
            ReturnValue.Add(_bDescriptorType_6);
            ReturnValue.Add(_bDevCapabilityType_3);
            ReturnValue.Add(_reserved_2);
            ReturnValue.AddRange(_containerID);

            /*******************************************
             * Configuration
             * *****************************************/
            ReturnValue.Add(_bLength_7); //Configuration Descriptor
            ReturnValue.Add(_bDescriptorType_7);
            ReturnValue.AddRange(_wTotalLength_2);
            ReturnValue.Add(_bNumInterfaces);
            ReturnValue.Add(_bConfigurationValue);
            ReturnValue.Add(_iConfiguration);
            ReturnValue.Add(_bmAttributes_3);
            ReturnValue.Add(_bMaxPower);

            return ReturnValue;
        }

        /// <summary>
        /// Sums the length bytes instead of counting written bytes; the default 16-character
        /// serial's descriptor adds 34. Any field added to GetDescriptors needs a matching length
        /// in this sum.
        /// </summary>
        public int GetDescriptorsSize()
        {
            int ReturnValue = _bLength + _bLength_1 + _bLength_2 + _Manufacturer_bLength + _Product_bLength + _Serial_bLength + _bLength_3 + _bLength_4 + _bLength_5 + _bLength_6 + _bLength_7;
            return ReturnValue;
        }
        #endregion

        #region Set descriptors configuration options

        /// <summary>
        /// Applies flags read from Program. The interface count is 2 with HID enabled and 1
        /// otherwise. The attribute byte starts at 0x80, then 0x40 for self-powered and 0x20 for
        /// remote wakeup are ORed in, so both flags give 0xE0. It writes the shared static
        /// TOTAL_NUM_INTERFACES and can be called again to reapply changed flags.
        /// </summary>
        public void SetDescriptorConfigurationOptions()
        {
            if (Program.HID_Enable == true) TOTAL_NUM_INTERFACES = 2;
            else TOTAL_NUM_INTERFACES = 1;
            _bNumInterfaces = TOTAL_NUM_INTERFACES;

            //Default for ATTRIBUTE
            byte ConfiDesc_Attribute_Default = 0x80; //0x80 Bus-powered	
            //Config IF Attribute - D7 - Reserved (Reset Device)	D6 - Self-powered	D5 - Remote Wakeup
            _bmAttributes_3 = ConfiDesc_Attribute_Default;
            //Device Self-powered?
            if (Program.DeviceIsSelfPowered == true) _bmAttributes_3 = Convert.ToByte(_bmAttributes_3 | 0x40);//enable D6
            //Remote Wakeup Capable?
            if (Program.RemoteWakeUpCapable == true) _bmAttributes_3 = Convert.ToByte(_bmAttributes_3 | 0x20); //enable D5
        }
        #endregion
        /// <summary>
        /// Sets the container ID from the serial's hex digits in string order, zero-filled on the
        /// right and cut to 16 bytes. The default 16-character serial gives 8 bytes, so the last 8
        /// stay zero; a 64-digit serial gives 32 bytes, of which only the first 16 are kept.
        /// </summary>
        private void Get_BOT_UUID_From_Serial()
        {
            // Reads the serial through the getter, which drops zero bytes, so _Serial_String must
            // already hold the new serial.
            string tempStr = Serial_String;

            byte[] tempByteArr;
            // Rounds up so an odd final digit gets a byte of its own, as StringToMultipleBytes2
            // needs.
            if (tempStr.Length % 2 == 1)
            {
                tempByteArr = new byte[(tempStr.Length / 2) + 1];
            }
            else
            {
                tempByteArr = new byte[tempStr.Length / 2];
            }
            // Clears the ID first, so bytes left over from a longer earlier serial do not remain
            // past the new one.
            for (int i = 0; i < _containerID.Length; i++)
            {
                _containerID[i] = 0;
            }
            // Any character that is not a hex digit makes Byte.Parse throw FormatException, so a
            // serial such as "SN-01" cannot be set; the Serial_String setter parses it first.
            StringToMultipleBytes2(Serial_String, ref tempByteArr);
            if (tempByteArr.Length <= 16)
            {
                Array.Copy(tempByteArr, _containerID, tempByteArr.Length);
            }
            else
            {
                Array.Copy(tempByteArr, _containerID, 16);
            }
        }
    }
}
