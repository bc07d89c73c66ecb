/*
 * Decodes the status and configuration bytes that three kinds of devices report into value
 * structs: Data_BKA, Data_BSA with four lines, and Data_BPKPA with two lines plus an alarm output
 * and a power code. Each struct has two constructors. One takes only the short ID reply and reads
 * configuration from ID4. The other also takes a full EEPROM reply, reads configuration from its
 * B1 and B4 (and B6 for Data_BKA), and keeps the whole reply in Full_EEPROM. Live states come from
 * ID3 in both, plus ID2 flags for Data_BPKPA, and every two-bit line code maps the same way: 0
 * normal, 1 break, 2 short, 3 alarm. Static helpers turn decoded states into display strings and
 * System.Drawing colors.
 */
using System;
using System.Linq;

namespace UCD_Dev
{
    // Данные для БКА
    public struct Data_BKA
    {
        // Состояния
        public State_BKA St_Dev;
        /// <summary>
        /// Zero when built from the ID reply alone; the EEPROM constructor copies it from B1.
        /// </summary>
        public byte Base_Adr;
        public State_SubLine St_SubLine_1;
        public State_SubLine St_SubLine_2;

        public Type_Work_SubLine TW_SubLine_1;
        public Type_Work_SubLine TW_SubLine_2;

        // Включение контроля шлейфа 1 и 2
        public bool SubLine_1_Enable;
        public bool SubLine_2_Enable;

        /// <summary>
        /// Only the EEPROM constructor fills this, copying B6; the ID-only constructor leaves it 0.
        /// </summary>
        public byte Map_Mode_2;

        // Ful EEPROM
        public Object Full_EEPROM;

        /* ------------------------------------------------------------------------- */
        public void BKA_UpDateState(ref Data_BKA Data, UCD_Types.Re_Get_ID ID_Dev_Lite)
        {
            // 0-3 биты
            switch (ID_Dev_Lite.ID3 & 0x0F)
            {
                // The low nibble of ID3 is the device state: 0 gives st_Normal, 0x3
                // st_Break_Power, 0xF st_Run, and 0xC and every other nibble fall to st_Error, so
                // 0x5 also reads as an error. The fields are written into the Data argument passed
                // by ref, not into the struct the method is called on, and only the three state
                // fields change while configuration fields stay as they were.
                case 0:
                    Data.St_Dev = State_BKA.st_Normal;
                    break;
                case 0xC:
                    Data.St_Dev = State_BKA.st_Error;
                    break;
                case 0x3:
                    Data.St_Dev = State_BKA.st_Break_Power;
                    break;
                case 0xF:
                    Data.St_Dev = State_BKA.st_Run;
                    break;
                default:
                    Data.St_Dev = State_BKA.st_Error;
                    break;
            }

            // 4,5 биты
            int SubLine_1 = ((ID_Dev_Lite.ID3 >> 4) & 0x03);
            switch (SubLine_1)
            {
                case 0:
                    Data.St_SubLine_1 = State_SubLine.st_Normal;
                    break;
                case 1:
                    Data.St_SubLine_1 = State_SubLine.st_Break;
                    break;
                case 2:
                    Data.St_SubLine_1 = State_SubLine.st_Short;
                    break;
                case 3:
                    Data.St_SubLine_1 = State_SubLine.st_Ararm;
                    break;
                default:
                    Data.St_SubLine_1 = State_SubLine.st_Break;
                    break;
            }
            // 6,7 биты
            int SubLine_2 = ((ID_Dev_Lite.ID3 >> 6) & 0x03);
            switch (SubLine_2)
            {
                case 0:
                    Data.St_SubLine_2 = State_SubLine.st_Normal;
                    break;
                case 1:
                    Data.St_SubLine_2 = State_SubLine.st_Break;
                    break;
                case 2:
                    Data.St_SubLine_2 = State_SubLine.st_Short;
                    break;
                case 3:
                    Data.St_SubLine_2 = State_SubLine.st_Ararm;
                    break;
                default:
                    Data.St_SubLine_2 = State_SubLine.st_Break;
                    break;
            }
        }

