/*
 * Turns raw replies from addressed devices into display-ready values held in plain structs.
 * General_Data_Dev_Lite and General_Data_Dev build the common record for one address. That record
 * holds the type from UCD_Devices.ID_2_TypeDev, a state chosen by testing Priznak and Status with
 * Limiting_Val_Sensor.IsRangeAnswer, the revision from the low bits of ID1, and readings scaled to
 * milliamps, either for one sample or for an LED-off and LED-on pair. Data_IPDOTA, Data_IPTMA and
 * Data_IPTMDA decode device-specific ID and EEPROM bytes, the last two through UCD_Devices
 * temperature tables and ADC conversion. All work happens in constructors, and Specific_Data_Dev
 * starts null.
 */
using System;
using System.IO.Ports;



namespace UCD_Dev
{
    #region Структуры хранения данных
    /// <summary>
    /// Плагин для переаботки упакованных данных
    /// </summary>
    public struct General_Data_Dev_Lite
    {
        #region Общие данные для всех устройств
        /// <summary>
        /// Адрес устройства
        /// </summary>
        public int Adr;

        /// <summary>
        /// Тип устройства
        /// </summary>
        public UCD_Dev.TypeDevice TypeDev;

        /// <summary>
        /// Текущее состояние устройства
        /// </summary>
        public UCD_Dev.StateDevice StateDev;

        /// <summary>
        /// Ревизия устройства
        /// </summary>
        public int Revision;

        /// <summary>
        /// Статус устройства
        /// </summary>
        public byte Status;

        /// <summary>
        /// Raw Line value times 0.1960784, rounded to two decimals; Priz_Val_mA and Satus_Val_mA
        /// below are made the same way from Priznak and Status.
        /// </summary>
        public double Line_Val_mA;

        public double Priz_Val_mA;

        public double Satus_Val_mA;

        /// <summary>
        /// Дополнительная информация (такая как дата выпуска, версия ПО и т.д.) 
        /// для каждого отдельного устройства
        /// </summary>
        public Object Specific_Data_Dev;

        #endregion

        #region IPTMA20.01.2GS[C]..._E(Улитка)/(ГАК)...(MAX 450°С)
        /// <summary>
        /// Заполнение данными из ответа устройства
        /// </summary>
        public General_Data_Dev_Lite(UCD_Types.Re_Get_ID ID_Dev_Lite, UCD_Types.Re_Get_Ext_Req Ext_Req_Dev)
        {
            // This overload is used when the device answered the ID request, so the address, type,
            // revision and status all come from the ID reply.
            this.Adr = ID_Dev_Lite.Adr;

            this.TypeDev = UCD_Devices.ID_2_TypeDev(ID_Dev_Lite);

            Limiting_Val_Sensor Lim_Val_Sen = new Limiting_Val_Sensor();
            
            // State defaults to st_Unknow and is replaced by the checks below. Priznak and Status
            // both in range give st_Alarm, Priznak alone in range gives st_Normal, Status alone in
            // range gives st_Err, and neither leaves st_Unknow.
            this.StateDev = UCD_Dev.StateDevice.st_Unknow;
            if (Lim_Val_Sen.IsRangeAnswer(Ext_Req_Dev.Priznak))
            {
                if (Lim_Val_Sen.IsRangeAnswer(Ext_Req_Dev.Status))
                {
                    this.StateDev = UCD_Dev.StateDevice.st_Alarm;
                }
                else
                {
                    this.StateDev = UCD_Dev.StateDevice.st_Normal;
                }
            }
            else if (Lim_Val_Sen.IsRangeAnswer(Ext_Req_Dev.Status))
            {
                this.StateDev = UCD_Dev.StateDevice.st_Err;
            }

            // Keeps the low four bits of ID1, so ID1 = 0x35 gives revision 5 and the upper bits
            // are ignored.
            this.Revision = ID_Dev_Lite.ID1 & 0x0F;

            // Worked example: a raw Line of 51 gives 0.1960784 * 51 = 9.9999984, which rounds to
            // 10.00. AwayFromZero only matters for exact halves such as 1.125, which becomes 1.13.
            this.Line_Val_mA = Math.Round(0.1960784 * Ext_Req_Dev.Line, 2, MidpointRounding.AwayFromZero);
            this.Priz_Val_mA = Math.Round(0.1960784 * Ext_Req_Dev.Priznak, 2, MidpointRounding.AwayFromZero);
            this.Satus_Val_mA = Math.Round(0.1960784 * Ext_Req_Dev.Status, 2, MidpointRounding.AwayFromZero);

            // Статус устройства
            this.Status = ID_Dev_Lite.ID2;

            // Left null so the caller can attach a device-specific record such as Data_IPTMA.
            this.Specific_Data_Dev = null;
        }
        #endregion

