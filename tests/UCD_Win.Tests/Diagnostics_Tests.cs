/*
 * Drives Diagnostics_Menu over the stub line that Line opens, reading and setting its private
 * controls through UI.Get. Scan fills the address range, starts the scan with the same button the
 * user clicks, and waits until the BackgroundWorker goes idle. The tests then read the ListView,
 * whose groups carry the address in Tag. Rows flattens one group into strings with cells joined by
 * '|'. Together they cover one group per polled address, stop on first found, the two clipboard
 * commands, and the double-click that calls the Show_Service_Menu delegate passed in.
 */
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

using UCD_Win.Menu;

namespace UCD_Win.Tests
{
    /// <summary>
    /// Диагностика: опрос диапазона адресов группами, копирование в буфер обмена, переход в
    /// Сервис (работы 6, 7, 5)
    /// </summary>
    public class Diagnostics_Tests
    {
        /// <summary>
        /// Diagnostics screen as Main_Form builds it, after a finished scan of Start..End
        /// </summary>
        static Diagnostics_Menu Scan(Line L, int Start, int End, bool Stop_On_First, Show_Service_Menu Open)
        {
            // Open is the delegate the double-click handler calls. The third argument is a
            // callback that does nothing here.
            Diagnostics_Menu D = new Diagnostics_Menu(L.Port, Open, i => { });
            D.Show();
            UI.Get<AdrEditor>(D, "StartAdrVal").Value = Start;
            UI.Get<AdrEditor>(D, "EndAdrVal").Value = End;
            UI.Get<CheckBox>(D, "Stop_when_finds").Checked = Stop_On_First;
            UI.Get<Button>(D, "StartStopBut").PerformClick();
            BackgroundWorker Worker = UI.Get<BackgroundWorker>(D, "Thread_Diagnostics");
            // The wait runs inside a Box_Guard that is disposed once the worker stops being busy.
            // UI.Run fails after two minutes if this never happens.
            using (Box_Guard Guard = new Box_Guard())
            {
                Guard.Wait(() => !Worker.IsBusy, "the scan ends");
            }
            return D;
        }

        /// <summary>
        /// Rows of the group of one address, cells split by '|'
        /// </summary>
        static string[] Rows(ListView Table, int Adr)
        {
            // Each group's Tag must hold a boxed int address, or the cast throws. Every item
            // becomes one string, so the assertions can compare whole rows.
            return Table.Items.Cast<ListViewItem>().Where(i => (int)i.Group.Tag == Adr)
                .Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToArray();
        }

        [Fact]
        public void Scan_Makes_A_Group_Per_Address_With_Currents_State_And_The_Types_Rows()
        {
            using (Line L = new Line())
            {
                UI.Run(() =>
                {
                    Diagnostics_Menu D = Scan(L, 3, 10, false, (d, p) => { });
                    ListView Table = UI.Get<ListView>(D, "Data_Dev_Line_Table");

                    // Every address in 3..10 gets a group in ascending order, including addresses
                    // that did not answer.
                    Assert.Equal(new object[] { 3, 4, 5, 6, 7, 8, 9, 10 },
                                 Table.Groups.Cast<ListViewGroup>().Select(g => g.Tag).ToArray());
                    Assert.Equal("Адрес 3 [ИПДОТА], Ревизия: 3 Статус: 00h", Table.Groups[0].Header);
                    // LED on adds 26 counts (5.1 mA) to Line
                    Assert.Equal(new[] { "Линия|Признак|Статус|Светодиод", "7.84|20|0.98|Выкл", "12.94|20|0.98|Вкл",
                                         "Состояние:|Норма", "Чувствительность:|48", "Уровень '0':|96|Уровень фона:|80" }, Rows(Table, 3));
                    // Item 3 is the state row of address 3, after the header row and the LED-off
                    // and LED-on rows. Its value "Норма" is drawn in LimeGreen.
                    Assert.Equal(Color.LimeGreen, Table.Items[3].SubItems[1].ForeColor);
                    // Address 4 did not answer, so its group holds only the not-connected line.
                    Assert.Equal(new[] { " Не подключен" }, Rows(Table, 4));
                    // rev 2: short EEPROM, stored background B2 differs from the measured one
                    Assert.Equal(new[] { "Состояние:|Пожар", "Дым в камере!", "Чувствительность:|48",
                                         "Уровень '0':|92|Уровень фона:|40|Записан:|74" }, Rows(Table, 5).Skip(3).ToArray());
                    // Skipping the four rows before it, address 8 shows the level '0' line, then a
                    // TMP and NTC temperature table with alarm and current values.
                    Assert.Equal(new[] { "Уровень '0':|64", "Тип|Темп. тревоги,°C|Темп. текущая,°C", "TMP|175|60", "NTC|70|24" },
                                 Rows(Table, 8).Skip(4).ToArray());
                    // Address 10 shows fractional sensitivity and levels and a third, uncalibrated
                    // temperature column.
                    Assert.Equal(new[] { "Чувствительность:|1.25", "Уровень '0':|2.04|Уровень фона:|1.57",
                                         "Темп. тревоги,°C|Темп. текущая,°C|Темп. без калиб.,°C", "60|24|24" },
                                 Rows(Table, 10).Skip(4).ToArray());
                    D.Close();
                });
            }
        }

