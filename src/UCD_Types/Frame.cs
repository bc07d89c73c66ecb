using System;
using System.Runtime.InteropServices;

using CRC;

namespace UCD_Types
{
    /// <summary>
    /// Сборка и разбор кадров обмена с БПИ: CRC-16 в двух последних байтах, младший байт первым
    /// </summary>
    static class Frame
    {
        #region Запрос
        /// <summary>
        /// Кадр запроса: данные и CRC за ними
        /// </summary>
        public static byte[] Make(params byte[] Data)
        {
            byte[] Buf = new byte[Data.Length + 2];
            Array.Copy(Data, Buf, Data.Length);
            Set_CRC(Buf);
            return Buf;
        }

        /// <summary>
        /// Запись CRC в два последних байта кадра
        /// </summary>
        public static void Set_CRC(byte[] Buf)
        {
            UInt16 crc = CRC16.Crc16(Buf);
            Buf[Buf.Length - 2] = (byte)crc;
            Buf[Buf.Length - 1] = (byte)(crc >> 8);
        }
        #endregion

        #region Ответ фиксированной длины
        /// <summary>
        /// Ответ из принятых байт; длина должна совпадать с размером структуры
        /// </summary>
        public static T From_Bytes<T>(byte[] Buf) where T : struct
        {
            if (Buf.Length != Marshal.SizeOf(typeof(T)))
            {
                throw new ArgumentException("Неверная длина ответа");
            }

            GCHandle Handle = GCHandle.Alloc(Buf, GCHandleType.Pinned);
            try
            {
                return (T)Marshal.PtrToStructure(Handle.AddrOfPinnedObject(), typeof(T));
            }
            finally
            {
                Handle.Free();
            }
        }

        /// <summary>
        /// Проверка CRC ответа, собранного обратно в байты
        /// </summary>
        public static bool Check<T>(T Data) where T : struct
        {
            byte[] Buf = new byte[Marshal.SizeOf(typeof(T))];
            GCHandle Handle = GCHandle.Alloc(Buf, GCHandleType.Pinned);
            try
            {
                Marshal.StructureToPtr(Data, Handle.AddrOfPinnedObject(), false);
            }
            finally
            {
                Handle.Free();
            }

            return CRC16.Check_CRC16(Buf, CRC16.Crc16(Buf));
        }
        #endregion

        #region Ответ переменной длины
        /// <summary>
        /// Проверка CRC ответа переменной длины, собранного обратно в байты
        /// </summary>
        public static bool Check_Var(byte Adr, byte Cmd, byte Size, byte Status, byte[] Data, byte CRC_L, byte CRC_H)
        {
            byte[] Buf = new byte[Data.Length + 6];
            Buf[0] = Adr;
            Buf[1] = Cmd;
            Buf[2] = Size;
            Buf[3] = Status;
            Array.Copy(Data, 0, Buf, 4, Data.Length);
            Buf[Buf.Length - 2] = CRC_L;
            Buf[Buf.Length - 1] = CRC_H;

            return CRC16.Check_CRC16(Buf, CRC16.Crc16(Buf));
        }
        #endregion
    }
}
