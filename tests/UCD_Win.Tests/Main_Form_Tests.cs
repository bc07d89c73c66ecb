/*
 * Checks Main_Form as the program starts it: Start writes the port path and baud rate to the saved
 * settings before the constructor reads them. Each test first closes the UCDPort that Line opened,
 * so the form opens the stub line's path itself. The tests cover reporting a port that fails to
 * open, moving between the menu and the screens with buttons and keys, cancelling a running scan
 * on leaving Search, and saving screen settings on close so a new Main_Form reads them back.
 * Everything runs on the shared UI thread through UI.Run.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

using UCD_Port;
using UCD_Win.Menu;

namespace UCD_Win.Tests
{
    /// <summary>
    /// Главное окно: запуск с сохранённым портом, переходы между экранами, сохранение настроек
    /// экранов при закрытии (работы 1, 2, 5, 14)
    /// </summary>
    public class Main_Form_Tests
    {
        [Fact]
        public void Start_Opens_The_Saved_Port_Or_Reports_It_And_Stays_Usable()
        {
            using (Line L = new Line())
            {
                // Line's own UCDPort holds the stub's end of the line. Closing it lets the form's
                // Port_UCD open the same path.
                L.Port.Close();
                UI.Run(() =>
                {
                    Main_Form F = Start(L.Port_Path);
                    // A successful open shows no modal within one second. The stub answers the
                    // version request with major version 2.
                    Assert.Equal("", UI.Modal_Text(() => F.Show(), 1));
                    UCD_Types.Re_Get_Version Version = new UCD_Types.Re_Get_Version();
                    Assert.Equal(Err_com_port.Err_No, UI.Get<UCDPort>(F, "Port_UCD").Get_Version_BPI(ref Version));
                    Assert.Equal(2, Version.Major);
                    Assert.True(UI.Get<Panel>(F, "Menu_Panel").Visible);
                    F.Close();

                    // The open error is stored in Open_Err by the constructor but reported only
                    // when the form is shown. The menu and the Search button must still work
                    // afterwards.
                    F = Start("/tmp/ucd_no_such_port");
                    Assert.Equal(Err_com_port.Err_Open, UI.Get<Err_com_port>(F, "Open_Err"));
                    Assert.Contains(UCDPort.Code_Err_2_Str(Err_com_port.Err_Open), UI.Modal_Text(() => F.Show()));
                    Assert.True(UI.Get<Panel>(F, "Menu_Panel").Visible);
                    UI.Get<Button>(F, "Search_But").PerformClick();
                    Assert.True(UI.Get<Search_Menu>(F, "Search").Visible);
                    F.Close();
                });
            }
        }

        [Fact]
        public void Menu_Buttons_Show_Each_Screen_And_Keys_Lead_Back_Stopping_Its_Worker()
        {
            using (Line L = new Line())
            {
                L.Port.Close();
                UI.Run(() =>
                {
                    Main_Form F = Start(L.Port_Path);
                    F.Show();
                    Panel Menu = UI.Get<Panel>(F, "Menu_Panel");
                    // Each menu button's Tag is the index of its screen in Screens.
                    Form[] Screens = UI.Get<Form[]>(F, "Screens");
                    Search_Menu Search = (Search_Menu)Screens[1];
                    foreach (string Name in new[] { "Search_But", "Diagnostics_But", "Service_But", "Settings_But" })
                    {
                        Button B = UI.Get<Button>(F, Name);
                        Form Screen = Screens[Convert.ToInt32(B.Tag)];
                        B.PerformClick();
                        Assert.True(Screen.Visible && !Menu.Visible, Name);
                        // Diagnostics and Service react to Escape in their KeyUp handlers, so
                        // those handlers are invoked directly. The other screens receive a
                        // key-down through Press.
                        if (Screen is Diagnostics_Menu || Screen is Service_Menu)
                            Key_Up(Screen, Keys.Escape);
                        else
                            Press(Screen, Keys.Escape);
                        Assert.True(Menu.Visible && !Screen.Visible, Name);
                    }

                    // Backspace in an address field edits it; elsewhere it leads back
                    UI.Get<Button>(F, "Search_But").PerformClick();
                    AdrEditor Start_Adr = UI.Get<AdrEditor>(Search, "StartAdrVal");
                    ListView Table = UI.Get<ListView>(Search, "Data_Dev_Line_Table");
                    // With the address editor active, Backspace stays in the editor and Search
                    // stays visible. With the table active, Backspace leads back to the menu.
                    Search.ActiveControl = Start_Adr;
                    Press(Start_Adr, Keys.Back);
                    Assert.True(Search.Visible);
                    Search.ActiveControl = Table;
                    Press(Table, Keys.Back);
                    Assert.True(Menu.Visible && !Search.Visible);

                    // Leaving Search stops its scan before the end of the line
                    UI.Get<Button>(F, "Search_But").PerformClick();
                    // ShowAllDev without a stop makes a 0..127 scan add rows as it goes. The test
                    // waits for the first row before pressing Escape.
                    UI.Get<CheckBox>(Search, "ShowAllDev").Checked = true;
                    UI.Get<CheckBox>(Search, "Stop_when_finds").Checked = false;
                    UI.Get<AdrEditor>(Search, "EndAdrVal").Value = 127;
                    Start_Adr.Value = 0;
                    UCDPort Port = UI.Get<UCDPort>(F, "Port_UCD");
                    UI.Get<Button>(Search, "StartStopBut").PerformClick();
                    UI.Wait(() => Table.Items.Count > 0);
                    Press(Table, Keys.Escape);
                    // Escape must stop the port's scan thread, not just hide the screen. The check
                    // expects at most 100 rows for a 128-address range, so the scan was cut short.
                    UI.Wait(() => !Port.Get_State_ScanLine_Thread());
                    Assert.InRange(Table.Items.Count, 1, 100);

                    // Show_Service_Menu opens Screens[3] and sets its current address to the first
                    // argument, here 3.
                    F.Show_Service_Menu(3, 1);
                    Assert.True(Screens[3].Visible && !Menu.Visible);
                    Assert.Equal(3, UI.Get<AdrEditor>(Screens[3], "CurAdrVal").Value);
                    Key_Up(Screens[3], Keys.Escape);
                    Assert.True(Menu.Visible);
                    F.Close();
                });
            }
        }

        [Fact]
        public void Screen_Settings_Saved_On_Closing_Come_Back_At_The_Next_Start()
        {
            using (Line L = new Line())
            {
                L.Port.Close();
                UI.Run(() =>
                {
                    Main_Form F = Start(L.Port_Path);
                    F.Show();
                    // Flag is the opposite of the saved ShowAllDev value, so the values read after
                    // the restart differ from the ones in force before the change.
                    bool Flag = !Properties.Settings.Default.SearchMenu_ShowAllDev;
                    UI.Get<Button>(F, "Search_But").PerformClick();
                    Search_Menu Search = UI.Get<Search_Menu>(F, "Search");
                    UI.Get<AdrEditor>(Search, "EndAdrVal").Value = 42;
                    UI.Get<AdrEditor>(Search, "StartAdrVal").Value = 7;
                    foreach (string Box in new[] { "ShowAllDev", "Stop_when_finds", "Autoscroll" })
                        UI.Get<CheckBox>(Search, Box).Checked = Flag;
                    // Show_Menu(0) returns to the menu panel before the Diagnostics button is
                    // used.
                    F.Show_Menu(0);
                    UI.Get<Button>(F, "Diagnostics_But").PerformClick();
                    Diagnostics_Menu Diagnostics = UI.Get<Diagnostics_Menu>(F, "Diagnostics");
                    UI.Get<AdrEditor>(Diagnostics, "EndAdrVal").Value = 33;
                    UI.Get<AdrEditor>(Diagnostics, "StartAdrVal").Value = 9;
                    foreach (string Box in new[] { "Stop_when_finds", "Autoscroll" })
                        UI.Get<CheckBox>(Diagnostics, Box).Checked = Flag;
                    // Closing the form saves the screens' settings. The second Start builds a new
                    // Main_Form that must load them again.
                    F.Close();

                    F = Start(L.Port_Path);
                    F.Show();
                    Search = UI.Get<Search_Menu>(F, "Search");
                    Diagnostics = UI.Get<Diagnostics_Menu>(F, "Diagnostics");
                    // The AdrEditor values are compared as long, in the order Search start and
                    // end, then Diagnostics start and end.
                    Assert.Equal(new long[] { 7, 42, 9, 33 }, new[] {
                        UI.Get<AdrEditor>(Search, "StartAdrVal").Value, UI.Get<AdrEditor>(Search, "EndAdrVal").Value,
                        UI.Get<AdrEditor>(Diagnostics, "StartAdrVal").Value, UI.Get<AdrEditor>(Diagnostics, "EndAdrVal").Value });
                    foreach (string Box in new[] { "ShowAllDev", "Stop_when_finds", "Autoscroll" })
                        Assert.Equal(Flag, UI.Get<CheckBox>(Search, Box).Checked);
                    foreach (string Box in new[] { "Stop_when_finds", "Autoscroll" })
                        Assert.Equal(Flag, UI.Get<CheckBox>(Diagnostics, Box).Checked);
                    F.Close();
                });
            }
        }

        /// <summary>
        /// The program's start with this port saved
        /// </summary>
        static Main_Form Start(string Port_Path)
        {
            // These are written before the constructor because it opens the port from them and
            // records any failure in Open_Err.
            Properties.Settings.Default.ComPortName = Port_Path;
            Properties.Settings.Default.ComBaudRate = 9600;
            return new Main_Form();
        }

        /// <summary>
        /// A key as the message loop hands it on: to the control's PreProcessMessage, whose
        /// ProcessCmdKey goes up through the screen to Main_Form
        /// </summary>
        static void Press(Control C, Keys K)
        {
            // 0x0100 is WM_KEYDOWN, and the key code goes in wParam. PreProcessMessage hands it to
            // ProcessCmdKey, as the message loop would.
            Message M = Message.Create(C.Handle, 0x0100, (IntPtr)(int)K, IntPtr.Zero);
            C.PreProcessMessage(ref M);
        }

        static void Key_Up(Form Screen, Keys K)
        {
            // The handler name is built from the screen's type name plus "_KeyUp". The screen
            // itself is passed as the sender.
            Screen.GetType().GetMethod(Screen.GetType().Name + "_KeyUp", BindingFlags.NonPublic | BindingFlags.Instance)
                  .Invoke(Screen, new object[] { Screen, new KeyEventArgs(K) });
        }
    }
}