        /* ------------------------------------------------------------------------- */
        public Data_BKA(UCD_Types.Re_Get_ID ID_Dev_Lite)
        {
            // состояния
            Base_Adr = 0;
            // Without an EEPROM reply there is no address or map mode to read, so both stay 0, and
            // Full_EEPROM holds a boxed int 0 instead of a reply object; code that reads
            // Full_EEPROM has to check its runtime type before casting.
            Map_Mode_2 = 0;
            Full_EEPROM = 0;

            if ((ID_Dev_Lite.ID4 & 0x04) != 0)
                TW_SubLine_1 = Type_Work_SubLine.SubLine_NC;
            else
                TW_SubLine_1 = Type_Work_SubLine.SubLine_NO;

            if ((ID_Dev_Lite.ID4 & 0x08) != 0)
                TW_SubLine_2 = Type_Work_SubLine.SubLine_NC;
            else
                TW_SubLine_2 = Type_Work_SubLine.SubLine_NO;

            // Включение контроля шлейфа 1
            if ((ID_Dev_Lite.ID4 & 0x40) != 0)
                SubLine_1_Enable = true;
            else
                SubLine_1_Enable = false;

            // Включение контроля шлейфа 2
            if ((ID_Dev_Lite.ID4 & 0x80) != 0)
                SubLine_2_Enable = true;
            else
                SubLine_2_Enable = false;

            // 0-3 биты
            switch (ID_Dev_Lite.ID3 & 0x0F)
            {
                // This state decoding repeats BKA_UpDateState, Get_State_BKA and the EEPROM
                // constructor, so a change to the code table must be made in all four places to
                // keep them in step.
                case 0:
                    St_Dev = State_BKA.st_Normal;
                    break;
                case 0xC:
                    St_Dev = State_BKA.st_Error;
                    break;
                case 0x3:
                    St_Dev = State_BKA.st_Break_Power;
                    break;
                case 0xF:
                    St_Dev = State_BKA.st_Run;
                    break;
                default:
                    St_Dev = State_BKA.st_Error;
                    break;
            }
            // 4,5 биты
            int SubLine_1 = ((ID_Dev_Lite.ID3 >> 4) & 0x03);
            // Same bit positions and code table for lines as BKA_UpDateState, here written into
            // this struct.
            switch (SubLine_1)
            {
                case 0:
                    St_SubLine_1 = State_SubLine.st_Normal;
                    break;
                case 1:
                    St_SubLine_1 = State_SubLine.st_Break;
                    break;
                case 2:
                    St_SubLine_1 = State_SubLine.st_Short;
                    break;
                case 3:
                    St_SubLine_1 = State_SubLine.st_Ararm;
                    break;
                default:
                    St_SubLine_1 = State_SubLine.st_Break;
                    break;
            }
            // 6,7 биты
            int SubLine_2 = ((ID_Dev_Lite.ID3 >> 6) & 0x03);
            switch (SubLine_2)
            {
                case 0:
                    St_SubLine_2 = State_SubLine.st_Normal;
                    break;
                case 1:
                    St_SubLine_2 = State_SubLine.st_Break;
                    break;
                case 2:
                    St_SubLine_2 = State_SubLine.st_Short;
                    break;
                case 3:
                    St_SubLine_2 = State_SubLine.st_Ararm;
                    break;
                default:
                    St_SubLine_2 = State_SubLine.st_Break;
                    break;
            }
        } // Public Data_BKA(UCD_Types.Re_Get_ID ID_Dev_Lite)

