/*
 * Keeps the program's settings in static fields of ConfigParser and moves them to and from
 * persistent storage. Load_Config copies the saved application settings into those fields. The
 * CFG_Save_* methods write new values back to the settings and save them at once. Only
 * CFG_Save_SongEnable also updates its static field, so PortName, UCDPort_BaudRate and the menu
 * structs pick up other saved values only on the next Load_Config. Create_New_CFG_File separately
 * writes a default ini file beside the executable through the Win32 profile API, and CFG_Res_2_Str
 * turns CFG_Res results into Russian messages for display.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Windows;
using System.Windows.Forms;

namespace Config
{
    /// <summary>
    /// Класс для работы с ini файлом
    /// </summary>
    public class Win32
    {
        #region Визуальное сообщение
        /// <summary>
        /// Direct P/Invoke to the Windows message box. CharSet.Auto lets the runtime pick the
        /// Unicode entry point on current Windows, and the int result is the code of the button the
        /// user pressed.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int MessageBox(int hWnd, String text, String caption, uint type);
        #endregion

        #region Прототипы функций API Windows

        /// <summary>
        /// Win32 lookup of sKey in section sSection of the ini file sFile, falling back to sDefault
        /// when the key is absent; the int result is the number of characters copied.
        /// </summary>
        [DllImport("Kernel32.dll", CharSet = CharSet.Auto)]
        public static extern int GetPrivateProfileString(string sSection, string sKey, string sDefault, string sString, int iSize, string sFile);

        /// <summary>
        /// Creates the file, section or key as needed and returns false when the write fails; that
        /// false is the only failure signal Create_New_CFG_File checks.
        /// </summary>
        [DllImport("Kernel32.dll", CharSet = CharSet.Auto)]
        public static extern bool WritePrivateProfileString(string sSection, string sKey, string sString, string sFile);

        #endregion
    };

    /// <summary>
    /// Holds the loaded settings as static state shared by the whole program, so every caller sees
    /// the same values and no instance is passed around.
    /// </summary>
    static class ConfigParser
    {
        #region INI поля
#region главное
#region окно конфигурации COM порта
        /// <summary>
        /// Имя порта
        /// </summary>
        public static string PortName;
        /// <summary>
        /// Скорость порта
        /// </summary>
        public static int UCDPort_BaudRate;
#endregion
        /// <summary>
        /// Set by Load_Config and CFG_Save_SongEnable; the Sound class checks it before every beep.
        /// </summary>
        public static bool SongEnable;//Разрешение воспроизведения звуков
#endregion

#region меню "Поиск"
        /// <summary>
        /// Заполнение данными из INI файла
        /// </summary>
        public struct SearchMenuCFG
        {
            /// <summary>
            /// SearchMenuCFG has only static fields, so it acts as a named group: its values exist
            /// once per program, and an instance of the struct carries none of them. AdrStart and
            /// AdrEnd bound the searched address range, which the default ini file sets to 0 and
            /// 127.
            /// </summary>
            public static int AdrStart;
            public static int AdrEnd;
            public static bool StopInFirstSearch;
            public static bool ShowAllDev;
            public static bool Autoscroll;
        };
#endregion

#region меню "Диагностика"
        /// <summary>
        /// Заполнение данными из INI файла
        /// </summary>
        public struct DiagnosticsMenuCFG
        {
            /// <summary>
            /// Same static-only grouping as SearchMenuCFG, filled by Load_Config from the
            /// DiagnosticsMenu_* settings.
            /// </summary>
            public static int AdrStart;
            public static int AdrEnd;
            public static bool StopInFirstSearch;
            public static bool Autoscroll;
        };
#endregion

#region Вспомогательные переменные
        /// <summary>
        /// Информация об оборудовании
        /// </summary>
        public struct Info_Hardware
        {
            /// <summary>
            /// Data_Is_Valid tells whether Major, Minor and Soft_Ver hold a reading.
            /// Set_Info_Hardware raises it, while Reset_Info_Hardware and Load_Config clear it
            /// without zeroing the numbers, so readers must test the flag first.
            /// </summary>
            public static bool Data_Is_Valid;
            public static int Major, Minor, Soft_Ver;
        };
#endregion
        #endregion

        #region Имя файл конфигурации
        /// <summary>
        /// The leading backslash lets the name be appended straight to Application.StartupPath to
        /// form the full path of the file in the executable's folder.
        /// </summary>
        private const string Ini_Name = "\\Config_Ini.ini";
        #endregion



        #region Перевод результата работы модуля в строку
        /// <summary>
        /// Перевод результата работы модуля в строку
        /// </summary>
        /// <param name="Res">Результат для перевода</param>
        /// <returns>Строка</returns>
        public static string CFG_Res_2_Str(CFG_Res Res)
        {
            // Starts empty, so CFG_Ok, CFG_Load_Ok and any value not listed all produce an empty
            // string; callers can treat an empty result as nothing to show.
            string Out="";
            switch (Res)
            {
                case CFG_Res.CFG_File_Create_Err:
                    Out=("Ошибка при создании файла конфигурации");
                    break;
                case CFG_Res.CFG_File_Create_Def:
                    Out = ("Ошибка при создании файла конфигурации");
                    break;
                case CFG_Res.CFG_File_Open_Err:
                    Out = ("Ошибка при окрытии файла конфигурации");
                    break;
                case CFG_Res.CFG_Write_Err:
                    Out = ("Ошибка при попытке записи в файл конфигурации");
                    break;
                case CFG_Res.CFG_Read_Err:
                    Out = ("Ошибка при попытке чтения из файла конфигурации");
                    break;
                case CFG_Res.CFG_File_Exist_Err:
                    Out = ("Отсутствует файл конфигурации");
                    break;
                case CFG_Res.CFG_Ok:
                    break;
                case CFG_Res.CFG_Load_Ok:
                    break;
                default:
                    break;

            }
            return Out;
        }
        #endregion

        #region Вспомагательные функции
        /// <summary>
        /// создание начального .ini файла
        /// </summary>
        /// <returns>В случае успешных действий CFG_Ok</returns>
        public static CFG_Res Create_New_CFG_File()
        {

            string FilePath = Application.StartupPath + Ini_Name;// Полный путь до файла конфигурации
            CFG_Res Res = CFG_Res.CFG_Ok;

            #region Удяление файла если он есть
            // Any existing file is removed first, so the defaults below go into a fresh file
            // rather than being merged with old keys. A failed delete is recorded in Res and skips
            // all writing.
            if (File.Exists(FilePath))
            {
                try
                {
                    File.Delete(FilePath);
                }
                catch (Exception)
                {
                    Res = (CFG_Res.CFG_File_Create_Err);
                }
            }
            #endregion

            #region Создание главных настроек программы
            // Each write returns CFG_Write_Err on the first failure, which leaves a partly written
            // file holding only the keys written before the failing one.
            if (Res == CFG_Res.CFG_Ok)
            {
                #region Создание стартовых параметров порта
                if (!Win32.WritePrivateProfileString("PortConfig", "PortName", "COM1", FilePath))
                {
                    return CFG_Res.CFG_Write_Err;
                }
                // Ini files store only text, so Convert.ToString turns 9600 into "9600" and the
                // booleans below into "True" or "False".
                if (!Win32.WritePrivateProfileString("PortConfig", "BaudRate", Convert.ToString(9600), FilePath)) 
                {
                    return CFG_Res.CFG_Write_Err;
                }
                #endregion

                #region Создание стартовых настроек программы
                // This StopInFirstSearch sits under ProgramConfig and is separate from the
                // per-menu copies written to SearchMenuCFG and DiagnosticsMenuCFG below.
                if (!Win32.WritePrivateProfileString("ProgramConfig", "StopInFirstSearch", Convert.ToString(false), FilePath))
                {
                    return CFG_Res.CFG_Write_Err;
                }
                if (!Win32.WritePrivateProfileString("ProgramConfig", "SongEnable", Convert.ToString(true), FilePath))
                {
                    return CFG_Res.CFG_Write_Err;
                }
                #endregion
                #region Создание стартовых настроек меню "Поиск"
                // The default search range is addresses 0 through 127, the same as the diagnostics
                // defaults written next.
                if (!Win32.WritePrivateProfileString("SearchMenuCFG", "AdrStart", Convert.ToString(0), FilePath))
                {
                    return CFG_Res.CFG_Write_Err;
                }
                if (!Win32.WritePrivateProfileString("SearchMenuCFG", "AdrEnd", Convert.ToString(127), FilePath))
                {
                    return CFG_Res.CFG_Write_Err;
                }
                if (!Win32.WritePrivateProfileString("SearchMenuCFG", "StopInFirstSearch", Convert.ToString(false), FilePath))
                {
                    return CFG_Res.CFG_Write_Err;
                }
                if (!Win32.WritePrivateProfileString("SearchMenuCFG", "ShowAllDev", Convert.ToString(true), FilePath))
                {
                    return CFG_Res.CFG_Write_Err;
                }
                if (!Win32.WritePrivateProfileString("SearchMenuCFG", "Autoscroll", Convert.ToString(true), FilePath))
                {
                    return CFG_Res.CFG_Write_Err;
                }
                #endregion

                #region Создание стартовых настроек меню "Диагностика"
                if (!Win32.WritePrivateProfileString("DiagnosticsMenuCFG", "AdrStart", Convert.ToString(0), FilePath))
                {
                    return CFG_Res.CFG_Write_Err;
                }
                if (!Win32.WritePrivateProfileString("DiagnosticsMenuCFG", "AdrEnd", Convert.ToString(127), FilePath))
                {
                    return CFG_Res.CFG_Write_Err;
                }
                if (!Win32.WritePrivateProfileString("DiagnosticsMenuCFG", "StopInFirstSearch", Convert.ToString(false), FilePath))
                {
                    return CFG_Res.CFG_Write_Err;
                }
                if (!Win32.WritePrivateProfileString("DiagnosticsMenuCFG", "Autoscroll", Convert.ToString(true), FilePath))
                {
                    return CFG_Res.CFG_Write_Err;
                }
                #endregion
           }
            #endregion

            // Reaching this line means either every write succeeded and Res is still CFG_Ok, or
            // the delete failed and Res is CFG_File_Create_Err.
            return Res;
        }
    #endregion

        #region Модификация данных
        /// <summary>
        /// Загрузка данных
        /// </summary>
        /// <returns>В случае успешных действий CFG_Ok</returns>
        public static CFG_Res Load_Config()
        {
            // Reads the application settings object, not the ini file. Each value overwrites the
            // matching static field, so a repeat call discards any field changed in memory since
            // the last load.
            PortName = UCD_Win.Properties.Settings.Default.ComPortName;
            UCDPort_BaudRate= UCD_Win.Properties.Settings.Default.ComBaudRate;
            SongEnable = UCD_Win.Properties.Settings.Default.SongEnable;

            //Меню "Поиск"
            SearchMenuCFG.AdrStart = UCD_Win.Properties.Settings.Default.SearchMenu_AdrStart;
            SearchMenuCFG.AdrEnd = UCD_Win.Properties.Settings.Default.SearchMenu_AdrEnd;
            SearchMenuCFG.StopInFirstSearch = UCD_Win.Properties.Settings.Default.SearchMenu_StopInFirstSearch;
            SearchMenuCFG.ShowAllDev = UCD_Win.Properties.Settings.Default.SearchMenu_ShowAllDev;
            SearchMenuCFG.Autoscroll = UCD_Win.Properties.Settings.Default.SearchMenu_Autoscroll;


            //Меню "Диагностика"
            DiagnosticsMenuCFG.AdrStart = UCD_Win.Properties.Settings.Default.DiagnosticsMenu_AdrStart;
            DiagnosticsMenuCFG.AdrEnd = UCD_Win.Properties.Settings.Default.DiagnosticsMenu_AdrEnd;
            DiagnosticsMenuCFG.Autoscroll = UCD_Win.Properties.Settings.Default.DiagnosticsMenu_Autoscroll;
            DiagnosticsMenuCFG.StopInFirstSearch = UCD_Win.Properties.Settings.Default.DiagnosticsMenu_StopInFirstSearch;

            //Вспомогательные переменные
            Info_Hardware.Data_Is_Valid=false;

            // Always reports CFG_Load_Ok; an exception from the settings object is not caught here
            // and reaches the caller.
            return CFG_Res.CFG_Load_Ok;
        }

        #region Настройки окна порт
        /// <summary>
        /// Запись имени порта в конфигурацию
        /// </summary>
        /// <param name="Name">Имя порта (напрмер COM1)</param>
        /// <returns>В случае успешных действий CFG_Ok</returns>
        public static CFG_Res CFG_Save_Port_Name(string Name)
        {
            CFG_Res Res=CFG_Res.CFG_Ok;

            #region Запись в конфигурацию
            // Only the stored setting changes; the static PortName keeps its old value until
            // Load_Config runs again.
            UCD_Win.Properties.Settings.Default.ComPortName= Name;
            // Save persists every pending settings change, not just this one, so values set
            // elsewhere but not yet saved are written too.
            UCD_Win.Properties.Settings.Default.Save();
            #endregion

            // Res is never changed, so the method always returns CFG_Ok; a failing Save throws
            // instead of returning an error code.
            return Res;
        }

        /// <summary>
        /// Запись скорости порта в конфигурацию
        /// </summary>
        /// <param name="BaudRate">Скорость порта (например 9600)</param>
        /// <returns>В случае успешных действий CFG_Ok</returns>
        public static CFG_Res CFG_Save_Port_BaudRate(int BaudRate)
        {
            CFG_Res Res = CFG_Res.CFG_Ok;

            #region Запись в конфигурацию
            // Same pattern as CFG_Save_Port_Name: the in-memory UCDPort_BaudRate is left
            // unchanged.
            UCD_Win.Properties.Settings.Default.ComBaudRate= BaudRate;
            UCD_Win.Properties.Settings.Default.Save();
            #endregion

            return Res;
        }
        /// <summary>
        /// Запись настроек COM порта
        /// </summary>
        /// <param name="Name">Имя порта (напрмер COM1)</param>
        /// <param name="BaudRate">Скорость порта (например 9600)</param>
        /// <returns>В случае успешных действий CFG_Ok</returns>
        public static CFG_Res CFG_Save_Config_Port(string Name, int BaudRate)
        {
            CFG_Res Res = CFG_Res.CFG_Ok;

            #region Запись в конфигурацию
            UCD_Win.Properties.Settings.Default.ComPortName = Name;
            UCD_Win.Properties.Settings.Default.ComBaudRate = BaudRate;
            // Both values are set before one Save, so they are stored together rather than in two
            // separate saves as the single-value methods would do.
            UCD_Win.Properties.Settings.Default.Save();
            #endregion

            return Res;
        }
        #endregion

        #region Настройки меню "Поиск"
        /// <summary>
        /// Сохранение настроек меню "Поиск"
        /// </summary>
        /// <param name="Start_Adr">Начальный адрес для поиска</param>
        /// <param name="End_Adr">Конечный адрес для поиска</param>
        /// <param name="StopInFirstSearch">Закончить поиск в случае обнаружение утсройства</param>
        /// <param name="ShowAllDev">Показывать все адреса</param>
        /// <param name="ListAutoscroll">Автоматически прокручивать список</param>
        /// <returns>В случае успешных действий CFG_Ok</returns>
        public static CFG_Res CFG_Save_SearchMenu(Int16 Start_Adr, Int16 End_Adr, bool StopInFirstSearch, bool ShowAllDev, bool ListAutoscroll)
        {
            // Start_Adr and End_Adr are stored as given, so keeping Start_Adr at or below End_Adr
            // is up to the caller.
            CFG_Res Res = CFG_Res.CFG_Ok;

            #region Запись в конфигурацию
            //Начальный адрес для поиска
            UCD_Win.Properties.Settings.Default.SearchMenu_AdrStart=Start_Adr;
            //Конечный адрес для поиска
            UCD_Win.Properties.Settings.Default.SearchMenu_AdrEnd = End_Adr;
            //Закончить поиск в случае обнаружение утсройства
            UCD_Win.Properties.Settings.Default.SearchMenu_StopInFirstSearch = StopInFirstSearch;
            //Показывать все адреса
            UCD_Win.Properties.Settings.Default.SearchMenu_ShowAllDev = ShowAllDev;
            //Автоматически прокручивать список
            UCD_Win.Properties.Settings.Default.SearchMenu_Autoscroll = ListAutoscroll;
            // One Save covers all five values, so they persist as a set; SearchMenuCFG itself is
            // refreshed only by Load_Config.
            UCD_Win.Properties.Settings.Default.Save();
            
            #endregion


            return Res;
        }
        #endregion

        #region Настройки меню "Диагностика"
        /// <summary>
        /// Сохранение настроек меню "Диагностика"
        /// </summary>
        /// <param name="Start_Adr">Начальный адрес для поиска</param>
        /// <param name="End_Adr">Конечный адрес для поиска</param>
        /// <param name="StopInFirstSearch">Закончить поиск в случае обнаружение утсройства</param>
        /// <param name="ListAutoscroll">Автоматически прокручивать список</param>
        /// <returns>В случае успешных действий CFG_Ok</returns>
        public static CFG_Res CFG_Save_DiagnosticsMenu(Int16 Start_Adr, Int16 End_Adr, bool StopInFirstSearch, bool ListAutoscroll)
        {
            #region Запись в конфигурацию
            //Начальный адрес для поиска
            UCD_Win.Properties.Settings.Default.DiagnosticsMenu_AdrStart = Start_Adr;
            //Конечный адрес для поиска
            UCD_Win.Properties.Settings.Default.DiagnosticsMenu_AdrEnd= End_Adr;
            //Закончить поиск в случае обнаружение утсройства
            UCD_Win.Properties.Settings.Default.DiagnosticsMenu_StopInFirstSearch = StopInFirstSearch;
            //Автоматически прокручивать список
            UCD_Win.Properties.Settings.Default.DiagnosticsMenu_Autoscroll = ListAutoscroll;
            // Writes the four diagnostics values in one Save; DiagnosticsMenuCFG keeps its
            // previous values until the next Load_Config.
            UCD_Win.Properties.Settings.Default.Save();
            #endregion


            return CFG_Res.CFG_Ok;
        }
        #endregion

        #region Настройки Песни
        /// <summary>
        /// Сохранение настроек Песни
        /// </summary>
        /// <param name="Data">Разрешение воспроизведения звуков</param>
        /// <returns>В случае успешных действий CFG_Ok</returns>
        public static CFG_Res CFG_Save_SongEnable (bool Data)
        {
            // SongEnable, the field Sound reads, is updated too, so the change takes effect at once.
            SongEnable = Data;
            // The stored setting gets the same value as the in-memory field, so the next
            // Load_Config reads back what was just set.
            UCD_Win.Properties.Settings.Default.SongEnable = Data;
            UCD_Win.Properties.Settings.Default.Save();

            return CFG_Res.CFG_Ok;
        }
        #endregion
        #endregion

        #region Вспомогательные дейсвия
        /// <summary>
        /// The three numbers are written before Data_Is_Valid is set true, so the flag is raised
        /// last, once all of them come from the same call.
        /// </summary>
        public static void Set_Info_Hardware(int Major, int Minor, int Soft_Ver)
        {
            Info_Hardware.Major=Major;
            Info_Hardware.Minor=Minor;
            Info_Hardware.Soft_Ver=Soft_Ver;
            Info_Hardware.Data_Is_Valid=true;
        }

        /// <summary>
        /// Only lowers the flag; the old numbers stay in Info_Hardware and must be treated as
        /// stale.
        /// </summary>
        public static void Reset_Info_Hardware()
        {
            Info_Hardware.Data_Is_Valid=false;
        }
        #endregion
    }
}
