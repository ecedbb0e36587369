using System;


namespace FlashBurner
{
    public class SPI
    {

        public const byte SpinOnBusy = 0;
        public const byte SpinOnWEL = 1;
        
        public const UInt32 SPI_GCR0 = 0xFFF7F800;                  // General configuration register 0
        public const UInt32 SPI_GCR1 = 0xFFF7F804;                  // General configuration register 1
        public const UInt32 SPI_INT0 = 0xFFF7F808;                  // Interrupt enable register
        public const UInt32 SPI_LVL = 0xFFF7F80C;                  // Interrupt pending register
        public const UInt32 SPI_FLG = 0xFFF7F810;                  // General status register
        public const UInt32 SPI_PC0 = 0xFFF7F814;                  // Port0 output pin value and direction control register
        public const UInt32 SPI_PC1 = 0xFFF7F818;                  // Port 1 output pin value and direction control register
        public const UInt32 SPI_PC2 = 0xFFF7F81C;                  // Port 2 output pin value and direction control register
        public const UInt32 SPI_PC4 = 0xFFF7F824;                  // Input pin sense selection register
        public const UInt32 SPI_PC5 = 0xFFF7F828;                  // Clear pending input pin interrupt register
        public const UInt32 SPI_PC7 = 0xFFF7F830;                  // Synchronization register
        public const UInt32 SPI_DAT0 = 0xFFF7F838;                 // Data0 register
        public const UInt32 SPI_DAT1 = 0xFFF7F83C;                 // Data1 register
        public const UInt32 SPI_BUF = 0xFFF7F840;                  // Data buffer register
        public const UInt32 SPI_EMU = 0xFFF7F844;                  // Emulation mode register
        public const UInt32 SPI_DELAY = 0xFFF7F848;                // Delay register
        public const UInt32 SPI_DEF = 0xFFF7F84C;                  // Default data register
        public const UInt32 SPI_FMT0 = 0xFFF7F850;                 // Format register

        // Defines
        public const byte OpcodeReadData = 0x03;

        public const UInt32 SPICS0 = 0;

        public const UInt32 SPICS_HOLD = 1 << 28;
        public const UInt32 SPI_WDEL = 1 << 26;

        public UInt32 READ32(UInt32 address)
        {
            UInt32 value = 0;

            return value;
        }

        public void WRITE_REG32(UInt32 address, UInt32 value)
        {

        }
        
        public void SpinOnTXAvailable()
        {
            do
            {
            } while ((READ32(SPI_FLG) & (1 << 9)) != 0);
        }

        public void SpinOnRXValid()
        {
            do
            {
            } while ((READ32(SPI_FLG) & (1 << 8)) != 0);
        }

        public void SpinOnStatusFlag(byte flag)
        {
        }

        /// <summary>
        /// Sends the read opcode and a 24-bit address, then clocks one byte out per requested byte;
        /// a size of zero skips the data loop and returns an empty array.
        /// </summary>
        public byte[] ReadEEPROM(UInt32 iAddress, UInt32 size)
        {
            byte[] configData = new byte[size];
            UInt32 dataSize = size;

            // The flash must not be busy and the transmit side must be free before the opcode goes
            // out, or the command can be lost.
            SpinOnStatusFlag(SpinOnBusy);
            SpinOnTXAvailable();

            // Send Read Data Opcode
            WRITE_REG32(SPI_DAT1, SPICS_HOLD | SPI_WDEL | OpcodeReadData);
            // Every written byte clocks one byte back, so the receive buffer is read and discarded
            // to keep reads aligned with later bytes.
            SpinOnRXValid();
            READ32(SPI_BUF); // Dummy clock

            // Send Address
            int i;
            // Sends the address most significant byte first: for 0x012345 the bytes are 0x01,
            // 0x23, 0x45; bits above 23 are dropped.
            for (i = 0; i < 3; i++)
            {
                SpinOnTXAvailable();
                WRITE_REG32(SPI_DAT1, SPICS_HOLD | SPI_WDEL | (iAddress >> (16 - (i * 8))) & 0xFF);
                SpinOnRXValid();
                READ32(SPI_BUF); // Dummy clock
            }

            // Get Data Byte
            i = 0;
            while (dataSize > 0)
            {
                SpinOnTXAvailable();
                // Keeps the upper control half of the data register and sends zero as the data
                // byte, which only serves to clock a byte in.
                WRITE_REG32(SPI_DAT1, READ32(SPI_DAT1) & 0xFFFF0000);
                SpinOnRXValid();
                // Only the low byte of the buffer register holds received data.
                configData[i] = (byte)(READ32(SPI_BUF) & 0xFF);
                dataSize--;
                i += 1;
            }

            SpinOnTXAvailable();
            // Writing zero clears the hold bits so chip select is released and the read command
            // ends.
            WRITE_REG32(SPI_DAT1, 0); // Deassert /SPICS0
            SpinOnRXValid();
            READ32(SPI_BUF); // Dummy clock


            return configData;
        }
        
    }
}