        /* ------------------------------------------------------------------------- */
        public Data_BKA(UCD_Types.Re_Get_ID ID_Dev_Lite, UCD_Types.Re_Get_Ful_EEPROM Data_Ful_EEPROM)
        {
            // The address comes from B1 of the EEPROM reply, while every state below is still read
            // from ID3 of the ID reply.
            Base_Adr = Data_Ful_EEPROM.B1;

            // 0-3 биты
            switch (ID_Dev_Lite.ID3 & 0x0F)
            {
                case 0:
                    St_Dev = State_BKA.st_Normal;
                    break;
                case 0xC:
                    St_Dev = State_BKA.st_Error;
                    break;
                case 0x3:
                    St_Dev = State_BKA.st_Break_Power;
                    break;
                case 0xF:
                    St_Dev = State_BKA.st_Run;
                    break;
                default:
                    St_Dev = State_BKA.st_Error;
                    break;
            }
            // 4,5 биты
            int SubLine_1 = ((ID_Dev_Lite.ID3 >> 4) & 0x03);
            switch (SubLine_1)
            {
                case 0:
                    St_SubLine_1 = State_SubLine.st_Normal;
                    break;
                case 1:
                    St_SubLine_1 = State_SubLine.st_Break;
                    break;
                case 2:
                    St_SubLine_1 = State_SubLine.st_Short;
                    break;
                case 3:
                    St_SubLine_1 = State_SubLine.st_Ararm;
                    break;
                default:
                    St_SubLine_1 = State_SubLine.st_Break;
                    break;
            }
            // 6,7 биты
            int SubLine_2 = ((ID_Dev_Lite.ID3 >> 6) & 0x03);
            switch (SubLine_2)
            {
                case 0:
                    St_SubLine_2 = State_SubLine.st_Normal;
                    break;
                case 1:
                    St_SubLine_2 = State_SubLine.st_Break;
                    break;
                case 2:
                    St_SubLine_2 = State_SubLine.st_Short;
                    break;
                case 3:
                    St_SubLine_2 = State_SubLine.st_Ararm;
                    break;
                default:
                    St_SubLine_2 = State_SubLine.st_Break;
                    break;
            }

            // Same bit masks as the ID-only constructor (0x04, 0x08, 0x40, 0x80), but read from B4
            // of the EEPROM reply instead of ID4.
            if ((Data_Ful_EEPROM.B4 & 0x04) != 0)
                TW_SubLine_1 = Type_Work_SubLine.SubLine_NC;
            else
                TW_SubLine_1 = Type_Work_SubLine.SubLine_NO;

            if ((Data_Ful_EEPROM.B4 & 0x08) != 0)
                TW_SubLine_2 = Type_Work_SubLine.SubLine_NC;
            else
                TW_SubLine_2 = Type_Work_SubLine.SubLine_NO;

            // Включение контроля шлейфа 1
            if ((Data_Ful_EEPROM.B4 & 0x40) != 0)
                SubLine_1_Enable = true;
            else
                SubLine_1_Enable = false;

            // Включение контроля шлейфа 2
            if ((Data_Ful_EEPROM.B4 & 0x80) != 0)
                SubLine_2_Enable = true;
            else
                SubLine_2_Enable = false;

            // Map_Mode
            Map_Mode_2 = Data_Ful_EEPROM.B6;

            // Полный EEPROM
            Full_EEPROM = Data_Ful_EEPROM;
        
        } // Public Data_BKA(UCD_Types.Re_Get_ID ID_Dev_Lite, UCD_Types.Re_Get_Ful_EEPROM Data_Ful_EEPROM)
        /* ------------------------------------------------------------------------- */
        public static State_BKA Get_State_BKA(UCD_Types.Re_Get_ID ID_Dev_Lite)
        {
            // Static form of the low-nibble decoding, for callers that need only the device state
            // without building a struct; every branch overwrites this initial st_Error.
            State_BKA Res = State_BKA.st_Error;

            // 0-3 биты
            switch (ID_Dev_Lite.ID3 & 0x0F)
            {
                case 0:
                    Res = State_BKA.st_Normal;
                    break;
                case 0xC:
                    Res = State_BKA.st_Error;                                         
                    break;
                case 0x3:
                    Res = State_BKA.st_Break_Power;                    
                    break;
                case 0xF:
                    Res = State_BKA.st_Run;
                    break;
                default:
                    Res = State_BKA.st_Error;
                    break;
            }

            // Example: ID3 0x03 returns st_Break_Power, 0xF3 returns st_Run because only the low
            // nibble is tested, and 0x0C returns st_Error.
            return Res;
        } // End Function Get_State_BKA
        /* ------------------------------------------------------------------------- */
        public static string State_BKA_2_Str(State_BKA State)
        {
            // A State_BKA value outside the four listed cases returns this empty string.
            string Res = "";

            switch (State)
            {
                case State_BKA.st_Normal:
                    Res = "Норма";
                    break;
                case State_BKA.st_Error:
                    Res = "Неисправность";
                    break;
                case State_BKA.st_Break_Power:
                    Res = "Обрыв цепи управления";
                    break;
                case State_BKA.st_Run:
                    Res = "Активирован";
                    break;
            }

            return Res;
        } // End Function State_BKA_2_Str
        /* ------------------------------------------------------------------------- */
    }
    // Класс БСА
    public struct Data_BSA
    {
        // Base properties
        private const int Num_Ch = 4;

