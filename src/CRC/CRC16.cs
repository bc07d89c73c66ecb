using System;

namespace CRC
{
    /// <summary>
    /// Контрольная сумма CRC-16/MODBUS (полином 0xA001, начальное значение 0xFFFF).
    /// CRC лежит в двух последних байтах кадра, младший байт первым.
    /// </summary>
    public static class CRC16
    {
        #region Расчет CRC
        /// <summary>
        /// CRC кадра без двух последних байт (места под CRC)
        /// </summary>
        public static UInt16 Crc16(byte[] Buf)
        {
            UInt16 crc = 0xFFFF;

            for (int i = 0; i < Buf.Length - 2; i++)
            {
                crc ^= Buf[i];
                for (int bit = 0; bit < 8; bit++)
                {
                    if ((crc & 1) != 0)
                    {
                        crc = (UInt16)((crc >> 1) ^ 0xA001);
                    }
                    else
                    {
                        crc = (UInt16)(crc >> 1);
                    }
                }
            }

            return crc;
        }
        #endregion

        #region Проверка CRC
        /// <summary>
        /// Истина, если два последних байта кадра содержат CRC
        /// </summary>
        public static bool Check_CRC16(byte[] Buf, UInt16 CRC)
        {
            return Buf[Buf.Length - 2] == (byte)CRC && Buf[Buf.Length - 1] == (byte)(CRC >> 8);
        }
        #endregion
    }
}