        #region Неподключенное устройство
        /// <summary>
        /// Заполнение данными без ответа на запрос ID
        /// </summary>
        public General_Data_Dev_Lite(UCD_Types.Re_Get_Ext_Req Ext_Req_Dev)
        {
            // With no ID reply, the address comes from the extended-request reply, and type,
            // revision and status fall back to td_UnConnect and 0.
            this.Adr = Ext_Req_Dev.Adr;

            this.TypeDev = UCD_Dev.TypeDevice.td_UnConnect;

            Limiting_Val_Sensor Lim_Val_Sen = new Limiting_Val_Sensor();

            this.TypeDev = UCD_Dev.TypeDevice.td_UnConnect;
            // Same state table as the first constructor, so a device that did not answer the ID
            // request can still show st_Alarm, st_Normal or st_Err from its readings.
            this.StateDev = UCD_Dev.StateDevice.st_Unknow;
            if (Lim_Val_Sen.IsRangeAnswer(Ext_Req_Dev.Priznak))
            {
                if (Lim_Val_Sen.IsRangeAnswer(Ext_Req_Dev.Status))
                {
                    this.StateDev = UCD_Dev.StateDevice.st_Alarm;
                }
                else
                {
                    this.StateDev = UCD_Dev.StateDevice.st_Normal;
                }
            }
            else if (Lim_Val_Sen.IsRangeAnswer(Ext_Req_Dev.Status))
            {
                this.StateDev = UCD_Dev.StateDevice.st_Err;
            }

            this.Revision = 0;

            this.Line_Val_mA = Math.Round(0.1960784 * Ext_Req_Dev.Line, 2, MidpointRounding.AwayFromZero);
            this.Priz_Val_mA = Math.Round(0.1960784 * Ext_Req_Dev.Priznak, 2, MidpointRounding.AwayFromZero);
            this.Satus_Val_mA = Math.Round(0.1960784 * Ext_Req_Dev.Status, 2, MidpointRounding.AwayFromZero);

            // Статус устройства
            this.Status = 0;

            this.Specific_Data_Dev = null;
        }
        #endregion
    }

    /// <summary>
    /// Like General_Data_Dev_Lite, but holds two sets of readings, taken with the device LED off
    /// and on, and one state derived from both.
    /// </summary>
    public struct General_Data_Dev
    {
        #region Общие данные для всех устройств
        /// <summary>
        /// Адрес устройства
        /// </summary>
        public int Adr;

        /// <summary>
        /// Тип устройства
        /// </summary>
        public UCD_Dev.TypeDevice TypeDev;

        /// <summary>
        /// Текущее состояние устройства
        /// </summary>
        public UCD_Dev.StateDevice StateDev;

        /// <summary>
        /// Ревизия устройства
        /// </summary>
        public int Revision;

        /// <summary>
        /// Статус устройства
        /// </summary>
        public byte Status;

        /// <summary>
        /// Each of the six readings is the matching raw value times 0.1960784, rounded to two
        /// decimals.
        /// </summary>
        public double Line_Led_Off_mA;

        public double Priz_Led_Off_Val_mA;

        public double Satus_Led_Off_Val_mA;

        public double Line_Led_On_mA;

        public double Priz_Led_On_Val_mA;

        public double Satus_Led_On_Val_mA;


        /// <summary>
        /// Дополнительная информация (такая как дата выпуска, версия ПО и т.д.) 
        /// для каждого отдельного устройства
        /// </summary>
        public Object Specific_Data_Dev;
        #endregion

