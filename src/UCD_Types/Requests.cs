using System;

namespace UCD_Types
{
    #region Запросы к БПИ
    /// <summary>
    /// Чтение идентификатора устройства (0x01)
    /// </summary>
    public struct Get_ID
    {
        public byte Adr;

        public Get_ID(byte Adr)
        {
            this.Adr = Adr;
        }

        public static implicit operator byte[](Get_ID Data)
        {
            return Frame.Make(Data.Adr, 0x01);
        }
    }

    /// <summary>
    /// Расширенный запрос токов линии (0x02); Led: 2 - светодиод выключен, 3 - включен
    /// </summary>
    public struct Get_Ext_Req
    {
        public byte Adr, Mode, Led;

        public Get_Ext_Req(byte Adr, byte Mode, byte Led)
        {
            this.Adr = Adr;
            this.Mode = Mode;
            this.Led = Led;
        }

        public static implicit operator byte[](Get_Ext_Req Data)
        {
            return Frame.Make(Data.Adr, 0x02, Data.Mode, Data.Led);
        }
    }

    /// <summary>
    /// Чтение EEPROM B1..B4 (0x03)
    /// </summary>
    public struct Get_EEPROM
    {
        public byte Adr;

        public Get_EEPROM(byte Adr)
        {
            this.Adr = Adr;
        }

        public static implicit operator byte[](Get_EEPROM Data)
        {
            return Frame.Make(Data.Adr, 0x03);
        }
    }

    /// <summary>
    /// Чтение всей EEPROM B1..B6 (0x04)
    /// </summary>
    public struct Get_Ful_EEPROM
    {
        public byte Adr;

        public Get_Ful_EEPROM(byte Adr)
        {
            this.Adr = Adr;
        }

        public static implicit operator byte[](Get_Ful_EEPROM Data)
        {
            return Frame.Make(Data.Adr, 0x04);
        }
    }

    /// <summary>
    /// Чтение идентификатора переменной длины (0x05)
    /// </summary>
    public struct Get_ID_Var
    {
        public byte Adr, Size;

        public Get_ID_Var(byte Adr, byte Size)
        {
            this.Adr = Adr;
            this.Size = Size;
        }

        public static implicit operator byte[](Get_ID_Var Data)
        {
            return Frame.Make(Data.Adr, 0x05, Data.Size);
        }
    }

    /// <summary>
    /// Чтение EEPROM переменной длины (0x06)
    /// </summary>
    public struct Get_EEPROM_Var
    {
        public byte Adr, Size;

        public Get_EEPROM_Var(byte Adr, byte Size)
        {
            this.Adr = Adr;
            this.Size = Size;
        }

        public static implicit operator byte[](Get_EEPROM_Var Data)
        {
            return Frame.Make(Data.Adr, 0x06, Data.Size);
        }
    }

    /// <summary>
    /// Включение автоопределения (0x07)
    /// </summary>
    public struct Set_AutoDetect
    {
        public byte Adr;

        public Set_AutoDetect(byte Adr)
        {
            this.Adr = Adr;
        }

        public static implicit operator byte[](Set_AutoDetect Data)
        {
            return Frame.Make(Data.Adr, 0x07);
        }
    }

    /// <summary>
    /// Запись нового адреса (0x08)
    /// </summary>
    public struct Write_Addr_EEPROM
    {
        public byte Adr, NewAdr;

        public Write_Addr_EEPROM(byte Adr, byte NewAdr)
        {
            this.Adr = Adr;
            this.NewAdr = NewAdr;
        }

        public static implicit operator byte[](Write_Addr_EEPROM Data)
        {
            return Frame.Make(Data.Adr, 0x08, Data.NewAdr);
        }
    }

    /// <summary>
    /// Управление выходом (0x09): 1 - включить, 2 - выключить
    /// </summary>
    public struct Write_OutPort
    {
        public byte Adr, Port_mask;

        public Write_OutPort(byte Adr, byte Port_mask)
        {
            this.Adr = Adr;
            this.Port_mask = Port_mask;
        }

        public static implicit operator byte[](Write_OutPort Data)
        {
            return Frame.Make(Data.Adr, 0x09, Data.Port_mask);
        }
    }

    /// <summary>
    /// Запись всей EEPROM для устройств ревизии ниже 2 (0x0A)
    /// </summary>
    public struct Write_Full_EEPROM
    {
        public byte Adr, B1, B2, B3, B4, B5, B6;

        public static implicit operator byte[](Write_Full_EEPROM Data)
        {
            return Frame.Make(Data.Adr, 0x0A, Data.B1, Data.B2, Data.B3, Data.B4, Data.B5, Data.B6);
        }
    }

    /// <summary>
    /// Запись всей EEPROM с CRC (0x0B). CRC хранится в поле и отправляется как есть,
    /// после правки полей его обновляет Update_CRC
    /// </summary>
    public struct Write_Full_EEPROM_CRC
    {
        public byte Adr, B1, B2, B3, B4, B5, B6;
        public UInt16 CRC;

        public Write_Full_EEPROM_CRC(byte Adr, Re_Get_Ful_EEPROM EEPROM)
        {
            this.Adr = Adr;
            B1 = EEPROM.B1;
            B2 = EEPROM.B2;
            B3 = EEPROM.B3;
            B4 = EEPROM.B4;
            B5 = EEPROM.B5;
            B6 = EEPROM.B6;
            CRC = 0;
            Update_CRC();
        }

        /// <summary>
        /// Пересчет CRC по текущим полям
        /// </summary>
        public void Update_CRC()
        {
            byte[] Buf = Frame.Make(Adr, 0x0B, B1, B2, B3, B4, B5, B6);
            CRC = (UInt16)(Buf[Buf.Length - 2] | (Buf[Buf.Length - 1] << 8));
        }

        public static implicit operator byte[](Write_Full_EEPROM_CRC Data)
        {
            return new byte[] { Data.Adr, 0x0B, Data.B1, Data.B2, Data.B3, Data.B4, Data.B5, Data.B6, (byte)Data.CRC, (byte)(Data.CRC >> 8) };
        }

        public static explicit operator Write_Full_EEPROM(Write_Full_EEPROM_CRC Data)
        {
            return new Write_Full_EEPROM { Adr = Data.Adr, B1 = Data.B1, B2 = Data.B2, B3 = Data.B3, B4 = Data.B4, B5 = Data.B5, B6 = Data.B6 };
        }
    }

    /// <summary>
    /// Опрос линии с Adr (начальный адрес) по Adr_End (0x0C); БПИ отвечает по каждому адресу
    /// </summary>
    public struct Get_Request
    {
        public byte Adr, Adr_End, Mode, Led;

        public Get_Request(byte Adr, byte Adr_End, byte Mode, byte Led)
        {
            this.Adr = Adr;
            this.Adr_End = Adr_End;
            this.Mode = Mode;
            this.Led = Led;
        }

        public static implicit operator byte[](Get_Request Data)
        {
            return Frame.Make(Data.Adr, 0x0C, Data.Adr_End, Data.Mode, Data.Led);
        }
    }

    /// <summary>
    /// Чтение версии БПИ (0x0D)
    /// </summary>
    public struct Get_Version
    {
        public byte Adr;

        public Get_Version(byte Adr)
        {
            this.Adr = Adr;
        }

        public static implicit operator byte[](Get_Version Data)
        {
            return Frame.Make(Data.Adr, 0x0D);
        }
    }
    #endregion
}
