/*
 * Reply frames are laid out as byte-packed structures. Each fixed-length reply maps field by field
 * onto the received bytes with Pack = 1, so its size equals the frame length and its last two
 * fields hold the CRC, low byte first. The explicit byte[] conversions go through
 * Frame.From_Bytes, which rejects a buffer of the wrong length. Check_CRC serialises the struct
 * back to bytes and recomputes the CRC over all but the last two. Variable-length replies carry a
 * byte array and are parsed by hand; their Check_CRC rebuilds the frame through Frame.Check_Var.
 */
using System;
using System.Runtime.InteropServices;

namespace UCD_Types
{
    #region Ответы фиксированной длины
    /// <summary>
    /// Идентификатор устройства (0x01)
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Re_Get_ID
    {
        /// <summary>
        /// Field order is the wire order, and this layout is 9 bytes, so the conversion accepts
        /// only a 9-byte buffer.
        /// </summary>
        public byte Adr, Cmd, Status, ID1, ID2, ID3, ID4;
        public byte CRC_L, CRC_H;

        /// <summary>
        /// Any other length throws ArgumentException. The conversion does not verify the CRC, so
        /// Check_CRC has to be called separately.
        /// </summary>
        public static explicit operator Re_Get_ID(byte[] Buf)
        {
            return Frame.From_Bytes<Re_Get_ID>(Buf);
        }

        public bool Check_CRC()
        {
            return Frame.Check(this);
        }
    }

    /// <summary>
    /// Токи линии в отсчетах АЦП (0x02)
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Re_Get_Ext_Req
    {
        /// <summary>
        /// The layout is 7 bytes, with Status placed after the two data bytes rather than right
        /// after Cmd.
        /// </summary>
        public byte Adr, Cmd, Line, Priznak, Status;
        public byte CRC_L, CRC_H;

        public static explicit operator Re_Get_Ext_Req(byte[] Buf)
        {
            return Frame.From_Bytes<Re_Get_Ext_Req>(Buf);
        }

        public bool Check_CRC()
        {
            return Frame.Check(this);
        }
    }

    /// <summary>
    /// EEPROM B1..B4 (0x03)
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Re_Get_EEPROM
    {
        /// <summary>
        /// At 9 bytes this matches Re_Get_ID, so a buffer of that length converts to either type;
        /// nothing here checks Cmd to tell them apart.
        /// </summary>
        public byte Adr, Cmd, Status, B1, B2, B3, B4;
        public byte CRC_L, CRC_H;

        public static explicit operator Re_Get_EEPROM(byte[] Buf)
        {
            return Frame.From_Bytes<Re_Get_EEPROM>(Buf);
        }

        public bool Check_CRC()
        {
            return Frame.Check(this);
        }
    }

    /// <summary>
    /// Вся EEPROM B1..B6 (0x04)
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Re_Get_Ful_EEPROM
    {
        /// <summary>
        /// The layout is 11 bytes, and B5 and B6 make up the only difference from Re_Get_EEPROM.
        /// </summary>
        public byte Adr, Cmd, Status, B1, B2, B3, B4, B5, B6;
        public byte CRC_L, CRC_H;

        public static explicit operator Re_Get_Ful_EEPROM(byte[] Buf)
        {
            return Frame.From_Bytes<Re_Get_Ful_EEPROM>(Buf);
        }

        public bool Check_CRC()
        {
            return Frame.Check(this);
        }
    }

    /// <summary>
    /// Ответ на автоопределение (0x07)
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Re_Set_AutoDetect
    {
        /// <summary>
        /// Five reply types share this 5-byte layout: this one, Re_Write_Addr_EEPROM,
        /// Re_Write_OutPort, Re_Write_Full_EEPROM and Re_Write_Full_EEPROM_CRC. From_Bytes
        /// therefore accepts the same buffers for all of them.
        /// </summary>
        public byte Adr, Cmd, Status;
        public byte CRC_L, CRC_H;

        public static explicit operator Re_Set_AutoDetect(byte[] Buf)
        {
            return Frame.From_Bytes<Re_Set_AutoDetect>(Buf);
        }

        public bool Check_CRC()
        {
            return Frame.Check(this);
        }
    }

    /// <summary>
    /// Ответ на запись адреса (0x08)
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Re_Write_Addr_EEPROM
    {
        public byte Adr, Cmd, Status;
        public byte CRC_L, CRC_H;

        public static explicit operator Re_Write_Addr_EEPROM(byte[] Buf)
        {
            return Frame.From_Bytes<Re_Write_Addr_EEPROM>(Buf);
        }

        public bool Check_CRC()
        {
            return Frame.Check(this);
        }
    }

    /// <summary>
    /// Ответ на управление выходом (0x09)
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Re_Write_OutPort
    {
        public byte Adr, Cmd, Status;
        public byte CRC_L, CRC_H;

        public static explicit operator Re_Write_OutPort(byte[] Buf)
        {
            return Frame.From_Bytes<Re_Write_OutPort>(Buf);
        }

        public bool Check_CRC()
        {
            return Frame.Check(this);
        }
    }