        #region IPTMA20.01.2GS[C]..._E(Улитка)/(ГАК)...(MAX 450°С)
        /// <summary>
        /// Заполнение данными из ответов устройства при выключенном и включенном светодиоде
        /// </summary>
        public General_Data_Dev(UCD_Types.Re_Get_ID ID_Dev_Lite, UCD_Types.Re_Get_Ext_Req Ext_Req_Dev_Led_Off, UCD_Types.Re_Get_Ext_Req Ext_Req_Dev_Led_On)
        {
            this.Adr = ID_Dev_Lite.Adr;

            this.TypeDev = UCD_Devices.ID_2_TypeDev(ID_Dev_Lite);

            Limiting_Val_Sensor Lim_Val_Sen = new Limiting_Val_Sensor();

            this.StateDev = UCD_Dev.StateDevice.st_Unknow;
            // Priznak must be in range in both samples for st_Normal or st_Alarm, while Status in
            // range in either sample is enough. Example: Priznak in range only with the LED on and
            // Status in range with the LED off gives st_Err.
            if (Lim_Val_Sen.IsRangeAnswer(Ext_Req_Dev_Led_Off.Priznak) && Lim_Val_Sen.IsRangeAnswer(Ext_Req_Dev_Led_On.Priznak))
            {
                if (Lim_Val_Sen.IsRangeAnswer(Ext_Req_Dev_Led_Off.Status) || Lim_Val_Sen.IsRangeAnswer(Ext_Req_Dev_Led_On.Status))
                {
                    this.StateDev = UCD_Dev.StateDevice.st_Alarm;
                }
                else
                {
                    this.StateDev = UCD_Dev.StateDevice.st_Normal;
                }
            }
            else if (Lim_Val_Sen.IsRangeAnswer(Ext_Req_Dev_Led_Off.Status) || Lim_Val_Sen.IsRangeAnswer(Ext_Req_Dev_Led_On.Status))
            {
                this.StateDev = UCD_Dev.StateDevice.st_Err;
            }

            // Revision and Status come from the ID reply exactly as in General_Data_Dev_Lite.
            this.Revision = ID_Dev_Lite.ID1 & 0x0F;

            this.Line_Led_Off_mA = Math.Round(0.1960784 * Ext_Req_Dev_Led_Off.Line, 2, MidpointRounding.AwayFromZero);
            this.Priz_Led_Off_Val_mA = Math.Round(0.1960784 * Ext_Req_Dev_Led_Off.Priznak, 2, MidpointRounding.AwayFromZero);
            this.Satus_Led_Off_Val_mA = Math.Round(0.1960784 * Ext_Req_Dev_Led_Off.Status, 2, MidpointRounding.AwayFromZero);

            this.Line_Led_On_mA = Math.Round(0.1960784 * Ext_Req_Dev_Led_On.Line, 2, MidpointRounding.AwayFromZero);
            this.Priz_Led_On_Val_mA = Math.Round(0.1960784 * Ext_Req_Dev_Led_On.Priznak, 2, MidpointRounding.AwayFromZero);
            this.Satus_Led_On_Val_mA = Math.Round(0.1960784 * Ext_Req_Dev_Led_On.Status, 2, MidpointRounding.AwayFromZero);

            // Статус устройства
            this.Status = ID_Dev_Lite.ID2;

            this.Specific_Data_Dev = null;
        }
        #endregion
    }

    /// <summary>
    /// Copies four bytes unchanged: Real_Lev0 and Real_Mirror from ID3 and ID4 of the ID reply, and
    /// the other two from EEPROM.
    /// </summary>
    public struct Data_IPDOTA
    {
        public byte Real_Mirror;
        public byte Real_Lev0;
        public byte FS_Sensitivity;
        public byte FS_Mirror;

        #region ДПОТА23.P.02.01-#-R#
        /// <summary>
        /// Заполнение данными из ID и полного EEPROM
        /// </summary>
        public Data_IPDOTA(UCD_Types.Re_Get_ID ID_Dev_Lite, UCD_Types.Re_Get_Ful_EEPROM Data_Ful_EEPROM)
        {
            this.Real_Mirror = ID_Dev_Lite.ID4;
            this.Real_Lev0 = ID_Dev_Lite.ID3;
            this.FS_Sensitivity = Data_Ful_EEPROM.B3;
            // The full EEPROM reply keeps FS_Mirror in B6, while the shorter EEPROM reply in the
            // next overload has it in B2; FS_Sensitivity is B3 in both.
            this.FS_Mirror = Data_Ful_EEPROM.B6;
        }