        /// <summary>
        /// Zero from the ID-only constructor, B1 from the EEPROM constructor.
        /// </summary>
        public byte Base_Adr;

        // Состояния
        public State_SubLine[] St_SubLine;
        /// <summary>
        /// Both constructors allocate each array with Num_Ch (4) entries. In default(Data_BSA) all
        /// three arrays are null, so index them only on a struct built by a constructor.
        /// </summary>
        public Type_Work_SubLine[] TW_SubLine;

        // Включение контроля шлейфа
        public bool[] SubLine_Enable;

        // Ful EEPROM
        public Object Full_EEPROM;

        /* ------------------------------------------------------------------------- */
        public Data_BSA(UCD_Types.Re_Get_ID ID_Dev_Lite)
        {
            // Состояния
            Base_Adr = 0;
            // A boxed int 0 marks that no EEPROM reply was given.
            Full_EEPROM = 0;


            TW_SubLine = new Type_Work_SubLine[Num_Ch];
            for (int i = 0; i < Num_Ch; i++)
                if ((ID_Dev_Lite.ID4 & (0x01 << i)) != 0)
                    TW_SubLine[i] = Type_Work_SubLine.SubLine_NC;
                else
                    TW_SubLine[i] = Type_Work_SubLine.SubLine_NO;

            // Включение контроля шлейфа
            SubLine_Enable = new bool[Num_Ch];
            for (int i = 0; i < Num_Ch; i++)
                if ((ID_Dev_Lite.ID4 & (0x01 << (4 + i))) != 0)
                    SubLine_Enable[i] = true;
                else
                    SubLine_Enable[i] = false;

            // 2 бита на каждый шлейф начиная с 0 бита
            St_SubLine = new State_SubLine[Num_Ch];
            for (int i = 0; i < Num_Ch; i++)
            {
                int SubLine_N = ((ID_Dev_Lite.ID3 >> (i * 2)) & 0x03);
                switch (SubLine_N)
                {
                    case 0:
                        St_SubLine[i] = State_SubLine.st_Normal;
                        break;
                    case 1:
                        St_SubLine[i] = State_SubLine.st_Break;
                        break;
                    case 2:
                        St_SubLine[i] = State_SubLine.st_Short;
                        break;
                    case 3:
                        St_SubLine[i] = State_SubLine.st_Ararm;
                        break;
                    default:
                        St_SubLine[i] = State_SubLine.st_Break;
                        break;
                }
            }
        } // Public Data_BSA(UCD_Types.Re_Get_ID ID_Dev_Lite)

        /* ------------------------------------------------------------------------- */
        public Data_BSA(UCD_Types.Re_Get_ID ID_Dev_Lite, UCD_Types.Re_Get_Ful_EEPROM Data_Ful_EEPROM)
        {
            // The EEPROM constructor takes the address from B1 and keeps the whole reply in
            // Full_EEPROM.
            Base_Adr = Data_Ful_EEPROM.B1;

            Full_EEPROM = Data_Ful_EEPROM;

            TW_SubLine = new Type_Work_SubLine[Num_Ch];
            // Line types and enables come from B4 at the same bit positions the ID-only
            // constructor reads from ID4.
            for (int i = 0; i < Num_Ch; i++)
                if ((Data_Ful_EEPROM.B4 & (0x01 << i)) != 0)
                    TW_SubLine[i] = Type_Work_SubLine.SubLine_NC;
                else
                    TW_SubLine[i] = Type_Work_SubLine.SubLine_NO;

            // Включение контроля шлейфа
            SubLine_Enable = new bool[Num_Ch];
            for (int i = 0; i < Num_Ch; i++)
                if ((Data_Ful_EEPROM.B4 & (0x01 << (4 + i))) != 0)
                    SubLine_Enable[i] = true;
                else
                    SubLine_Enable[i] = false;

            // 2 бита на каждый шлейф начиная с 0 бита
            St_SubLine = new State_SubLine[Num_Ch];
            // Line states still come from ID3 of the ID reply, with the same two-bits-per-line
            // layout, because B4 holds only configuration.
            for (int i = 0; i < Num_Ch; i++)
            {
                int SubLine_N = ((ID_Dev_Lite.ID3 >> (i * 2)) & 0x03);
                switch (SubLine_N)
                {
                    case 0:
                        St_SubLine[i] = State_SubLine.st_Normal;
                        break;
                    case 1:
                        St_SubLine[i] = State_SubLine.st_Break;
                        break;
                    case 2:
                        St_SubLine[i] = State_SubLine.st_Short;
                        break;
                    case 3:
                        St_SubLine[i] = State_SubLine.st_Ararm;
                        break;
                    default:
                        St_SubLine[i] = State_SubLine.st_Break;
                        break;
                }
            }
        } // Public Data_BSA(UCD_Types.Re_Get_ID ID_Dev_Lite, UCD_Types.Re_Get_Ful_EEPROM Data_Ful_EEPROM)
        /* ------------------------------------------------------------------------- */

