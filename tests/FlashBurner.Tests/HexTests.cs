/*
 * Checks that Hex2bin turns Intel HEX lines into one contiguous byte list or refuses them with a
 * message naming the line, and that Bin2Hex output of each record type reads back unchanged. Read
 * writes the lines to a temporary file, runs Hex2bin on it and deletes the file, so every case
 * goes through the reader's file path.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace FlashBurner.Tests
{
    public class HexTests
    {
        const string Header = ":020000040000FA";

        static bool Read(string[] lines, out List<byte> data, out string message)
        {
            string file = Path.GetTempFileName();
            File.WriteAllLines(file, lines);
            data = new List<byte>();
            message = "";
            bool ok = new Hex2bin(file).GetBinData(ref data, ref message);
            File.Delete(file);
            return ok;
        }

        [Fact]
        public void Hex2binReadsContiguousDataRecords()
        {
            List<byte> data;
            string message;
            // The data records cover addresses 0–2, 3–4 and 5 with no gap, so they join as 01 02
            // 0A FF 0B 0C; the "junk" line after the end-of-file record raises no error.
            Assert.True(Read(new[] { ":020000040800F2", ":0300000001020AF0", ":02000300FF0BF1", ":010005000CEE", ":00000001FF", "junk" }, out data, out message), message);
            Assert.Equal(new byte[] { 0x01, 0x02, 0x0A, 0xFF, 0x0B, 0x0C }, data);
        }

        [Theory]
        [InlineData(":020000040001F9", "The selected .hex file is not valid.")]
        [InlineData(":0300000001", "Line 2 is too short.")]
        [InlineData(":0300000001020AF000", "Line length mismatch @ line 2.")]
        [InlineData(":0300010001020AEF", "Memory addresses are not continuous. (Line 2).")]
        [InlineData(":0300000201020AEE", "Unsupported record type. (Line 2).")]
        [InlineData(":0300000001020AF1", "Checksum @ line 2 does not match.")]
        [InlineData("0300000001020AF0", "File Content at line 2 is not valid.")]
        [InlineData(":0300000001020AF0", "End of file was reached without having a proper identifier.")]
        public void Hex2binRefusesBrokenFiles(string line, string expected)
        {
            List<byte> data;
            string message;
            // Only the first case starts with ":02" and is read alone, because it is the address
            // record under test; every other case follows Header.
            string[] lines = line.StartsWith(":02") ? new[] { line } : new[] { Header, line };
            Assert.False(Read(lines, out data, out message));
            Assert.EndsWith(expected, message);
            // A refused file leaves the list empty, even in the last case, which fails after a
            // valid data record.
            Assert.Empty(data);
        }

        [Fact]
        public void Hex2binReportsAMissingFile()
        {
            List<byte> data = new List<byte>();
            string message = "";
            Assert.False(new Hex2bin("/nonexistent/firmware.hex").GetBinData(ref data, ref message));
            Assert.NotEqual("", message);
        }

        [Fact]
        public void Bin2HexOutputReadsBackThroughHex2bin()
        {
            // Past 64 KiB the record addresses wrap, and the last, shorter record still holds the tail.
            foreach (int size in new[] { 1000, 65536 + 100 })
            foreach (Bin2Hex.IhexType type in new[] { Bin2Hex.IhexType.I8HEX, Bin2Hex.IhexType.I16HEX, Bin2Hex.IhexType.I32HEX })
            {
                // Values run modulo 251, so the pattern does not repeat every 256 bytes or every
                // 64 KiB, and a record placed at a wrong address would not read back equal.
                List<byte> image = Enumerable.Range(0, size).Select(i => (byte)(i % 251)).ToList();
                List<string> hex = new Bin2Hex(image, type, true, Header).HexData;
                Assert.Equal(":00000001FF", hex.Last());

                List<byte> data;
                string message;
                Assert.True(Read(hex.ToArray(), out data, out message), message);
                Assert.Equal(image, data);
            }
        }
    }
}
