using System;

namespace UCD_Win
{
    // Делегат для показа меню
    public delegate void Show_Menu(Int32 Win_Index);

    // Делегат для показа меню сервиса
    public delegate void Show_Service_Menu(object data, Int32 PrevWin);
}
