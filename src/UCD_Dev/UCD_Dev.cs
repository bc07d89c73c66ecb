#region ENUMS

namespace UCD_Dev
{
    /// <summary>
    /// st_Unknow is 0, so a default StateDevice reads as unknown.
    /// </summary>
    public enum StateDevice
    {
        st_Unknow,
        st_UnConnect,
        st_Normal,
        st_Err,
        st_Alarm
    }
    /// <summary>
    /// st_Normal is 0 here too, but it is distinct from StateDevice.st_Normal despite the shared
    /// name.
    /// </summary>
    public enum State_BKA
    {
        st_Normal,
        st_Error,
        st_Break_Power,
        st_Run
    }
    public enum State_SubLine
    {
        st_Normal,
        st_Break,
        st_Short,
        st_Ararm,       // Короткое замыкание с землей
    }
    /// <summary>
    /// Values are implicit and follow declaration order, matching the numbers in the member
    /// comments (td_BSK is 11); inserting or reordering shifts every later code.
    /// </summary>
    public enum TypeDevice
    {
        td_Unknow,          // 0. Неизвестный датчик
        td_UnConnect,       // 1. Устройство не подключено

        td_IPDOTA,          // 2 - ИПДОТА    ( Д С  персонала онкотифоиздательности =1  

        td_IPTMA,           // 3 - ИПТМА    ( Т М датчик тепловой максимупьный (диффер)      
        td_IPTMDA,          // 4 - ИПТМДА   ( Т А датчик тепловой максимально-дифференц.выезд)

        td_IPPA,            // 5 - ИППА     ( Д П датчик пламенный 

        td_IPRA_NC,         // 6 - ИПРА-5-1 ( Д Д датчик дыма=d НО
        td_IPRA_NO,         // 7 - ИПРА-5-2 ( Д Д датчик дыма=d НЗ

        td_BPKPA,           // 8 - БПКПА ( Блок пускозащитный промысловой  вибрации )
        td_BKA,             // 9 - БКА   ( Блок контроля автоматическими огнетушителями)
        td_BSA,             // 10 - БСА   ( Оповещатель ЗВУКОВОЙ адресный)
        td_BSK,             // 11 - БСК   ( Оповещатель светозвуковой адресный) 
    }
    /// <summary>
    /// SubLine_NO is 0, the default.
    /// </summary>
    public enum Type_Work_SubLine
    {
        SubLine_NO,
        SubLine_NC,
    }
}
#endregion