        /// <summary>
        /// Заполнение данными из ID и EEPROM
        /// </summary>
        public Data_IPDOTA(UCD_Types.Re_Get_ID ID_Dev_Lite, UCD_Types.Re_Get_EEPROM Data_EEPROM)
        {
            this.Real_Mirror = ID_Dev_Lite.ID4;
            this.Real_Lev0 = ID_Dev_Lite.ID3;
            this.FS_Sensitivity = Data_EEPROM.B3;
            this.FS_Mirror = Data_EEPROM.B2;
        }
        #endregion
    };

    /// <summary>
    /// Decodes the thermal device reply: the raw codes ID4 (current) and EEPROM B3 (threshold) are
    /// looked up in UCD_Devices.TempMapTMP and, from revision 4 on, also in TempMapNTC.
    /// </summary>
    public struct Data_IPTMA
    {
        public int Real_Lev0;
        public bool Is_NTC;
        /// <summary>
        /// Реальная температура TMP
        /// </summary>
        public int Real_Temp_TMP;
        /// <summary>
        /// Пороговая температура алгоритма TMP
        /// </summary>
        public int Alarm_Temp_TMP;
        /// <summary>
        /// Реальная температура NTC
        /// </summary>
        public int Real_Temp_NTC;
        /// <summary>
        /// Пороговая температура алгоритма NTC
        /// </summary>
        public int Alarm_Temp_NTC;

        //Информация о пожаре
        public bool Dev_Is_Fire;

        #region IPTM
        /// <summary>
        /// Заполнение данными из ID и EEPROM
        /// </summary>
        public Data_IPTMA(UCD_Types.Re_Get_ID ID_Dev_Lite, UCD_Types.Re_Get_EEPROM Data_EEPROM)
        {
            // Расчётные величины
            int Revision = ID_Dev_Lite.ID1 & 0x0F;

            this.Real_Lev0 = ID_Dev_Lite.ID3;
            // Each index is checked against the table length, and -1 marks a code past the end of
            // the table, so -1 in a temperature field means no value could be looked up.
            if (Data_EEPROM.B3 < UCD_Devices.TempMapTMP.Length)
            {
                this.Alarm_Temp_TMP = UCD_Devices.TempMapTMP[Data_EEPROM.B3];
            }
            else
            {
                this.Alarm_Temp_TMP = -1;
            }
            if (ID_Dev_Lite.ID4 < UCD_Devices.TempMapTMP.Length)
            {
                this.Real_Temp_TMP = UCD_Devices.TempMapTMP[ID_Dev_Lite.ID4];
            }
            else
            {
                this.Real_Temp_TMP = -1;
            }
			
            // Если данные NTC есть, то рассчитываем их
            if (Revision > 3)
            {
                // Revision above 3 (the low four bits of ID1, so 4 to 15) marks a device with NTC
                // data; the same raw codes B3 and ID4 are then looked up in TempMapNTC.
                this.Is_NTC = true;

                // Если данные NTC есть, то рассчитываем пороговую температуру
                if (Data_EEPROM.B3 < UCD_Devices.TempMapNTC.Length)
                {
                    this.Alarm_Temp_NTC = UCD_Devices.TempMapNTC[Data_EEPROM.B3];
                }
                else
                {
                    this.Alarm_Temp_NTC = -1;
                }
                // Если данные NTC есть, то рассчитываем реальную температуру
                if (ID_Dev_Lite.ID4 < UCD_Devices.TempMapNTC.Length)
                {
                    this.Real_Temp_NTC = UCD_Devices.TempMapNTC[ID_Dev_Lite.ID4];
                }
                else
                {
                    this.Real_Temp_NTC = -1;
                }
            }
            else
            {
                // Older revisions have no NTC reading, and both NTC temperatures become 0, so
                // callers must tell the cases apart by Is_NTC rather than by value.
                this.Is_NTC = false;

                this.Alarm_Temp_NTC = 0;
                this.Real_Temp_NTC = 0;
            }

            // Если пороговая сработала
            if (Data_EEPROM.B3 <= ID_Dev_Lite.ID4)
            {
                // Fire is judged on the raw codes, not on the looked-up temperatures. B3 = 40 with
                // ID4 = 45 gives true, and the result is set even when either code fell outside
                // the tables.
                this.Dev_Is_Fire = true;
            }
            else
            {
                this.Dev_Is_Fire = false;
            }
        }
        
