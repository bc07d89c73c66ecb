namespace UCD_Types
{
    /// <summary>
    /// Операции с битами байта
    /// </summary>
    public static class Bit_Operations
    {
        #region Установка бита
        /// <summary>
        /// Установка (State = true) или сброс бита Bit в байте Data
        /// </summary>
        public static void SetBit_State(ref byte Data, int Bit, bool State)
        {
            if (State)
            {
                Data = (byte)(Data | (1 << Bit));
            }
            else
            {
                Data = (byte)(Data & ~(1 << Bit));
            }
        }
        #endregion
    }
}
