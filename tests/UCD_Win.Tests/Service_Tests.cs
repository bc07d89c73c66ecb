/*
 * Drives the service screen opened at an address on a Line, checking what its polling shows,
 * address writes and their errors, block channel settings and relay commands. Detect clears the
 * message label, runs an action and waits until the polling reports the expected type at the
 * expected address. Write runs an EEPROM write under a Box_Guard, so any message box fails the
 * test. Stop waits for the writer, hides the screen and cancels polling, which the tests do before
 * they talk to the port directly or close the screen. Box_Guard's timer closes message boxes it
 * does not expect and keeps their text, and its Wait pumps messages until a condition holds, a box
 * appears or 20 s pass.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

using Config;
using UCD_Dev;
using UCD_Port;
using UCD_Types;
using UCD_Win.Menu;

namespace UCD_Win.Tests
{
    /// <summary>
    /// Сервис: опрос устройства и панели блоков, запись адреса и настроек, управление реле
    /// (работы 8, 9, 10)
    /// </summary>
    public class Service_Tests
    {
        /// <summary>
        /// Service screen as Main_Form builds it; Show_Service_Menu sets the address, then shows it
        /// </summary>
        static Service_Menu Open(Line L, int Adr)
        {
            // The callback is a no-op because these tests never leave the screen.
            Service_Menu S = new Service_Menu(L.Port, i => { });
            // The address is set before the screen is shown; the tests pass S.Show to Detect so
            // that detection follows the first show.
            S.Set_Current_Adr(Adr);
            return S;
        }

        static string Text(Service_Menu S, string Name)
        {
            // Get<Control> lets one helper read labels and other controls alike.
            return UI.Get<Control>(S, Name).Text;
        }

        static bool Shown(Service_Menu S, string Panel)
        {
            return UI.Get<Panel>(S, Panel).Visible;
        }

        static void Key(Service_Menu S, string Handler, Keys K)
        {
            // Invokes a private key handler (KeyUp or KeyDown) with the form as sender.
            typeof(Service_Menu).GetMethod(Handler, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(S, new object[] { S, new KeyEventArgs(K) });
        }

        /// <summary>
        /// Runs Act, then waits until polling has detected Type at Adr anew: shown on the screen
        /// and kept as the data the write starts from
        /// </summary>
        static void Detect(Service_Menu S, TypeDevice Type, int Adr, Action Act)
        {
            // The label is cleared first so a message left over from an earlier detection cannot
            // satisfy the wait; type, address and message must all match at once.
            UI.Get<Label>(S, "Massege_Lab").Text = "";
            Act();
            UI.Wait(() => Text(S, "Massege_Lab") == "Тип устройства определен" &&
                          UI.Get<General_Data_Dev_Lite>(S, "Current_Data_Dev").TypeDev == Type &&
                          UI.Get<General_Data_Dev_Lite>(S, "Current_Data_Dev").Adr == Adr);
        }

        /// <summary>
        /// Runs a write (Write_But or Enter) that must end without a message box
        /// </summary>
        static void Write(Service_Menu S, Action Start)
        {
            // The writer is fetched before Start so the wait can watch it finish.
            BackgroundWorker Writer = UI.Get<BackgroundWorker>(S, "Thread_Write_EEPROM");
            using (Box_Guard Guard = new Box_Guard())
            {
                Start();
                // Fails with the box's text if a box opens, or after 20 s if the write never ends.
                Guard.Wait(() => !Writer.IsBusy, "the write ends");
            }
        }

        /// <summary>
        /// Hides the screen and waits until its workers have stopped
        /// </summary>
        static void Stop(Service_Menu S)
        {
            BackgroundWorker Poll = UI.Get<BackgroundWorker>(S, "Thread_Service");
            // A running write is allowed to finish before the screen is hidden.
            UI.Wait(() => !UI.Get<BackgroundWorker>(S, "Thread_Write_EEPROM").IsBusy);
            S.Hide();
            // Cancellation is requested only while polling is busy, and the wait then confirms the
            // worker has stopped.
            if (Poll.IsBusy) Poll.CancelAsync();
            UI.Wait(() => !Poll.IsBusy);
        }

        [Fact]
        public void Polling_Shows_Type_State_Currents_Follows_The_Led_And_The_Address()
        {
            using (Line L = new Line())
            {
                UI.Run(() =>
                {
                    Service_Menu S = Open(L, 3);
                    Detect(S, TypeDevice.td_IPDOTA, 3, S.Show);
                    Assert.Equal("ИПДОТА", Text(S, "TypeDevVal"));
                    Assert.Equal("Норма", Text(S, "StateDevVal"));
                    Assert.Equal("Дымовой", Text(S, "TypeDevVal_1"));
                    // Trim drops padding around the value so only the number and unit are
                    // compared.
                    Assert.Equal("7.84 мА", Text(S, "LineVal_mA").Trim());
                    Assert.Equal("20.00 мА", Text(S, "PriznakVal_mA").Trim());
                    Assert.False(Shown(S, "BKA_Set_Panel") || Shown(S, "BSA_Set_Panel") || Shown(S, "BPKPA_Set_Panel"));

                    // LED on adds 26 counts (5.1 mA) to Line
                    Key(S, "Service_Menu_KeyUp", Keys.Space);
                    // Space toggles the LED check box.
                    Assert.True(UI.Get<CheckBox>(S, "State_Led").Checked);
                    // 7.84 mA plus 5.10 mA gives 12.94 mA; the second Space brings it back to 7.84
                    // mA.
                    UI.Wait(() => Text(S, "LineVal_mA").Trim() == "12.94 мА");
                    Key(S, "Service_Menu_KeyUp", Keys.Space);
                    UI.Wait(() => Text(S, "LineVal_mA").Trim() == "7.84 мА");

                    // second address of the БСА on 40..43
                    Detect(S, TypeDevice.td_BSA, 41, () => S.Set_Current_Adr(41));
                    // The БСА shows its own settings panel and hides the other two.
                    Assert.Equal("БСА", Text(S, "TypeDevVal"));
                    Assert.True(Shown(S, "BSA_Set_Panel"));
                    Assert.False(Shown(S, "BKA_Set_Panel") || Shown(S, "BPKPA_Set_Panel"));
                    Assert.True(UI.Get<CheckBox>(S, "BSA_Ch_4_Enable").Checked);
                    Assert.True(UI.Get<RadioButton>(S, "BSA_TW_NO_Ch_1").Checked);

                    // Address 4 has no device, so the type shows "---" and the panel is hidden.
                    S.Set_Current_Adr(4);
                    UI.Wait(() => Text(S, "Massege_Lab") == "Устройство не подключено");
                    Assert.Equal("---", Text(S, "TypeDevVal"));
                    Assert.False(Shown(S, "BSA_Set_Panel"));
                    Stop(S);
                    S.Close();
                });
            }
        }

        [Fact]
        public void Sensor_Takes_A_Free_Address_Taken_Or_Silent_Targets_Are_Reported()
        {
            using (Line L = new Line())
            {
                UI.Run(() =>
                {
                    Service_Menu S = Open(L, 3);
                    AdrEditor New_Adr = UI.Get<AdrEditor>(S, "NewAdrVal");
                    Detect(S, TypeDevice.td_IPDOTA, 3, S.Show);

                    // Address 5 is taken, so Write_But raises a box; Detect then waits for polling
                    // to find the sensor still at 3.
                    New_Adr.Value = 5;
                    Detect(S, TypeDevice.td_IPDOTA, 3, () => Assert.Equal("Записываемый адрес занят",
                                                                           UI.Modal_Text(UI.Get<Button>(S, "Write_But").PerformClick)));

                    New_Adr.Value = 6;
                    // Address 6 is free; Enter through the KeyDown handler starts the write, and
                    // Detect waits for polling to find the sensor at 6.
                    Detect(S, TypeDevice.td_IPDOTA, 6, () => Write(S, () => Key(S, "Service_Menu_KeyDown", Keys.Enter)));
                    // The current-address editor follows the new address.
                    Assert.Equal(6, UI.Get<AdrEditor>(S, "CurAdrVal").Value);
                    // Polling is stopped so the direct port reads below do not run alongside it.
                    Stop(S);
                    Re_Get_ID ID = new Re_Get_ID();
                    // The sensor now answers at 6, while a read at 3 returns Err_Status.
                    Assert.Equal(Err_com_port.Err_No, L.Port.Read_Id_Dev(6, ref ID));
                    Assert.Equal(0x23, ID.ID1);
                    Assert.Equal(Err_com_port.Err_Status, L.Port.Read_Id_Dev(3, ref ID));

                    // the device leaves 6 after it was detected there, before the write
                    Assert.Equal(Err_com_port.Err_No, L.Port.WriteAdr(6, 7));
                    New_Adr.Value = 9;
                    // Enter with new address 9 reaches no device at 6 and raises the no-link box.
                    Assert.Equal("Нет связи с целевым устройством",
                                 UI.Modal_Text(() => Key(S, "Service_Menu_KeyDown", Keys.Enter)));
                    Stop(S);
                    S.Close();
                });
            }
        }

        [Fact]
        public void Blocks_Take_Their_New_Channel_Settings_With_And_Without_CRC()
        {
            using (Line L = new Line())
            {
                UI.Run(() =>
                {
                    // The БКА sits at address 20.
                    Service_Menu S = Open(L, 20);
                    Button Write_But = UI.Get<Button>(S, "Write_But");
                    // EE is reused for each read-back.
                    Re_Get_Ful_EEPROM EE = new Re_Get_Ful_EEPROM();

                    // БКА rev 2 (CRC write): B4 0xC0 (both lines on, NO) becomes line 1 NC, line 2
                    // off; pulse mode is B6 bit 7
                    Detect(S, TypeDevice.td_BKA, 20, S.Show);
                    // The base address field shows 20.
                    Assert.Equal("20", Text(S, "Base_Adr_BKA_Val"));
                    UI.Get<CheckBox>(S, "BKA_Ch_2_Enable").Checked = false;
                    UI.Get<RadioButton>(S, "BKA_TW_NC_Ch_1").Checked = true;
                    UI.Get<CheckBox>(S, "BKA_Pulse_Mode").Checked = true;
                    Write(S, Write_But.PerformClick);
                    Assert.Equal(Err_com_port.Err_No, L.Port.Read_EEPROM_Full_Dev(20, ref EE));
                    // B1 keeps address 20; B4 and B6 hold the new channel and pulse settings.
                    Assert.Equal(new byte[] { 20, 0x44, 0x80 }, new[] { EE.B1, EE.B4, EE.B6 });

                    // БСА rev 1 (plain write): B4 0xF0 becomes line 3 off, line 2 NC
                    Detect(S, TypeDevice.td_BSA, 40, () => S.Set_Current_Adr(40));
                    UI.Get<CheckBox>(S, "BSA_Ch_3_Enable").Checked = false;
                    UI.Get<RadioButton>(S, "BSA_TW_NC_Ch_2").Checked = true;
                    Write(S, Write_But.PerformClick);
                    Assert.Equal(Err_com_port.Err_No, L.Port.Read_EEPROM_Full_Dev(40, ref EE));
                    // B1 keeps 40 and B4 goes from 0xF0 to 0xB2.
                    Assert.Equal(new byte[] { 40, 0xB2 }, new[] { EE.B1, EE.B4 });

                    // written from its second address with the address unchanged, the БСА keeps base 40
                    Detect(S, TypeDevice.td_BSA, 41, () => S.Set_Current_Adr(41));
                    UI.Get<CheckBox>(S, "BSA_Ch_3_Enable").Checked = true;
                    Write(S, Write_But.PerformClick);
                    // The read-back is made at base address 40, not at 41, where the write
                    // started.
                    Assert.Equal(Err_com_port.Err_No, L.Port.Read_EEPROM_Full_Dev(40, ref EE));
                    Assert.Equal(new byte[] { 40, 0xF2 }, new[] { EE.B1, EE.B4 });
                    Stop(S);
                    S.Close();
                });
            }
        }

        [Fact]
        public void Relay_Commands_Switch_The_Units_Output_And_The_Panel_Shows_It()
        {
            using (Line L = new Line())
            {
                UI.Run(() =>
                {
                    Service_Menu S = Open(L, 20);
                    Button Activate_BKA = UI.Get<Button>(S, "Activate_BKA");
                    // Joins the state label and the button text so one wait checks both.
                    Func<string> BKA = () => Text(S, "BKA_St_Dev_Val") + "|" + Activate_BKA.Text;
                    Func<string> BPKPA = () => Text(S, "BPKPA_St_Alarm_Out_Value");
                    // The guard spans every relay step, so any box fails the test at that step.
                    using (Box_Guard Guard = new Box_Guard())
                    {
                        Detect(S, TypeDevice.td_BKA, 20, S.Show);
                        Activate_BKA.PerformClick();
                        Guard.Wait(() => BKA() == "Активирован|Деактивировать реле", "Activate_BKA: БКА relay on");
                        Activate_BKA.PerformClick();
                        Guard.Wait(() => BKA() == "Норма|Активировать реле", "Activate_BKA again: БКА relay off");

                        // The БПКПА sits at address 50.
                        Detect(S, TypeDevice.td_BPKPA, 50, () => S.Set_Current_Adr(50));
                        Assert.Equal("Норма", BPKPA());
                        UI.Get<Button>(S, "Activate_BPKPA").PerformClick();
                        Guard.Wait(() => BPKPA() == "Активирован", "Activate_BPKPA: БПКПА relay on");
                        UI.Get<Button>(S, "DeActivate_BPKPA").PerformClick();
                        Guard.Wait(() => BPKPA() == "Норма", "DeActivate_BPKPA: БПКПА relay off");
                        // Ctrl+1 and Ctrl+2 through KeyUp do what the two БПКПА buttons do.
                        Key(S, "Service_Menu_KeyUp", Keys.Control | Keys.D1);
                        Guard.Wait(() => BPKPA() == "Активирован", "Ctrl+1: БПКПА relay on");
                        Key(S, "Service_Menu_KeyUp", Keys.Control | Keys.D2);
                        Guard.Wait(() => BPKPA() == "Норма", "Ctrl+2: БПКПА relay off");
                    }
                    // Stop runs after the guard is disposed.
                    Stop(S);
                    S.Close();
                });
            }
        }
    }

    /// <summary>
    /// Сторож окон сообщений: закрывает окно, которого тест не ждёт, и хранит его текст, чтобы
    /// тест падал на нём, а не зависал в цикле окна
    /// </summary>
    sealed class Box_Guard : IDisposable
    {
        /// <summary>
        /// Texts of the boxes the timer closed, in order.
        /// </summary>
        public readonly List<string> Seen = new List<string>();
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread only while messages are pumped, so Wait's
        /// DoEvents loop is what drives it; it checks every 100 ms.
        /// </summary>
        readonly Timer T = new Timer { Interval = 100 };

        public Box_Guard()
        {
            T.Tick += (s, e) =>
            {
                // Close_Modal returns null when no box was open, and nothing is recorded then.
                string Text = UI.Close_Modal();
                if (Text != null) Seen.Add(Text);
            };
            T.Start();
        }

        /// <summary>
        /// Pumps messages until Done holds (fails saying What after 20 s) or a box opened (fails
        /// with its text)
        /// </summary>
        public void Wait(Func<bool> Done, string What)
        {
            // The deadline is 20 s from the call.
            DateTime End = DateTime.Now.AddSeconds(20);
            // The loop ends when the condition holds, a box has been seen, or the deadline passes.
            while (!Done() && Seen.Count == 0 && DateTime.Now < End)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            // Checked first so that a box's text is reported ahead of the timeout message.
            Assert.Empty(Seen);
            Assert.True(Done(), What);
        }

        public void Dispose()
        {
            // Disposing the timer stops its ticks once the guarded steps are over.
            T.Dispose();
        }
    }
}
