/*
 * Drives a service screen for one bus device reached through a UCDPort. A background poller finds
 * the device at the entered address, works out its type and base address, and streams line
 * currents and type-specific status to the form. The poller is a three-step loop in
 * Thread_Service_DoWork that reports through ReportProgress: bit flags go in the progress value
 * and a General_Data_Dev_Lite snapshot goes in the user state. Thread_Service_ProgressChanged
 * applies these on the UI thread and keeps at most one of three device panels visible. A write,
 * from the button or from Enter, stops the poller and runs Thread_Write_EEPROM_DoWork, which
 * rebuilds the device's EEPROM image from the copy read at detection plus the panel's checkboxes
 * and radio buttons, then restarts the poller. The two workers share the Current_Data_Dev and
 * OffSet_Adr fields, and output commands 1 and 2 go from buttons and Ctrl+1/Ctrl+2 straight to the
 * port at CurAdrVal minus OffSet_Adr.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using UCD_Port;
using UCD_Dev;
using UCD_Types;

namespace UCD_Win
{
    public partial class Service_Menu : Form
    {
        /// <summary>
        /// Bit flags OR-ed into the poller's ReportProgress value, and
        /// Thread_Service_ProgressChanged tests each bit separately. No flag is 0, because a
        /// progress value of 0 is reserved for port-error reports that carry an Err_com_port. A
        /// full detection reports Update_Line_Info | Update_ID_Data | Update_EEPROM_Data |
        /// Set_Label_Detect_TypeDev_Ok = 4 + 2 + 1 + 64 = 71.
        /// </summary>
        private int Update_EEPROM_Data = 0x01;
        /// <summary>
        /// Refreshes the read-only state labels of a block panel and selects which panel is shown.
        /// </summary>
        private int Update_ID_Data = 0x02;
        /// <summary>
        /// Refreshes the type and state captions and the three current readings from the snapshot.
        /// </summary>
        private int Update_Line_Info = 0x04;
        /// <summary>
        /// The four Set_Label flags each rewrite Massege_Lab. The UI handler tests them in
        /// declaration order, so when several are set the last one tested wins.
        /// </summary>
        private int Set_Label_Dev_UnConnect = 0x08;
        /// <summary>
        /// Sent alone, with no snapshot, at the start of each detection pass.
        /// </summary>
        private int Set_Label_Detect_TypeDev = 0x10;
        /// <summary>
        /// Sent without a snapshot after a failed neighbour check or EEPROM read, and with one for
        /// an ID that maps to an unhandled type.
        /// </summary>
        private int Set_Label_Detect_TypeDev_Err = 0x20;
        /// <summary>
        /// Sent only together with the results of a completed detection.
        /// </summary>
        private int Set_Label_Detect_TypeDev_Ok = 0x40;

        /// <summary>
        /// This is the last instance constructed. The static SetFont acts on it and does nothing
        /// before the first constructor has run.
        /// </summary>
        private static Service_Menu hMenu;

        private int PrevWin;
        /// <summary>
        /// Shared by the poller, the EEPROM writer and the UI-thread command handlers. Only the
        /// write path stops the poller before using it.
        /// </summary>
        private UCD_Port.UCDPort Port_UCD;
        /// <summary>
        /// While false, port-error reports from the poller are written to Massege_Lab. It is reset
        /// to false each time the form becomes visible.
        /// </summary>
        private bool Err_Messege_Is_Send;
        // Действия от основного меню
        private Show_Menu hMenu_Show;

        /// <summary>
        /// Steps of the poller's state machine, kept in a local of Thread_Service_DoWork and
        /// changed at most once per pass.
        /// </summary>
        enum Step_Thread_Service : int
        {
            /// <summary>
            /// Detects type and base address and reads the EEPROM; it is the first step of every
            /// run and the step after any address change.
            /// </summary>
            Step_Init = 0,
            /// <summary>
            /// Polls the entered address, not a base address, until something answers in range.
            /// </summary>
            Step_Wait_Connect_Dev = 1,
            /// <summary>
            /// Polls a known device at its base address and checks that its type is unchanged.
            /// </summary>
            Step_Normal_Work = 2
        }

        /// <summary>
        /// Holds the result of the last detection. Thread_Write_EEPROM_DoWork reads its type,
        /// address, revision and stored EEPROM image from here. The poller assigns a new object
        /// only when a detection completes, and Step_Normal_Work never replaces it, so the EEPROM
        /// image is the one read at detection. Whenever detection restarts or the device drops out,
        /// its TypeDev is set to td_UnConnect, so a write started then ends with result 4.
        /// </summary>
        private General_Data_Dev_Lite Current_Data_Dev; // Ответ на запрос расширенной информации
        /// <summary>
        /// Subtracted from CurAdrVal.Value in every port call made by the writer and the UI-thread
        /// command handlers. It stays 0 unless detection found the device at a base address below
        /// the one entered.
        /// </summary>
        private byte OffSet_Adr;

        #region Конструктор
        /// <summary>
        /// Takes the shared port and the delegate used to leave the menu. Nothing is polled yet;
        /// the poller starts from Service_Menu_VisibleChanged when the form becomes visible.
        /// </summary>
        public Service_Menu(UCD_Port.UCDPort _Port_UCD, Show_Menu _hMenu_Show)
        {
            // Must run before anything below, because the wiring and SetFont use controls that the
            // designer code creates.
            InitializeComponent();
            Port_UCD = _Port_UCD;
            Err_Messege_Is_Send = false;
            Current_Data_Dev = new General_Data_Dev_Lite();
            OffSet_Adr = 0;
            PrevWin = 0;
            hMenu_Show = _hMenu_Show;
            // Must come before the SetFont call below, which acts on whatever instance hMenu
            // points to.
            hMenu = this;

            // All eight enable checkboxes share one handler that recaptions every one of them, so
            // the captions follow Checked both when the poller loads device settings and when the
            // user clicks.
            BSA_Ch_1_Enable.CheckedChanged += new System.EventHandler(this.Checked_Label_Update);
            BSA_Ch_2_Enable.CheckedChanged += new System.EventHandler(this.Checked_Label_Update);
            BSA_Ch_3_Enable.CheckedChanged += new System.EventHandler(this.Checked_Label_Update);
            BSA_Ch_4_Enable.CheckedChanged += new System.EventHandler(this.Checked_Label_Update);
            BPKPA_Ch_1_Enable.CheckedChanged += new System.EventHandler(this.Checked_Label_Update);
            BPKPA_Ch_2_Enable.CheckedChanged += new System.EventHandler(this.Checked_Label_Update);
            BKA_Ch_1_Enable.CheckedChanged += new System.EventHandler(this.Checked_Label_Update);
            BKA_Ch_2_Enable.CheckedChanged += new System.EventHandler(this.Checked_Label_Update);

            // The font stored in application settings overrides the designer fonts of the controls
            // SetFont covers.
            SetFont(Properties.Settings.Default.Service_Menu_Font);
        }

        /// <summary>
        /// Applies a font to a fixed set of controls on the last constructed form. The header
        /// labels, State_Led, the labels in groupBox1, groupBox2 and panel4, and every child of
        /// each group box on the three device panels take the new font. The address editors,
        /// TypeDevVal_1, the buttons lying directly on the device panels and the BKA and BSA
        /// group-box captions keep their own fonts.
        /// </summary>
        static internal void SetFont(Font New_Font)
        {
            if (Service_Menu.hMenu != null)
            {
                Service_Menu.hMenu.label1.Font = New_Font;
                Service_Menu.hMenu.label12.Font = New_Font;
                Service_Menu.hMenu.State_Led.Font = New_Font;


                // Only Label children are changed, so a control of another type added to these
                // containers keeps its own font.
                foreach (Control ctr in Service_Menu.hMenu.groupBox1.Controls)
                {
                    if (ctr is Label)
                        ctr.Font = New_Font;
                }

                foreach (Control ctr in Service_Menu.hMenu.groupBox2.Controls)
                {
                    if (ctr is Label)
                        ctr.Font = New_Font;
                }

                foreach (Control ctr in Service_Menu.hMenu.panel4.Controls)
                {
                    if (ctr is Label)
                        ctr.Font = New_Font;
                }

                // Goes one level deep: only controls inside a GroupBox on the panel change, not
                // the GroupBox itself, so its caption keeps its font.
                foreach (Control ctr in Service_Menu.hMenu.BKA_Set_Panel.Controls)
                {
                    if (ctr is GroupBox)
                    {
                        foreach (Control ctr2 in ctr.Controls)
                        {
                            ctr2.Font = New_Font;
                        }
                    }
                }

                foreach (Control ctr in Service_Menu.hMenu.BSA_Set_Panel.Controls)
                {
                    if (ctr is GroupBox)
                    {
                        foreach (Control ctr2 in ctr.Controls)
                        {
                            ctr2.Font = New_Font;
                        }
                    }
                }

                foreach (Control ctr in Service_Menu.hMenu.BPKPA_Set_Panel.Controls)
                {
                    if (ctr is GroupBox)
                    {
                        foreach (Control ctr2 in ctr.Controls)
                        {
                            ctr2.Font = New_Font;
                        }
                        // Unlike the BKA and BSA loops, this loop also gives the BPKPA group box
                        // itself the font, which changes its caption.
                        ctr.Font = New_Font;
                    }
                }
            }

        }
        #endregion

        #region Вспомогательные функции

        /// <summary>
        /// Проверяет ОШС ли устроство, если да то определяет его
        /// </summary>
        /// <param name="Adr">Текущий сетевой адрес</param>
        /// <param name="AdrOffSet">Смещение адреса</param>
        /// <returns>Успех действия</returns>
        private bool Verification_Type_Dev(ref UCD_Dev.TypeDevice DevType, int Adr, ref int AdrOffSet)
        {
            // Walks a window of up to four addresses that ends at Adr, starting with the lowest,
            // and looks for a unit whose base address lies below the entered one. A BKA or BPKPA
            // answer ends the search and returns its distance below Adr as the offset. A BSA
            // answer only marks success, and the search goes on. A port error on either request
            // stops the search with whatever was found so far. DevType and AdrOffSet are written
            // only when the result is true.
            bool Ok;
            UCD_Types.Re_Get_ID ID_Dev = new UCD_Types.Re_Get_ID();
            Limiting_Val_Sensor RangeVerification = new Limiting_Val_Sensor();
            UCD_Types.Re_Get_Ext_Req Req_Dev = new UCD_Types.Re_Get_Ext_Req();
            Err_com_port Err = Err_com_port.Err_No;
            // Starts as the type passed in, so a result made only of BSA answers hands that type
            // back with offset 0.
            UCD_Dev.TypeDevice RetTypeDev = DevType;
            bool RetVal = false;
            int RetOffSet = 0;
            // Starting distance below Adr; the loop probes Adr - 3, Adr - 2, Adr - 1 and Adr in
            // that order.
            int IP_Ofset_Val = 3; // IP устроства

            // 0-AD 1-C 2-B 3-1 4-2 5-3
            // -D -C -B Ретрансляторы создают помехи на низких адресах
            // c1 -0 -0 пускай это и ОШС, но без телефонного ответвителя
            // c0 -1 -0 так быть по принципу  РН -> (РН или ОШС) (адрес всегда +2)
            // c0 -0 -1 так быть по принципу  ОШС -> (РН или ОШС) (адрес всегда +3)
            // c0 -0 -0 ОШС от 1 до 3 c ТА  
            if (Adr < 4)
            {
                // Near the bottom of the range the window shrinks so that no probe goes below
                // address 1. Adr 3 probes 1 to 3, Adr 2 probes 1 and 2, Adr 1 probes only 1, and
                // Adr 0 gives -1, so the loop never runs and the call fails.
                IP_Ofset_Val = Adr - 1;
            }

            // Address 1 counts as a BSA result in advance, so the call succeeds there even if the
            // probe finds nothing.
            if (Adr == 1)
            {
                RetVal = true;
                RetTypeDev = UCD_Dev.TypeDevice.td_BSA;
            }

            for (; IP_Ofset_Val >= 0; IP_Ofset_Val--)
            {
                // An answer that arrives but fails the range check does not stop the search; the
                // loop just moves on to the next address up.
                Err = Port_UCD.Read_Ext_Req_Dev((byte)(Adr - IP_Ofset_Val), 0, false, ref Req_Dev);
                if (Err == Err_com_port.Err_No)
                {
                    if ((RangeVerification.IsRangeAnswer(Req_Dev.Priznak)) ||
                        (RangeVerification.IsRangeAnswer(Req_Dev.Status)))
                    {
                        Err = Port_UCD.Read_Id_Dev((byte)(Adr - IP_Ofset_Val), ref ID_Dev);
                        if (Err == Err_com_port.Err_No)
                        {
                            switch (UCD_Devices.ID_2_TypeDev(ID_Dev))
                            {
                                case UCD_Dev.TypeDevice.td_BKA:
                                    // Zeroing the counter ends the loop after its decrement to -1;
                                    // the break below only leaves the switch. Example: Adr 10 with
                                    // a BKA answering at 8 gives offset 2 and type td_BKA.
                                    RetOffSet = IP_Ofset_Val;
                                    IP_Ofset_Val = 0;
                                    RetTypeDev = UCD_Dev.TypeDevice.td_BKA;
                                    RetVal = true;
                                    break;
                                case UCD_Dev.TypeDevice.td_BPKPA:
                                    RetOffSet = IP_Ofset_Val;
                                    IP_Ofset_Val = 0;
                                    RetTypeDev = UCD_Dev.TypeDevice.td_BPKPA;
                                    RetVal = true;
                                    break;
                                // A BSA keeps the incoming type and offset 0 unless a later probe,
                                // nearer Adr, finds a BKA or BPKPA.
                                case UCD_Dev.TypeDevice.td_BSA:
                                    RetVal = true;
                                    break;
                            }

                        }
                        else
                            break;
                    }
                } else
                    break;
            }

            // On failure the ref parameters stay untouched, so the caller's values survive.
            if (RetVal)
            {
                Ok = true;
                DevType = RetTypeDev;
                AdrOffSet = RetOffSet;
            }
            else
            {
                Ok = false;
            }
            return Ok;
        }


        #endregion

        #region Доработка определенной функции
        /// <summary>
        /// Runs the poller on a worker thread until cancellation. Each pass samples the address
        /// editor and the LED checkbox, runs one step of the state machine and reports to the UI.
        /// There is no delay between passes, so only the port calls set the pace.
        /// </summary>
        private void Thread_Service_DoWork(object sender, DoWorkEventArgs e)
        {
            // Every run starts with detection, so a poller restarted after a write reads the
            // device again from scratch.
            Step_Thread_Service Step = Step_Thread_Service.Step_Init;
            UCD_Port.Err_com_port Err = UCD_Port.Err_com_port.Err_No;
            Limiting_Val_Sensor RangeVerification = new Limiting_Val_Sensor();
            bool Port_Read_Err = false;
            UCD_Types.Re_Get_Ext_Req Req_Dev = new UCD_Types.Re_Get_Ext_Req();
            bool Get_Ext_Req = false;
            UCD_Types.Re_Get_ID ID_Dev = new UCD_Types.Re_Get_ID();
            byte CurAdr = 0;
            byte LastDetectTypeDev_OffSet = 0;
            // Hides the field of the same name. Per-pass snapshots go into this local and are
            // handed to ReportProgress, and the field is assigned only where a detection
            // completes.
            General_Data_Dev_Lite Current_Data_Dev;
            UCD_Dev.Data_BKA Data_BKA;
            UCD_Dev.Data_BSA Data_BSA;
            UCD_Dev.Data_BPKPA Data_BPKPA;
            // Type found at the last detection; Step_Normal_Work compares each fresh ID against
            // it.
            UCD_Dev.TypeDevice LastDetectTypeDev = UCD_Dev.TypeDevice.td_UnConnect;
            int Data_Changed_In_Work = 0x00;

            // The same object is passed by ref to every EEPROM read and then to the device-data
            // constructor of the detected type.
            UCD_Types.Re_Get_Ful_EEPROM Read_Full_EEPROM = new UCD_Types.Re_Get_Ful_EEPROM();

            // Kept so that a change in the editor can be detected by comparing against this copy
            // at the top of each pass.
            CurAdr = (byte)CurAdrVal.Value;

            while (true)
            {
                BackgroundWorker Local_Worker = (BackgroundWorker)sender;

                // Cancellation is checked only here, at the top of a pass, so CancelAsync takes
                // effect after the current step's port calls finish.
                if (Local_Worker.CancellationPending == true)
                {
                    // проверка надо ли выключить светодиод
                    if (Get_Ext_Req)
                    {	// Выключаем светодиод
                        // If the last pass sampled State_Led as checked, the entered address is
                        // polled twice with the flag false before the loop is left.
                        Err = Port_UCD.Read_Ext_Req_Dev(CurAdr, 0, false, ref Req_Dev);
                        Err = Port_UCD.Read_Ext_Req_Dev(CurAdr, 0, false, ref Req_Dev);
                    }
                    OffSet_Adr = LastDetectTypeDev_OffSet;
                    // With e.Cancel set the worker finishes. IsBusy turns false only after the
                    // completion is processed on the UI thread, which Start_Write_2_EEPROM waits
                    // for.
                    e.Cancel = true;
                    break;
                }

                // Flags and the error marker apply to one pass only, so an error in one pass does
                // not carry into the next.
                Data_Changed_In_Work = 0;
                Port_Read_Err = false;

                // Sampled once per pass. It is sent with every Step_Normal_Work poll, and on the
                // next address change or cancellation it decides whether the old address is polled
                // with the flag cleared.
                Get_Ext_Req = State_Led.Checked;

                // A new address in the editor restarts detection. Clearing the field's type makes
                // a write started before the new detection end with result 4 instead of acting on
                // the old device.
                if (CurAdr != (byte)CurAdrVal.Value)
                {
                    if (Get_Ext_Req)
                    {	// Выключаем светодиод
                        Err = Port_UCD.Read_Ext_Req_Dev(CurAdr, 0, false, ref Req_Dev);
                    }
                    CurAdr = (byte)CurAdrVal.Value;
                    Step = Step_Thread_Service.Step_Init;
                    this.Current_Data_Dev.TypeDev = UCD_Dev.TypeDevice.td_UnConnect;
                }

                // This copies the offset from the last finished pass for the UI-thread handlers,
                // which address the device as CurAdrVal - OffSet_Adr. It is set once per pass and
                // once more on stop, so a handler running beside the poller can see a value one
                // pass old, and a write started after the stop sees the last pass's offset.
                OffSet_Adr = LastDetectTypeDev_OffSet;
                TypeDevice Next_TypeDev;
                int Next_OffSet;
                bool Detect_Ok;

                switch (Step)
                {
                    // Detection. Flag 16 goes out first with no snapshot, so the UI only changes
                    // the message text until the outcome is known.
                    case Step_Thread_Service.Step_Init:
                        // Defaults to true so that types other than BSA go straight to the type
                        // switch below.
                        Detect_Ok = true;
                        Thread_Service.ReportProgress(Set_Label_Detect_TypeDev);

                        // По умольчанию
                        this.Current_Data_Dev.TypeDev = UCD_Dev.TypeDevice.td_UnConnect;
                        // The offset starts at 0. Only a BSA answer, through Verification_Type_Dev
                        // or the ID2 bits below, can raise it.
                        LastDetectTypeDev_OffSet = 0;
                        // Detection polls the entered address itself, not a base address.
                        Err = Port_UCD.Read_Ext_Req_Dev(CurAdr, 0, false, ref Req_Dev);
                        if (Err != UCD_Port.Err_com_port.Err_No)
                        {
                            Port_Read_Err = true; // Обработчик ошибок
                        }

                        // Если нет ошибок выполнения опроса
                        if (Port_Read_Err == false)
                        {
                            // Есть ответ
                            if ((RangeVerification.IsRangeAnswer(Req_Dev.Priznak)) ||
                                (RangeVerification.IsRangeAnswer(Req_Dev.Status)))
                            {
                                // ID
                                Err = Port_UCD.Read_Id_Dev(CurAdr, ref ID_Dev);
                                // An ID read failure leaves Step at Step_Init, so detection
                                // repeats on the next pass after the error report.
                                if (Err != UCD_Port.Err_com_port.Err_No)
                                {
                                    Port_Read_Err = true; // Обработчик ошибок
                                }
                                // Если нет ошибок
                                if (Port_Read_Err == false)
                                {
                                    // Тип устроства
                                    LastDetectTypeDev = UCD_Devices.ID_2_TypeDev(ID_Dev);

                                    // A BSA answer at a nonzero address makes
                                    // Verification_Type_Dev probe the addresses below it, which
                                    // may turn the result into a BKA or BPKPA with a nonzero
                                    // offset. Address 0 skips this check.
                                    if ((LastDetectTypeDev == TypeDevice.td_BSA) &&
                                            (CurAdr != 0))
                                    {
                                        Next_TypeDev = UCD_Dev.TypeDevice.td_BSA;
                                        Next_OffSet = LastDetectTypeDev_OffSet;
                                        Detect_Ok = Verification_Type_Dev(ref Next_TypeDev, CurAdr, ref Next_OffSet);
                                        if (Detect_Ok)
                                        {
                                            LastDetectTypeDev = Next_TypeDev;
                                            LastDetectTypeDev_OffSet = (byte)Next_OffSet;
                                        }
                                        else
                                        {
                                            // After a failed check, flag 32 is reported with no
                                            // snapshot and Detect_Ok stays false, so the type
                                            // switch is skipped and detection runs again on the
                                            // next pass.
                                            Step = Step_Thread_Service.Step_Init;
                                            Data_Changed_In_Work |= Set_Label_Detect_TypeDev_Err;
                                            Thread_Service.ReportProgress(Data_Changed_In_Work);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Nothing answered in range, so this counts as no device and leads
                                // to Step_Wait_Connect_Dev below.
                                LastDetectTypeDev = UCD_Dev.TypeDevice.td_UnConnect;
                                Detect_Ok = true;
                            }

                            if (Port_Read_Err == false)
                            {
                                if (Detect_Ok == true)
                                {
                                    switch (LastDetectTypeDev)
                                    {
                                        case TypeDevice.td_BKA:
                                            // A BKA's EEPROM is read at its base address. Example:
                                            // entered 10 with offset 2 reads at 8.
                                            Err = Port_UCD.Read_EEPROM_Full_Dev((byte)(CurAdr - LastDetectTypeDev_OffSet), ref Read_Full_EEPROM);
                                            if (Err != UCD_Port.Err_com_port.Err_No)
                                            {
                                                // A failed read reports flag 32 now. Through
                                                // Port_Read_Err it also reports the port error text
                                                // at the end of the pass, which replaces the message
                                                // while error display is enabled.
                                                Port_Read_Err = true; // Обработчик ошибок
                                                Step = Step_Thread_Service.Step_Init;
                                                Thread_Service.ReportProgress(Set_Label_Detect_TypeDev_Err);
                                            }
                                            else
                                            {
                                                Current_Data_Dev = new General_Data_Dev_Lite(ID_Dev, Req_Dev);
                                                Current_Data_Dev.TypeDev = UCD_Dev.TypeDevice.td_BKA;
                                                Data_BKA = new UCD_Dev.Data_BKA(ID_Dev, Read_Full_EEPROM);
                                                Current_Data_Dev.Specific_Data_Dev = Data_BKA;

                                                // Value 71 covers line, ID and EEPROM data plus the
                                                // success message. Only detection sends
                                                // Update_EEPROM_Data, so the editable controls are
                                                // reloaded from the device once per detection and
                                                // not on every poll.
                                                Data_Changed_In_Work |= Update_Line_Info | Update_ID_Data | Update_EEPROM_Data | Set_Label_Detect_TypeDev_Ok;

                                                Thread_Service.ReportProgress(Data_Changed_In_Work, Current_Data_Dev);
                                                Step = Step_Thread_Service.Step_Normal_Work;
                                                LastDetectTypeDev = UCD_Dev.TypeDevice.td_BKA;
                                                // The field is published after the report, so from
                                                // here on the writer sees this snapshot with its
                                                // EEPROM image.
                                                this.Current_Data_Dev = Current_Data_Dev;
                                            }

                                            break;
                                        case TypeDevice.td_BSA:
                                            // For a BSA the offset comes from ID2 shifted right by
                                            // 6, not from Verification_Type_Dev. Example: 0xC5
                                            // gives 3, so an entered address of 10 reads EEPROM at
                                            // 7.
                                            LastDetectTypeDev_OffSet = (byte)(ID_Dev.ID2 >> 6);
                                            // Читаем EEPROM
                                            Err = Port_UCD.Read_EEPROM_Full_Dev((byte)(CurAdr - LastDetectTypeDev_OffSet), ref Read_Full_EEPROM);
                                            if (Err != UCD_Port.Err_com_port.Err_No)
                                            {
                                                Port_Read_Err = true; // Обработчик ошибок
                                                Step = Step_Thread_Service.Step_Init;
                                                Thread_Service.ReportProgress(Set_Label_Detect_TypeDev_Err);
                                            }
                                            else
                                            {
                                                Current_Data_Dev = new General_Data_Dev_Lite(ID_Dev, Req_Dev);
                                                Current_Data_Dev.TypeDev = UCD_Dev.TypeDevice.td_BSA;
                                                Data_BSA = new UCD_Dev.Data_BSA(ID_Dev, Read_Full_EEPROM);
                                                Current_Data_Dev.Specific_Data_Dev = Data_BSA;

                                                Data_Changed_In_Work |= Update_Line_Info | Update_ID_Data | Update_EEPROM_Data | Set_Label_Detect_TypeDev_Ok;

                                                Thread_Service.ReportProgress(Data_Changed_In_Work, Current_Data_Dev);
                                                Step = Step_Thread_Service.Step_Normal_Work;
                                                LastDetectTypeDev = UCD_Dev.TypeDevice.td_BSA;
                                                this.Current_Data_Dev = Current_Data_Dev;
                                            }

                                            break;
                                        case TypeDevice.td_BPKPA:
                                            // Uses the offset found by Verification_Type_Dev,
                                            // which stays 0 when the ID at the entered address
                                            // already named a BPKPA.
                                            Err = Port_UCD.Read_EEPROM_Full_Dev((byte)(CurAdr - LastDetectTypeDev_OffSet), ref Read_Full_EEPROM);
                                            if (Err != UCD_Port.Err_com_port.Err_No)
                                            {
                                                Port_Read_Err = true; // Обработчик ошибок
                                                Step = Step_Thread_Service.Step_Init;
                                                Thread_Service.ReportProgress(Set_Label_Detect_TypeDev_Err);
                                            }
                                            else
                                            {
                                                Current_Data_Dev = new General_Data_Dev_Lite(ID_Dev, Req_Dev);
                                                Current_Data_Dev.TypeDev = UCD_Dev.TypeDevice.td_BPKPA;
                                                Data_BPKPA = new UCD_Dev.Data_BPKPA(ID_Dev, Read_Full_EEPROM);
                                                Current_Data_Dev.Specific_Data_Dev = Data_BPKPA;

                                                Data_Changed_In_Work |= Update_Line_Info | Update_ID_Data | Update_EEPROM_Data | Set_Label_Detect_TypeDev_Ok;

                                                Thread_Service.ReportProgress(Data_Changed_In_Work, Current_Data_Dev);
                                                Step = Step_Thread_Service.Step_Normal_Work;
                                                LastDetectTypeDev = UCD_Dev.TypeDevice.td_BPKPA;
                                                this.Current_Data_Dev = Current_Data_Dev;
                                            }
                                            break;
                                        // Detector types get no EEPROM read, and no
                                        // Specific_Data_Dev is set here. A write for them only
                                        // changes the bus address.
                                        case TypeDevice.td_IPDOTA:
                                        case TypeDevice.td_IPTMA:
                                        case TypeDevice.td_IPTMDA:
                                        case TypeDevice.td_IPPA:
                                        case TypeDevice.td_IPRA_NC:
                                        case TypeDevice.td_IPRA_NO:

                                            Current_Data_Dev = new General_Data_Dev_Lite(ID_Dev, Req_Dev);

                                            // The 71 mask includes the EEPROM flag, so the UI's
                                            // settings section still calls Show_Device_Panel with
                                            // this snapshot's type.
                                            Data_Changed_In_Work |= Update_Line_Info | Update_ID_Data | Update_EEPROM_Data | Set_Label_Detect_TypeDev_Ok;

                                            Thread_Service.ReportProgress(Data_Changed_In_Work, Current_Data_Dev);
                                            Step = Step_Thread_Service.Step_Normal_Work;
                                            // Publishing this snapshot lets the writer take its
                                            // address-change branch for detector types.
                                            this.Current_Data_Dev = Current_Data_Dev;

                                            break;
                                        // No device: flags 12 show the not-connected message plus
                                        // the line currents, and the poller then waits at the
                                        // entered address.
                                        case UCD_Dev.TypeDevice.td_UnConnect:
                                            Current_Data_Dev = new General_Data_Dev_Lite(Req_Dev);
                                            Current_Data_Dev.TypeDev = UCD_Dev.TypeDevice.td_UnConnect;
                                            Data_Changed_In_Work |= (Set_Label_Dev_UnConnect | Update_Line_Info);
                                            Thread_Service.ReportProgress(Data_Changed_In_Work, Current_Data_Dev);
                                            Step = Step_Thread_Service.Step_Wait_Connect_Dev;
                                            break;
                                        // An ID that maps to a type not handled here shows as a
                                        // detection error (flags 36) and also leads to waiting.
                                        // The field keeps td_UnConnect from the start of this
                                        // step, so writes are refused.
                                        default:
                                            Current_Data_Dev = new General_Data_Dev_Lite(Req_Dev);
                                            Data_Changed_In_Work |= (Update_Line_Info | Set_Label_Detect_TypeDev_Err);
                                            Thread_Service.ReportProgress(Data_Changed_In_Work, Current_Data_Dev);
                                            Step = Step_Thread_Service.Step_Wait_Connect_Dev;
                                            break;
                                    }// switch (LastDetectTypeDev)
                                }
                            }
                        }
                        break;
                    // Steady polling at the base address, sending the sampled LED flag with each
                    // request.
                    case Step_Thread_Service.Step_Normal_Work:
                        Err = Port_UCD.Read_Ext_Req_Dev((byte)(CurAdr - LastDetectTypeDev_OffSet), 0, Get_Ext_Req, ref Req_Dev);
                        if (Err != UCD_Port.Err_com_port.Err_No)
                        {
                            Port_Read_Err = true; // Обработчик ошибок
                        }
                        // Если нет ошибок выполнения опроса
                        if (Port_Read_Err == false)
                        {
                            // Есть ответ
                            if ((RangeVerification.IsRangeAnswer(Req_Dev.Priznak)) ||
                                (RangeVerification.IsRangeAnswer(Req_Dev.Status)))
                            {
                                // ID
                                Err = Port_UCD.Read_Id_Dev((byte)(CurAdr - LastDetectTypeDev_OffSet), ref ID_Dev);
                                // After an ID read failure the device is polled once more. A
                                // still-valid answer counts as a port error and the step stays. An
                                // answer out of range means the device has left, so the step moves
                                // to Step_Wait_Connect_Dev with line currents only.
                                if (Err != UCD_Port.Err_com_port.Err_No)
                                {	// Потоковый словить отказ при считывании ID
                                    Err = Port_UCD.Read_Ext_Req_Dev((byte)(CurAdr - LastDetectTypeDev_OffSet), 0, Get_Ext_Req, ref Req_Dev);
                                    if (Err != UCD_Port.Err_com_port.Err_No)
                                    {
                                        Port_Read_Err = true;
                                    }
                                    else
                                    {
                                        if ((RangeVerification.IsRangeAnswer(Req_Dev.Priznak)) ||
                                            (RangeVerification.IsRangeAnswer(Req_Dev.Status)))
                                        {
                                            Port_Read_Err = true; // Обработчик ошибок
                                        }
                                        else
                                        {
                                            Current_Data_Dev = new General_Data_Dev_Lite(Req_Dev);
                                            Data_Changed_In_Work |= (Update_Line_Info);
                                            Thread_Service.ReportProgress(Data_Changed_In_Work, Current_Data_Dev);
                                            Step = Step_Thread_Service.Step_Wait_Connect_Dev;
                                            LastDetectTypeDev = UCD_Dev.TypeDevice.td_UnConnect;
                                        }
                                    }
                                }
                                // Если нет ошибок. A device that the retry poll found gone has
                                // already moved the step to Step_Wait_Connect_Dev and is not compared.
                                if ((Port_Read_Err == false) && (Step == Step_Thread_Service.Step_Normal_Work))
                                {
                                    // The fresh ID must still map to the detected type; any other
                                    // type sends the poller back to full detection.
                                    if (LastDetectTypeDev == UCD_Devices.ID_2_TypeDev(ID_Dev))
                                    {
                                        switch (UCD_Devices.ID_2_TypeDev(ID_Dev))
                                        {
                                            case TypeDevice.td_IPDOTA:
                                            case TypeDevice.td_IPTMA:
                                            case TypeDevice.td_IPTMDA:
                                            case TypeDevice.td_IPPA:
                                            case TypeDevice.td_IPRA_NC:
                                            case TypeDevice.td_IPRA_NO:
                                                Current_Data_Dev = new General_Data_Dev_Lite(ID_Dev, Req_Dev);
                                                // Flags 6 carry line and status data only.
                                                // Update_EEPROM_Data is not set, so changes the user
                                                // makes to the panel's checkboxes and radio buttons
                                                // are not overwritten while polling.
                                                Data_Changed_In_Work |= (Update_Line_Info | Update_ID_Data);
                                                Thread_Service.ReportProgress(Data_Changed_In_Work, Current_Data_Dev);
                                                Step = Step_Thread_Service.Step_Normal_Work;
                                                break;
                                            case TypeDevice.td_BKA:
                                                Current_Data_Dev = new General_Data_Dev_Lite(ID_Dev, Req_Dev);
                                                // Built from the ID alone. This snapshot carries
                                                // status for the panel but no EEPROM image, and the
                                                // field keeps the one from detection.
                                                Data_BKA = new UCD_Dev.Data_BKA(ID_Dev);
                                                Current_Data_Dev.Specific_Data_Dev = Data_BKA;
                                                Data_Changed_In_Work |= (Update_Line_Info | Update_ID_Data);
                                                Thread_Service.ReportProgress(Data_Changed_In_Work, Current_Data_Dev);
                                                Step = Step_Thread_Service.Step_Normal_Work;
                                                break;
                                            case TypeDevice.td_BSA:
                                                Current_Data_Dev = new General_Data_Dev_Lite(ID_Dev, Req_Dev);
                                                Data_BSA = new UCD_Dev.Data_BSA(ID_Dev);
                                                Current_Data_Dev.Specific_Data_Dev = Data_BSA;
                                                Data_Changed_In_Work |= (Update_Line_Info | Update_ID_Data);
                                                Thread_Service.ReportProgress(Data_Changed_In_Work, Current_Data_Dev);
                                                Step = Step_Thread_Service.Step_Normal_Work;
                                                break;
                                            case TypeDevice.td_BPKPA:
                                                Current_Data_Dev = new General_Data_Dev_Lite(ID_Dev, Req_Dev);
                                                Data_BPKPA = new UCD_Dev.Data_BPKPA(ID_Dev);
                                                Current_Data_Dev.Specific_Data_Dev = Data_BPKPA;
                                                Data_Changed_In_Work |= (Update_Line_Info | Update_ID_Data);
                                                Thread_Service.ReportProgress(Data_Changed_In_Work, Current_Data_Dev);
                                                Step = Step_Thread_Service.Step_Normal_Work;
                                                break;
                                            // If the detected type itself was td_UnConnect or an
                                            // unhandled type, normal work stops and the field's
                                            // type is cleared.
                                            case TypeDevice.td_UnConnect:
                                                Current_Data_Dev = new General_Data_Dev_Lite(ID_Dev, Req_Dev);
                                                Data_Changed_In_Work |= (Update_Line_Info);
                                                Thread_Service.ReportProgress(Data_Changed_In_Work, Current_Data_Dev);
                                                Step = Step_Thread_Service.Step_Wait_Connect_Dev;
                                                this.Current_Data_Dev.TypeDev = UCD_Dev.TypeDevice.td_UnConnect;
                                                break;
                                            default:
                                                Current_Data_Dev = new General_Data_Dev_Lite(ID_Dev, Req_Dev);
                                                Data_Changed_In_Work |= (Update_Line_Info);
                                                Thread_Service.ReportProgress(Data_Changed_In_Work, Current_Data_Dev);
                                                Step = Step_Thread_Service.Step_Wait_Connect_Dev;
                                                this.Current_Data_Dev.TypeDev = UCD_Dev.TypeDevice.td_UnConnect;
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        // The type has changed at the same address. Line data is
                                        // still shown, writes are blocked by clearing the field's
                                        // type, and detection restarts on the next pass.
                                        Current_Data_Dev = new General_Data_Dev_Lite(ID_Dev, Req_Dev);
                                        Data_Changed_In_Work |= (Update_Line_Info);

                                        Thread_Service.ReportProgress(Data_Changed_In_Work, Current_Data_Dev);
                                        Step = Step_Thread_Service.Step_Init;
                                        this.Current_Data_Dev.TypeDev = UCD_Dev.TypeDevice.td_UnConnect;
                                    }
                                }
                            }
                            else
                            {
                                // No answer in range at the base address, so the device is treated
                                // as gone until something answers at the entered address.
                                this.Current_Data_Dev.TypeDev = UCD_Dev.TypeDevice.td_UnConnect;
                                Current_Data_Dev = new General_Data_Dev_Lite(Req_Dev);
                                Data_Changed_In_Work |= (Update_Line_Info);

                                Thread_Service.ReportProgress(Data_Changed_In_Work, Current_Data_Dev);
                                Step = Step_Thread_Service.Step_Wait_Connect_Dev;
                                LastDetectTypeDev = UCD_Dev.TypeDevice.td_UnConnect;
                            }
                        }
                        break;
                    case Step_Thread_Service.Step_Wait_Connect_Dev:
                        // Cleared on every waiting pass, so writes are refused until a detection
                        // completes again.
                        this.Current_Data_Dev.TypeDev = UCD_Dev.TypeDevice.td_UnConnect;

                        // По умольчанию
                        LastDetectTypeDev_OffSet = 0;
                        // Waiting polls the entered address with the LED flag off, not the old
                        // base address.
                        Err = Port_UCD.Read_Ext_Req_Dev(CurAdr, 0, false, ref Req_Dev);
                        if (Err != UCD_Port.Err_com_port.Err_No)
                        {
                            Port_Read_Err = true; // Обработчик ошибок
                        }

                        if (Port_Read_Err == false)
                        {
                            // Есть ответ
                            if ((RangeVerification.IsRangeAnswer(Req_Dev.Priznak)) ||
                                (RangeVerification.IsRangeAnswer(Req_Dev.Status)))
                            {
                                // Новый тип
                                Step = Step_Thread_Service.Step_Init;
                            }

                            // Flags 12 go out on every waiting pass, including the one that found
                            // an answer, so the not-connected text stays until the next pass
                            // reports flag 16.
                            Current_Data_Dev = new General_Data_Dev_Lite(Req_Dev);

                            Data_Changed_In_Work |= (Set_Label_Dev_UnConnect | Update_Line_Info);
                            Thread_Service.ReportProgress(Data_Changed_In_Work, Current_Data_Dev);
                        }
                        break;
                    default:
                        // Any unexpected step value restarts detection.
                        Step = Step_Thread_Service.Step_Init;
                        break;
                }

                // Выполняем обработчик ошибок
                if (Port_Read_Err == true)
                {
                    // Progress 0 marks a port error. Err is boxed as the user state and cast back
                    // in Thread_Service_ProgressChanged. It follows any flag report of the same
                    // pass, so its text is the last one shown.
                    Thread_Service.ReportProgress(0, Err);
                }
            }// while
        }
        #endregion

        #region Обновление интерфейса
        /// <summary>
        /// Runs on the UI thread for each poller report. A progress of 0 only writes the error
        /// text. Otherwise the snapshot in UserState, when there is one, is applied section by
        /// section according to the flags, and the message flags act whether or not a snapshot came
        /// with them.
        /// </summary>
        private void Thread_Service_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Port errors change only the message text; panels and values from the last good
            // report stay on screen.
            if (e.ProgressPercentage == 0)
            {
                Err_com_port Err = (Err_com_port)e.UserState;
                if (Err_Messege_Is_Send == false)
                    Massege_Lab.Text = UCD_Port.UCDPort.Code_Err_2_Str(Err);
            }
            else
            {
                // Reports from the start of detection and from a failed type check carry no
                // snapshot, so only the message flags further down act on them.
                if (e.UserState != null)
                {
                    string Val;
                    General_Data_Dev_Lite Data_Dev = (General_Data_Dev_Lite)e.UserState;
                    if ((e.ProgressPercentage & Update_Line_Info) != 0)
                    {
                        // A snapshot typed td_UnConnect blanks the type and state fields and hides
                        // every device panel.
                        if (Data_Dev.TypeDev != UCD_Dev.TypeDevice.td_UnConnect)
                        {
                            TypeDevVal.Text = UCD_Devices.TypeDev_2_Str(Data_Dev.TypeDev);
                            StateDevVal.Text = UCD_Devices.StateDev_2_Str(Data_Dev.StateDev);
                            TypeDevVal_1.Text = UCD_Devices.TypeDev_2_Str_Slang(Data_Dev.TypeDev);
                        }
                        else
                        {
                            TypeDevVal.Text = "---";
                            StateDevVal.Text = "---";
                            TypeDevVal_1.Text = "";
                            this.Show_Device_Panel(UCD_Dev.TypeDevice.td_UnConnect);
                        }
                        // Each current is formatted with two decimals in a field at least 5 wide,
                        // then left-padded to a fixed width before the unit. In a culture that
                        // uses a dot, 3.5 gives " 3.50", then "    3.50", then "    3.50 мА". The
                        // sign line pads to 7 instead of 8.
                        Val = string.Format("{0,5:F2}", Data_Dev.Line_Val_mA);
                        Val = Val.PadLeft(8);
                        Val += " мА";
                        LineVal_mA.Text = Val;

                        Val = string.Format("{0,5:F2}", Data_Dev.Priz_Val_mA);
                        Val = Val.PadLeft(7);
                        Val += " мА";
                        PriznakVal_mA.Text = Val;

                        Val = string.Format("{0,5:F2}", Data_Dev.Satus_Val_mA);
                        Val = Val.PadLeft(8);
                        Val += " мА";
                        StatusVal_mA.Text = Val;
                    }
                    // Status section: selects the panel for the snapshot's type and fills its
                    // read-only labels. It acts only when Specific_Data_Dev is set, which both
                    // detection and normal polling do for the three block types.
                    if ((e.ProgressPercentage & Update_ID_Data) != 0)
                    {
                        switch (Data_Dev.TypeDev)
                        {
                            case TypeDevice.td_BKA:
                                Show_Device_Panel(UCD_Dev.TypeDevice.td_BKA);
                                if (Data_Dev.Specific_Data_Dev != null)
                                {
                                    Data_BKA Data_BKA = (Data_BKA)Data_Dev.Specific_Data_Dev;
                                    // Each relay state maps to a fixed text and colour; a state
                                    // not listed leaves the previous text.
                                    switch (Data_BKA.St_Dev)
                                    {
                                        case State_BKA.st_Normal:
                                            BKA_St_Dev_Val.Text = "Норма";
                                            BKA_St_Dev_Val.ForeColor = System.Drawing.Color.LimeGreen;
                                            break;
                                        case State_BKA.st_Error:
                                            BKA_St_Dev_Val.Text = "Неисправность";
                                            BKA_St_Dev_Val.ForeColor = System.Drawing.Color.DarkGoldenrod;
                                            break;
                                        case State_BKA.st_Break_Power:
                                            BKA_St_Dev_Val.Text = "Обрыв цепи управления";
                                            BKA_St_Dev_Val.ForeColor = System.Drawing.Color.DarkOrange;
                                            break;
                                        case State_BKA.st_Run:
                                            BKA_St_Dev_Val.Text = "Активирован";
                                            BKA_St_Dev_Val.ForeColor = System.Drawing.Color.Red;
                                            break;
                                    }

                                    // The BKA sub-line states get their text and colour from the
                                    // Data_BSA helpers, the same ones used for the BSA and BPKPA
                                    // panels.
                                    BKA_St_Ch_1_Value.Text = UCD_Dev.Data_BSA.State_SubLine_2_Str(Data_BKA.St_SubLine_1);
                                    BKA_St_Ch_1_Value.ForeColor = UCD_Dev.Data_BSA.State_SubLine_2_Color(Data_BKA.St_SubLine_1);

                                    BKA_St_Ch_2_Value.Text = UCD_Dev.Data_BSA.State_SubLine_2_Str(Data_BKA.St_SubLine_2);
                                    BKA_St_Ch_2_Value.ForeColor = UCD_Dev.Data_BSA.State_SubLine_2_Color(Data_BKA.St_SubLine_2);

                                    // Tag decides which command Activate_BKA_Click sends: 1 while
                                    // the reported state is st_Run, so the next click deactivates,
                                    // and 0 otherwise. It changes only when a later report shows
                                    // the new state.
                                    if (Data_BKA.St_Dev == State_BKA.st_Run)
                                    {
                                        Activate_BKA.Text = "Деактивировать реле";
                                        Activate_BKA.Tag = 1;
                                    }
                                    else
                                    {
                                        Activate_BKA.Text = "Активировать реле";
                                        Activate_BKA.Tag = 0;
                                    }
                                }
                                break;
                            case TypeDevice.td_BSA:
                                Show_Device_Panel(UCD_Dev.TypeDevice.td_BSA);
                                if (Data_Dev.Specific_Data_Dev != null)
                                {
                                    Data_BSA Data_BSA = (Data_BSA)Data_Dev.Specific_Data_Dev;
                                    BSA_St_Ch_1_Value.Text = UCD_Dev.Data_BSA.State_SubLine_2_Str(Data_BSA.St_SubLine[0]);
                                    BSA_St_Ch_1_Value.ForeColor = UCD_Dev.Data_BSA.State_SubLine_2_Color(Data_BSA.St_SubLine[0]);
                                    BSA_St_Ch_2_Value.Text = UCD_Dev.Data_BSA.State_SubLine_2_Str(Data_BSA.St_SubLine[1]);
                                    BSA_St_Ch_2_Value.ForeColor = UCD_Dev.Data_BSA.State_SubLine_2_Color(Data_BSA.St_SubLine[1]);
                                    BSA_St_Ch_3_Value.Text = UCD_Dev.Data_BSA.State_SubLine_2_Str(Data_BSA.St_SubLine[2]);
                                    BSA_St_Ch_3_Value.ForeColor = UCD_Dev.Data_BSA.State_SubLine_2_Color(Data_BSA.St_SubLine[2]);
                                    BSA_St_Ch_4_Value.Text = UCD_Dev.Data_BSA.State_SubLine_2_Str(Data_BSA.St_SubLine[3]);
                                    BSA_St_Ch_4_Value.ForeColor = UCD_Dev.Data_BSA.State_SubLine_2_Color(Data_BSA.St_SubLine[3]);
                                }
                                break;
                            case TypeDevice.td_BPKPA:
                                Show_Device_Panel(UCD_Dev.TypeDevice.td_BPKPA);
                                if (Data_Dev.Specific_Data_Dev != null)
                                {
                                    Data_BPKPA Data_BPKPA = (Data_BPKPA)Data_Dev.Specific_Data_Dev;
                                    BPKPA_St_Ch_1_Value.Text = UCD_Dev.Data_BSA.State_SubLine_2_Str(Data_BPKPA.St_SubLine[0]);
                                    BPKPA_St_Ch_1_Value.ForeColor = UCD_Dev.Data_BSA.State_SubLine_2_Color(Data_BPKPA.St_SubLine[0]);
                                    BPKPA_St_Ch_2_Value.Text = UCD_Dev.Data_BSA.State_SubLine_2_Str(Data_BPKPA.St_SubLine[1]);
                                    BPKPA_St_Ch_2_Value.ForeColor = UCD_Dev.Data_BSA.State_SubLine_2_Color(Data_BPKPA.St_SubLine[1]);
                                    BPKPA_St_Power_Value.Text = UCD_Dev.Data_BPKPA.State_Power_2_Str(Data_BPKPA.Code_St_Power);
                                    BPKPA_St_Power_Value.ForeColor = UCD_Dev.Data_BPKPA.State_Power_2_Color(Data_BPKPA.Code_St_Power);
                                    
                                    // A nonzero power code moves the label to x = 306 to leave
                                    // room for longer text; code 0 puts it at x = 427, in line
                                    // with the other values.
                                    if (Data_BPKPA.Code_St_Power != 0)
                                    {
                                        BPKPA_St_Power_Value.Location = new System.Drawing.Point(306, 19);
                                    }
                                    else
                                    {
                                        BPKPA_St_Power_Value.Location = new System.Drawing.Point(427, 19);
                                    }

                                    // In the st_Ararm state the output shows as activated instead
                                    // of the generic sub-line text; the colour still comes from
                                    // the generic mapping.
                                    if (Data_BPKPA.St_Alarm_Out != State_SubLine.st_Ararm)
                                    {
                                        BPKPA_St_Alarm_Out_Value.Text = UCD_Dev.Data_BSA.State_SubLine_2_Str(Data_BPKPA.St_Alarm_Out);
                                    }
                                    else
                                    {
                                        BPKPA_St_Alarm_Out_Value.Text = "Активирован";
                                    }
                                    BPKPA_St_Alarm_Out_Value.ForeColor = UCD_Dev.Data_BSA.State_SubLine_2_Color(Data_BPKPA.St_Alarm_Out);

                                    BPKPA_St_Protected_Line_Value.Text = Data_BPKPA.Protected_Line_Is_Short ? "К.З" : "Норма";
                                    BPKPA_St_Protected_Line_Value.ForeColor = Data_BPKPA.Protected_Line_Is_Short ? System.Drawing.Color.Red : System.Drawing.Color.LimeGreen;

                                    BPKPA_Overload_Alarm_Out_Value.Text = Data_BPKPA.Alarm_Out_Value_Is_Overload ? "Перегрузка" : "Норма";
                                    BPKPA_Overload_Alarm_Out_Value.ForeColor = Data_BPKPA.Alarm_Out_Value_Is_Overload ? System.Drawing.Color.Red : System.Drawing.Color.LimeGreen;

                                    BPKPA_St_But_Opening_Value.Text = Data_BPKPA.But_Opening_Is_Enable ? "Активна" : "Норма";
                                    BPKPA_St_But_Opening_Value.ForeColor = Data_BPKPA.But_Opening_Is_Enable ? System.Drawing.Color.Red : System.Drawing.Color.LimeGreen;

                                    BPKPA_St_But_Test_Value.Text = Data_BPKPA.But_Test_Is_Enable ? "Активна" : "Норма";
                                    BPKPA_St_But_Test_Value.ForeColor = Data_BPKPA.But_Test_Is_Enable ? System.Drawing.Color.Red : System.Drawing.Color.LimeGreen;
                                }
                                break;
                        }
                    }// if (ID)

                    // Settings section, which only detection sends; it loads the editable controls
                    // from the EEPROM-backed data. Setting Checked on an enable checkbox raises
                    // Checked_Label_Update, which recaptions all eight enable boxes.
                    if ((e.ProgressPercentage & Update_EEPROM_Data) != 0)
                    {
                        Show_Device_Panel(Data_Dev.TypeDev);

                        if (Data_Dev.Specific_Data_Dev != null)
                        {
                            switch (Data_Dev.TypeDev)
                            {
                                case TypeDevice.td_BKA:
                                    Data_BKA Data_BKA = (Data_BKA)Data_Dev.Specific_Data_Dev;
                                    // The base address from the device data is shown in decimal.
                                    Base_Adr_BKA_Val.Text = Convert.ToString(Data_BKA.Base_Adr);
                                    if (Data_BKA.SubLine_1_Enable == true)
                                    {
                                        BKA_Ch_1_Enable.Checked = true;
                                        BKA_Ch_1_Enable.Text = "Включен";
                                    }
                                    else
                                    {
                                        BKA_Ch_1_Enable.Checked = false;
                                        BKA_Ch_1_Enable.Text = "Выключен";
                                    }

                                    if (Data_BKA.SubLine_2_Enable == true)
                                    {
                                        BKA_Ch_2_Enable.Checked = true;
                                        BKA_Ch_2_Enable.Text = "Включен";
                                    }
                                    else
                                    {
                                        BKA_Ch_2_Enable.Checked = false;
                                        BKA_Ch_2_Enable.Text = "Выключен";
                                    }

                                    if (Data_BKA.TW_SubLine_1 == Type_Work_SubLine.SubLine_NC)
                                        BKA_TW_NC_Ch_1.Checked = true;
                                    else
                                        BKA_TW_NO_Ch_1.Checked = true;

                                    if (Data_BKA.TW_SubLine_2 == Type_Work_SubLine.SubLine_NC)
                                        BKA_TW_NC_Ch_2.Checked = true;
                                    else
                                        BKA_TW_NO_Ch_2.Checked = true;

                                    // A revision above 10 captions the option as pulse mode with
                                    // on/off wording, and lower revisions use another caption with
                                    // yes/no wording. The writer stores the checkbox back into bit
                                    // 7 of B6.
                                    if (Data_Dev.Revision > 10)
                                    {
                                        groupBox3.Text = "Импульсный режим";
                                    }
                                    else
                                    {
                                        groupBox3.Text = "Резервировать 0";
                                    }

                                    // Bit 7 of Map_Mode_2 sets the checkbox. Example: 0x85 has bit
                                    // 7 set, so the box is checked.
                                    if ((Data_BKA.Map_Mode_2 & 0x80) != 0)
                                    {
                                        BKA_Pulse_Mode.Checked = true;
                                        BKA_Pulse_Mode.Tag = Data_Dev.Revision;
                                        if (Data_Dev.Revision > 10)
                                        {
                                            BKA_Pulse_Mode.Text = "Включен";
                                        }
                                        else
                                        {
                                            BKA_Pulse_Mode.Text = "Да";
                                        }
                                    }
                                    else
                                    {
                                        BKA_Pulse_Mode.Checked = false;
                                        if (Data_Dev.Revision > 10)
                                        {
                                            BKA_Pulse_Mode.Text = "Выключен";
                                        }
                                        else
                                        {
                                            BKA_Pulse_Mode.Text = "Нет";
                                        }
                                    }

                                    break;
                                case TypeDevice.td_BSA:
                                    Data_BSA Data_BSA = (Data_BSA)Data_Dev.Specific_Data_Dev;
                                    // Text is set alongside Checked; the CheckedChanged handler
                                    // writes the same captions as well.
                                    BSA_Ch_1_Enable.Checked = Data_BSA.SubLine_Enable[0];
                                    BSA_Ch_1_Enable.Text = Data_BSA.SubLine_Enable[0] ? "Включен" : "Выключен";
                                    BSA_Ch_2_Enable.Checked = Data_BSA.SubLine_Enable[1];
                                    BSA_Ch_2_Enable.Text = Data_BSA.SubLine_Enable[1] ? "Включен" : "Выключен";
                                    BSA_Ch_3_Enable.Checked = Data_BSA.SubLine_Enable[2];
                                    BSA_Ch_3_Enable.Text = Data_BSA.SubLine_Enable[2] ? "Включен" : "Выключен";
                                    BSA_Ch_4_Enable.Checked = Data_BSA.SubLine_Enable[3];
                                    BSA_Ch_4_Enable.Text = Data_BSA.SubLine_Enable[3] ? "Включен" : "Выключен";
                                    // Each NC/NO pair shares a group box, so the two are
                                    // exclusive. Checking NC first and then giving NO its real
                                    // state leaves exactly one checked: true on NO unchecks NC,
                                    // and false on NO leaves NC checked.
                                    BSA_TW_NC_Ch_1.Checked = true;
                                    BSA_TW_NC_Ch_2.Checked = true;
                                    BSA_TW_NC_Ch_3.Checked = true;
                                    BSA_TW_NC_Ch_4.Checked = true;
                                    BSA_TW_NO_Ch_1.Checked = Data_BSA.TW_SubLine[0] == Type_Work_SubLine.SubLine_NO;
                                    BSA_TW_NO_Ch_2.Checked = Data_BSA.TW_SubLine[1] == Type_Work_SubLine.SubLine_NO;
                                    BSA_TW_NO_Ch_3.Checked = Data_BSA.TW_SubLine[2] == Type_Work_SubLine.SubLine_NO;
                                    BSA_TW_NO_Ch_4.Checked = Data_BSA.TW_SubLine[3] == Type_Work_SubLine.SubLine_NO;
                                    break;
                                case TypeDevice.td_BPKPA:
                                    Data_BPKPA Data_BPKPA = (Data_BPKPA)Data_Dev.Specific_Data_Dev;
                                    BPKPA_Ch_1_Enable.Checked = Data_BPKPA.SubLine_Enable[0];
                                    BPKPA_Ch_1_Enable.Text = Data_BPKPA.SubLine_Enable[0] ? "Включен" : "Выключен";
                                    BPKPA_Ch_2_Enable.Checked = Data_BPKPA.SubLine_Enable[1];
                                    BPKPA_Ch_2_Enable.Text = Data_BPKPA.SubLine_Enable[1] ? "Включен" : "Выключен";
                                    // Same pattern as the BSA case, for the two BPKPA sub-lines.
                                    BPKPA_TW_NC_Ch_1.Checked = true;
                                    BPKPA_TW_NC_Ch_2.Checked = true;
                                    BPKPA_TW_NO_Ch_1.Checked = Data_BPKPA.TW_SubLine[0] == Type_Work_SubLine.SubLine_NO;
                                    BPKPA_TW_NO_Ch_2.Checked = Data_BPKPA.TW_SubLine[1] == Type_Work_SubLine.SubLine_NO;
                                    break;
                            }
                        }// if (ID)
                    }// if (EEPROM)
                }

                // Tested in this order, so when several message flags are set the later test wins;
                // a full detection (71) ends with the type-detected text.
                if ((e.ProgressPercentage & Set_Label_Dev_UnConnect) != 0)
                {
                    Massege_Lab.Text = "Устройство не подключено";
                }

                if ((e.ProgressPercentage & Set_Label_Detect_TypeDev) != 0)
                {
                    Massege_Lab.Text = "Определение типа устройства";
                }

                if ((e.ProgressPercentage & Set_Label_Detect_TypeDev_Err) != 0)
                {
                    Massege_Lab.Text = "Ошибка определения типа устройства";
                }

                if ((e.ProgressPercentage & Set_Label_Detect_TypeDev_Ok) != 0)
                {
                    Massege_Lab.Text = "Тип устройства определен";
                }
            }
        }

        /// <summary>
        /// All three panels share one location and size, and this keeps at most one of them
        /// visible. A block type shows its own panel and hides the other two, and any other type,
        /// including td_UnConnect, hides all three. Each Visible is compared before it is assigned,
        /// so the repeated calls from polling leave unchanged panels alone.
        /// </summary>
        private void Show_Device_Panel(UCD_Dev.TypeDevice Dev)
        {
            switch (Dev)
            {
                case TypeDevice.td_BKA:
                    if (BKA_Set_Panel.Visible == false)
                    {
                        BKA_Set_Panel.Visible = true;
                    }

                    if (BSA_Set_Panel.Visible == true)
                    {
                        BSA_Set_Panel.Visible = false;
                    }

                    if (BPKPA_Set_Panel.Visible == true)
                    {
                        BPKPA_Set_Panel.Visible = false;
                    }
                    break;
                case TypeDevice.td_BSA:
                    if (BKA_Set_Panel.Visible == true)
                    {
                        BKA_Set_Panel.Visible = false;
                    }

                    if (BSA_Set_Panel.Visible == false)
                    {
                        BSA_Set_Panel.Visible = true;
                    }

                    if (BPKPA_Set_Panel.Visible == true)
                    {
                        BPKPA_Set_Panel.Visible = false;
                    }
                    break;
                case TypeDevice.td_BPKPA:
                    if (BKA_Set_Panel.Visible == true)
                    {
                        BKA_Set_Panel.Visible = false;
                    }

                    if (BSA_Set_Panel.Visible == true)
                    {
                        BSA_Set_Panel.Visible = false;
                    }

                    if (BPKPA_Set_Panel.Visible == false)
                    {
                        BPKPA_Set_Panel.Visible = true;
                    }
                    break;
                default:
                    if (BKA_Set_Panel.Visible == true)
                    {
                        BKA_Set_Panel.Visible = false;
                    }

                    if (BSA_Set_Panel.Visible == true)
                    {
                        BSA_Set_Panel.Visible = false;
                    }

                    if (BPKPA_Set_Panel.Visible == true)
                    {
                        BPKPA_Set_Panel.Visible = false;
                    }
                    break;
            }
        }

        #endregion

        /// <summary>
        /// Ties the poller to visibility. Hiding requests cancellation and turns off key preview;
        /// showing starts the poller if none is running and turns message display and key preview
        /// back on.
        /// </summary>
        private void Service_Menu_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible == false)
            {	// Выключили видимость меню
                // Останавливаем поток
                if (Thread_Service.IsBusy == true)
                {
                    // Cancellation is cooperative; the worker stops at the top of its next pass.
                    Thread_Service.CancelAsync();
                }
                KeyPreview = false;
            }
            else
            {	// Включили видимость меню
                // Запускаем поток
                if (Thread_Service.IsBusy != true)
                {
                    // If a cancelled poller has not finished yet, IsBusy is still true here and no
                    // new run starts.
                    Thread_Service.RunWorkerAsync();
                }
                Err_Messege_Is_Send = false;
                KeyPreview = true;
                NewAdrVal.Focus();
            }
            if (Thread_Write_New_Adr.IsBusy)
            {
                Write_But.Enabled = false;
            }
            else
            {
                Write_But.Enabled = true;
            }
        }

        /// <summary>
        /// Locks the address editors and buttons first, so the values and commands the writer reads
        /// cannot change during a write. Thread_Write_EEPROM_RunWorkerCompleted unlocks them.
        /// </summary>
        private void Start_Write_2_EEPROM()
        {
            CurAdrVal.ReadOnly = true;
            NewAdrVal.ReadOnly = true;
            Activate_BKA.Enabled = false;
            Write_But.Enabled = false;

            // When a write is already running, only the locking above takes place.
            if (Thread_Write_EEPROM.IsBusy != true)
            {
                // The poller must be fully stopped before the writer uses the port. Its stop also
                // sets OffSet_Adr from the last pass.
                if (Thread_Service.IsBusy)
                {
                    Thread_Service.CancelAsync();
                }

                // IsBusy turns false only when the worker's completion is processed on the UI
                // thread, so messages must be pumped here; a plain wait would never end. Other
                // queued UI events, including poller reports, can run during this loop.
                while (Thread_Service.IsBusy)
                {
                    Application.DoEvents();
                }

                // Starts only after the poller has stopped, so the writer and the poller never use
                // the port at the same time through this path.
                Thread_Write_EEPROM.RunWorkerAsync();
            }
        }

        private void Write_But_Click(object sender, EventArgs e)
        {
            Start_Write_2_EEPROM();
        }

        /// <summary>
        /// Sets both editors to the same address, so a write made without editing keeps the stored
        /// base address. A running poller sees the change on its next pass and restarts detection.
        /// </summary>
        internal void Set_Current_Adr(int Adr)
        {
            CurAdrVal.Value = Adr;
            NewAdrVal.Value = Adr;
        }

        internal void Set_Prev_Win(int _PrevWin)
        {
            this.PrevWin = _PrevWin;
        }

        /// <summary>
        /// Runs on a worker thread while the poller is stopped. It reads the address editors and
        /// panel controls, picks a path by the type in Current_Data_Dev, and sends one
        /// ReportProgress whose value is a result code: 0 success, 1 target address occupied, 2 no
        /// link, 3 port error text from Err, 4 generic failure, 5 ID rejected, 6 unsupported
        /// revision, 7 the handler's fixed message.
        /// </summary>
        private void Thread_Write_EEPROM_DoWork(object sender, DoWorkEventArgs e)
        {
            // 4 is the fallback. Any path that sets no code ends as a generic write error, for
            // example td_UnConnect, an unlisted type, or a block whose stored EEPROM image is
            // missing.
            byte Result_Thread = 4;
            UCD_Port.Err_com_port Err = UCD_Port.Err_com_port.Err_No;
            UCD_Types.Write_Full_EEPROM_CRC WriteEEPROM;
            UCD_Types.Re_Get_Ful_EEPROM CurEEPROM;

            switch (Current_Data_Dev.TypeDev)
            {
                case TypeDevice.td_Unknow:
                    Result_Thread = 4;
                    break;
                case TypeDevice.td_UnConnect:
                    Result_Thread = 4;
                    break;
                case TypeDevice.td_IPDOTA:
                case TypeDevice.td_IPTMA:
                case TypeDevice.td_IPTMDA:
                case TypeDevice.td_IPPA:
                case TypeDevice.td_IPRA_NC:
                case TypeDevice.td_IPRA_NO:
                    // Detectors only get a new bus address. Equal current and new addresses count
                    // as success with no port traffic, and the success handler then copies an
                    // equal value into CurAdrVal.
                    if (CurAdrVal.Value - OffSet_Adr != NewAdrVal.Value)
                    {
                        UCD_Types.Re_Get_Ext_Req Request_1 = new UCD_Types.Re_Get_Ext_Req();
                        Err = Port_UCD.Read_Ext_Req_Dev((byte)(CurAdrVal.Value - OffSet_Adr), 0, false, ref Request_1);
                        if (Err == UCD_Port.Err_com_port.Err_No)
                        {
                            // The device must answer at its current address and the new address
                            // must be free. Example: current 12, new 15 writes only if nothing is
                            // connected at 15.
                            if (Port_UCD.Device_Is_Connected((byte)(CurAdrVal.Value - OffSet_Adr)))
                            {
                                if (!Port_UCD.Device_Is_Connected((byte)(NewAdrVal.Value)))
                                {
                                    Err = Port_UCD.WriteAdr((byte)(CurAdrVal.Value - OffSet_Adr), (byte)NewAdrVal.Value);
                                    if (Err != UCD_Port.Err_com_port.Err_No)
                                    {
                                        Result_Thread = 3;
                                    }
                                    else
                                    {
                                        Result_Thread = 0;
                                    }
                                }
                                else
                                {
                                    Result_Thread = 1;
                                }
                            }
                            else
                            {
                                Result_Thread = 2;
                            }
                        }
                        else
                        {
                            Result_Thread = 3;
                        }
                    }
                    else
                    {
                        Result_Thread = 0;
                    }
                    break;
                case TypeDevice.td_BPKPA:
                    if (Current_Data_Dev.Specific_Data_Dev != null)
                    {
                        UCD_Dev.Data_BPKPA Data_BPKPA = (UCD_Dev.Data_BPKPA)Current_Data_Dev.Specific_Data_Dev;
                        if (Data_BPKPA.Full_EEPROM != null)
                        {
                            CurEEPROM = (UCD_Types.Re_Get_Ful_EEPROM)Data_BPKPA.Full_EEPROM;

                            // The image to write starts as the EEPROM copy read at detection,
                            // addressed by the snapshot's Adr.
                            WriteEEPROM = new Write_Full_EEPROM_CRC((byte)Current_Data_Dev.Adr, CurEEPROM);

                            // B1, the base address, takes a changed new address. An unchanged one
                            // keeps the stored base, so a unit opened at its second address stays put.
                            WriteEEPROM.B1 = (NewAdrVal.Value == CurAdrVal.Value) ? CurEEPROM.B1 : (byte)NewAdrVal.Value;

                            Bit_Operations.SetBit_State(ref WriteEEPROM.B4, 2, BPKPA_TW_NC_Ch_1.Checked);
                            Bit_Operations.SetBit_State(ref WriteEEPROM.B4, 3, BPKPA_TW_NC_Ch_2.Checked);
                            Bit_Operations.SetBit_State(ref WriteEEPROM.B4, 6, BPKPA_Ch_1_Enable.Checked);
                            Bit_Operations.SetBit_State(ref WriteEEPROM.B4, 7, BPKPA_Ch_2_Enable.Checked);

                            // Before writing, the device at the base address must answer and
                            // identify as a BPKPA; otherwise the result is 2 or 5.
                            if (Port_UCD.Device_Is_Connected((byte)(CurAdrVal.Value - OffSet_Adr)) == true)
                            {
                                UCD_Types.Re_Get_ID ID = new UCD_Types.Re_Get_ID();
                                Err = Port_UCD.Read_Id_Dev((byte)(CurAdrVal.Value - OffSet_Adr), ref ID);
                                if (Err == UCD_Port.Err_com_port.Err_No)
                                {
                                    if (UCD_Devices.ID_2_TypeDev(ID) == UCD_Dev.TypeDevice.td_BPKPA)
                                    {
                                        // Holds the base address that the write is sent to.
                                        int OffSet = (int)(CurAdrVal.Value - OffSet_Adr);
                                        int DeltaAdr = (int)NewAdrVal.Value - OffSet;
                                        bool WriteOk = false;
                                        // A new address of base or base + 1 skips the occupancy
                                        // check, and any other must be free. Example: with base
                                        // 20, new 21 writes at once, while new 25 needs 25 to be
                                        // unused.
                                        if ((DeltaAdr < 2) && (DeltaAdr >= 0))
                                        {
                                            WriteOk = true;
                                        }
                                        else
                                        {
                                            if (!Port_UCD.Device_Is_Connected((byte)(NewAdrVal.Value)))
                                            {
                                                WriteOk = true;
                                            }
                                            else
                                            {
                                                Result_Thread = 1;
                                                WriteOk = false;
                                            }
                                        }

                                        if (WriteOk)
                                        {
                                            // Any revision of 0 or more takes the checksummed
                                            // write, so code 6 can only come from a negative
                                            // revision.
                                            if (Current_Data_Dev.Revision >= 0)
                                            {
                                                // The checksum is computed after every edit to B1
                                                // and B4, so it covers the bytes that are sent.
                                                WriteEEPROM.Update_CRC();

                                                // Sent to the base address, where the device still
                                                // sits when the image with the new B1 arrives.
                                                Err = Port_UCD.Write_Full_EEPROM_CRC((byte)OffSet, WriteEEPROM);
                                                if (Err != UCD_Port.Err_com_port.Err_No)
                                                {
                                                    Result_Thread = 3;
                                                }
                                                else
                                                {
                                                    Result_Thread = 0;
                                                }
                                            }
                                            else
                                            {
                                                Result_Thread = 6;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        Result_Thread = 5;
                                    }
                                }
                                else
                                {
                                    Result_Thread = 3;
                                }
                            }
                            else
                            {
                                Result_Thread = 2;
                            }
                        }

                    }
                    else
                    {
                        // A snapshot without device data gives code 7, while one with data but no
                        // EEPROM image falls through to the default 4.
                        Result_Thread = 7;
                    }
                    break;
                case TypeDevice.td_BSA:
                    if (Current_Data_Dev.Specific_Data_Dev != null)
                    {
                        UCD_Dev.Data_BSA Data_BSA = (UCD_Dev.Data_BSA)Current_Data_Dev.Specific_Data_Dev;
                        if (Data_BSA.Full_EEPROM != null)
                        {
                            CurEEPROM = (UCD_Types.Re_Get_Ful_EEPROM)Data_BSA.Full_EEPROM;

                            WriteEEPROM = new Write_Full_EEPROM_CRC((byte)Current_Data_Dev.Adr, CurEEPROM);

                            WriteEEPROM.B1 = (NewAdrVal.Value == CurAdrVal.Value) ? CurEEPROM.B1 : (byte)NewAdrVal.Value;

                            Bit_Operations.SetBit_State(ref WriteEEPROM.B4, 0, BSA_TW_NC_Ch_1.Checked);
                            Bit_Operations.SetBit_State(ref WriteEEPROM.B4, 1, BSA_TW_NC_Ch_2.Checked);
                            Bit_Operations.SetBit_State(ref WriteEEPROM.B4, 2, BSA_TW_NC_Ch_3.Checked);
                            Bit_Operations.SetBit_State(ref WriteEEPROM.B4, 3, BSA_TW_NC_Ch_4.Checked);
                            Bit_Operations.SetBit_State(ref WriteEEPROM.B4, 4, BSA_Ch_1_Enable.Checked);
                            Bit_Operations.SetBit_State(ref WriteEEPROM.B4, 5, BSA_Ch_2_Enable.Checked);
                            Bit_Operations.SetBit_State(ref WriteEEPROM.B4, 6, BSA_Ch_3_Enable.Checked);
                            Bit_Operations.SetBit_State(ref WriteEEPROM.B4, 7, BSA_Ch_4_Enable.Checked);

                            if (Port_UCD.Device_Is_Connected((byte)(CurAdrVal.Value - OffSet_Adr)) == true)
                            {
                                UCD_Types.Re_Get_ID ID = new UCD_Types.Re_Get_ID();
                                Err = Port_UCD.Read_Id_Dev((byte)(CurAdrVal.Value - OffSet_Adr), ref ID);
                                if (Err == UCD_Port.Err_com_port.Err_No)
                                {
                                    if (UCD_Devices.ID_2_TypeDev(ID) == UCD_Dev.TypeDevice.td_BSA)
                                    {
                                        int OffSet = (int)(CurAdrVal.Value - OffSet_Adr);
                                        int DeltaAdr = (int)NewAdrVal.Value - OffSet;
                                        bool WriteOk = false;
                                        // A BSA accepts base through base + 3 without an occupancy
                                        // check; outside that window the new address must be free.
                                        // Example: base 8 accepts 11 directly.
                                        if ((DeltaAdr < 4) && (DeltaAdr >= 0))
                                        {
                                            WriteOk = true;
                                        }
                                        else
                                        {
                                            if (!Port_UCD.Device_Is_Connected((byte)(NewAdrVal.Value)))
                                            {
                                                WriteOk = true;
                                            }
                                            else
                                            {
                                                Result_Thread = 1;
                                                WriteOk = false;
                                            }
                                        }

                                        if (WriteOk)
                                        {
                                            // Revision 2 and above take the checksummed image.
                                            // Older units get the same bytes through the plain
                                            // write, cast to Write_Full_EEPROM.
                                            if (Current_Data_Dev.Revision >= 2)
                                            {
                                                WriteEEPROM.Update_CRC();

                                                Err = Port_UCD.Write_Full_EEPROM_CRC((byte)OffSet, WriteEEPROM);
                                                if (Err != UCD_Port.Err_com_port.Err_No)
                                                {
                                                    Result_Thread = 3;
                                                }
                                                else
                                                {
                                                    Result_Thread = 0;
                                                }
                                            }
                                            else
                                            {
                                                Err = Port_UCD.Write_Full_EEPROM((byte)OffSet, (UCD_Types.Write_Full_EEPROM)WriteEEPROM);
                                                if (Err != UCD_Port.Err_com_port.Err_No)
                                                {
                                                    Result_Thread = 3;
                                                }
                                                else
                                                {
                                                    Result_Thread = 0;
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        Result_Thread = 5;
                                    }
                                }
                                else
                                {
                                    Result_Thread = 3;
                                }
                            }
                            else
                            {
                                Result_Thread = 2;
                            }
                        }

                    }
                    else
                    {
                        Result_Thread = 7;
                    }
                    break;
                case TypeDevice.td_BSK:
                    // BSK blocks are refused with code 5.
                    Result_Thread = 5;
                    break;
                case TypeDevice.td_BKA:
                    if (Current_Data_Dev.Specific_Data_Dev != null)
                    {
                        UCD_Dev.Data_BKA Data_BKA = (UCD_Dev.Data_BKA)Current_Data_Dev.Specific_Data_Dev;
                        if (Data_BKA.Full_EEPROM != null)
                        {
                            // Computed before the device check because the image is addressed with
                            // it here, unlike the BSA and BPKPA paths, which use the snapshot's
                            // Adr.
                            int OffSet = (int)(CurAdrVal.Value - OffSet_Adr);
                            CurEEPROM = (UCD_Types.Re_Get_Ful_EEPROM)Data_BKA.Full_EEPROM;

                            WriteEEPROM = new Write_Full_EEPROM_CRC((byte)OffSet, CurEEPROM);

                            WriteEEPROM.B1 = (NewAdrVal.Value == CurAdrVal.Value) ? CurEEPROM.B1 : (byte)NewAdrVal.Value;

                            // B4 uses the same bit layout as the BPKPA path, and bit 7 of B6 takes
                            // the pulse-mode checkbox.
                            Bit_Operations.SetBit_State(ref WriteEEPROM.B4, 2, BKA_TW_NC_Ch_1.Checked);
                            Bit_Operations.SetBit_State(ref WriteEEPROM.B4, 3, BKA_TW_NC_Ch_2.Checked);
                            Bit_Operations.SetBit_State(ref WriteEEPROM.B4, 6, BKA_Ch_1_Enable.Checked);
                            Bit_Operations.SetBit_State(ref WriteEEPROM.B4, 7, BKA_Ch_2_Enable.Checked);
                            Bit_Operations.SetBit_State(ref WriteEEPROM.B6, 7, BKA_Pulse_Mode.Checked);

                            if (Port_UCD.Device_Is_Connected((byte)(CurAdrVal.Value - OffSet_Adr)) == true)
                            {
                                UCD_Types.Re_Get_ID ID = new UCD_Types.Re_Get_ID();
                                Err = Port_UCD.Read_Id_Dev((byte)(CurAdrVal.Value - OffSet_Adr), ref ID);
                                if (Err == UCD_Port.Err_com_port.Err_No)
                                {
                                    if (UCD_Devices.ID_2_TypeDev(ID) == UCD_Dev.TypeDevice.td_BKA)
                                    {
                                        OffSet = (int)(CurAdrVal.Value - OffSet_Adr);
                                        int DeltaAdr = (int)NewAdrVal.Value - OffSet;
                                        bool WriteOk = false;
                                        // BKA occupancy rule: new addresses base, base + 2 and
                                        // base + 3 write without a check, while base + 1 and
                                        // anything outside base to base + 3 need the new address
                                        // to be free. Example: with base 40, new 42 writes at
                                        // once, and 41 or 50 only if unused.
                                        if ((DeltaAdr >= 4) || (DeltaAdr < 0))
                                        {
                                            if (!Port_UCD.Device_Is_Connected((byte)(NewAdrVal.Value)))
                                            {
                                                WriteOk = true;
                                            }
                                            else
                                            {
                                                Result_Thread = 1;
                                                WriteOk = false;
                                            }
                                        }
                                        else if (DeltaAdr == 1)
                                        {
                                            if (!Port_UCD.Device_Is_Connected((byte)(NewAdrVal.Value)))
                                            {
                                                WriteOk = true;
                                            }
                                            else
                                            {
                                                Result_Thread = 1;
                                                WriteOk = false;
                                            }
                                        }
                                        else
                                        {
                                            WriteOk = true;
                                        }

                                        if (WriteOk)
                                        {
                                            // Same revision split as the BSA path: checksummed
                                            // from revision 2, plain write below.
                                            if (Current_Data_Dev.Revision >= 2)
                                            {
                                                WriteEEPROM.Update_CRC();

                                                Err = Port_UCD.Write_Full_EEPROM_CRC((byte)OffSet, WriteEEPROM);
                                                if (Err != UCD_Port.Err_com_port.Err_No)
                                                {
                                                    Result_Thread = 3;
                                                }
                                                else
                                                {
                                                    Result_Thread = 0;
                                                }
                                            }
                                            else
                                            {
                                                Err = Port_UCD.Write_Full_EEPROM((byte)OffSet, (UCD_Types.Write_Full_EEPROM)WriteEEPROM);
                                                if (Err != UCD_Port.Err_com_port.Err_No)
                                                {
                                                    Result_Thread = 3;
                                                }
                                                else
                                                {
                                                    Result_Thread = 0;
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        Result_Thread = 5;
                                    }
                                }
                                else
                                {
                                    Result_Thread = 3;
                                }
                            }
                            else
                            {
                                Result_Thread = 2;
                            }
                        }
                    }
                    break;
            }

            // One report per run. Err holds the last port result and matters only for code 3; on
            // paths that made no port call it is still Err_No.
            Thread_Write_EEPROM.ReportProgress(Result_Thread, Err);
        }

        /// <summary>
        /// Turns the writer's result code into a beep or a warning box on the UI thread.
        /// </summary>
        private void Thread_Write_EEPROM_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            switch (e.ProgressPercentage)
            {
                case 0:
                    // Success moves the current address to the new one, so the poller restarted on
                    // completion starts detection at the written address.
                    this.CurAdrVal.Value = NewAdrVal.Value;
                    Sound.Beep_OK();
                    break;
                case 1:
                    MessageBox.Show(this, "Записываемый адрес занят", "Ошибка записи в EEPROM", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    break;
                case 2:
                    MessageBox.Show(this, "Нет связи с целевым устройством", "Ошибка записи в EEPROM", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    break;
                case 3:
                    // UserState carries the Err_com_port that the writer reported.
                    MessageBox.Show(this, UCD_Port.UCDPort.Code_Err_2_Str((UCD_Port.Err_com_port)e.UserState), "Ошибка записи в EEPROM", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    break;
                case 4:
                    MessageBox.Show(this, "Ошибка записи в EEPROM", "Ошибка записи в EEPROM", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    break;
                case 5:
                    MessageBox.Show(this, "ID устройства не принято", "Ошибка записи в EEPROM", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    break;
                case 6:
                    MessageBox.Show(this, "Версия целевого устройства не потдерживаеться", "Ошибка записи в EEPROM", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    break;
                case 7:
                    MessageBox.Show(this, "Марабу 1", "Ошибка записи в EEPROM", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    break;
                default:
                    MessageBox.Show(this, "Неизвестная ошибка", "Ошибка записи в EEPROM", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    break;
            }
        }

        /// <summary>
        /// Undoes the locking from Start_Write_2_EEPROM and restarts the poller. The poller begins
        /// at Step_Init, so the device is detected again and the panels reload from a fresh EEPROM
        /// read.
        /// </summary>
        private void Thread_Write_EEPROM_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Write_But.Enabled = true;
            CurAdrVal.ReadOnly = false;
            NewAdrVal.ReadOnly = false;
            Activate_BKA.Enabled = true;

            if (Thread_Service.IsBusy != true)
            {
                Thread_Service.RunWorkerAsync();
            }

            NewAdrVal.Focus();
        }

        /// <summary>
        /// Sends output command 1 to the base address when Tag is 0 and command 2 otherwise. Tag
        /// comes from the last status report in Thread_Service_ProgressChanged. The call runs on
        /// the UI thread without stopping the poller.
        /// </summary>
        private void Activate_BKA_Click(object sender, EventArgs e)
        {
            UCD_Port.Err_com_port Write_Err = UCD_Port.Err_com_port.Err_No;

            if ((int)Activate_BKA.Tag == 0)
            {
                Write_Err = Port_UCD.Write_Out_Port((byte)(CurAdrVal.Value - OffSet_Adr), 1);
                if (Write_Err != UCD_Port.Err_com_port.Err_No)
                {
                    MessageBox.Show(this, UCD_Port.UCDPort.Code_Err_2_Str(Write_Err), "Ошибка записи в EEPROM", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
            }
            else
            {
                Write_Err = Port_UCD.Write_Out_Port((byte)(CurAdrVal.Value - OffSet_Adr), 2);
                if (Write_Err != UCD_Port.Err_com_port.Err_No)
                {
                    MessageBox.Show(this, UCD_Port.UCDPort.Code_Err_2_Str(Write_Err), "Ошибка записи в EEPROM", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
            }
        }

        /// <summary>
        /// Key actions on release. While KeyPreview is on, the form sees them before the focused
        /// control.
        /// </summary>
        private void Service_Menu_KeyUp(object sender, KeyEventArgs e)
        {
            UCD_Port.Err_com_port Write_Err = UCD_Port.Err_com_port.Err_No;
            // Space toggles State_Led. The poller samples it on its next pass and sends it with
            // each normal poll.
            if (e.KeyCode == Keys.Space)
            {
                if (State_Led.Checked == false)
                {
                    State_Led.Checked = true;
                }
                else
                {
                    State_Led.Checked = false;
                }
                e.Handled = true;
            }

            // Ctrl+1 and Ctrl+2 send output commands 1 and 2 to the base address only while the
            // BKA or BPKPA panel is shown; on other screens they only give an error beep.
            if ((BKA_Set_Panel.Visible == true) ||
                (BPKPA_Set_Panel.Visible == true))
            {
                if ((e.Control == true) &&
                    (e.KeyCode == Keys.D1))
                {
                    Write_Err = Port_UCD.Write_Out_Port((byte)(CurAdrVal.Value - OffSet_Adr), 1);
                    if (Write_Err != UCD_Port.Err_com_port.Err_No)
                    {
                        MessageBox.Show(this, UCD_Port.UCDPort.Code_Err_2_Str(Write_Err), "Ошибка записи в EEPROM", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    }
                }

                if ((e.Control == true) &&
                    (e.KeyCode == Keys.D2))
                {
                    Write_Err = Port_UCD.Write_Out_Port((byte)(CurAdrVal.Value - OffSet_Adr), 2);
                    if (Write_Err != UCD_Port.Err_com_port.Err_No)
                    {
                        MessageBox.Show(this, UCD_Port.UCDPort.Code_Err_2_Str(Write_Err), "Ошибка записи в EEPROM", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    }
                }
                // While either panel is visible, every key release is marked handled, not only the
                // shortcuts.
                e.Handled = true;
            }
            else
            {
                if (((e.Control == true) && (e.KeyCode == Keys.D1)) || ((e.Control == true) && (e.KeyCode == Keys.D2)))
                {
                    Sound.Beep_Err();
                }
            }

            // Всегда
            if (e.KeyCode == Keys.Escape)
            {
                // Escape calls hMenu_Show with 0 whenever the delegate is set, whichever panel is
                // shown.
                if (this.hMenu_Show != null)
                    this.hMenu_Show(0);
            }
            // отрицание
            if (e.KeyCode == Keys.Back)
            {
                // Backspace leaves only when neither address editor has focus, so it can still
                // delete digits while editing.
                if ((!NewAdrVal.Focused) && (!CurAdrVal.Focused))
                {
                    if (this.hMenu_Show != null)
                        this.hMenu_Show(0);
                }
            }

            // Re-subscribes Service_Menu_KeyDown, which removes itself after each call. Together
            // the two let KeyDown act once per press, so holding Enter does not start repeated
            // writes.
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Service_Menu_KeyDown);
        }

        /// <summary>
        /// Recaptions all eight enable checkboxes from their Checked state, whichever one raised
        /// the event, including those on hidden panels.
        /// </summary>
        private void Checked_Label_Update(object sender, EventArgs e)
        {
            BPKPA_Ch_1_Enable.Text = BPKPA_Ch_1_Enable.Checked ? "Включен" : "Выключен";
            BPKPA_Ch_2_Enable.Text = BPKPA_Ch_2_Enable.Checked ? "Включен" : "Выключен";

            BKA_Ch_1_Enable.Text = BKA_Ch_1_Enable.Checked ? "Включен" : "Выключен";
            BKA_Ch_2_Enable.Text = BKA_Ch_2_Enable.Checked ? "Включен" : "Выключен";

            BSA_Ch_1_Enable.Text = BSA_Ch_1_Enable.Checked ? "Включен" : "Выключен";
            BSA_Ch_2_Enable.Text = BSA_Ch_2_Enable.Checked ? "Включен" : "Выключен";
            BSA_Ch_3_Enable.Text = BSA_Ch_3_Enable.Checked ? "Включен" : "Выключен";
            BSA_Ch_4_Enable.Text = BSA_Ch_4_Enable.Checked ? "Включен" : "Выключен";
        }

        /// <summary>
        /// Sends command 1 to the BPKPA base address from the UI thread while the poller may still
        /// be running.
        /// </summary>
        private void Activate_BPKPA_Click(object sender, EventArgs e)
        {
            UCD_Port.Err_com_port Write_Err = UCD_Port.Err_com_port.Err_No;
            Write_Err = Port_UCD.Write_Out_Port((byte)(CurAdrVal.Value - OffSet_Adr), 1);
            if (Write_Err != UCD_Port.Err_com_port.Err_No)
            {
                MessageBox.Show(this, UCD_Port.UCDPort.Code_Err_2_Str(Write_Err), "Ошибка записи в EEPROM", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Counterpart of Activate_BPKPA_Click; it sends command 2 to the same address.
        /// </summary>
        private void DeActivate_BPKPA_Click(object sender, EventArgs e)
        {
            UCD_Port.Err_com_port Write_Err = UCD_Port.Err_com_port.Err_No;
            Write_Err = Port_UCD.Write_Out_Port((byte)(CurAdrVal.Value - OffSet_Adr), 2);
            if (Write_Err != UCD_Port.Err_com_port.Err_No)
            {
                MessageBox.Show(this, UCD_Port.UCDPort.Code_Err_2_Str(Write_Err), "Ошибка записи в EEPROM", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Marks Enter, Space and Escape characters as handled, so with KeyPreview on they do not
        /// reach the focused control. The actions for these keys are in KeyDown and KeyUp.
        /// </summary>
        private void Service_Menu_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((this.Focused == true) && (e.KeyChar == '\r'))
            {	// тормозим Enter если активная кнопка в этой форме (Write_But)
                e.Handled = true;
            }
            if (e.KeyChar == '\r')
            {
                e.Handled = true;
            }
            if (e.KeyChar == ' ')
            {
                e.Handled = true;
            }
            // 27 is the Escape character code.
            if (e.KeyChar == 27)
            {	//esc
                e.Handled = true;
            }
        }

        /// <summary>
        /// Enter starts the EEPROM write whichever control has focus.
        /// </summary>
        private void Service_Menu_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                Start_Write_2_EEPROM();
                e.Handled = true;
            }
            // Removes itself after any key, not only Enter; Service_Menu_KeyUp adds it back on
            // release.
            this.KeyDown -= new System.Windows.Forms.KeyEventHandler(this.Service_Menu_KeyDown);
        }

        private void Service_Menu_Shown(object sender, EventArgs e)
        {
            // Puts the cursor in the new-address editor when the form first appears; later
            // showings do the same in Service_Menu_VisibleChanged.
            NewAdrVal.Focus();
        }
    }
}