        [Fact]
        public void Stop_On_First_Found_Ends_The_Scan_At_The_First_Answering_Address()
        {
            using (Line L = new Line())
            {
                UI.Run(() =>
                {
                    // With Stop_when_finds set, a 0..20 scan ends at address 3, the first one that
                    // answers. Addresses 0 to 2 still get their not-connected groups.
                    Diagnostics_Menu D = Scan(L, 0, 20, true, (d, p) => { });
                    ListView Table = UI.Get<ListView>(D, "Data_Dev_Line_Table");

                    Assert.Equal(new object[] { 0, 1, 2, 3 }, Table.Groups.Cast<ListViewGroup>().Select(g => g.Tag).ToArray());
                    D.Close();
                });
            }
        }

        [Fact]
        public void Copy_Puts_The_Selected_Group_Or_All_On_The_Clipboard_And_Double_Click_Opens_Service()
        {
            using (Line L = new Line())
            {
                UI.Run(() =>
                {
                    object Opened = null;
                    int Prev = 0;
                    // The delegate records its arguments so the double-click can be checked after
                    // it returns.
                    Diagnostics_Menu D = Scan(L, 3, 4, false, (d, p) => { Opened = d; Prev = p; });
                    ListView Table = UI.Get<ListView>(D, "Data_Dev_Line_Table");
                    string Text_3 = "Адрес 3 [ИПДОТА], Ревизия: 3 Статус: 00h\r\n" +
                                    "Линия\tПризнак\tСтатус\tСветодиод\r\n7.84\t20\t0.98\tВыкл\r\n12.94\t20\t0.98\tВкл\r\n" +
                                    "Состояние:\tНорма\r\nЧувствительность:\t48\r\nУровень '0':\t96\tУровень фона:\t80\r\n";

                    // The last item belongs to address 4. Copy_Data_Adr copies only the selected
                    // row's group, while Copy_All_Data copies every group in order.
                    Table.Items[Table.Items.Count - 1].Selected = true;
                    UI.Get<ToolStripMenuItem>(D, "Copy_Data_Adr").PerformClick();
                    Assert.Equal("Адрес 4\r\n Не подключен\r\n", Clipboard.GetText());
                    UI.Get<ToolStripMenuItem>(D, "Copy_All_Data").PerformClick();
                    Assert.Equal(Text_3 + "Адрес 4\r\n Не подключен\r\n", Clipboard.GetText());
                    Table.Items[Table.Items.Count - 1].Selected = false;
                    // Item 2 is address 3's LED-on row. Selecting any row of a group copies the
                    // whole group, header included.
                    Table.Items[2].Selected = true;
                    UI.Get<ToolStripMenuItem>(D, "Copy_Data_Adr").PerformClick();
                    Assert.Equal(Text_3, Clipboard.GetText());

                    // The handler is private, so it is invoked by reflection with a left
                    // double-click. Item 2 is still selected, so the service screen opens for
                    // address 3, with 2 as the second argument.
                    typeof(Diagnostics_Menu)
                        .GetMethod("Data_Dev_Line_Table_MouseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(D, new object[] { Table, new MouseEventArgs(MouseButtons.Left, 2, 10, 10, 0) });
                    Assert.Equal(3, Opened);
                    Assert.Equal(2, Prev);
                    D.Close();
                });
            }
        }
    }
}
