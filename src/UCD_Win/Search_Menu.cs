/*
 * Shows the devices on a line for the address range set in StartAdrVal..EndAdrVal, keeping every
 * result in DataLineDevList and mirroring it into the ListView through Synchronize_Dev_List. A
 * scan is started and stopped through the port (Start_Request, Stop_Request,
 * Get_State_ScanLine_Thread). Results reach the form either from the Thread_Search_Menu worker,
 * which queries each address itself, or from the static Update_Data_Scan_Line, which applies
 * numbered commands to the form held in hMenu. After a scan, or when the form is shown again, the
 * Detect_Type_Dev_Thread worker reads type IDs for rows that answered with an unknown type and
 * fills in their type column. Settings are loaded in the constructor and saved when the form
 * closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Thread_Types;
using UCD_Dev;
using UCD_Port;
using UCD_Types;
using Config;


namespace UCD_Win
{
    /// <summary>
    /// Форма с поиском
    /// </summary>
	public partial class Search_Menu : Form
    {

        /// <summary>
        /// Контекст для процедуры детектирования типов устройств
        /// </summary>
        private struct Data_Detect_Type_Dev
        {
            /// <summary>
            /// Адрес устройства
            /// </summary>
            public int Adr;
            /// <summary>
            /// Тип устройства
            /// </summary>
            public TypeDevice TypeDev;

            /// <summary>
            /// Built by the detection worker for each address whose type it read, and passed to
            /// ReportProgress as UserState for Detect_Type_Dev_Thread_ProgressChanged.
            /// </summary>
            public Data_Detect_Type_Dev(int _Adr, TypeDevice _TypeDev)
            {
                this.Adr = _Adr;
                this.TypeDev = _TypeDev;
            }

        }

        /// <summary>
        /// Текущий список устройств
        /// </summary>
        List<Out_Data_Thread_Search_Dev> DataLineDevList;

        /// <summary>
        /// Shared by the UI thread and both workers; every device query and the scan start, stop
        /// and state check go through it.
        /// </summary>
        private UCDPort Port_UCD;
        /// <summary>
        /// Invoked with an address and 1 when a row is opened by double-click or by Return.
        /// </summary>
        private Show_Service_Menu hService_Menu_Show;

        /// <summary>
        /// Holds the last constructed form. The static SetFont and Update_Data_Scan_Line reach the
        /// form only through this field.
        /// </summary>
        private static Search_Menu hMenu = null;    



        /// <summary>
        /// Форма поиска устройств на линии
        /// </summary>
        /// <param name="_Port_UCD">Ссылка на СОМ-порт</param>
        /// <param name="_hService_Menu_Show">Делегат на функцию показа формы с информацией об устройстве</param>
        public Search_Menu(UCDPort _Port_UCD, Show_Service_Menu _hService_Menu_Show)
        {
            // Must run first: every following line writes into controls that it creates.
            InitializeComponent();

            this.Port_UCD = _Port_UCD;

            this.DataLineDevList = new List<Out_Data_Thread_Search_Dev>();
            // Double buffering on the ListView reduces flicker while rows are added one at a time
            // during a scan.
            Main_Form.SetDoubleBuffered(this.Data_Dev_Line_Table);

            this.hService_Menu_Show = _hService_Menu_Show;

            // These values come from the config and are written back in Search_Menu_FormClosing,
            // so the settings survive a restart.
            this.ShowAllDev.Checked = ConfigParser.SearchMenuCFG.ShowAllDev;
            this.Stop_when_finds.Checked = ConfigParser.SearchMenuCFG.StopInFirstSearch;
            this.StartAdrVal.Value = ConfigParser.SearchMenuCFG.AdrStart;
            this.EndAdrVal.Value = ConfigParser.SearchMenuCFG.AdrEnd;
            this.Autoscroll.Checked = ConfigParser.SearchMenuCFG.Autoscroll;

            // Set before SetFont, because SetFont does nothing while hMenu is null; constructing
            // another form replaces this reference.
            hMenu = this;
            SetFont(UCD_Win.Properties.Settings.Default.Search_Menu_Font);

        }

        /// <summary>
        /// Applies the font to the list, both labels and the three check boxes of the form in
        /// hMenu; the address editors and the button keep their designer font.
        /// </summary>
        internal static void SetFont(Font New_Font) {
            if (hMenu != null) {
                hMenu.Data_Dev_Line_Table.Font = New_Font;
                hMenu.label1.Font = New_Font;
                hMenu.label2.Font = New_Font;
                hMenu.Stop_when_finds.Font = New_Font;
                hMenu.Autoscroll.Font = New_Font;
                hMenu.ShowAllDev.Font = New_Font;
            }
        }



        /// <summary>
        /// Основная фукция потока. Производит сканирование в выбранном диапазоне адресов
        /// </summary>
		private void Thread_Search_Menu_DoWork(object sender, DoWorkEventArgs e) {

            // Byte, so a scan covers addresses 0..255 and the casts from the editors keep only the
            // low byte.
            Byte Adr;
            Byte Last_Adr;
            Boolean StopFindFirst;
            Boolean WorkerCompleted = false;
            Boolean Stop_Cycle = false;
            Err_com_port err = Err_com_port.Err_No;

            //Копируем параметры в локальные переменные
            //для проверки изменений параметров в процессе цикла
            Adr = (Byte)StartAdrVal.Value;
            // The range and the stop flag are copied once, so edits made in the form during the
            // scan do not change the running loop.
            Last_Adr = (Byte)EndAdrVal.Value;
            StopFindFirst = Stop_when_finds.Checked;

            // Progress 0 carries no data; Thread_Search_Menu_ProgressChanged only refreshes the
            // start/stop button for it.
            Thread_Search_Menu.ReportProgress(0);

            while (true) {

                BackgroundWorker worker = (BackgroundWorker)sender;

                // Cancellation is checked once per address, so a pending request takes effect
                // after the current address finishes.
                if (worker.CancellationPending == true) {
                    e.Cancel = true;
                    WorkerCompleted = false;
                    break;
                } else {
                    Re_Get_ID RG_Id = new Re_Get_ID();
                    Re_Get_Ext_Req RG_Ext_Req = new Re_Get_Ext_Req();

                    // Only Err_No and Err_Status keep the loop going; any other code falls to
                    // default and ends the scan as an error.
                    err = Port_UCD.Read_Id_Dev(Adr, ref RG_Id);

					switch (err) {
						case Err_com_port.Err_Status: 
						case Err_com_port.Err_No: {
                            TypeDevice _TypeDev = TypeDevice.td_UnConnect;
                            StateDevice _StDev = StateDevice.st_UnConnect;
                            string _NameDev, _NameStDev;

                            if (err == Err_com_port.Err_No) {
                                // A failure here ends the whole scan, and err keeps this code for
                                // RunWorkerCompleted to show.
                                err = Port_UCD.Read_Ext_Req_Dev(Adr, 0, false, ref RG_Ext_Req);
                                if (err != Err_com_port.Err_No) {
                                    WorkerCompleted = true;
                                    goto SelectErr;
                                }

                                    _StDev = StateDevice.st_UnConnect;

                                    // The state is read from the extended reply only when the ID
                                    // maps to a connected type; otherwise it stays st_UnConnect.
                                    _TypeDev = UCD_Devices.ID_2_TypeDev(RG_Id);
                                    _NameDev = UCD_Devices.TypeDev_2_Str(_TypeDev);

                                    if (_TypeDev != TypeDevice.td_UnConnect) {
                                        _StDev = UCD_Devices.Ext_Req_Dev_2_StateDev(RG_Ext_Req);
                                    }
                                    _NameStDev = UCD_Devices.StateDev_2_Str(_StDev);


                                    //Выставляем признак виртуального устройства
                                    if ((RG_Id.ID1 & 0x0F) == 0x0B) {
                                        _NameDev += " (Виртуальный)";
                                    }

                                    // Built before Adr++, so the row carries the address that was
                                    // actually queried.
                                    Out_Data_Thread_Search_Dev out_data = new Out_Data_Thread_Search_Dev(Adr, _NameDev, _TypeDev, _StDev, _NameStDev);

                                    Adr++;
                                    Thread_Search_Menu.ReportProgress(1, out_data);

                            } else {
                                // Err_Status still produces a row, with type and state left at
                                // their unconnected defaults, so the address shows up in the list.
                                if (err == Err_com_port.Err_Status) {
                                    _NameDev = UCD_Devices.TypeDev_2_Str(_TypeDev);
                                    _NameStDev = UCD_Devices.StateDev_2_Str(_StDev);

                                    Out_Data_Thread_Search_Dev out_data = new Out_Data_Thread_Search_Dev(Adr, _NameDev, _TypeDev, _StDev, _NameStDev);

                                    Thread_Search_Menu.ReportProgress(1, out_data);

                                }

                                Adr++;
                            }

                            // Only a connected type triggers the stop-on-first rule; Err_Status
                            // rows never do, because their type is still td_UnConnect.
                            if (_TypeDev != TypeDevice.td_UnConnect) {
                                if (StopFindFirst) { Stop_Cycle = true; }
                            }

                        }
                        break;

                        // Any other port error stops the scan and is reported as an error with
                        // this code.
                        default:
                            WorkerCompleted = true;
                            goto SelectErr;
					}


					// Example: start 5, end 7 queries 5, 6 and 7; after 7 the address becomes 8,
					// which is greater than 7, and the loop ends.
					if (Adr > Last_Adr) Stop_Cycle = true;
					if (Stop_Cycle == true) break;

				}

			}

            // Reached both by break (normal end or cancel) and by goto (error exit).
            SelectErr:


            Data_Thread_WorkerCompleted tmp_data;

            // WorkerCompleted marks an error exit, and err holds the code that RunWorkerCompleted
            // shows. A normal end reports ThEvt_Completed.
            if (WorkerCompleted) {
                // The error code travels in User_Data and is cast back to Err_com_port in
                // Thread_Search_Menu_RunWorkerCompleted.
                tmp_data = new Data_Thread_WorkerCompleted(ThreadEvent.ThEvt_Error, null);
                tmp_data.User_Data = err;
            } else {
                tmp_data = new Data_Thread_WorkerCompleted(ThreadEvent.ThEvt_Completed, null);
            }
            // On a cancel this result is still set, but the completion handler reads Result only
            // when Cancelled is false, because RunWorkerCompletedEventArgs.Result throws after a
            // cancel.
            e.Result = tmp_data;
            return;
        }

        /// <summary>
        /// Обработка сообщений из потока. Публикация результатов.
        /// </summary>
        private void Thread_Search_Menu_ProgressChanged(object sender, ProgressChangedEventArgs e) {
            // 0 only refreshes the button; any other value carries one scanned row in UserState.
            if (e.ProgressPercentage == 0) {
                Update_StartStopBut();
            } else {
                Out_Data_Thread_Search_Dev outdata;
                outdata = (Out_Data_Thread_Search_Dev)e.UserState;

                // The row is added to the list first, because Synchronize_Dev_List in mode 1
                // displays only the last entry in that list.
                DataLineDevList.Add(outdata);
                Synchronize_Dev_List(1, this.ShowAllDev.Checked);
            }
        }

        /// <summary>
        /// Applies a command to the form in hMenu; nothing happens if no form was ever constructed,
        /// and CMD values other than 0..3 are ignored.
        /// </summary>
        public static void Update_Data_Scan_Line(Int32 CMD, Object Data) {
            // Used only by CMD 2 to test whether Priznak and Status fall in the answer range.
            Limiting_Val_Sensor LvS = new Limiting_Val_Sensor();

            if (hMenu != null) {
                switch (CMD) {
                    case 0:{ //Ошибка потока
                            Err_com_port res = Err_com_port.Err_No;
                            if (Data != null) {
                                res = (Err_com_port)Data;
                                // The message is shown only when an error code is supplied; the
                                // error beep sounds either way.
                                MessageBox.Show(hMenu, UCDPort.Code_Err_2_Str(res), "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                            }
                            Sound.Beep_Err();
                            break;
                        }

                    case 1: { //Завершение работы.
                            hMenu.Update_Control_Thread(true);
                            hMenu.Update_StartStopBut();

                            // Type detection starts only while the form is visible; a hidden form
                            // starts it when it is shown again, in Search_Menu_VisibleChanged.
                            if (hMenu.Visible) {
                                hMenu.Start_Detect_Type_Dev_Thread();
                            }

                            hMenu.Data_Dev_Line_Table.Focus();

                            Sound.Beep_OK();
                            break;
                        }

                    case 2: { //Данные
                            if (Data != null) {

                                Re_Get_Request GetReq;
                                GetReq = (Re_Get_Request)Data;

                                Out_Data_Thread_Search_Dev OuD = new Out_Data_Thread_Search_Dev();
                                OuD.Adr = GetReq.Adr;

                                // State from the two fields: both in range gives st_Alarm, only
                                // Priznak gives st_Normal, only Status gives st_Err, and neither
                                // gives an unconnected row.
                                if (LvS.IsRangeAnswer(GetReq.Priznak) || LvS.IsRangeAnswer(GetReq.Status)) {
                                    if (LvS.IsRangeAnswer(GetReq.Priznak)) {
                                        if (LvS.IsRangeAnswer(GetReq.Status)) {
                                            OuD.StateDev = UCD_Dev.StateDevice.st_Alarm;
                                        }
                                        else {
                                            OuD.StateDev = UCD_Dev.StateDevice.st_Normal;
                                        }
                                    } else { 
                                        //LvS.IsRangeAnswer(GetReq.Status) is true
                                        OuD.StateDev = UCD_Dev.StateDevice.st_Err;
                                    }
                                    // An answered device gets td_Unknow, which is exactly what
                                    // Start_Detect_Type_Dev_Thread selects for a later type read.
                                    OuD.TypeDev = UCD_Dev.TypeDevice.td_Unknow;
                                } else {
                                    OuD.StateDev = UCD_Dev.StateDevice.st_UnConnect;
                                    OuD.TypeDev = UCD_Dev.TypeDevice.td_UnConnect;
                                }

                                // The name stays empty until
                                // Detect_Type_Dev_Thread_ProgressChanged fills in the type column.
                                OuD.NameDev = "";
                                OuD.NameStDev = UCD_Dev.UCD_Devices.StateDev_2_Str(OuD.StateDev);

                                hMenu.DataLineDevList.Add(OuD);
                                hMenu.Synchronize_Dev_List(1, hMenu.ShowAllDev.Checked);
                            }
                            break;
                    }

                    // Refreshes only the button, for example after a scan has started and its
                    // state has changed.
                    case 3: {
                            hMenu.Update_StartStopBut();
                            break;
                    }

                }
            }
        }

        /// <summary>
        /// Shows a message for a known error code; Err_No and any code not listed show nothing.
        /// Controls and the button are restored on every outcome, including a cancel.
        /// </summary>
        private void Thread_Search_Menu_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            Err_com_port err_code;

            if (e.Cancelled == false) {
                Data_Thread_WorkerCompleted tmp_data;
                tmp_data = (Data_Thread_WorkerCompleted)e.Result;

                if (tmp_data.Event == ThreadEvent.ThEvt_Error) {
                    err_code = (Err_com_port)tmp_data.User_Data;

                    switch (err_code) {
                        case Err_com_port.Err_No: { break; }
                        case Err_com_port.Err_Adr_Out_Range: { MessageBox.Show(this, "Выход из диапазона допустимых адресов", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1); break; }
                        case Err_com_port.Err_CRC: { MessageBox.Show(this, "Ошибка контрольной суммы", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1); break; }
                        case Err_com_port.Err_Gen: { MessageBox.Show(this, "Ошибка", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1); break; }
                        case Err_com_port.Err_Open: { MessageBox.Show(this, "Ошибка открытия порта", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1); break; }
                        case Err_com_port.Err_Read_Port: { MessageBox.Show(this, "Ошибка чтения из порта", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1); break; }
                        case Err_com_port.Err_Status: { MessageBox.Show(this, "Невозможно прочитать данные по адресу", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1); break; }
                        case Err_com_port.Err_Write_Port: { MessageBox.Show(this, "Ошибка записи в порт", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1); break; }
                        default: { break; }
                    }

                }
            }

            Update_Control_Thread(true);
            Update_StartStopBut();
        }


        /// <summary>
        /// Mode 1 appends only the newest entry of DataLineDevList; any other mode clears the table
        /// and rebuilds it from the whole list. Both modes skip unconnected rows unless ShowAllDev
        /// is true.
        /// </summary>
        private void Synchronize_Dev_List(Int32 Mode, Boolean ShowAllDev) {
            ListViewItem tmpItem;
            ListViewItem.ListViewSubItem _NameDev, _NameStDev;

            if (Mode == 1) {
                if (DataLineDevList.Count > 0) {
                    Int32 LastItem;
                    Out_Data_Thread_Search_Dev outdata = DataLineDevList[DataLineDevList.Count - 1];

                    if (ShowAllDev || (!ShowAllDev && outdata.StateDev != StateDevice.st_UnConnect)) {

                        tmpItem = new ListViewItem();
                        _NameDev = new ListViewItem.ListViewSubItem();
                        _NameStDev = new ListViewItem.ListViewSubItem();

                        // Without this setting the ListView ignores the sub-item ForeColor, and
                        // the state column would not show its colour.
                        tmpItem.UseItemStyleForSubItems = false;
                        tmpItem.Text = Convert.ToString(outdata.Adr);
                        // Tag keeps the address; the double-click and Return handlers and the type
                        // detection handler read the row back through it.
                        tmpItem.Tag = outdata.Adr;

                        _NameDev.Text = outdata.NameDev;
                        _NameStDev.Text = outdata.NameStDev;

                        _NameStDev.ForeColor = UCD_Devices.StateDev_2_Color(outdata.StateDev);

                        tmpItem.SubItems.Add(_NameDev);
                        tmpItem.SubItems.Add(_NameStDev);

                        Data_Dev_Line_Table.Items.Add(tmpItem);

                        // The table has at least the row just added, so EnsureVisible receives
                        // Count - 1; for example, 4 rows scroll to index 3.
                        if (Autoscroll.Checked == true) {
                            LastItem = Data_Dev_Line_Table.Items.Count;
                            if (LastItem > 0) {
                                LastItem--;
                            }
                            Data_Dev_Line_Table.EnsureVisible(LastItem);
                        }

                    }
                }
            } else {
                // A full rebuild is used when ShowAllDev changes, so rows that were hidden earlier
                // come back from DataLineDevList.
                Data_Dev_Line_Table.Items.Clear();

                foreach (Out_Data_Thread_Search_Dev outdata in this.DataLineDevList) {
                    if (ShowAllDev || (!ShowAllDev && outdata.StateDev != StateDevice.st_UnConnect)) {
                        tmpItem = new ListViewItem();
                        _NameDev = new ListViewItem.ListViewSubItem();
                        _NameStDev = new ListViewItem.ListViewSubItem();

                        tmpItem.UseItemStyleForSubItems = false;
                        tmpItem.Text = Convert.ToString(outdata.Adr);
                        tmpItem.Tag = outdata.Adr;

                        _NameDev.Text = outdata.NameDev;
                        _NameStDev.Text = outdata.NameStDev;

                        _NameStDev.ForeColor = UCD_Devices.StateDev_2_Color(outdata.StateDev);

                        tmpItem.SubItems.Add(_NameDev);
                        tmpItem.SubItems.Add(_NameStDev);

                        Data_Dev_Line_Table.Items.Add(tmpItem);
                    }
                }
            }

        }


        /// <summary>
        /// Разрешение/Запрещение обьектов формы
        /// </summary>
        private void Update_Control_Thread(Boolean Enable) {
            // EndAdrVal is locked through ReadOnly while the other controls are disabled;
            // Autoscroll stays usable during a scan.
            if (!Enable) {
                StartStopBut.Enabled = false;
                Stop_when_finds.Enabled = false;
                StartAdrVal.Enabled = false;
                ShowAllDev.Enabled = false;
                EndAdrVal.ReadOnly = true;
            } else {
                StartStopBut.Enabled = true;
                Stop_when_finds.Enabled = true;
                StartAdrVal.Enabled = true;
                EndAdrVal.ReadOnly = false;
                ShowAllDev.Enabled = true;
            }
        }


		/// <summary>
		/// Always re-enables the button, which StartStop_Search leaves disabled, and picks the Stop
		/// or Play image from the port's scan state.
		/// </summary>
		private void Update_StartStopBut() {
			StartStopBut.Enabled = true;
            if (Port_UCD.Get_State_ScanLine_Thread()) {
                StartStopBut.Image = Properties.Resources.Button_Stop_58x58;
			} else {
                StartStopBut.Image = Properties.Resources.Button_Play_58x58;
			}
		}

		/// <summary>
		/// Toggles the scan. Starting clears all previous results and locks the controls; stopping
		/// only asks the port to stop, and the button stays disabled until the next
		/// Update_StartStopBut.
		/// </summary>
		private void StartStop_Search(){
			Err_com_port err;

			StartStopBut.Enabled = false;

            // Example: start 10, end 4 becomes start 10, end 10, so only address 10 is scanned.
            if (EndAdrVal.Value < StartAdrVal.Value) EndAdrVal.Value = StartAdrVal.Value;
			
			//Если поток не запущен
            if (!Port_UCD.Get_State_ScanLine_Thread()){
                // The detection worker is stopped and waited for before the scan starts, so both
                // never use the port at the same time.
                Stop_Detect_Type_Dev_Thread();

                err = Port_UCD.Start_Request(((Byte)StartAdrVal.Value), ((Byte)EndAdrVal.Value), 0, false, Stop_when_finds.Checked);

                // If the start fails, the old results are kept, the button is re-enabled and
                // detection resumes for them.
                if (err != Err_com_port.Err_No) {
                    MessageBox.Show(this, UCDPort.Code_Err_2_Str(err), "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    StartStopBut.Enabled = true;
                    Start_Detect_Type_Dev_Thread();
                } else {

                    //Запускаем поток
                    DataLineDevList.Clear();
                    // The list and the table are cleared together, so the table rows stay in step
                    // with DataLineDevList.
                    Data_Dev_Line_Table.Items.Clear();

                    // The controls are re-enabled by Update_Control_Thread(true) in CMD 1 or in
                    // RunWorkerCompleted.
                    Update_Control_Thread(false);
                }
            } else {
                //Если поток запущен
                Port_UCD.Stop_Request();
            }


		}

		private void StartStopBut_Click(object sender, EventArgs e) {
			StartStop_Search();
		}


        private void Search_Menu_Shown(object sender, EventArgs e) {
        }


        private void Data_Dev_Line_Table_MouseDoubleClick(object sender, MouseEventArgs e) {

            Int32 IndexItem = -1;
            Int32 NumDev;

            // Takes the first selected index; MultiSelect is off, so at most one index is
            // selected.
            foreach (Int32 item in Data_Dev_Line_Table.SelectedIndices) {
                IndexItem = item;
                break;
            }

            if (IndexItem >= 0 && DataLineDevList.Count > 0) {
                NumDev = (Int32)(Data_Dev_Line_Table.Items[IndexItem].Tag);
                if (NumDev >= 0) {
                    // The address comes from the row Tag, not from the row index, so it stays
                    // correct while rows are filtered by ShowAllDev.
                    hService_Menu_Show(NumDev, 1);
                }
            }
        }

        private void Search_Menu_KeyUp(object sender, KeyEventArgs e) {

            Int32 IndexItem;
            Int32 NumDev;
            
            //Запуск стоп поиска кнопкой F3
            if (e.KeyCode == Keys.F3) {
                StartStop_Search();
                e.Handled = true;
            }

            //Отмена выделения элемента
            if (e.KeyCode == Keys.Escape) {
                // Escape clears the selection of the first selected row.
                IndexItem = -1;
                foreach (int item in Data_Dev_Line_Table.SelectedIndices){
                    IndexItem = item;
                    break;
                }
                if (IndexItem >= 0) {
                    Data_Dev_Line_Table.Items[IndexItem].Selected = false;
                }
            }

            //Выделение элемента списка по кнопке Return
            if (e.KeyCode == Keys.Return){
                // Return opens the selected row only when the list has focus and a row is
                // selected; otherwise it toggles the scan like F3.
                if (Data_Dev_Line_Table.Focused) {
                    IndexItem = -1;
                    foreach (Int32 item in Data_Dev_Line_Table.SelectedIndices) {
                        IndexItem = item;
                        break;
                    }

                    if (IndexItem >= 0) {
                        if (DataLineDevList.Count > 0) {
                            NumDev = (Int32)(Data_Dev_Line_Table.Items[IndexItem].Tag);
                            if (NumDev >= 0) {
                                hService_Menu_Show(NumDev, 1);
                            }
                        }
                    } else StartStop_Search();
                } else StartStop_Search();
                e.Handled = true;
            }
        }

        private void Search_Menu_VisibleChanged(object sender, EventArgs e) {

            // KeyPreview lets the form receive F3, Escape and Return before its controls, but only
            // while it is visible.
            this.KeyPreview = this.Visible;

            if (this.Visible == false) {

                // When the form is hidden, the detection cancel is requested without waiting; the
                // port scan and the worker scan are also told to stop.
                Stop_Detect_Type_Dev_Thread_A();

                Port_UCD.Stop_Request();

                if (this.Thread_Search_Menu.IsBusy) {
                    this.Thread_Search_Menu.CancelAsync();
                }
            } else { //this.Visible == true

                // On show, detection resumes for any answered rows whose type is still unknown.
                Start_Detect_Type_Dev_Thread();
            }

        }

        /// <summary>
        /// A full rebuild, mode 0, is needed because the filter changes which of the stored rows
        /// are shown.
        /// </summary>
        private void ShowAllDev_CheckedChanged(object sender, EventArgs e) {
            Synchronize_Dev_List(0, this.ShowAllDev.Checked);
        }


        /// <summary>
        /// Стартует в отдельном потоке задачу для детектирования типов устройств.
        /// </summary>
        private void Start_Detect_Type_Dev_Thread() {
            List<Out_Data_Thread_Search_Dev> Data = new List<Out_Data_Thread_Search_Dev>();

            foreach (Out_Data_Thread_Search_Dev dev in DataLineDevList) {
                // Only rows that answered but have type td_Unknow are picked; rows from the worker
                // scan already have a type and are skipped.
                if (dev.StateDev != StateDevice.st_UnConnect && dev.TypeDev == TypeDevice.td_Unknow) {
                    Data.Add(dev);
                }
            }

            if (Data.Count > 0) {
                // If detection is already running it is cancelled and restarted with the new list.
                // Application.DoEvents keeps the message loop running, because IsBusy turns false
                // only after the worker's completion is delivered on the UI thread.
                if (!Detect_Type_Dev_Thread.IsBusy) {
                    Detect_Type_Dev_Thread.RunWorkerAsync(Data);
                } else {
                    this.Detect_Type_Dev_Thread.CancelAsync();
                    while (Detect_Type_Dev_Thread.IsBusy) { Application.DoEvents(); };
                    Detect_Type_Dev_Thread.RunWorkerAsync(Data);
                }
            }
        }

        /// <summary>
        /// Blocking stop: it returns only when the worker has finished, while pumping messages for
        /// the same reason as in Start_Detect_Type_Dev_Thread.
        /// </summary>
        private void Stop_Detect_Type_Dev_Thread() {
            if (Detect_Type_Dev_Thread.IsBusy) {
                this.Detect_Type_Dev_Thread.CancelAsync();
                while (Detect_Type_Dev_Thread.IsBusy) { Application.DoEvents(); };
            }
        }

        /// <summary>
        /// Non-blocking stop: it only requests cancellation, and the worker ends after its current
        /// address.
        /// </summary>
        private void Stop_Detect_Type_Dev_Thread_A() {
            if (Detect_Type_Dev_Thread.IsBusy) {
                this.Detect_Type_Dev_Thread.CancelAsync();
            }
        }



        /// <summary>
        /// Детектируем типы устройств в отдельном потоке.
        /// </summary>
        private void Detect_Type_Dev_Thread_DoWork(object sender, DoWorkEventArgs e) {

            List<Out_Data_Thread_Search_Dev> Data;
            // One reply buffer is reused for every address; only ID[0] is read after each
            // successful call.
            Re_Get_ID_Var Re_ID = new Re_Get_ID_Var(1);

            Err_com_port er = Err_com_port.Err_No;

            Data_Detect_Type_Dev RItem;

            // The argument is the filtered copy built in Start_Detect_Type_Dev_Thread, so
            // DataLineDevList itself is not enumerated on this thread.
            if (e.Argument != null) {
                Data = (List<Out_Data_Thread_Search_Dev>)e.Argument;

                //Проходим по всем адресам
                foreach (Out_Data_Thread_Search_Dev elem in Data) {

                    BackgroundWorker worker = (BackgroundWorker)sender;

                    //Проверка запроса остановки потока
                    if (worker.CancellationPending == true) {
                        e.Cancel = true;
                        break;
                    } else {
                        // A failed read is skipped silently; that row keeps td_Unknow and its
                        // empty name until detection is started again.
                        er = Port_UCD.Read_Id_Var_Dev((Byte)elem.Adr, 1, ref Re_ID);
                        if (er == Err_com_port.Err_No) {
                            TypeDevice _TypeDev = TypeDevice.td_Unknow;

                            _TypeDev = UCD_Devices.ID_2_TypeDev(Re_ID.ID[0]);

                                RItem = new Data_Detect_Type_Dev(elem.Adr, _TypeDev);
                                // Results go out through ReportProgress, so the list and the table
                                // are changed only on the UI thread.
                                Detect_Type_Dev_Thread.ReportProgress(0, RItem);
                        }
                    }
                }
            }
        }

        private void Detect_Type_Dev_Thread_ProgressChanged(object sender, ProgressChangedEventArgs e) {
            if (e.UserState != null) {

                // Updates the first list entry with a matching address, then every table row whose
                // Tag holds that address.
                Data_Detect_Type_Dev dtd = (Data_Detect_Type_Dev)e.UserState;

                Int32 i = 0;

                foreach (Out_Data_Thread_Search_Dev eD in DataLineDevList) {
                    if (eD.Adr == dtd.Adr) {
                        // The entry is read out, changed and stored back at index i, so the change
                        // ends up in the list itself.
                        Out_Data_Thread_Search_Dev v = this.DataLineDevList[i];
                        v.TypeDev = dtd.TypeDev;
                        v.NameDev = UCD_Devices.TypeDev_2_Str_Slang(dtd.TypeDev);
                        this.DataLineDevList[i] = v;
                        break;
                    }
                    i++;
                }

                foreach (ListViewItem item in Data_Dev_Line_Table.Items) {
                    if (item.Tag != null) {
                        if ((Int32)item.Tag == dtd.Adr) {
                            // Sub-item 1 is the type column; its text is replaced with the short
                            // name from TypeDev_2_Str_Slang.
                            ListViewItem.ListViewSubItem nItem = item.SubItems[1];
                            nItem.Text = UCD_Dev.UCD_Devices.TypeDev_2_Str_Slang(dtd.TypeDev);
                        }
                    }
                }
            }
        }

        private void Search_Menu_FormClosing(object sender, FormClosingEventArgs e) {
            CFG_Res CFG = CFG_Res.CFG_Ok;
            // Saves the current range and check boxes, casting the addresses to Int16; a failure
            // shows a message but does not cancel the close.
            CFG = ConfigParser.CFG_Save_SearchMenu((Int16)StartAdrVal.Value,
                                                   (Int16)EndAdrVal.Value,
                                                   Stop_when_finds.Checked,
                                                   ShowAllDev.Checked,
                                                   Autoscroll.Checked);
            if (CFG != CFG_Res.CFG_Ok) {
                MessageBox.Show(ConfigParser.CFG_Res_2_Str(CFG), "Ошибка файла конфигурации", MessageBoxButtons.OK);
            }
        
        }

        /// <summary>
        /// Keeps start ≤ end by lowering the start value.
        /// </summary>
        private void StartAdrVal_ValueChanged(object sender, EventArgs e) {
            if (this.StartAdrVal.Value > this.EndAdrVal.Value) this.StartAdrVal.Value = this.EndAdrVal.Value;
        }

        /// <summary>
        /// Keeps end ≥ start by raising the end value.
        /// </summary>
        private void EndAdrVal_ValueChanged(object sender, EventArgs e) {
            if (this.EndAdrVal.Value < this.StartAdrVal.Value) this.EndAdrVal.Value = this.StartAdrVal.Value;
        }

        /// <summary>
        /// When leaving the end editor, an end below the start is raised to it; for example start
        /// 12, end 7 becomes end 12.
        /// </summary>
        private void EndAdrVal_Leave(object sender, EventArgs e) {
            if (this.EndAdrVal.Value < this.StartAdrVal.Value) this.EndAdrVal.Value = this.StartAdrVal.Value;
        }

        /// <summary>
        /// When leaving the start editor, a start above the end is lowered to it; for example start
        /// 20, end 15 becomes start 15.
        /// </summary>
        private void StartAdrVal_Leave(object sender, EventArgs e) {
            if (this.StartAdrVal.Value > this.EndAdrVal.Value) this.StartAdrVal.Value = this.EndAdrVal.Value;
        }



	}
}