        public static string State_SubLine_2_Str(State_SubLine State)
        {
            // Returns the display label for a line state; a value outside the four cases gives the
            // empty string.
            string Res = "";

            switch (State)
            {
                case State_SubLine.st_Normal:
                    Res = "Норма";
                    break;

                case State_SubLine.st_Break:
                    Res = "Обрыв";
                    break;

                case State_SubLine.st_Short:
                    Res = "К.З.";
                    break;

                case State_SubLine.st_Ararm:
                    Res = "Тревога.";
                    break;
            }

            return Res;
        } // End Function State_SubLine_2_Str
        /* ------------------------------------------------------------------------- */
        public static System.Drawing.Color State_SubLine_2_Color(State_SubLine State)
        {
            // Black is the fallback for any State_SubLine value not listed below.
            System.Drawing.Color Res = System.Drawing.Color.Black;

            switch (State)
            {
                case State_SubLine.st_Normal:
                    Res = System.Drawing.Color.LimeGreen;
                    break;

                case State_SubLine.st_Break:
                    Res = System.Drawing.Color.DarkBlue;
                    break;

                case State_SubLine.st_Short:
                    Res = System.Drawing.Color.DeepPink;
                    break;

                case State_SubLine.st_Ararm:
                    Res = System.Drawing.Color.Red;
                    break;
            }

            return Res;
        } // End Function State_SubLine_2_Color
        /* ------------------------------------------------------------------------- */
    }
    // Класс БПКиПА
    public struct Data_BPKPA
    {
        // Base properties
        public const int Num_Ch = 2;

        /// <summary>
        /// Zero from the ID-only constructor, B1 from the EEPROM constructor.
        /// </summary>
        public byte Base_Adr;

        // Состояния
        public State_SubLine[] St_SubLine;
        public Type_Work_SubLine[] TW_SubLine;

        // Включение контроля шлейфа 1 и 2
        public bool[] SubLine_Enable;

        // Ful EEPROM
        public Object Full_EEPROM;

        /* -------------- БПКиПА 0x31 ------------------------------------------------ */
        public int Code_St_Power;               // новое состояние State_Power

        /* -------------- БПКиПА 0x32 ------------------------------------------------ */
        //Состояние выхода АВАРИЯ
        public State_SubLine St_Alarm_Out;
        //Защищающая линия КЗ
        public bool Protected_Line_Is_Short;
        //Перегрузка выхода АВАРИЯ
        public bool Alarm_Out_Value_Is_Overload;
        //Кнопочное отключение включено
        public bool But_Opening_Is_Enable;
        //Кнопка проверки включена
        public bool But_Test_Is_Enable;

        /* ------------------------------------------------------------------------- */

