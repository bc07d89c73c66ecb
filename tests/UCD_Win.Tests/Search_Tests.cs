/*
 * Drives the search screen against a Line's port, reaching private controls by name through UI.Get
 * and private handlers through reflection, all inside UI.Run. Each test sets the address range and
 * the two check boxes, presses StartStopBut, and then waits on the port's scan-thread flag or on
 * the table before it asserts. The Scan helper bundles the setup and waits until the scan thread
 * has stopped, Rows reads the address column, and Call invokes a handler by its name. The timeout
 * test holds the port's mutex from another thread so that the scan's wait for it runs out.
 */
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

using Config;
using UCD_Win.Menu;

namespace UCD_Win.Tests
{
    /// <summary>
    /// Поиск: опрос линии, "показывать все", остановка на первом, отмена, ошибка порта,
    /// определение типов и переход в Сервис (работы 3, 4, 5)
    /// </summary>
    public class Search_Tests
    {
        /// <summary>
        /// The range is 0..15 with show-all on and no early stop, so the table should hold 16 rows,
        /// one per address, including the empty ones.
        /// </summary>
        [Fact]
        public void Line_Scan_Lists_Each_Address_With_State_Then_Type()
        {
            using (Line L = new Line())
            {
                UI.Run(() =>
                {
                    // The service callback does nothing here because this test never opens a row.
                    Search_Menu S = new Search_Menu(L.Port, (d, p) => { });
                    S.Show();
                    UI.Get<AdrEditor>(S, "StartAdrVal").Value = 0;
                    UI.Get<AdrEditor>(S, "EndAdrVal").Value = 15;
                    UI.Get<CheckBox>(S, "ShowAllDev").Checked = true;
                    UI.Get<CheckBox>(S, "Stop_when_finds").Checked = false;
                    ListView Table = UI.Get<ListView>(S, "Data_Dev_Line_Table");

                    UI.Get<Button>(S, "StartStopBut").PerformClick();
                    // Both conditions must hold together: all 16 rows exist and the scan thread
                    // has stopped.
                    UI.Wait(() => Table.Items.Count == 16 && !L.Port.Get_State_ScanLine_Thread());
                    // The type column (SubItems[1]) fills after the state column, so the test
                    // waits on rows 3 and 12 before it reads any type text.
                    UI.Wait(() => Table.Items[3].SubItems[1].Text != "" && Table.Items[12].SubItems[1].Text != "");

                    // The range starts at 0 and every address is listed, so a row's index equals
                    // its address, for example Items[3] is address 3.
                    Assert.Equal("3", Table.Items[3].Text);
                    Assert.Equal("Норма", Table.Items[3].SubItems[2].Text);
                    Assert.Equal("Пожар", Table.Items[5].SubItems[2].Text);
                    // Only the state cell of the alarm row is checked for colour.
                    Assert.Equal(Color.Red, Table.Items[5].SubItems[2].ForeColor);
                    Assert.Equal("Неисправность", Table.Items[12].SubItems[2].Text);
                    Assert.Equal("Не подключено", Table.Items[4].SubItems[2].Text);
                    Assert.Equal("Дымовой", Table.Items[3].SubItems[1].Text);
                    Assert.Equal("Пламени", Table.Items[12].SubItems[1].Text);
                    S.Close();
                });
            }
        }

        [Fact]
        public void Show_All_Hides_Empty_Addresses_And_Stop_On_First_Found_Ends_The_Scan()
        {
            using (Line L = new Line())
            {
                UI.Run(() =>
                {
                    Search_Menu S = new Search_Menu(L.Port, (d, p) => { });
                    S.Show();
                    CheckBox All = UI.Get<CheckBox>(S, "ShowAllDev");
                    ListView Table = UI.Get<ListView>(S, "Data_Dev_Line_Table");
                    // Show-all is turned off before the first scan, so only addresses with a
                    // device are listed.
                    All.Checked = false;

                    // Scanning 0..15 without early stop is expected to find six devices.
                    Scan(S, L, 0, 15, false);
                    Assert.Equal(new[] { "3", "5", "8", "10", "12", "14" }, Rows(Table));
                    // Toggling show-all after the scan changes the row count without a new scan:
                    // 16 rows with it on, 6 with it off.
                    All.Checked = true;
                    Assert.Equal(16, Table.Items.Count);
                    All.Checked = false;
                    Assert.Equal(6, Table.Items.Count);

                    // From 4 with stop-on-first, address 4 is empty and 5 is the first device
                    // found, so the scan ends with one row.
                    Scan(S, L, 4, 15, true);
                    Assert.Equal(new[] { "5" }, Rows(Table));
                    S.Close();
                });
            }
        }