        /// <summary>
        /// Заполнение данными из ID и полного EEPROM
        /// </summary>
        public Data_IPTMA(UCD_Types.Re_Get_ID ID_Dev_Lite, UCD_Types.Re_Get_Ful_EEPROM Data_Ful_EEPROM)
        {
            // Расчётные величины
            int Revision = ID_Dev_Lite.ID1 & 0x0F;

            this.Real_Lev0 = ID_Dev_Lite.ID3;
            // This overload has no length check, so a B3 or ID4 beyond TempMapTMP throws
            // IndexOutOfRangeException.
            this.Alarm_Temp_TMP = UCD_Devices.TempMapTMP[Data_Ful_EEPROM.B3];
            this.Real_Temp_TMP = UCD_Devices.TempMapTMP[ID_Dev_Lite.ID4];
			
            // Если данные NTC есть, то рассчитываем их
            if (Revision > 3)
            {
                // Same revision rule as the other overload, but the NTC lookups are unchecked too,
                // so an out-of-range code throws here instead of giving -1.
                this.Is_NTC = true;

                this.Alarm_Temp_NTC = UCD_Devices.TempMapNTC[Data_Ful_EEPROM.B3];
                this.Real_Temp_NTC = UCD_Devices.TempMapNTC[ID_Dev_Lite.ID4];
            }
            else
            {
                this.Is_NTC = false;

                this.Alarm_Temp_NTC = 0;
                this.Real_Temp_NTC = 0;
            }

            // Если пороговая сработала
            if (Data_Ful_EEPROM.B3 <= ID_Dev_Lite.ID4)
            {
                // Same raw-code comparison as above: equal codes already count as fire.
                this.Dev_Is_Fire = true;
            }
            else
            {
                this.Dev_Is_Fire = false;
            }
        }
        #endregion
    };

    /// <summary>
    /// Built from a full ID reply, which must have entries at indices 2 through 5, and from a full
    /// EEPROM reply.
    /// </summary>
    public struct Data_IPTMDA
    {
        public double Real_Mirror;
        public double FS_Sensitivity;
        public double Real_Lev0;
        public int Alarm_Temp;
        public int Real_Temp;
        public int Real_Temp_No_Calibration;

        #region IPTMDA
        /// <summary>
        /// Заполнение данными из полного ID и полного EEPROM
        /// </summary>
        public Data_IPTMDA(UCD_Types.Re_Get_ID_Var ID_Dev_Full, UCD_Types.Re_Get_Ful_EEPROM Data_EEPROM)
        {
            // CalcVTCAtADC converts each raw byte, and the result is rounded to two decimals for
            // display.
            this.FS_Sensitivity = Math.Round(UCD_Devices.CalcVTCAtADC(Data_EEPROM.B2), 2, MidpointRounding.AwayFromZero);
            this.Real_Mirror = Math.Round(UCD_Devices.CalcVTCAtADC(ID_Dev_Full.ID[2]), 2, MidpointRounding.AwayFromZero);
            this.Real_Lev0 = Math.Round(UCD_Devices.CalcVTCAtADC(ID_Dev_Full.ID[3]), 2, MidpointRounding.AwayFromZero);

            // The fields are ints, so halving is integer division and odd raw values lose their
            // half: a B5 of 121 gives 60.
            this.Alarm_Temp = Data_EEPROM.B5 / 2;
            this.Real_Temp = ID_Dev_Full.ID[4] / 2;

            // Same halving, applied to ID entry 5.
            this.Real_Temp_No_Calibration = ID_Dev_Full.ID[5] / 2;
        }
        #endregion
    };
    #endregion
}