        // Class Constructor for BPKPA-ID
        public Data_BPKPA(UCD_Types.Re_Get_ID ID_Dev_Lite)
        {
            // Without an EEPROM reply the address is 0 and Full_EEPROM holds a boxed int 0.
            Base_Adr = 0;
            Full_EEPROM = 0;

            /* ------------------- BPKPA-ID адрес байты отличается от других ------------------------ */
            // Состояния
            TW_SubLine = new Type_Work_SubLine[Num_Ch];
            // Here a line type comes from ID4 bits 0-1 and its enable from bits 4-5, while the
            // EEPROM constructor reads B4 bits 2-3 and 6-7. The two layouts must be kept apart
            // when either constructor is changed.
            for (int i = 0; i < Num_Ch; i++)
                TW_SubLine[i] = (ID_Dev_Lite.ID4 & (0x01 << i)) == 0 ? Type_Work_SubLine.SubLine_NO : Type_Work_SubLine.SubLine_NC;

            // Включение контроля шлейфа 1 и 2
            SubLine_Enable = new bool[Num_Ch];
            for (int i = 0; i < Num_Ch; i++)
                SubLine_Enable[i] = (ID_Dev_Lite.ID4 & (0x01 << (4 + i))) == 0 ? false : true;

            // 2 бита на каждый шлейф начиная со 4 бита
            St_SubLine = new State_SubLine[Num_Ch];
            for (int i = 0; i < Num_Ch; i++)
            {
                int SubLine_N = ((ID_Dev_Lite.ID3 >> (4 + i * 2)) & 0x03);
                switch (SubLine_N)
                {
                    case 0:
                        St_SubLine[i] = State_SubLine.st_Normal;
                        break;
                    case 1:
                        St_SubLine[i] = State_SubLine.st_Break;
                        break;
                    case 2:
                        St_SubLine[i] = State_SubLine.st_Short;
                        break;
                    case 3:
                        St_SubLine[i] = State_SubLine.st_Ararm;
                        break;
                    default:
                        St_SubLine[i] = State_SubLine.st_Break;
                        break;
                }
            }
            /* ----------------- конец блока байтов -------------------------------------------------- */

            // Электропитания
            Code_St_Power = ((ID_Dev_Lite.ID3 >> 2) & 0x03);

            // Состояние выхода АВАРИЯ
            switch (ID_Dev_Lite.ID3 & 0x03)
            {
                // The alarm output reuses the line code table on ID3 bits 0-1. The ID2 flags that
                // follow are 0x08 for a short on the protected line, 0x04 for an overloaded alarm
                // output, 0x40 for button opening and 0x80 for the test button; other ID2 bits are
                // not read.
                case 0:
                    St_Alarm_Out = State_SubLine.st_Normal;
                    break;
                case 1:
                    St_Alarm_Out = State_SubLine.st_Break;
                    break;
                case 2:
                    St_Alarm_Out = State_SubLine.st_Short;
                    break;
                case 3:
                    St_Alarm_Out = State_SubLine.st_Ararm;
                    break;
                default:
                    St_Alarm_Out = State_SubLine.st_Break;
                    break;
            }
            //Защищающая линия КЗ
            Protected_Line_Is_Short = ((ID_Dev_Lite.ID2 & 0x08) == 0) ? false : true;
            //Перегрузка выхода АВАРИЯ
            Alarm_Out_Value_Is_Overload = ((ID_Dev_Lite.ID2 & 0x04) == 0) ? false : true;
            //Кнопочное отключение включено
            But_Opening_Is_Enable = ((ID_Dev_Lite.ID2 & 0x40) == 0) ? false : true;
            //Кнопка проверки включена
            But_Test_Is_Enable = ((ID_Dev_Lite.ID2 & 0x80) == 0) ? false : true;

        } // End Function Public Data_BPKPA()
        /* ------------------------------------------------------------------------- */

