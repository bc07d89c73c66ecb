/*
 * Tests the settings screen: switching the port path, with an open error and a hardware version
 * check, the sound box, and the font dialog. Each test reads and changes private controls through
 * UI.Get inside UI.Run, then checks the saved settings, ConfigParser's values and other screens.
 * The font test answers the modal dialog from a timer, because PerformClick blocks until that
 * dialog closes.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

using Config;
using UCD_Port;

namespace UCD_Win.Tests
{
    /// <summary>
    /// Настройки: COM-порт и проверка БПИ, звук, шрифт (работы 11, 12, 13)
    /// </summary>
    public class Settings_Tests
    {
        [Fact]
        public void Set_Reopens_The_Port_On_The_Chosen_Path_Saves_It_And_Checks_The_BPI()
        {
            // Other's port is closed first; the test then expects L.Port to be reopened on Other's
            // path.
            using (Line L = new Line())
            using (Line Other = new Line())
            {
                Other.Port.Close();
                UI.Run(() =>
                {
                    // What an earlier start saved
                    Properties.Settings.Default.ComPortName = L.Port_Path;
                    // A saved rate of 600 is shown as 9600, and 9600 is what Set saves.
                    Properties.Settings.Default.ComBaudRate = 600;
                    Settings_Menu S = new Settings_Menu(L.Port);
                    S.Show();
                    ComboBox Names = UI.Get<ComboBox>(S, "Port_Names_Val");
                    Button Set = UI.Get<Button>(S, "Set_Param_Port_But");
                    Assert.Equal(9600, UI.Get<ComboBox>(S, "BaudRate_Val").SelectedItem);

                    // The pseudo-terminals are not among SerialPort.GetPortNames, so each path is
                    // put in the list as the screen lists a port
                    Names.SelectedIndex = Names.Items.Add("/tmp/ucd_no_such_port");
                    // The bad path raises an open error and the saved port name stays L's.
                    Assert.Equal("Ошибка открытия порта", UI.Modal_Text(() => Set.PerformClick()));
                    Assert.Equal(L.Port_Path, Properties.Settings.Default.ComPortName);

                    Names.SelectedIndex = Names.Items.Add(Other.Port_Path);
                    // Opening Other's path raises a box that contains the version 2.1.5, which is
                    // also kept in Info_Hardware as Major, Minor and Soft_Ver.
                    Assert.Contains("2.1.5", UI.Modal_Text(() => Set.PerformClick()));
                    Assert.Equal(Other.Port_Path, L.Port.Get_Name_Cur_Com());
                    Assert.Equal(Other.Port_Path, Properties.Settings.Default.ComPortName);
                    Assert.Equal(9600, Properties.Settings.Default.ComBaudRate);
                    Assert.True(ConfigParser.Info_Hardware.Data_Is_Valid);
                    Assert.Equal(new[] { 2, 1, 5 }, new[] { ConfigParser.Info_Hardware.Major, ConfigParser.Info_Hardware.Minor, ConfigParser.Info_Hardware.Soft_Ver });
                    S.Close();
                });
            }
        }

        [Fact]
        public void Sound_Box_Is_Saved_And_Followed_By_The_Beeps_At_Once()
        {
            UI.Run(() =>
            {
                // A new, unopened port is enough because this test sends nothing.
                Settings_Menu S = new Settings_Menu(new UCDPort());
                S.Show();
                CheckBox Sound = UI.Get<CheckBox>(S, "Sound");
                // The box is set to the opposite state and then back, so the starting value is
                // restored; both stores are checked right after each change.
                foreach (bool On in new[] { !Sound.Checked, Sound.Checked })
                {
                    Sound.Checked = On;
                    Assert.Equal(On, Properties.Settings.Default.SongEnable);
                    Assert.Equal(On, ConfigParser.SongEnable);
                }
                S.Close();
            });
        }

        [Fact]
        public void Chosen_Font_Is_Capped_At_12_Saved_And_Taken_By_Each_Screen()
        {
            UI.Run(() =>
            {
                // The screens are created before the font changes, so the checks below show that
                // existing screens take the new font.
                UCDPort Port = new UCDPort();
                Search_Menu Search = new Search_Menu(Port, (d, p) => { });
                Diagnostics_Menu Diagnostics = new Diagnostics_Menu(Port, (d, p) => { }, w => { });
                Service_Menu Service = new Service_Menu(Port, w => { });
                Settings_Menu S = new Settings_Menu(Port);
                S.Show();
                FontDialog Dialog = UI.Get<FontDialog>(S, "fontDialog1");

                // The dialog is answered OK with 16 pt bold
                Timer T = new Timer { Interval = 50 };
                // The timer finds the visible modal form, sets the dialog's font and closes it
                // with OK; it stops itself first so it acts once.
                T.Tick += (s, e) =>
                {
                    foreach (Form F in Application.OpenForms)
                    {
                        if (F.Modal && F.Visible)
                        {
                            T.Stop();
                            Dialog.Font = new Font(FontFamily.GenericSansSerif, 16f, FontStyle.Bold);
                            F.DialogResult = DialogResult.OK;
                            return;
                        }
                    }
                };
                T.Start();
                // PerformClick returns only after the timer has closed the dialog.
                UI.Get<Button>(S, "Sys_Font").PerformClick();
                T.Dispose();

                Font Saved = Properties.Settings.Default.Sys_Font;
                // The 16 pt choice is saved as 12 pt, with bold kept.
                Assert.Equal(12f, Saved.Size);
                Assert.True(Saved.Bold);
                Assert.Equal(Saved, Properties.Settings.Default.Search_Menu_Font);
                foreach (Font Taken in new[] { UI.Get<ListView>(Search, "Data_Dev_Line_Table").Font,
                                               UI.Get<ListView>(Diagnostics, "Data_Dev_Line_Table").Font,
                                               UI.Get<Label>(Service, "label1").Font })
                {
                    // Name, size and bold are compared one by one instead of comparing Font
                    // objects.
                    Assert.Equal(Saved.Name, Taken.Name);
                    Assert.Equal(12f, Taken.Size);
                    Assert.True(Taken.Bold);
                }
                S.Close();
            });
        }
    }
}