    /// <summary>
    /// Ответ на запись EEPROM (0x0A)
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Re_Write_Full_EEPROM
    {
        public byte Adr, Cmd, Status;
        public byte CRC_L, CRC_H;

        public static explicit operator Re_Write_Full_EEPROM(byte[] Buf)
        {
            return Frame.From_Bytes<Re_Write_Full_EEPROM>(Buf);
        }

        public bool Check_CRC()
        {
            return Frame.Check(this);
        }
    }

    /// <summary>
    /// Ответ на запись EEPROM с CRC (0x0B)
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Re_Write_Full_EEPROM_CRC
    {
        public byte Adr, Cmd, Status;
        public byte CRC_L, CRC_H;

        public static explicit operator Re_Write_Full_EEPROM_CRC(byte[] Buf)
        {
            return Frame.From_Bytes<Re_Write_Full_EEPROM_CRC>(Buf);
        }

        public bool Check_CRC()
        {
            return Frame.Check(this);
        }
    }

    /// <summary>
    /// Ответ по одному адресу при опросе линии (0x0C)
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Re_Get_Request
    {
        /// <summary>
        /// The layout is 6 bytes.
        /// </summary>
        public byte Adr, Cmd, Priznak, Status;
        public byte CRC_L, CRC_H;

        public static explicit operator Re_Get_Request(byte[] Buf)
        {
            return Frame.From_Bytes<Re_Get_Request>(Buf);
        }

        public bool Check_CRC()
        {
            return Frame.Check(this);
        }
    }

    /// <summary>
    /// Версия БПИ (0x0D)
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Re_Get_Version
    {
        /// <summary>
        /// At 7 bytes this is the same size as Re_Get_Ext_Req, so length alone does not distinguish
        /// the two.
        /// </summary>
        public byte Adr, Cmd, Major, Minor, Soft_Ver;
        public byte CRC_L, CRC_H;

        public static explicit operator Re_Get_Version(byte[] Buf)
        {
            return Frame.From_Bytes<Re_Get_Version>(Buf);
        }

        public bool Check_CRC()
        {
            return Frame.Check(this);
        }
    }
    #endregion

    #region Ответы переменной длины
    /// <summary>
    /// Идентификатор переменной длины (0x05): Adr, Cmd, Size, Status, ID[Size], CRC
    /// </summary>
    public struct Re_Get_ID_Var
    {
        /// <summary>
        /// Without StructLayout and with an array field, this struct cannot go through
        /// Frame.From_Bytes, so the conversion below parses it by hand.
        /// </summary>
        public byte Adr, Cmd, Size, Status;
        public byte[] ID;
        public byte CRC_L, CRC_H;

        public Re_Get_ID_Var(int size)
        {
            // A struct constructor must assign every field before returning, hence the zeroing.
            Adr = Cmd = Status = CRC_L = CRC_H = 0;
            Size = (byte)size;
            ID = new byte[size];
        }

        public static explicit operator Re_Get_ID_Var(byte[] Buf)
        {
            // The ID length is Buf.Length - 6, for four header bytes plus two CRC bytes; for
            // example, a 10-byte buffer gives a 4-byte ID. A buffer shorter than 6 gives a
            // negative array size, which throws.
            Re_Get_ID_Var Data = new Re_Get_ID_Var(Buf.Length - 6);
            Data.Adr = Buf[0];
            Data.Cmd = Buf[1];
            // The received Size overwrites the constructor's value and may differ from ID.Length;
            // Check_CRC feeds this received byte into the rebuilt frame.
            Data.Size = Buf[2];
            Data.Status = Buf[3];
            Array.Copy(Buf, 4, Data.ID, 0, Data.ID.Length);
            // The CRC bytes come from the end of the buffer, not from offset 4 + Size.
            Data.CRC_L = Buf[Buf.Length - 2];
            Data.CRC_H = Buf[Buf.Length - 1];
            return Data;
        }

        public bool Check_CRC()
        {
            // The header, ID and CRC bytes are reassembled, and the CRC is recomputed over
            // everything except the last two bytes.
            return Frame.Check_Var(Adr, Cmd, Size, Status, ID, CRC_L, CRC_H);
        }
    }

    /// <summary>
    /// EEPROM переменной длины (0x06): Adr, Cmd, Size, Status, B[Size], CRC
    /// </summary>
    public struct Re_Get_EEPROM_Var
    {
        public byte Adr, Cmd, Size, Status;
        public byte[] B;
        public byte CRC_L, CRC_H;

        public static explicit operator Re_Get_EEPROM_Var(byte[] Buf)
        {
            // The ID parser is reused, so the length and Size rules are identical; B is the same
            // array instance as Data.ID.
            Re_Get_ID_Var Data = (Re_Get_ID_Var)Buf;
            return new Re_Get_EEPROM_Var { Adr = Data.Adr, Cmd = Data.Cmd, Size = Data.Size, Status = Data.Status, B = Data.ID, CRC_L = Data.CRC_L, CRC_H = Data.CRC_H };
        }

        public bool Check_CRC()
        {
            // The CRC rebuild is the same as in Re_Get_ID_Var, with B in place of ID.
            return Frame.Check_Var(Adr, Cmd, Size, Status, B, CRC_L, CRC_H);
        }
    }
    #endregion
}
