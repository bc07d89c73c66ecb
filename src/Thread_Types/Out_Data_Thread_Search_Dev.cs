using UCD_Dev;

namespace Thread_Types
{
    /// <summary>
    /// Одна строка результата поиска устройств на линии
    /// </summary>
    public struct Out_Data_Thread_Search_Dev
    {
        /// <summary>
        /// Адрес устройства
        /// </summary>
        public int Adr;
        /// <summary>
        /// Имя типа устройства
        /// </summary>
        public string NameDev;
        public TypeDevice TypeDev;
        public StateDevice StateDev;
        /// <summary>
        /// Имя состояния устройства
        /// </summary>
        public string NameStDev;

        public Out_Data_Thread_Search_Dev(byte _Adr, string _NameDev, TypeDevice _TypeDev, StateDevice _StateDev, string _NameStDev)
        {
            Adr = _Adr;
            NameDev = _NameDev;
            TypeDev = _TypeDev;
            StateDev = _StateDev;
            NameStDev = _NameStDev;
        }
    }
}
