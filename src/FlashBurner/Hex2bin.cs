/*
 * Converts an Intel HEX text file into a flat list of bytes. The constructor loads every line into
 * HexContent only when the file exists; otherwise HexContent stays null, and later calls fail
 * inside their try blocks, returning false with the exception text in Message. GetBinData first
 * runs VerifyFile, which checks the first line against two fixed header strings and then walks the
 * records up to the end-of-file record, checking length, contiguous addresses from zero, record
 * type and checksum. Only when that passes does GetBinData copy each record's payload bytes, in
 * file order, into the caller's list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace FlashBurner
{
    public class Hex2bin
    {
        /// <summary>
        /// Holds one entry per text line of the file, or null when the file did not exist.
        /// </summary>
        private string[] HexContent;

        public Hex2bin(string FileName)
        {
            if (File.Exists(FileName))
            {
                HexContent = File.ReadAllLines(FileName);
            }
        }
        /// <summary>
        /// Reads the hex file and converts it into array of bytes.
        /// </summary>
        public bool GetBinData(ref List<byte> BinaryData, ref string Message)
        {
            try
            {
                ushort Size = 0;
                if (this.VerifyFile(ref Message, ref Size))
                {
                    for (int i = 1; i < HexContent.Length; i++)
                    {
                        if (HexContent[i].StartsWith(":00000001FF"))
                        {
                            break;
                        }
                        else if (HexContent[i].StartsWith(":"))
                        {
                            // Payload starts at character 9, after the colon (1), length (2),
                            // address (4) and type (2) fields; the length field gives how many
                            // two-character hex pairs follow.
                            byte ContentBytesLength = Convert.ToByte(HexContent[i].Substring(1, 2), 16);
                            for (int j = 0; j < ContentBytesLength; j++)
                            {
                                // Bytes are appended to whatever the caller's list already holds;
                                // the list is not cleared first.
                                BinaryData.Add(Convert.ToByte(HexContent[i].Substring(9 + j * 2, 2), 16));
                            }
                        }
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception E)
            {
                // BinaryData may already contain bytes added before the exception.
                Message = E.Message;
                return false;
            }
        }
        /// <summary>
        /// Gets the checksum of the data bytes.
        /// </summary>
        private byte GetChecksum(byte[] Data)
        {
            byte Checksum = 0x00;
            foreach (byte B in Data)
            {
                // Byte addition wraps modulo 256, so 0xF0 + 0x20 gives 0x10.
                Checksum += B;
            }
            return Checksum;
        }
        /// <summary>
        /// Converts to 2's complement.
        /// </summary>
        private byte Complement(byte DataIn)
        {
            // Negation modulo 256 makes the byte that brings the sum to zero, e.g. 0x10 becomes
            // 0xF0, and 0x00 stays 0x00.
            return (byte)(-DataIn);
        }
        /// <summary>
        /// Verifies the integrity of the content and checks if it's valid.
        /// </summary>
        public bool VerifyFile(ref string Message, ref ushort DataSize)
        {
            try
            {
                // A null or empty HexContent throws here and is reported through the catch block.
                if (!HexContent[0].StartsWith(":020000040800F2") &&
                    !HexContent[0].StartsWith(":020000040000FA"))
                {
                    Message = "The selected .hex file is not valid.";
                    return false;
                }
                else
                {
                    // DataSize tracks the next expected address and, being a ushort, wraps past
                    // 0xFFFF.
                    DataSize = 0;
                    for (int i = 1; i < HexContent.Length; i++)
                    {
                        if (HexContent[i].StartsWith(":00000001FF"))
                        {
                            return true;
                        }
                        else if (HexContent[i].StartsWith(":"))
                        {
                            // Lines shorter than a record with one data byte (13 characters)
                            // are rejected before any Substring call reads past the end.
                            if (HexContent[i].Length < 13)
                            {
                                Message = "Invalid File. Line " + (i + 1) + " is too short.";
                                return false;
                            }
                            List<byte> ByteArray = new List<byte>();
                            byte DataBytes = Convert.ToByte(HexContent[i].Substring(1, 2), 16);
                            ByteArray.Add(DataBytes);
                            // A record has 1 colon, 2 length, 4 address, 2 type, 2 characters per
                            // data byte and 2 checksum characters, so 16 data bytes need 43
                            // characters.
                            if (HexContent[i].Length != (DataBytes * 2) + 11)
                            {
                                Message = "Invalid File. Line length mismatch @ line " + (i + 1) + ".";
                                return false;
                            }
                            ushort Address = Convert.ToUInt16(HexContent[i].Substring(3, 4), 16);
                            // The first record must start at address 0, and each later one must
                            // start where the previous ended, e.g. 0x0000 with 16 bytes means the
                            // next must be 0x0010.
                            if (Address != DataSize)
                            {
                                Message = "Invalid File. Memory addresses are not continuous. (Line " + (i + 1) + ").";
                                return false;
                            }
                            else
                            {
                                DataSize += DataBytes;
                                // Address bytes are added high then low so the checksum covers the
                                // record exactly as written.
                                ByteArray.Add((byte)(Address >> 8));
                                ByteArray.Add((byte)(Address & 0xFF));
                            }
                            byte RecordType = Convert.ToByte(HexContent[i].Substring(7, 2), 16);
                            if (RecordType != 0x00)
                            {
                                Message = "Invalid File. Unsupported record type. (Line " + (i + 1) + ").";
                                return false;
                            }
                            ByteArray.Add(RecordType);
                            byte[] ContentBytes = new byte[DataBytes];
                            for (int j = 0; j < DataBytes; j++)
                            {
                                ContentBytes[j] = Convert.ToByte(HexContent[i].Substring(9 + j * 2, 2), 16);
                            }
                            ByteArray.AddRange(ContentBytes);
                            byte Checksum = Convert.ToByte(HexContent[i].Substring(9 + DataBytes * 2, 2), 16);
                            // The checksum is the two's complement of the byte sum of length,
                            // address, type and data; if those sum to 0x10, the line's last byte
                            // must be 0xF0.
                            byte Complement = this.Complement(this.GetChecksum(ByteArray.ToArray()));
                            if (Complement == Checksum)
                            {
                                continue;
                            }
                            else
                            {
                                Message = "Invalid File. Checksum @ line " + (i + 1) + " does not match.";
                                return false;
                            }
                        }
                        else
                        {
                            if (i == HexContent[i].Length)
                            {
                                Message = "Invalid File. End of file was reached without having a proper identifier.";
                            }
                            else
                            {
                                Message = "Invalid File. File Content at line " + (i + 1) + " is not valid.";
                            }
                            return false;
                        }
                    }
                    // The lines ran out before the end-of-file record.
                    Message = "Invalid File. End of file was reached without having a proper identifier.";
                    return false;
                }
            }
            catch (Exception E)
            {
                Message = E.Message;
                return false;
            }
        }
    }
}
