/*
 * Converts a binary image into Intel HEX text lines, held in HexData. The constructor splits the
 * data into data records of 8, 16 or 32 bytes depending on the chosen type. Any leftover bytes go
 * into one shorter record, and the end-of-file record is appended last. The static BigEndian flag
 * controls the byte order GetBytes uses for each record's address inside the checksum input.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace FlashBurner
{
    class Bin2Hex
    {
        private List<string> _hexFile = new List<string>();
        public enum IhexType
        {
            I8HEX,
            I16HEX,
            I32HEX
        }

        /// <summary>
        /// Static, so one setting applies to every conversion in the process.
        /// </summary>
        public static bool BigEndian;

        /// <summary>
        /// Each data record's line is ":", then the length, then a four-digit hex address, then
        /// type 00, the data bytes and a checksum. The address grows by the record length. For
        /// example, 70 bytes as I16HEX give four 16-byte records at 0000, 0010, 0020 and 0030, then
        /// a 6-byte record at 0040 holding bytes 64 to 69.
        /// </summary>
        public Bin2Hex(List<byte> BinData, IhexType HexType, bool AddHeader, string Header)
        {
            byte RecordLength=0;
            UInt16 addr = 0;
            string endOfFile = ":00000001FF";
            // The default of 32 is what I32HEX uses.
            byte num_data_bytes_per_record = 32;

            if (HexType == IhexType.I8HEX)
            {
                num_data_bytes_per_record = 8;
            }
            else if (HexType == IhexType.I16HEX)
            {
                num_data_bytes_per_record = 16;
            }

            _hexFile.Clear();
            if (AddHeader)
            {
                // The header is added verbatim as the first line, with no checksum or colon added.
                _hexFile.Add(Header);
            }

            string hexRecord = "";
            UInt32 num_rec_to_be_parsed = (UInt32)(BinData.Count / num_data_bytes_per_record);
            for (int i = 0; i < num_rec_to_be_parsed; i++)
            {
                List<byte> listRecordData = new List<byte>();
                hexRecord = ":";
                RecordLength = num_data_bytes_per_record;
                hexRecord += RecordLength.ToString("X2");
                listRecordData.Add(RecordLength);
                hexRecord += addr.ToString("X4");
                listRecordData.AddRange(GetBytes(addr));
                // addr is 16-bit, so it wraps to 0 after 65536 bytes.
                addr += RecordLength;
                hexRecord += "00";       //Record is Data
                listRecordData.Add(0);
          
                List<byte> dataBytes = BinData.GetRange(i * num_data_bytes_per_record, num_data_bytes_per_record);

                listRecordData.AddRange(dataBytes);

                foreach (byte dataByte in dataBytes)
                {
                    hexRecord += dataByte.ToString("X2");
                }

                // The checksum covers the length, both address bytes, the type byte and the data.
                // Byte order therefore does not change the sum.
                hexRecord += Complement(GetChecksum(listRecordData.ToArray())).ToString("X2");

                _hexFile.Add(hexRecord);                
            }

            {
                //If any flash data remains add additional record
                {
                    if ((BinData.Count % num_data_bytes_per_record) > 0)
                    {                                        
                        List<byte> listRecordData = new List<byte>();
                        hexRecord = ":";
                        // The remainder is taken from the end of the image, because addr has
                        // wrapped when more than 64 KiB were already written.
                        RecordLength = (byte)(BinData.Count % num_data_bytes_per_record);
                        hexRecord += RecordLength.ToString("X2");
                        listRecordData.Add(RecordLength);
                        hexRecord += addr.ToString("X4");
                        listRecordData.AddRange(GetBytes(addr));
                        hexRecord += "00";       //Record is Data
                        listRecordData.Add(0);

                        List<byte> dataBytes = BinData.GetRange(BinData.Count - RecordLength, RecordLength);
                        listRecordData.AddRange(dataBytes);
                        foreach (byte dataByte in dataBytes)
                        {
                            hexRecord += dataByte.ToString("X2");
                        }
                        hexRecord += Complement(GetChecksum(listRecordData.ToArray())).ToString("X2");
                        _hexFile.Add(hexRecord);
                    }
                    _hexFile.Add(endOfFile);
                }
            }
        }

        public List<string> HexData 
        {
            get
            {
                return _hexFile;
            }
        }

        /// <summary>
        /// Returns the two address bytes in the order BigEndian asks for, reversing the machine
        /// order through ReverseBytes when the two differ.
        /// </summary>
        public static byte[] GetBytes(UInt16 InValue)
        {
            byte[] ret = BitConverter.GetBytes(InValue);
            if (BigEndian == true)
            {
                if (BitConverter.IsLittleEndian == true)
                {
                    ret = ReverseBytes(ret);
                }
            }
            else
            {
                if (BitConverter.IsLittleEndian == false)
                {
                    ret = ReverseBytes(ret);
                }
            }

            return ret;
        }

        /// <summary>
        /// Returns a reversed copy only when BigEndian is set. Otherwise it returns the input array
        /// itself, unchanged.
        /// </summary>
        public static byte[] ReverseBytes(byte[] x)
        {
            if (BigEndian == true)
            {
                byte[] tmp = new byte[x.Length];
                x.CopyTo(tmp, 0);

                byte temp;
                int j = tmp.Length - 1;
                for (int i = 0; i < (tmp.Length / 2); i++)
                {
                    temp = tmp[i];
                    tmp[i] = tmp[j];
                    tmp[j] = temp;
                    j -= 1;
                }
                return tmp;
            }
            return x;
        }

        /// <summary>
        /// Sums modulo 256. For example, 02 00 00 00 01 02 sums to 05.
        /// </summary>
        byte GetChecksum(byte []Data)
        {
            byte checksum=0;
            foreach (byte singleByte in Data)
            {
                checksum = (byte)(checksum + singleByte);
            }
            return checksum;
        }
        /// <summary>
        /// Two's complement: 0x05 becomes 0xFB, so the record's bytes plus this value total 0
        /// modulo 256.
        /// </summary>
        byte Complement(byte DataIn)
        {
            return (byte)(-DataIn);
        }
    }
}
