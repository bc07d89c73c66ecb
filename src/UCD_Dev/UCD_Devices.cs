/*
 * Maps raw device data to display values. It decodes the device type from the high nibble of the
 * first ID byte and turns type and state enums into Russian names and colours. It also converts
 * 8-bit ADC codes to volts and builds the diagnostics text block for one address. The temperature
 * tables are index-to-degrees lookups built once when the type is initialised. State from
 * extended-request currents is delegated to General_Data_Dev_Lite. Data_Dev_2_Str reads
 * General_Data_Dev fields and casts Specific_Data_Dev according to TypeDev, so the type and the
 * specific-data object must agree.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UCD_Dev
{
    /// <summary>
    /// Общие преобразования данных устройств: тип, состояние, таблицы температур, текст диагностики
    /// </summary>
    public static class UCD_Devices
    {
        #region Таблицы температур
        /// <summary>
        /// Температура датчика TMP по коду, °C: 91 значение, шаг 5 °C (0..450)
        /// </summary>
        public static readonly int[] TempMapTMP = Enumerable.Range(0, 91).Select(i => i * 5).ToArray();

        /// <summary>
        /// Температура датчика NTC по коду, °C: 64 значения, шаг 2 °C (0..126)
        /// </summary>
        public static readonly int[] TempMapNTC = Enumerable.Range(0, 64).Select(i => i * 2).ToArray();
        #endregion

        #region Тип устройства
        /// <summary>
        /// Тип устройства по ответу на запрос ID
        /// </summary>
        public static TypeDevice ID_2_TypeDev(UCD_Types.Re_Get_ID ID_Dev)
        {
            // Only ID1 is used; ID2..ID4 and the reply's status and CRC are not examined here.
            return ID_2_TypeDev(ID_Dev.ID1);
        }

        /// <summary>
        /// Тип устройства по старшей тетраде ID1 (2 ИПДОТА .. 11 БСК); 0, 1 и 12..15 - неизвестный
        /// </summary>
        public static TypeDevice ID_2_TypeDev(byte ID1)
        {
            // Shifting right by four keeps the high nibble, so Code lies in 0..15; for example,
            // ID1 = 0x5A gives Code 5.
            int Code = ID1 >> 4;

            // Any code between the numeric values of td_IPDOTA and td_BSK is cast straight to the
            // enum, so every integer in that span must be a defined TypeDevice member; a gap would
            // produce an unnamed enum value.
            if (Code >= (int)TypeDevice.td_IPDOTA && Code <= (int)TypeDevice.td_BSK)
                return (TypeDevice)Code;

            // Codes outside the span fall back to td_Unknow rather than throwing.
            return TypeDevice.td_Unknow;
        }

        /// <summary>
        /// Полное название типа
        /// </summary>
        public static string TypeDev_2_Str(TypeDevice TypeDev)
        {
            // Any TypeDevice value the switch does not list, such as an integer cast to the enum
            // with no matching member, leaves this empty string as the result.
            string Res = "";

            switch (TypeDev)
            {
                case TypeDevice.td_Unknow:      Res = "Неизвестный"; break;
                case TypeDevice.td_UnConnect:   Res = "Не подключено"; break;
                case TypeDevice.td_IPDOTA:      Res = "ИПДОТА"; break;
                case TypeDevice.td_IPTMA:       Res = "ИПТМА"; break;
                case TypeDevice.td_IPTMDA:      Res = "ИПТМДА"; break;
                case TypeDevice.td_IPPA:        Res = "ИППА"; break;
                case TypeDevice.td_IPRA_NC:     Res = "ИПРА-5-1"; break;
                case TypeDevice.td_IPRA_NO:     Res = "ИПРА-5-2"; break;
                case TypeDevice.td_BPKPA:       Res = "БПКПА"; break;
                case TypeDevice.td_BKA:         Res = "БКА"; break;
                case TypeDevice.td_BSA:         Res = "БСА"; break;
                case TypeDevice.td_BSK:         Res = "БСК"; break;
            }

            return Res;
        }

        /// <summary>
        /// Краткое (разговорное) название типа для колонки "Тип" поиска и заголовка сервиса
        /// </summary>
        public static string TypeDev_2_Str_Slang(TypeDevice TypeDev)
        {
            // The fallback is the same as in TypeDev_2_Str, so unlisted values give an empty
            // string; this switch and the one above must gain the same cases when a type is added.
            string Res = "";

            switch (TypeDev)
            {
                case TypeDevice.td_Unknow:      Res = "Неизвестный"; break;
                case TypeDevice.td_UnConnect:   Res = "Не подключено"; break;
                case TypeDevice.td_IPDOTA:      Res = "Дымовой"; break;
                case TypeDevice.td_IPTMA:       Res = "Тепловой"; break;
                case TypeDevice.td_IPTMDA:      Res = "Дымо-тепловой"; break;
                case TypeDevice.td_IPPA:        Res = "Пламени"; break;
                case TypeDevice.td_IPRA_NC:     Res = "Ручной 5-1"; break;
                case TypeDevice.td_IPRA_NO:     Res = "Ручной 5-2"; break;
                case TypeDevice.td_BPKPA:       Res = "Блок пуска"; break;
                case TypeDevice.td_BKA:         Res = "Блок контроля"; break;
                case TypeDevice.td_BSA:         Res = "Звуковой"; break;
                case TypeDevice.td_BSK:         Res = "Светозвуковой"; break;
            }

            return Res;
        }
        #endregion

        #region Состояние устройства
        /// <summary>
        /// Название состояния
        /// </summary>
        public static string StateDev_2_Str(StateDevice StateDev)
        {
            // Unlisted states return an empty string, which then shows as a blank after
            // "Состояние:" in the diagnostics text.
            string Res = "";

            switch (StateDev)
            {
                case StateDevice.st_Unknow:     Res = "Неизвестно"; break;
                case StateDevice.st_UnConnect:  Res = "Не подключено"; break;
                case StateDevice.st_Normal:     Res = "Норма"; break;
                case StateDevice.st_Err:        Res = "Неисправность"; break;
                case StateDevice.st_Alarm:      Res = "Пожар"; break;
            }

            return Res;
        }

        /// <summary>
        /// Цвет состояния (та же палитра, что у БКА и шлейфов)
        /// </summary>
        public static System.Drawing.Color StateDev_2_Color(StateDevice StateDev)
        {
            // Black is the default: st_UnConnect has no case here, so it is drawn black, as is any
            // unlisted state.
            System.Drawing.Color Res = System.Drawing.Color.Black;

            switch (StateDev)
            {
                case StateDevice.st_Unknow:     Res = System.Drawing.Color.DarkOrange; break;
                case StateDevice.st_Normal:     Res = System.Drawing.Color.LimeGreen; break;
                case StateDevice.st_Err:        Res = System.Drawing.Color.DarkGoldenrod; break;
                case StateDevice.st_Alarm:      Res = System.Drawing.Color.Red; break;
            }

            return Res;
        }

        /// <summary>
        /// Состояние по токам расширенного запроса: правило General_Data_Dev_Lite
        /// </summary>
        public static StateDevice Ext_Req_Dev_2_StateDev(UCD_Types.Re_Get_Ext_Req Ext_Req_Dev)
        {
            // A General_Data_Dev_Lite is built from the reply only to read its StateDev, so the
            // current thresholds that decide the state are changed in that class, not here.
            return new General_Data_Dev_Lite(Ext_Req_Dev).StateDev;
        }
        #endregion

        #region Пересчёт АЦП
        /// <summary>
        /// Напряжение по 8-битному коду АЦП, В (5 В на 255 отсчётов)
        /// </summary>
        public static double CalcVTCAtADC(byte Code)
        {
            // The scale is linear, with code 255 equal to 5 V; for example, code 51 gives 51 * 5.0
            // / 255 = 1.0 V. Writing 5.0 forces floating-point division; with an integer 5, the
            // quotient would truncate to whole volts.
            return Code * 5.0 / 255;
        }
        #endregion

        #region Текст диагностики
        /// <summary>
        /// Текст группы одного адреса, как её показывает таблица диагностики: строки через
        /// "\r\n", ячейки строки через табуляцию, в конце перевод строки
        /// </summary>
        public static string Data_Dev_2_Str(General_Data_Dev Dev)
        {
            // Rows are joined with "\r\n" and one more is appended, so several groups concatenated
            // by a caller each end on their own line.
            List<string> Rows = new List<string>();

            // An unconnected device returns after two rows, so this path never reads
            // Specific_Data_Dev or the current fields.
            if (Dev.TypeDev == TypeDevice.td_UnConnect)
            {
                // Не подключенный извещатель
                Rows.Add("Адрес " + Convert.ToString(Dev.Adr));
                Rows.Add(" Не подключен");
                return string.Join("\r\n", Rows) + "\r\n";
            }

            // Status prints as two upper-case hex digits, for example 10 becomes "0Ah"; Adr and
            // Revision use default formatting.
            Rows.Add("Адрес " + Convert.ToString(Dev.Adr) +
                string.Format(" [{0}], Ревизия: {1} Статус: {2:X2}h", TypeDev_2_Str(Dev.TypeDev), Dev.Revision, Dev.Status));
            // The header and the two rows below must keep the same four columns in this order:
            // line, flag, status, then LED state.
            Rows.Add("Линия\tПризнак\tСтатус\tСветодиод");
            Rows.Add(string.Format("{0}\t{1}\t{2}\tВыкл", Dev.Line_Led_Off_mA, Dev.Priz_Led_Off_Val_mA, Dev.Satus_Led_Off_Val_mA));
            Rows.Add(string.Format("{0}\t{1}\t{2}\tВкл", Dev.Line_Led_On_mA, Dev.Priz_Led_On_Val_mA, Dev.Satus_Led_On_Val_mA));
            Rows.Add("Состояние:\t" + StateDev_2_Str(Dev.StateDev));

            // Only three types add detail rows; every other type, including td_Unknow, ends after
            // the state row.
            switch (Dev.TypeDev)
            {
                case TypeDevice.td_IPDOTA:
                    // The cast is direct, so a Specific_Data_Dev of another type makes it throw
                    // InvalidCastException. In the checks below, smoke wins over contamination.
                    // For example, with sensitivity 40 and mirror 41, smoke is false, and 41 - 1
                    // <= 40 marks the device contaminated on revisions below 4.
                    Data_IPDOTA IPDOTA_Dev = (Data_IPDOTA)Dev.Specific_Data_Dev;
                    // Дым в камере / загрязнение - те же условия, что в таблице
                    if (IPDOTA_Dev.FS_Sensitivity > IPDOTA_Dev.Real_Mirror)
                        Rows.Add("Дым в камере!");
                    else if ((IPDOTA_Dev.Real_Mirror > IPDOTA_Dev.Real_Lev0 ||
                              IPDOTA_Dev.Real_Mirror - 1 <= IPDOTA_Dev.FS_Sensitivity) && Dev.Revision < 4)
                        Rows.Add("Извещатель загрязнен!");
                    Rows.Add("Чувствительность:\t" + Convert.ToString(IPDOTA_Dev.FS_Sensitivity));
                    // The written mirror value is appended only when it differs from the measured
                    // Real_Mirror, so this row has four or six cells.
                    Rows.Add(string.Format("Уровень '0':\t{0}\tУровень фона:\t{1}", IPDOTA_Dev.Real_Lev0, IPDOTA_Dev.Real_Mirror) +
                        (IPDOTA_Dev.Real_Mirror != IPDOTA_Dev.FS_Mirror ? "\tЗаписан:\t" + Convert.ToString(IPDOTA_Dev.FS_Mirror) : ""));
                    break;

                case TypeDevice.td_IPTMDA:
                    // The same cast rule applies, but this type gets no smoke or contamination
                    // check, unlike IPDOTA.
                    Data_IPTMDA IPTMDA_Dev = (Data_IPTMDA)Dev.Specific_Data_Dev;
                    Rows.Add("Чувствительность:\t" + Convert.ToString(IPTMDA_Dev.FS_Sensitivity));
                    Rows.Add(string.Format("Уровень '0':\t{0}\tУровень фона:\t{1}", IPTMDA_Dev.Real_Lev0, IPTMDA_Dev.Real_Mirror));
                    // The header and the values row below must keep the same order: alarm,
                    // current, then uncalibrated temperature.
                    Rows.Add("Темп. тревоги,°C\tТемп. текущая,°C\tТемп. без калиб.,°C");
                    Rows.Add(string.Format("{0}\t{1}\t{2}", IPTMDA_Dev.Alarm_Temp, IPTMDA_Dev.Real_Temp, IPTMDA_Dev.Real_Temp_No_Calibration));
                    break;

                case TypeDevice.td_IPTMA:
                    // The cast rule is the same as for the other types; a mismatched object makes
                    // it throw InvalidCastException.
                    Data_IPTMA IPTM_Dev = (Data_IPTMA)Dev.Specific_Data_Dev;
                    // Строка пожара пишется, как в таблице (первая "C" там латинская)
                    if (IPTM_Dev.Dev_Is_Fire)
                        Rows.Add("Cостояние:\tПожар");
                    Rows.Add("Уровень '0':\t" + Convert.ToString(IPTM_Dev.Real_Lev0));
                    Rows.Add("Тип\tТемп. тревоги,°C\tТемп. текущая,°C");
                    // Temperatures print as stored in Data_IPTMA; TempMapTMP and TempMapNTC are
                    // not consulted in this method.
                    Rows.Add(string.Format("TMP\t{0}\t{1}", IPTM_Dev.Alarm_Temp_TMP, IPTM_Dev.Real_Temp_TMP));
                    // Строка NTC - с ревизии 4
                    if (Dev.Revision > 3)
                        Rows.Add(string.Format("NTC\t{0}\t{1}", IPTM_Dev.Alarm_Temp_NTC, IPTM_Dev.Real_Temp_NTC));
                    break;
            }

            return string.Join("\r\n", Rows) + "\r\n";
        }
        #endregion
    }
}