        [Fact]
        public void F3_Stops_A_Running_Scan_And_A_Row_Opens_Service_For_Its_Address()
        {
            using (Line L = new Line())
            {
                UI.Run(() =>
                {
                    // -1 marks that the service callback has not been called yet.
                    int Adr = -1, Prev = -1;
                    // The callback records the address and the second argument it receives.
                    Search_Menu S = new Search_Menu(L.Port, (d, p) => { Adr = (int)d; Prev = p; });
                    S.Show();
                    UI.Get<CheckBox>(S, "ShowAllDev").Checked = true;
                    UI.Get<CheckBox>(S, "Stop_when_finds").Checked = false;
                    UI.Get<AdrEditor>(S, "EndAdrVal").Value = 127;
                    UI.Get<AdrEditor>(S, "StartAdrVal").Value = 3;
                    ListView Table = UI.Get<ListView>(S, "Data_Dev_Line_Table");

                    // The range 3..127 is wide enough that the scan is still running when F3
                    // arrives.
                    UI.Get<Button>(S, "StartStopBut").PerformClick();
                    UI.Wait(() => Table.Items.Count > 0);
                    // F3 is delivered by invoking the private KeyUp handler directly, with the
                    // form as sender.
                    Call(S, "Search_Menu_KeyUp", new KeyEventArgs(Keys.F3));
                    UI.Wait(() => !L.Port.Get_State_ScanLine_Thread());
                    // The scan stopped before reaching all 125 addresses; at least the first row
                    // exists.
                    Assert.InRange(Table.Items.Count, 1, 100);

                    // With show-all on and the range starting at 3, row 0 is address 3.
                    Table.Items[0].Selected = true;
                    Assert.True(Table.Focused);
                    // Enter on the focused table with the row selected should open Service for
                    // address 3.
                    Call(S, "Search_Menu_KeyUp", new KeyEventArgs(Keys.Return));
                    Assert.Equal(3, Adr);
                    // The second callback argument is expected to be 1 for both Enter and a double
                    // click.
                    Assert.Equal(1, Prev);
                    Adr = Prev = -1;
                    // A left double click at (5,5) goes straight to the private handler and opens
                    // the same row.
                    Call(S, "Data_Dev_Line_Table_MouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));
                    Assert.Equal(3, Adr);
                    Assert.Equal(1, Prev);
                    // Opening Service did not start a new scan.
                    Assert.False(L.Port.Get_State_ScanLine_Thread());
                    S.Close();
                });
            }
        }

        [Fact]
        public void Port_Held_Past_Its_Timeout_Shows_The_Timeout_Message()
        {
            using (Line L = new Line())
            using (ManualResetEvent Held = new ManualResetEvent(false), Release = new ManualResetEvent(false))
            {
                // Port_Mutex is the port's private mutex, read by reflection.
                Mutex Port_Mutex = UI.Get<Mutex>(L.Port, "Port_Mutex");
                // The holder thread takes the mutex, signals Held, and keeps the mutex until
                // Release is set.
                Thread Holder = new Thread(() => { Port_Mutex.WaitOne(); Held.Set(); Release.WaitOne(); Port_Mutex.ReleaseMutex(); });
                Holder.Start();
                // The UI thread waits for Held so that the mutex is already owned when the scan
                // starts.
                Held.WaitOne();
                try
                {
                    UI.Run(() =>
                    {
                        Search_Menu S = new Search_Menu(L.Port, (d, p) => { });
                        S.Show();
                        // Modal_Text returns the text of the message box the click raises.
                        string Text = UI.Modal_Text(() => UI.Get<Button>(S, "StartStopBut").PerformClick());
                        Assert.Equal("Вышел таймаут ожидания", Text);
                        // The scan thread must still end after its wait runs out.
                        UI.Wait(() => !L.Port.Get_State_ScanLine_Thread());
                        S.Close();
                    });
                }
                finally
                {
                    // Release lets the holder free the mutex on its own thread, since a mutex must
                    // be released by the thread that owns it; Join waits for that before the Line
                    // is disposed.
                    Release.Set();
                    Holder.Join();
                }
            }
        }

        /// <summary>
        /// Scan sets the range and the stop flag, presses start and returns only once the scan
        /// thread reports it has stopped.
        /// </summary>
        static void Scan(Search_Menu S, Line L, int From, int To, bool Stop_First)
        {
            UI.Get<AdrEditor>(S, "EndAdrVal").Value = To;
            UI.Get<AdrEditor>(S, "StartAdrVal").Value = From;
            UI.Get<CheckBox>(S, "Stop_when_finds").Checked = Stop_First;
            UI.Get<Button>(S, "StartStopBut").PerformClick();
            UI.Wait(() => !L.Port.Get_State_ScanLine_Thread());
        }

        static string[] Rows(ListView Table)
        {
            // Reads the first column of each row, in table order.
            return Table.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        static void Call(Form F, string Handler, System.EventArgs E)
        {
            // Looks up a private instance handler by name and invokes it as an event with the form
            // as sender; a wrong name makes GetMethod return null, so Invoke throws.
            F.GetType().GetMethod(Handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(F, new object[] { F, E });
        }
    }
}
