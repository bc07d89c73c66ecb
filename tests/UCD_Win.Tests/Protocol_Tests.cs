/*
 * Checks the frame rules UCDPort relies on. Requests become bytes through explicit casts to
 * byte[], and replies are read through casts from byte[] that check the length. Frames end in a
 * CRC16, low byte first. With_CRC builds valid frames for this file and for the device and
 * diagnostics tests. Write_Full_EEPROM_CRC keeps the CRC it was built with until Update_CRC is
 * called.
 */
using System;
using System.Linq;
using Xunit;

using CRC;
using UCD_Types;

namespace UCD_Win.Tests
{
    /// <summary>
    /// Правила кадров, на которых стоит UCDPort (shared/PROTOCOL.md)
    /// </summary>
    public class Protocol_Tests
    {
        internal static byte[] With_CRC(params byte[] Data)
        {
            // Two zero bytes reserve room for the CRC. The check value at 571 shows that Crc16
            // covers every byte except these last two.
            byte[] Buf = Data.Concat(new byte[2]).ToArray();
            UInt16 crc = CRC16.Crc16(Buf);
            // The low byte goes first, then the high byte.
            Buf[Buf.Length - 2] = (byte)crc;
            Buf[Buf.Length - 1] = (byte)(crc >> 8);
            return Buf;
        }

        [Fact]
        public void Requests_End_With_Modbus_CRC_Low_Byte_First()
        {
            // 0x4B37 is the known Modbus CRC16 of "123456789", so the two trailing zero bytes are
            // left out of the sum.
            Assert.Equal(0x4B37, CRC16.Crc16(System.Text.Encoding.ASCII.GetBytes("123456789\0\0")));
            Assert.Equal(new byte[] { 0x01, 0x01, 0xC1, 0xE0 }, (byte[])new Get_ID(1));
            // A request serializes as address, function 0x0C, then its three fields in constructor
            // order, plus the CRC.
            Assert.Equal(With_CRC(5, 0x0C, 20, 0, 3), (byte[])new Get_Request(5, 20, 0, 3));
            Assert.Equal(With_CRC(7, 0x02, 0, 3), (byte[])new Get_Ext_Req(7, 0, 3));
        }

        [Fact]
        public void Replies_With_Wrong_CRC_Or_Length_Are_Refused()
        {
            byte[] Good = With_CRC(9, 0x01, 0, 0x23, 0x0A, 100, 80);
            Re_Get_ID ID = (Re_Get_ID)Good;
            Assert.True(ID.Check_CRC());
            Assert.Equal(0x23, ID.ID1);
            Assert.Equal(80, ID.ID4);

            // Flipping one data bit breaks the CRC. A frame one byte short makes the cast throw
            // ArgumentException instead of parsing.
            Good[4] ^= 0x01;
            Assert.False(((Re_Get_ID)Good).Check_CRC());
            Assert.Throws<ArgumentException>(() => (Re_Get_ID)Good.Take(8).ToArray());

            // The byte after function 0x05 is 3, and three ID bytes follow. Editing Var.ID after
            // parsing makes Check_CRC fail, so the check recomputes the CRC from the current
            // fields.
            Re_Get_ID_Var Var = (Re_Get_ID_Var)With_CRC(9, 0x05, 3, 0, 0x41, 0x42, 0x43);
            Assert.True(Var.Check_CRC());
            Assert.Equal(new byte[] { 0x41, 0x42, 0x43 }, Var.ID);
            Var.ID[1] = 0;
            Assert.False(Var.Check_CRC());
        }

        [Fact]
        public void Full_EEPROM_Write_Keeps_Its_CRC_Until_Update()
        {
            Re_Get_Ful_EEPROM EEPROM = (Re_Get_Ful_EEPROM)With_CRC(20, 0x04, 0, 20, 2, 3, 0xC0, 5, 6);
            Write_Full_EEPROM_CRC Write = new Write_Full_EEPROM_CRC(20, EEPROM);
            // Built from the EEPROM reply, the write frame has function 0x0B and the same five
            // data bytes.
            Assert.Equal(With_CRC(20, 0x0B, 20, 2, 3, 0xC0, 5, 6), (byte[])Write);

            Write.B1 = 30;
            // Clearing bit 7 and setting bit 0 turns B4 from 0xC0 into 0x41. Together with B1 =
            // 30, these edits leave the stored CRC stale.
            Bit_Operations.SetBit_State(ref Write.B4, 7, false);
            Bit_Operations.SetBit_State(ref Write.B4, 0, true);
            byte[] Stale = Write;
            Assert.False(CRC16.Check_CRC16(Stale, CRC16.Crc16(Stale)));

            Write.Update_CRC();
            Assert.Equal(With_CRC(20, 0x0B, 30, 2, 3, 0x41, 5, 6), (byte[])Write);
            // After Update_CRC, casting to Write_Full_EEPROM keeps the payload and the address but
            // switches the function to 0x0A, with that frame's own CRC.
            Assert.Equal(With_CRC(20, 0x0A, 30, 2, 3, 0x41, 5, 6), (byte[])(Write_Full_EEPROM)Write);
        }
    }
}