        // Class Constructor from USD-R
        public Data_BPKPA(UCD_Types.Re_Get_ID ID_Dev_Lite, UCD_Types.Re_Get_Ful_EEPROM Data_Ful_EEPROM)
        {
            // The EEPROM constructor takes the address from B1 and configuration from B4, while
            // all states, the power code and the ID2 flags are decoded from the ID reply exactly
            // as in the other constructor.
            Base_Adr = Data_Ful_EEPROM.B1;

            Full_EEPROM = Data_Ful_EEPROM;

            /* ------------------- BPKPA адрес байты отличается от других ------------------------ */
            // Состояния
            TW_SubLine = new Type_Work_SubLine[Num_Ch];
            for (int i = 0; i < Num_Ch; i++)
                TW_SubLine[i] = ((Data_Ful_EEPROM.B4 & (0x01 << (2 + i))) == 0) ? Type_Work_SubLine.SubLine_NO : Type_Work_SubLine.SubLine_NC;

            // Включение контроля шлейфа 1 и 2
            SubLine_Enable = new bool[Num_Ch];
            for (int i = 0; i < Num_Ch; i++)
                SubLine_Enable[i] = ((Data_Ful_EEPROM.B4 & (0x01 << (6 + i))) == 0) ? false : true;

            // 2 бита на каждый шлейф начиная со 4 бита
            St_SubLine = new State_SubLine[Num_Ch];
            for (int i = 0; i < Num_Ch; i++)
            {
                int SubLine_N = ((ID_Dev_Lite.ID3 >> (4 + i * 2)) & 0x03);
                switch (SubLine_N)
                {
                    case 0:
                        St_SubLine[i] = State_SubLine.st_Normal;
                        break;
                    case 1:
                        St_SubLine[i] = State_SubLine.st_Break;
                        break;
                    case 2:
                        St_SubLine[i] = State_SubLine.st_Short;
                        break;
                    case 3:
                        St_SubLine[i] = State_SubLine.st_Ararm;
                        break;
                    default:
                        St_SubLine[i] = State_SubLine.st_Break;
                        break;
                }
            }
            /* ----------------- конец блока байтов -------------------------------------------------- */

            // Электропитания
            Code_St_Power = ((ID_Dev_Lite.ID3 >> 2) & 0x03);

            // Состояние выхода АВАРИЯ
            switch (ID_Dev_Lite.ID3 & 0x03)
            {
                case 0:
                    St_Alarm_Out = State_SubLine.st_Normal;
                    break;
                case 1:
                    St_Alarm_Out = State_SubLine.st_Break;
                    break;
                case 2:
                    St_Alarm_Out = State_SubLine.st_Short;
                    break;
                case 3:
                    St_Alarm_Out = State_SubLine.st_Ararm;
                    break;
                default:
                    St_Alarm_Out = State_SubLine.st_Break;
                    break;
            }
            //Защищающая линия КЗ
            Protected_Line_Is_Short = ((ID_Dev_Lite.ID2 & 0x08) == 0) ? false : true;
            //Перегрузка выхода АВАРИЯ
            Alarm_Out_Value_Is_Overload = ((ID_Dev_Lite.ID2 & 0x04) == 0) ? false : true;
            //Кнопочное отключение включено
            But_Opening_Is_Enable = ((ID_Dev_Lite.ID2 & 0x40) == 0) ? false : true;
            //Кнопка проверки включена
            But_Test_Is_Enable = ((ID_Dev_Lite.ID2 & 0x80) == 0) ? false : true;

        } // End Function Public Data_BPKPA()
        /* ------------------------------------------------------------------------- */

        public static string State_Power_2_Str(int Code_State)
        {
            // Maps the two-bit power code taken from ID3 bits 2-3. Code 1 or 2 flags one supply
            // each and 3 flags both, and any value outside 0..3 gets a separate error label.
            string Res = "";

            switch (Code_State)
            {
                case 0:
                    Res = "Норма";
                    break;
                case 1:
                    Res = "Неисправность питания 1";
                    break;
                case 2:
                    Res = "Неисправность питания 2";
                    break;
                case 3:
                    Res = "Неисправность питания 1 и 2";
                    break;
                default:
                    Res = "Ошибка";
                    break;
            } // End Switch

            return Res;
        } // End Function State_Power_2_Str
        /* ------------------------------------------------------------------------- */
        public static System.Drawing.Color State_Power_2_Color(int Code_State)
        {
            // Only code 0 is green; every other code, including out-of-range ones, is red, so this
            // initial Black is never returned.
            System.Drawing.Color Res = System.Drawing.Color.Black;

            if (Code_State == 0)
                Res = System.Drawing.Color.LimeGreen;
            else
                Res = System.Drawing.Color.Red;

            return Res;
        } // End Function State_Power_2_Color
        /* ------------------------------------------------------------------------- */
    } // End Class Data_BPKPA
}
