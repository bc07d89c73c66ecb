using System;

namespace UCD_Dev
{
    #region Границы ответа датчика
    /// <summary>
    /// Проверка тока ответа устройства (сырые отсчёты БПИ, 0.1960784 мА на отсчёт)
    /// </summary>
    public class Limiting_Val_Sensor
    {
        /// <summary>
        /// Импульс ответа: 26..204 включительно (около 5..40 мА). Ниже - нет ответа, выше -
        /// неисправность линии.
        /// </summary>
        public bool IsRangeAnswer(byte Val)
        {
            return Val >= 26 && Val <= 204;
        }
    }
    #endregion
}
