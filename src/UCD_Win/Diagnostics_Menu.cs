/*
 * Scans a range of device addresses through a port object on a background worker and shows what
 * each address returned as one group of rows in a list view. Start is triggered by the button or
 * the Enter key: StartStop_Diagnostic clears the previous results and runs the worker, or asks a
 * running worker to cancel. DoWork queries each address in turn and passes every result to the UI
 * thread with ReportProgress. ProgressChanged appends the result to DataDevList, and
 * Synchronize_Dev_List draws that last entry. RunWorkerCompleted reports an error code, beeps, and
 * unlocks the controls. The static hMenu points at the last constructed form so that the static
 * SetFont and Resize_Data_Dev_Line_Table can reach it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using UCD_Win.Menu;
using Config;
using Thread_Types;

using UCD_Port;

using UCD_Dev;
using UCD_Types;

using UCD_Win.Properties;


namespace UCD_Win
{
  /// <summary>
  /// Full-window form without a border, opened from a parent form that supplies the port and two
  /// callbacks. Address limits and options are loaded from ConfigParser when the form is
  /// constructed and written back when it closes.
  /// </summary>
  public class Diagnostics_Menu : Form
  {
#region ОПИСАНИЕ ПЕРЕМЕННЫХ

    /// <summary>
    /// Port used for every device request in DoWork; it is set once in the constructor.
    /// </summary>
    UCDPort Port_UCD;
    
    
    /// <summary>
    /// Results of the current scan, in the order they were reported. Synchronize_Dev_List draws
    /// only the last element. The copy handlers look entries up here by address. The list is
    /// cleared at each start.
    /// </summary>
    List<General_Data_Dev> DataDevList;
    

    // Переменные для доступа к функциям и обработкам от вышестоящей формы

    // Обработка для показа служебного меню для конкретного адреса
    Show_Service_Menu hService_Menu_Show;

    // Обработка для показа меню
    Show_Menu hMenu_Show;

    // Указатель на меню для доступа из функции "Resize_Data_Dev_Line_Table"
    static Diagnostics_Menu hMenu;

#endregion


#region ДЕЙСТВИЯ ПРИ РАБОТЕ С ФОРМОЙ

    /// <summary>
    /// Owns TableContextMenu, which is created with this container, so both are released together
    /// in Dispose.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Button StartStopBut;
    private System.Windows.Forms.CheckBox Stop_when_finds;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.ListView Data_Dev_Line_Table;
    private System.Windows.Forms.ColumnHeader Column_1;
    private System.Windows.Forms.ColumnHeader Column_2;
    private System.Windows.Forms.ColumnHeader Column_3;
    private System.Windows.Forms.ColumnHeader Column_4;
    /// <summary>
    /// Worker that runs the scan; it has progress reporting and cancellation turned on in
    /// InitializeComponent.
    /// </summary>
    private System.ComponentModel.BackgroundWorker Thread_Diagnostics;
    private System.Windows.Forms.ColumnHeader Column_5;
    private System.Windows.Forms.ColumnHeader Column_6;
    private System.Windows.Forms.ContextMenuStrip TableContextMenu;
    private System.Windows.Forms.ToolStripMenuItem Copy_Data_Adr;
    private System.Windows.Forms.ToolStripMenuItem Copy_All_Data;
    /// <summary>
    /// Hidden, read-only text box; Synchronize_Dev_List appends the text of each device to it, and
    /// it is cleared at each start.
    /// </summary>
    private System.Windows.Forms.RichTextBox Diagnostics_Log;
    /// <summary>
    /// The address editors hold long values; DoWork casts them to byte and the closing handler
    /// casts them to short.
    /// </summary>
    private AdrEditor StartAdrVal;
    private AdrEditor EndAdrVal;
    private System.Windows.Forms.CheckBox Autoscroll;

    /// <summary>
    /// Disposes the designer container only when called from Dispose(true), then lets the base form
    /// release its own resources.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Код, автоматически созданный конструктором форм Windows

    /// <summary>
    /// Обязательный метод для поддержки конструктора - не изменяйте
    /// содержимое данного метода при помощи редактора кода.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.panel1 = new System.Windows.Forms.Panel();
      this.Autoscroll = new System.Windows.Forms.CheckBox();
      this.EndAdrVal = new AdrEditor();
      this.StartAdrVal = new AdrEditor();
      this.StartStopBut = new System.Windows.Forms.Button();
      this.Stop_when_finds = new System.Windows.Forms.CheckBox();
      this.label2 = new System.Windows.Forms.Label();
      this.label1 = new System.Windows.Forms.Label();
      this.Data_Dev_Line_Table = new System.Windows.Forms.ListView();
      this.Column_1 = new System.Windows.Forms.ColumnHeader();
      this.Column_2 = new System.Windows.Forms.ColumnHeader();
      this.Column_3 = new System.Windows.Forms.ColumnHeader();
      this.Column_4 = new System.Windows.Forms.ColumnHeader();
      this.Column_5 = new System.Windows.Forms.ColumnHeader();
      this.Column_6 = new System.Windows.Forms.ColumnHeader();
      this.TableContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.Copy_Data_Adr = new System.Windows.Forms.ToolStripMenuItem();
      this.Copy_All_Data = new System.Windows.Forms.ToolStripMenuItem();
      this.Thread_Diagnostics = new System.ComponentModel.BackgroundWorker();
      this.Diagnostics_Log = new System.Windows.Forms.RichTextBox();
      this.panel1.SuspendLayout();
      this.TableContextMenu.SuspendLayout();
      this.SuspendLayout();
      // 
      // panel1
      // 
      this.panel1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
      this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.panel1.Controls.Add(this.Autoscroll);
      this.panel1.Controls.Add(this.EndAdrVal);
      this.panel1.Controls.Add(this.StartAdrVal);
      this.panel1.Controls.Add(this.StartStopBut);
      this.panel1.Controls.Add(this.Stop_when_finds);
      this.panel1.Controls.Add(this.label2);
      this.panel1.Controls.Add(this.label1);
      this.panel1.Location = new System.Drawing.Point(12, 12);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(667, 74);
      this.panel1.TabIndex = 2;
      // 
      // Autoscroll
      // 
      this.Autoscroll.AutoSize = true;
      this.Autoscroll.Location = new System.Drawing.Point(249, 26);
      this.Autoscroll.Name = "Autoscroll";
      this.Autoscroll.Size = new System.Drawing.Size(141, 17);
      this.Autoscroll.TabIndex = 11;
      this.Autoscroll.Text = "Автопрокрутка списка";
      this.Autoscroll.UseVisualStyleBackColor = true;
      // 
      // EndAdrVal
      // 
      this.EndAdrVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,((byte)(204)));
      this.EndAdrVal.Location = new System.Drawing.Point(169, 41);
      this.EndAdrVal.Margin = new System.Windows.Forms.Padding(4);
      this.EndAdrVal.MinimumSize = new System.Drawing.Size(63, 27);
      this.EndAdrVal.Name = "EndAdrVal";
      this.EndAdrVal.ReadOnly = false;
      this.EndAdrVal.Size = new System.Drawing.Size(64, 30);
      this.EndAdrVal.TabIndex = 10;
      this.EndAdrVal.Value = ((long)(0));
      this.EndAdrVal.Leave += new System.EventHandler(this.EndAdrVal_Leave);
      // 
      // StartAdrVal
      // 
      this.StartAdrVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.StartAdrVal.Location = new System.Drawing.Point(169, 6);
      this.StartAdrVal.Margin = new System.Windows.Forms.Padding(4);
      this.StartAdrVal.MinimumSize = new System.Drawing.Size(63, 27);
      this.StartAdrVal.Name = "StartAdrVal";
      this.StartAdrVal.ReadOnly = false;
      this.StartAdrVal.Size = new System.Drawing.Size(64, 30);
      this.StartAdrVal.TabIndex = 9;
      this.StartAdrVal.Value = ((long)(0));
      this.StartAdrVal.Leave += new System.EventHandler(this.StartAdrVal_Leave);
      // 
      // StartStopBut
      // 
      this.StartStopBut.FlatAppearance.BorderSize = 0;
      this.StartStopBut.FlatStyle = FlatStyle.Flat;
      this.StartStopBut.Image = ((System.Drawing.Image)(Resources.Button_Play_58x58));
      this.StartStopBut.Location = new System.Drawing.Point(553, 4);
      this.StartStopBut.Name = "StartStopBut";
      this.StartStopBut.Size = new System.Drawing.Size(61, 61);
      this.StartStopBut.TabIndex = 5;
      this.StartStopBut.UseVisualStyleBackColor = true;
      this.StartStopBut.Click += new System.EventHandler(this.StartStopBut_Click);
      // 
      // Stop_when_finds
      // 
      this.Stop_when_finds.AutoSize = true;
      this.Stop_when_finds.Location = new System.Drawing.Point(249, 3);
      this.Stop_when_finds.Name = "Stop_when_finds";
      this.Stop_when_finds.Size = new System.Drawing.Size(178, 17);
      this.Stop_when_finds.TabIndex = 4;
      this.Stop_when_finds.Text = "Останов на первом найденом";
      this.Stop_when_finds.UseVisualStyleBackColor = true;
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,((byte)(204)));
      this.label2.Location = new System.Drawing.Point(3, 42);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(138, 20);
      this.label2.TabIndex = 1;
      this.label2.Text = "Конечный адрес:";
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,((byte)(204)));
      this.label1.Location = new System.Drawing.Point(3, 10);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(150, 20);
      this.label1.TabIndex = 0;
      this.label1.Text = "Начальный адрес:";
      // 
      // Data_Dev_Line_Table
      // 
      this.Data_Dev_Line_Table.Anchor = ((AnchorStyles)(((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left)
            | AnchorStyles.Right))));
      this.Data_Dev_Line_Table.AutoArrange = false;
      this.Data_Dev_Line_Table.CausesValidation= false ;
      this.Data_Dev_Line_Table.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Column_1,
            this.Column_2,
            this.Column_3,
            this.Column_4,
            this.Column_5,
            this.Column_6});
      this.Data_Dev_Line_Table.ContextMenuStrip = this.TableContextMenu;
      this.Data_Dev_Line_Table.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.Data_Dev_Line_Table.FullRowSelect = true;
      this.Data_Dev_Line_Table.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
      this.Data_Dev_Line_Table.Location = new System.Drawing.Point(12, 90);
      this.Data_Dev_Line_Table.Name = "Data_Dev_Line_Table";
      this.Data_Dev_Line_Table.Size = new System.Drawing.Size(667, 488);
      this.Data_Dev_Line_Table.TabIndex = 3;
      this.Data_Dev_Line_Table.UseCompatibleStateImageBehavior = false;
      this.Data_Dev_Line_Table.View = System.Windows.Forms.View.Details;
      this.Data_Dev_Line_Table.MouseDoubleClick += new MouseEventHandler(this.Data_Dev_Line_Table_MouseDoubleClick);
      // 
      // Column_1
      // 
      this.Column_1.Text = "Column_1";
      this.Column_1.Width = 115;
      // 
      // Column_2
      // 
      this.Column_2.Text = "Column_2";
      this.Column_2.Width = 102;
      // 
      // Column_3
      // 
      this.Column_3.Text = "Column_3";
      this.Column_3.Width = 113;
      // 
      // Column_4
      // 
      this.Column_4.Text = "Column_4";
      this.Column_4.Width = 97;
      // 
      // Column_5
      // 
      this.Column_5.Text = "Column_5";
      this.Column_5.Width = 122;
      // 
      // Column_6
      // 
      this.Column_6.Text = "Column_6";
      this.Column_6.Width = 113;
      // 
      // TableContextMenu
      // 
      this.TableContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Copy_Data_Adr,
            this.Copy_All_Data});
      this.TableContextMenu.Name = "TableContextMenu";
      this.TableContextMenu.Size = new System.Drawing.Size(254, 48);
      this.TableContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.TableContextMenu_Opening);
      // 
      // Copy_Data_Adr
      // 
      this.Copy_Data_Adr.Name = "Copy_Data_Adr";
      this.Copy_Data_Adr.Size = new System.Drawing.Size(253, 22);
      this.Copy_Data_Adr.Text = "Копировать данные по адресу __";
      this.Copy_Data_Adr.Click += new System.EventHandler(this.Copy_Data_Adr_Click);
      // 
      // Copy_All_Data
      // 
      this.Copy_All_Data.Name = "Copy_All_Data";
      this.Copy_All_Data.Size = new System.Drawing.Size(253, 22);
      this.Copy_All_Data.Text = "Копировать все";
      this.Copy_All_Data.Click += new System.EventHandler(this.Copy_All_Data_Click);
      // 
      // Thread_Diagnostics
      // 
      this.Thread_Diagnostics.WorkerReportsProgress = true;
      this.Thread_Diagnostics.WorkerSupportsCancellation = true;
      this.Thread_Diagnostics.DoWork += new System.ComponentModel.DoWorkEventHandler(this.Thread_Diagnostics_DoWork);
      this.Thread_Diagnostics.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.Thread_Diagnostics_ProgressChanged);
      this.Thread_Diagnostics.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.Thread_Diagnostics_RunWorkerCompleted);
      // 
      // Diagnostics_Log
      // 
      this.Diagnostics_Log.Anchor = ((AnchorStyles)(((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left)
                  | AnchorStyles.Right))));
      this.Diagnostics_Log.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.Diagnostics_Log.Location = new System.Drawing.Point(12, 334);
      this.Diagnostics_Log.Name = "Diagnostics_Log";
      this.Diagnostics_Log.ReadOnly = true;
      this.Diagnostics_Log.Size = new System.Drawing.Size(666, 244);
      this.Diagnostics_Log.TabIndex = 4;
      this.Diagnostics_Log.Text = "";
      this.Diagnostics_Log.Visible = false;
      // 
      // Diagnostics_Menu
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(690, 590);
      this.Controls.Add(this.Data_Dev_Line_Table);
      this.Controls.Add(this.Diagnostics_Log);
      this.Controls.Add(this.panel1);
      this.FormBorderStyle = FormBorderStyle.None;
      this.Name = "Diagnostics_Menu";
      this.Text = "Diagnostics_Menu";
      this.WindowState = FormWindowState.Maximized;
      this.FormClosing += new FormClosingEventHandler(this.Diagnostics_Menu_FormClosing);
      this.VisibleChanged += new EventHandler(this.Diagnostics_Menu_VisibleChanged);
      this.KeyPress += new KeyPressEventHandler(this.Diagnostics_Menu_KeyPress);
      this.KeyUp += new KeyEventHandler(this.Diagnostics_Menu_KeyUp);
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      this.TableContextMenu.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    #endregion

    // Конструктор

    public Diagnostics_Menu(UCDPort _Port_UCD, Show_Service_Menu _hService_Menu_Show, Show_Menu _hMenu_Show)
    {
      // Первым водим его тчб он подготовил выравние адресов 
      InitializeComponent();

      // Stored before any scan can start, because DoWork uses it for all requests.
      Port_UCD = _Port_UCD;
      Main_Form.SetDoubleBuffered(Data_Dev_Line_Table);

      // Created here so that handlers checking Count before the first scan never see a null list.
      DataDevList = new List<General_Data_Dev>();

      // Чтение конфигурации
      Stop_when_finds.Checked = ConfigParser.DiagnosticsMenuCFG.StopInFirstSearch;
      // The start and end addresses are not checked against each other here; the Leave handlers
      // and StartStop_Diagnostic keep start not above end later.
      StartAdrVal.Value = ConfigParser.DiagnosticsMenuCFG.AdrStart;
      EndAdrVal.Value = ConfigParser.DiagnosticsMenuCFG.AdrEnd;
      Autoscroll.Checked = ConfigParser.DiagnosticsMenuCFG.Autoscroll;

      // Задание обработчиков
      hService_Menu_Show = _hService_Menu_Show;

      // Задание обработчиков
      hMenu_Show = _hMenu_Show;
      
      // The static SetFont and Resize_Data_Dev_Line_Table act on the most recently constructed form
      // through hMenu.
      hMenu = this;

      // Установка шрифта
      SetFont(Settings.Default.Diagnostics_Menu_Font);
    }

    // Установка шрифта для всех надписей на форме
    static internal void SetFont(Font New_Font)
    {
      // Nothing happens if no form has been constructed yet, so calling this early is harmless.
      if (hMenu != null)
      {
        hMenu.label1.Font = New_Font;
        hMenu.label2.Font = New_Font;

        // The table gets a new Font with the same name, size and style, built in points with
        // character set 204. The labels and check boxes take New_Font as it is.
        hMenu.Data_Dev_Line_Table.Font = new Font(New_Font.Name, New_Font.Size, New_Font.Style, GraphicsUnit.Point, ((byte)(204)));

        hMenu.Stop_when_finds.Font = New_Font;
        hMenu.Autoscroll.Font = New_Font;

        // Rows created with UseItemStyleForSubItems set to false keep their own sub-item fonts, so
        // each existing sub-item is updated one by one.
        if (hMenu.Data_Dev_Line_Table.Items.Count > 0)
        {
          foreach (ListViewItem Line in hMenu.Data_Dev_Line_Table.Items)
          {
            foreach (ListViewItem.ListViewSubItem Sub_Item in Line.SubItems)
            {
              Sub_Item.Font = New_Font;
            }
          }
        }

        // Column widths depend on text width, so they are fitted again after the font changes.
        Resize_Data_Dev_Line_Table();
      }
    }
    #endregion


#region ОБРАБОТКА ПОТОКА

    // процедура "DoWork" срабатает при вызове "RunWorkerAsync()"
    // запускает выполнение операции в другом потоке
    // выполняем в другом потоке все действия требующие больших затрат времени
    // не обращаемся непосредственно из этого потока к элементам интерфейса программы
    // для инициализации вывода данных в элементы интерфейса в этом потоке используйте
    // метод "ReportProgress()"
    // он вызывает событие "ProgressChanged" передав в обработчик этого события
    // определенный пользователем набор параметров
    // в процедуре "ProgressChanged" вы можете управлять элементами интерфейса
    // отслеживать выполнение текущей операции (производить вывод информации на экран)
    private void Thread_Diagnostics_DoWork(object sender, DoWorkEventArgs e)
    {
      // Addresses are bytes, so the scan range is limited to what a byte holds.
      byte Adr_Dev, End_Adr;
      bool Stop_Task = false;

      bool Err_Indication = false;
      bool Stop_On_First;

      // Third argument of Read_Ext_Req_Dev: false requests the first line and true requests the
      // second. It is set back to false after the second line, so each address starts with a
      // first-line request.
      bool Get_Ext_Line_II_Req = false;

      // Last port result; when Err_Indication is set, this is the code returned to
      // RunWorkerCompleted.
      Err_com_port Err_com_port_Dev = Err_com_port.Err_No;
      

      // Decides whether the Priznak or Status value of a first-line answer lies in the range that
      // means a device answered.
      Limiting_Val_Sensor Lim_Val_Sensor = new Limiting_Val_Sensor();

      #region Задание начальных (по умолчанию) значений полей

      // Чтение начального адреса
      Adr_Dev = (byte)StartAdrVal.Value;

      // Чтение конечного адреса
      End_Adr = (byte)EndAdrVal.Value;

      // Чтение опции Stop_when_finds
      Stop_On_First = Stop_when_finds.Checked;

      #endregion
      
      // Уведомляем что задача началась при помощи вызова метода "ReportProgress"
      // Этот метод вызывает процедуру "ProgressChanged"
      // Измененные данные передаем через параметр 
      Thread_Diagnostics.ReportProgress(0);

      #region ОСНОВНОЙ ЦИКЛ ОПЕРАЦИИ
      // One address per pass. Cancellation is checked only at the top of a pass, so a stop request
      // takes effect after the current address is finished.
      do
      {
        BackgroundWorker worker = sender as BackgroundWorker;

        #region Проверка запроса к прерыванию работы

        // Выполняются ли обработчики события 
        if (worker.CancellationPending)
        {
          // Указываем, что задача была прервана  в результате вызова метода "CancelAsync()"
          e.Cancel = true;

          // A cancel is not reported as an error; RunWorkerCompleted sees Cancelled and skips the
          // result entirely.
          Err_Indication = false;
            
          // Выходим из цикла мы получили сигнал на прекращение выполнения 
          break;
        }

        #endregion

        // Обнуляем структуры ответов
        Re_Get_Ext_Req Get_Ext_Line_I = new Re_Get_Ext_Req();
        // New answer objects are made for every address so that values from the previous address
        // cannot carry over.
        Re_Get_Ext_Req Get_Ext_Line_II = new Re_Get_Ext_Req();
        Re_Get_ID Rep_ID = new Re_Get_ID();


        // Запрос первой линии
        Err_com_port_Dev = Port_UCD.Read_Ext_Req_Dev(Adr_Dev, 0, Get_Ext_Line_II_Req, ref Get_Ext_Line_I);
        // Any code other than Err_No ends the whole scan, not just this address.
        if (Err_com_port_Dev != Err_com_port.Err_No)
        {
          Err_Indication = true;
            
          break;
        }


        // Получено слово состояния извещателя ?
        if (Lim_Val_Sensor.IsRangeAnswer(Get_Ext_Line_I.Priznak) ||
             Lim_Val_Sensor.IsRangeAnswer(Get_Ext_Line_I.Status))
        {
          // The second line is requested only when the first answer shows that a device is
          // present.
          Get_Ext_Line_II_Req = true;

          // Запрос второй линии
          Err_com_port_Dev = Port_UCD.Read_Ext_Req_Dev(Adr_Dev, 0, Get_Ext_Line_II_Req, ref Get_Ext_Line_II);
          if (Err_com_port_Dev != Err_com_port.Err_No)
          {
            Err_Indication = true;

            break;
          }

          // Запрос первой линии заново
          Get_Ext_Line_II_Req = false;
          // The first line is read again after the second line, and the later result is the one
          // stored in Get_Ext_Line_I.
          Err_com_port_Dev = Port_UCD.Read_Ext_Req_Dev(Adr_Dev, 0, Get_Ext_Line_II_Req, ref Get_Ext_Line_I);
          if (Err_com_port_Dev != Err_com_port.Err_No)
          {
            Err_Indication = true;

            break;
          }

          // Запрос ID
          Err_com_port_Dev = Port_UCD.Read_Id_Dev(Adr_Dev, ref Rep_ID);
          // The ID read accepts Err_Status as well as Err_No; any other code stops the scan.
          if (Err_com_port_Dev != Err_com_port.Err_No && Err_com_port_Dev != Err_com_port.Err_Status)
          {
            Err_Indication = true;
            
            break;
          }

          // Common record built from the ID and both line answers. Its TypeDev picks the extra
          // reads below; types not listed in the switch get only this common data.
          General_Data_Dev Data_Dev=new General_Data_Dev(Rep_ID, Get_Ext_Line_I, Get_Ext_Line_II);
          switch (Data_Dev.TypeDev)
          {
            // Sequence: auto-detect, read the ID again, then read the EEPROM. The full EEPROM is
            // read for revision 3 and above, and the short one below that. For example, revision 2
            // leads to Read_EEPROM_Dev.
            case TypeDevice.td_IPDOTA:
              // Автоопределение типа текущего извещателя
              if (Port_UCD.AutoDetect(Adr_Dev) != Err_com_port.Err_No)
              {
                Err_Indication = true;
              }
              else
              {
                // Запрос ID
                Err_com_port_Dev=Port_UCD.Read_Id_Dev(Adr_Dev, ref Rep_ID);
                if (Err_com_port_Dev ==Err_com_port.Err_No || Err_com_port_Dev == Err_com_port.Err_Status)
                {
                  // Revision comes from Data_Dev, which was built before this second ID read.
                  if(Data_Dev.Revision>=3) //Версия прошивки с поддержкой полной конфигурации
                  {
                    Re_Get_Ful_EEPROM Full_EEPROM = new Re_Get_Ful_EEPROM();
                    Err_com_port_Dev = Port_UCD.Read_EEPROM_Full_Dev(Adr_Dev, ref Full_EEPROM);
                    if (Err_com_port_Dev !=Err_com_port.Err_No&& Err_com_port_Dev !=Err_com_port.Err_Status)
                    {
                      // This break leaves only the switch; the Err_Indication check after the
                      // switch is what ends the loop.
                      Err_Indication = true; break;
                    }
                    UCD_Dev.Data_IPDOTA Data_IPDOTA = new UCD_Dev.Data_IPDOTA(Rep_ID, Full_EEPROM);
                    Data_Dev.Specific_Data_Dev = Data_IPDOTA;
                  }
                  else//Сокращенная конфигурация
                  {
                    Re_Get_EEPROM EEPROM = new Re_Get_EEPROM();
                    Err_com_port_Dev = Port_UCD.Read_EEPROM_Dev(Adr_Dev, ref EEPROM);
                    if (Err_com_port_Dev !=Err_com_port.Err_No&& Err_com_port_Dev != Err_com_port.Err_Status)
                    {
                      Err_Indication = true; break;
                    }
                    UCD_Dev.Data_IPDOTA Data_IPDOTA = new UCD_Dev.Data_IPDOTA(Rep_ID, EEPROM);
                    Data_Dev.Specific_Data_Dev = Data_IPDOTA;
                  }
                }
                else
                {
                  Err_Indication = true;
                }
              }
              break;

            case TypeDevice.td_IPTMDA:
              // This type has no auto-detect step: the full EEPROM is read first, then the ID
              // variant 9.
              Re_Get_Ful_EEPROM Full_EEPROM_IPTMDA = new Re_Get_Ful_EEPROM();
              Err_com_port_Dev = Port_UCD.Read_EEPROM_Full_Dev(Adr_Dev, ref Full_EEPROM_IPTMDA);
              if (Err_com_port_Dev ==Err_com_port.Err_No|| Err_com_port_Dev ==Err_com_port.Err_Status)
              {
                // Запрос ID
                Re_Get_ID_Var Rep_ID_Var_9 = new Re_Get_ID_Var(9);
                Err_com_port_Dev=Port_UCD.Read_Id_Var_Dev(Adr_Dev, 9, ref Rep_ID_Var_9);
                if (Err_com_port_Dev ==Err_com_port.Err_No ||Err_com_port_Dev ==Err_com_port.Err_Status)
                {
                  // Built from the variant-9 ID answer, not from Rep_ID.
                  UCD_Dev.Data_IPTMDA Data_IPTMDA = new UCD_Dev.Data_IPTMDA(Rep_ID_Var_9, Full_EEPROM_IPTMDA);
                  Data_Dev.Specific_Data_Dev = Data_IPTMDA;
                }
                else
                {
                  Err_Indication = true;
                }
              }
              else
              {
                Err_Indication = true;
              }
              break;

            // Sequence: auto-detect, read the ID again, then read the short EEPROM.
            case TypeDevice.td_IPTMA:
              if (Port_UCD.AutoDetect(Adr_Dev) != Err_com_port.Err_No)
              {
                Err_Indication = true;
              }
              else
              {
                // Запрос ID
                Err_com_port_Dev = Port_UCD.Read_Id_Dev(Adr_Dev, ref Rep_ID);
                if (Err_com_port_Dev ==Err_com_port.Err_No || Err_com_port_Dev ==Err_com_port.Err_Status)
                {
                  Re_Get_EEPROM EEPROM = new Re_Get_EEPROM();
                  Err_com_port_Dev = Port_UCD.Read_EEPROM_Dev(Adr_Dev, ref EEPROM);
                  if (Err_com_port_Dev !=Err_com_port.Err_No&& Err_com_port_Dev !=Err_com_port.Err_Status)
                  {
                    Err_Indication = true; break;
                  }
                  UCD_Dev.Data_IPTMA Data_IPTMA = new UCD_Dev.Data_IPTMA(Rep_ID, EEPROM);
                  Data_Dev.Specific_Data_Dev = Data_IPTMA;
                }
                else
                {
                  Err_Indication = true;
                }
              }
              break;
          }

          // Если во время чтения возникли ошибки - то выходим из цикла
          if (Err_Indication)
          {
            // Leaving here keeps in Err_com_port_Dev the code of the read that failed. A device
            // whose reads failed is never reported to the table.
            break;
          }
            
          // Уведомляем поток, отображающий таблицу, что надо добавить одну линию 
          // в таблицу передаем структуру данных класса "General_Data_Dev"
          Thread_Diagnostics.ReportProgress(1, Data_Dev);

          // Останов на первом найденном извещателе
          if (Stop_On_First == true)
          {
            // Set only after the report, so the device that was found still appears. Addresses
            // with no device do not trigger this stop.
            Stop_Task = true;
          }
        }
        else
        {
          // Placeholder for a silent address: only the address and the td_UnConnect type are
          // filled in. Synchronize_Dev_List draws it as a single row.
          General_Data_Dev Data_Dev = new General_Data_Dev();
          Data_Dev.TypeDev = TypeDevice.td_UnConnect;
          Data_Dev.Adr = Adr_Dev;
          
          // Уведомляем поток (отображающий таблицу), что надо показать только адрес
          // с отсутствующим извещателем
          Thread_Diagnostics.ReportProgress(1, Data_Dev);
        }

        // Example: start 5 and end 7 scan addresses 5, 6 and 7. After 7, Adr_Dev becomes 8, which
        // is greater than 7, and the loop ends. With start equal to end, exactly one address is
        // scanned.
        Adr_Dev++;
        if (Adr_Dev > End_Adr)
        {
          Stop_Task = true;
        }
      } while (!Stop_Task);
      #endregion



      // Result handed to RunWorkerCompleted through e.Result.
      Data_Thread_WorkerCompleted Diag;
      // Был ли выход из цикла по признаку "обнаружение ошибки связи"

      // Результат выполнения операции - возвращается через аргумент события
      // "RunWorkerCompleted"
      if (Err_Indication == true)
      {
        // Вернули код ошибки
        Diag = new Data_Thread_WorkerCompleted(ThreadEvent.ThEvt_Error, null);
        // The failing port code travels in User_Data, and RunWorkerCompleted casts it back to
        // Err_com_port.
        Diag.User_Data = Err_com_port_Dev;
      }
      else
      {
        Diag = new Data_Thread_WorkerCompleted(ThreadEvent.ThEvt_Completed, null);
      }

      // Set even after a cancel, but RunWorkerCompleted reads it only when the run was not
      // cancelled.
      e.Result = Diag;

    }

    // Событие "ProgressChanged" наступает при вызове метода "ReportProgress"
    // Это позволяет прерывать выполнение Thread_Diagnostics.DoWork()
    // и управлять элементами интерфейса с помощью данных переданных через
    // параметры событий "System.ComponentModel.ProgressChangedEventArgs e" процедуры
    private void Thread_Diagnostics_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
      // Если флаг = 0 то обновляется кнопка запуска
      // Если флаг = 1 то переданный извещатель добавляется в таблицу
      if (e.ProgressPercentage == 0)
      {
        // ProgressPercentage is used as a message code here, not as a percentage.
        Update_StartStopBut();
      }
      else
      {
        if (e.UserState != null)
        {
          General_Data_Dev Data_Dev = (General_Data_Dev)e.UserState;
          // The record must be added before Synchronize_Dev_List runs, because that method draws
          // the last element of the list.
          DataDevList.Add(Data_Dev);
          Synchronize_Dev_List();
        }
      }
    }

    // Обработка события "Thread_Diagnostics.RunWorkerCompleted" наступающего окончании выполнения
    // основной операции "Thread_Diagnostics.DoWork" в потоке обпаботки принятых COM PORT данных
    private void Thread_Diagnostics_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      // Выход из основного цикла потока основной операции осуществляется при помощи метода
      // "CancelAsync()"
      // в этом случае параметр "e.Cancel" принимает значение Истина (True)
      // в остальных случаях результат выполенния метода "DoWork()" возвращается через свойство
      // "RunWorkerCompletedEventArgs e.Result"
      if (e.Cancelled == false)
      {
        // Были ли ошибки
        Data_Thread_WorkerCompleted Diag =(Data_Thread_WorkerCompleted)e.Result;
        // Each known error code shows its own message. Err_No and any unlisted code show no
        // message but still give the error beep below.
        if (Diag.Event == ThreadEvent.ThEvt_Error)
        {
          // Извлекаем код ошибки
          Err_com_port Err_Port =(Err_com_port)Diag.User_Data;
          switch (Err_Port)
          {
            case Err_com_port.Err_No:
              break;
            case Err_com_port.Err_Adr_Out_Range:
              MessageBox.Show(this, "Выход из диапазона допустимых адресов", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Exclamation); 
              break;
            case Err_com_port.Err_CRC:
              MessageBox.Show(this, "Ошибка контрольной суммы", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Exclamation); 
              break;
            case Err_com_port.Err_Gen:
              MessageBox.Show(this, "Ошибка", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
              break;
            case Err_com_port.Err_Open:
              MessageBox.Show(this, "Ошибка открытия порта", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Exclamation); 
              break;
            case Err_com_port.Err_Read_Port:
              MessageBox.Show(this, "Ошибка чтения из порта", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Exclamation); 
              break;
            case Err_com_port.Err_Status:
              MessageBox.Show(this, "Невозможно прочитать данные по адресу", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Exclamation); 
              break;
            case Err_com_port.Err_Write_Port:
              MessageBox.Show(this, "Ошибка записи в порт", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Exclamation); 
              break;
          }
        }

        // The beep tells the user the outcome even when no message box is shown.
        if (Diag.Event == ThreadEvent.ThEvt_Error)
        {
          // Программа завершила работу с ошибкой
          Sound.Beep_Err();
        }
        else
        {
          // Программа завершила работу без единой ошибки
          Sound.Beep_OK();
        }
      }

      // Runs for cancelled, failed and completed scans alike, so the controls are always unlocked
      // at the end.
      Update_Control_Thread(true);

      // By the time this event is raised IsBusy is false, so the button returns to the Play image
      // and is enabled again.
      Update_StartStopBut();

      this.Focus();

    }
    #endregion


#region ОБРАБОТЧИКИ СОБЫТИЙ ЭЛЕМЕНТОВ ФОРМЫ

    // Включение и отключения доступности элеметов управления
    private void Update_Control_Thread(bool Enable)
    {
      // During a scan the start button, the stop option and both address editors are locked.
      // Autoscroll stays editable.
      if (Enable == false)
      {
        StartStopBut.Enabled = false;
        Stop_when_finds.Enabled = false;
        StartAdrVal.ReadOnly = true;
        EndAdrVal.ReadOnly = true;
      }
      else
      {
        StartStopBut.Enabled = true;
        Stop_when_finds.Enabled = true;
        StartAdrVal.ReadOnly = false;
        EndAdrVal.ReadOnly = false;
      }

      this.Focus();
    }


    private void Update_StartStopBut()
    {
      // Re-enables the button that StartStop_Diagnostic disabled, so a second click cannot arrive
      // before the worker has changed state.
      StartStopBut.Enabled = true;
      if (Thread_Diagnostics.IsBusy == true)
      {
        StartStopBut.Image = Resources.Button_Stop_58x58;
      }
      else
      {
        StartStopBut.Image = Resources.Button_Play_58x58;
      }
    }

    private void StartStop_Diagnostic()
    {
      // Проверка совместимости адресов
      if (EndAdrVal.Value < StartAdrVal.Value)
      {
        EndAdrVal.Value = StartAdrVal.Value;
      }

      // Stays disabled until ProgressChanged with code 0 or RunWorkerCompleted calls
      // Update_StartStopBut.
      StartStopBut.Enabled = false;

      // Запустить или остановить процесс чтения линий
      if (Thread_Diagnostics.IsBusy == false)
      {
        Update_Control_Thread(false);

        // Очистить таблицу
        Data_Dev_Line_Table.Items.Clear();
        // Groups are cleared too, because each reported device adds its own group.
        Data_Dev_Line_Table.Groups.Clear();
        DataDevList.Clear();

        // Очистить лог
        Diagnostics_Log.Clear();

        // Запускаем задачу в потоке
        Thread_Diagnostics.RunWorkerAsync();
      }
      else
      {
        // This only sets CancellationPending; the worker stops at the top of its next pass.
        Thread_Diagnostics.CancelAsync();
      }
    }

    // Щелчок запуска и останова опроса
    private void StartStopBut_Click(object sender, EventArgs e)
    {
      StartStop_Diagnostic();
    }

    #region Таблица линий извещателей и точек

    // Синхронизация списка извещателей и таблицы
    private void Synchronize_Dev_List()
    {
      // Called once per report. It draws the newest record as a group whose header gives the
      // address and whose rows give the measurements.
      if (DataDevList.Count > 0)
      {
        // Синхронизация списка и таблицы
        General_Data_Dev Dev = DataDevList[DataDevList.Count-1];
        ListViewGroup Line_Group= new ListViewGroup();
        // The name comes from the list count, so it is unique within a scan. The Tag holds the
        // address read back by the copy and double-click handlers.
        Line_Group.Name = "Groupe" + Convert.ToString(DataDevList.Count);
        Line_Group.Tag = Dev.Adr;

        if (Dev.TypeDev != TypeDevice.td_UnConnect)
        {
          // Example: a Status of 10 appears as "0Ah", because X2 gives two uppercase hex digits.
          Line_Group.Header = "Адрес " + Convert.ToString(Dev.Adr) + 
            string.Format(" [{0}], Ревизия: {1} Статус: {2:X2}h",UCD_Devices.TypeDev_2_Str(Dev.TypeDev), Dev.Revision, Dev.Status);
          
          Data_Dev_Line_Table.Groups.Add(Line_Group);

          ListViewItem Item = new ListViewItem();
          ListViewItem.ListViewSubItem Item_Priz = new ListViewItem.ListViewSubItem();
          ListViewItem.ListViewSubItem Item_Status = new ListViewItem.ListViewSubItem();
          ListViewItem.ListViewSubItem Item_Led = new ListViewItem.ListViewSubItem();

          // The first row holds the column titles for the Off and On rows that follow it.
          Item.Text = "Линия";

          Item_Priz.Text = "Признак";
          Item_Status.Text = "Статус";
          Item_Led.Text = "Светодиод";

          Item.Group = Line_Group;

          Item.SubItems.AddRange(new ListViewItem.ListViewSubItem[] {Item_Priz, Item_Status, Item_Led });
          Data_Dev_Line_Table.Items.Add(Item);


          Item = new ListViewItem();
          Item_Priz = new ListViewItem.ListViewSubItem();
          Item_Status = new ListViewItem.ListViewSubItem();
          Item_Led = new ListViewItem.ListViewSubItem();

          Item.Text = Convert.ToString(Dev.Line_Led_Off_mA);
          Item_Priz.Text = Convert.ToString(Dev.Priz_Led_Off_Val_mA);
          Item_Status.Text = Convert.ToString(Dev.Satus_Led_Off_Val_mA);
          Item_Led.Text = "Выкл";

          Item.Group = Line_Group;

          Item.SubItems.AddRange(new ListViewItem.ListViewSubItem[] {Item_Priz, Item_Status, Item_Led});
          Data_Dev_Line_Table.Items.Add(Item);
          
          
          Item = new ListViewItem();
          Item_Priz = new ListViewItem.ListViewSubItem();
          Item_Status = new ListViewItem.ListViewSubItem();
          Item_Led = new ListViewItem.ListViewSubItem();
          
          Item.Text = Convert.ToString(Dev.Line_Led_On_mA);
          Item_Priz.Text = Convert.ToString(Dev.Priz_Led_On_Val_mA);
          Item_Status.Text = Convert.ToString(Dev.Satus_Led_On_Val_mA);
          Item_Led.Text = "Вкл";

          Item.Group = Line_Group;

          Item.SubItems.AddRange(new ListViewItem.ListViewSubItem[] {Item_Priz, Item_Status, Item_Led});
          Data_Dev_Line_Table.Items.Add(Item);

          
          // UseItemStyleForSubItems is false so that the state sub-item keeps its own color.
          Item = new ListViewItem();
          ListViewItem.ListViewSubItem Item_State = new ListViewItem.ListViewSubItem();
          
          Item.Text = "Состояние:";
          Item.UseItemStyleForSubItems = false;
          Item_State.Text = UCD_Devices.StateDev_2_Str(Dev.StateDev);
          Item_State.ForeColor = UCD_Devices.StateDev_2_Color(Dev.StateDev);

          Item.Group = Line_Group;

          Item.SubItems.Add(Item_State);
          Data_Dev_Line_Table.Items.Add(Item);
          
          //Синхронизация списка и таблицы
          switch (Dev.TypeDev)
          {
            case TypeDevice.td_IPDOTA:    //Дым
              Data_IPDOTA IPDOTA_Dev = (Data_IPDOTA)Dev.Specific_Data_Dev;
              // Дым в камере
              if (IPDOTA_Dev.FS_Sensitivity > IPDOTA_Dev.Real_Mirror)
              {
                Item = new ListViewItem();
                Item.UseItemStyleForSubItems = false;
                Item.Text = "Дым в камере!";
                Item.ForeColor = Color.Red;
                Item.Group = Line_Group;
                Data_Dev_Line_Table.Items.Add(Item);
              }
              else
              {
                if (IPDOTA_Dev.Real_Mirror > IPDOTA_Dev.Real_Lev0 ||
                     IPDOTA_Dev.Real_Mirror - 1 <= IPDOTA_Dev.FS_Sensitivity)
                {
                  if (Dev.Revision < 4)
                  {
                    Item = new ListViewItem();
                    Item.UseItemStyleForSubItems = false;
                    Item.Text = "Извещатель загрязнен!";
                    Item.ForeColor = Color.Red;
                    Item.Group = Line_Group;
                    Data_Dev_Line_Table.Items.Add(Item);
                  }
                }
              }

              // The sensitivity row is added for every device of this type, whether or not a
              // warning row was added.
              Item = new ListViewItem();
              ListViewItem.ListViewSubItem Item_Sens = new ListViewItem.ListViewSubItem();
              Item.Text = "Чувствительность:";
              Item_Sens.Text = Convert.ToString((IPDOTA_Dev.FS_Sensitivity));
              Item.Group = Line_Group;
              Item.SubItems.Add(Item_Sens);
              Data_Dev_Line_Table.Items.Add(Item);


              Item = new ListViewItem();
              ListViewItem.ListViewSubItem Sub_Item_IPDOTA7 = new ListViewItem.ListViewSubItem();
              ListViewItem.ListViewSubItem Sub_Item_IPDOTA8 = new ListViewItem.ListViewSubItem();
              ListViewItem.ListViewSubItem Sub_Item_IPDOTA9 = new ListViewItem.ListViewSubItem();

              // Sub-items get the table font explicitly. SetFont later changes every sub-item font
              // on its own.
              Sub_Item_IPDOTA7.Font = Data_Dev_Line_Table.Font;
              Sub_Item_IPDOTA8.Font = Data_Dev_Line_Table.Font;
              Sub_Item_IPDOTA9.Font = Data_Dev_Line_Table.Font;

              Item.Text = "Уровень '0':";
              Item.UseItemStyleForSubItems = false;
              Sub_Item_IPDOTA7.Text = Convert.ToString((IPDOTA_Dev.Real_Lev0));
              Sub_Item_IPDOTA8.Text = "Уровень фона:";
              Sub_Item_IPDOTA9.Text = Convert.ToString((IPDOTA_Dev.Real_Mirror));
              Item.Group = Line_Group;
              Item.SubItems.AddRange(new ListViewItem.ListViewSubItem[] {Sub_Item_IPDOTA7, Sub_Item_IPDOTA8, Sub_Item_IPDOTA9});
              Data_Dev_Line_Table.Items.Add(Item);


              // When the stored background differs from the measured one, two red sub-items are
              // appended to the row added just above. Red shows because that row has
              // UseItemStyleForSubItems set to false.
              if (IPDOTA_Dev.Real_Mirror != IPDOTA_Dev.FS_Mirror)
              {
                ListViewItem.ListViewSubItem Sub_Item_IPDOTA10 = new ListViewItem.ListViewSubItem();
                ListViewItem.ListViewSubItem Sub_Item_IPDOTA11 = new ListViewItem.ListViewSubItem();

                Sub_Item_IPDOTA10.Font = Data_Dev_Line_Table.Font;
                Sub_Item_IPDOTA11.Font = Data_Dev_Line_Table.Font;

                Sub_Item_IPDOTA10.Text = "Записан:";
                Sub_Item_IPDOTA10.ForeColor = Color.Red;

                Sub_Item_IPDOTA11.Text = Convert.ToString((IPDOTA_Dev.FS_Mirror));
                Sub_Item_IPDOTA11.ForeColor = Color.Red;

                Item.SubItems.AddRange(new ListViewItem.ListViewSubItem[] {Sub_Item_IPDOTA10, Sub_Item_IPDOTA11});
              }
              break;

            // Rows for this type: sensitivity, zero and background levels, then a title row and a
            // value row for the alarm, current and uncalibrated temperatures.
            case TypeDevice.td_IPTMDA:    // Дым/Тепло

              Data_IPTMDA IPTMDA_Dev = (Data_IPTMDA)Dev.Specific_Data_Dev;

              Item = new ListViewItem();
              ListViewItem.ListViewSubItem Sub_Item_IPTMDA1 = new ListViewItem.ListViewSubItem();

              Item.Text = "Чувствительность:";
              Sub_Item_IPTMDA1.Text = Convert.ToString((IPTMDA_Dev.FS_Sensitivity));
              Item.Group = Line_Group;
              Item.SubItems.Add(Sub_Item_IPTMDA1);
              Data_Dev_Line_Table.Items.Add(Item);

              
              Item = new ListViewItem();
              ListViewItem.ListViewSubItem Sub_Item_IPTMDA3 = new ListViewItem.ListViewSubItem();
              ListViewItem.ListViewSubItem Sub_Item_IPTMDA4 = new ListViewItem.ListViewSubItem();
              ListViewItem.ListViewSubItem Sub_Item_IPTMDA5 = new ListViewItem.ListViewSubItem();

              Item.Text = "Уровень '0':";
              Sub_Item_IPTMDA3.Text = Convert.ToString((IPTMDA_Dev.Real_Lev0));
              Sub_Item_IPTMDA4.Text = "Уровень фона:";
              Sub_Item_IPTMDA5.Text = Convert.ToString((IPTMDA_Dev.Real_Mirror));
              Item.Group = Line_Group;
              Item.SubItems.AddRange(new ListViewItem.ListViewSubItem[] {Sub_Item_IPTMDA3, Sub_Item_IPTMDA4, Sub_Item_IPTMDA5});
              Data_Dev_Line_Table.Items.Add(Item);

              Item = new ListViewItem();
              ListViewItem.ListViewSubItem Sub_Item_IPTMDA51 = new ListViewItem.ListViewSubItem();
              ListViewItem.ListViewSubItem Sub_Item_IPTMDA52 = new ListViewItem.ListViewSubItem();

              Item.Text = "Темп. тревоги,°C";
              Sub_Item_IPTMDA51.Text = "Темп. текущая,°C";
              Sub_Item_IPTMDA52.Text = "Темп. без калиб.,°C";

              Item.Group = Line_Group;
              Item.SubItems.AddRange(new ListViewItem.ListViewSubItem[] {Sub_Item_IPTMDA51, Sub_Item_IPTMDA52});
              Data_Dev_Line_Table.Items.Add(Item);

              Item = new ListViewItem();
              ListViewItem.ListViewSubItem Sub_Item_IPTMDA53 = new ListViewItem.ListViewSubItem();
              ListViewItem.ListViewSubItem Sub_Item_IPTMDA54 = new ListViewItem.ListViewSubItem();

              Item.Text = Convert.ToString((IPTMDA_Dev.Alarm_Temp));
              Sub_Item_IPTMDA53.Text = Convert.ToString((IPTMDA_Dev.Real_Temp));
              Sub_Item_IPTMDA54.Text = Convert.ToString((IPTMDA_Dev.Real_Temp_No_Calibration));

              Item.Group = Line_Group;
              Item.SubItems.AddRange(new ListViewItem.ListViewSubItem[] {Sub_Item_IPTMDA53, Sub_Item_IPTMDA54});
              Data_Dev_Line_Table.Items.Add(Item);
              
              break;

            case TypeDevice.td_IPTMA:
              Data_IPTMA IPTM_Dev = (Data_IPTMA)Dev.Specific_Data_Dev;

              // Тревога
              if (IPTM_Dev.Dev_Is_Fire == true)
              {
                Item = new ListViewItem();
                Item.UseItemStyleForSubItems = false;
                ListViewItem.ListViewSubItem Sub_Item_IPTMA7 = new ListViewItem.ListViewSubItem();
                Item.Text = "Cостояние:";
                Sub_Item_IPTMA7.Text = "Пожар";
                Sub_Item_IPTMA7.ForeColor = Color.Red;
                Item.Group = Line_Group;
                Item.SubItems.Add(Sub_Item_IPTMA7);
                Data_Dev_Line_Table.Items.Add(Item);
              }

              // Every device of this type gets the zero-level, column-title and TMP rows.
              Item = new ListViewItem();
              ListViewItem.ListViewSubItem Sub_Item_IPTMA3 = new ListViewItem.ListViewSubItem();
              Item.Text = "Уровень '0':";
              Sub_Item_IPTMA3.Text = Convert.ToString((IPTM_Dev.Real_Lev0));
              Item.Group = Line_Group;
              Item.SubItems.Add(Sub_Item_IPTMA3);
              Data_Dev_Line_Table.Items.Add(Item);


              Item = new ListViewItem();
              ListViewItem.ListViewSubItem Sub_Item_IPTMA5 = new ListViewItem.ListViewSubItem();
              ListViewItem.ListViewSubItem Sub_Item_IPTMA6 = new ListViewItem.ListViewSubItem();

              Item.Text = "Тип";
              Sub_Item_IPTMA5.Text = "Темп. тревоги,°C";
              Sub_Item_IPTMA6.Text = "Темп. текущая,°C";

              Item.Group = Line_Group;
              Item.SubItems.AddRange(new ListViewItem.ListViewSubItem[] {Sub_Item_IPTMA5, Sub_Item_IPTMA6});
              Data_Dev_Line_Table.Items.Add(Item);


              Item = new ListViewItem();
              ListViewItem.ListViewSubItem Sub_Item_IPTMA1 = new ListViewItem.ListViewSubItem();
              ListViewItem.ListViewSubItem Sub_Item_IPTMA2 = new ListViewItem.ListViewSubItem();

              Item.Text = "TMP";
              Sub_Item_IPTMA1.Text = Convert.ToString((IPTM_Dev.Alarm_Temp_TMP));
              Sub_Item_IPTMA2.Text = Convert.ToString((IPTM_Dev.Real_Temp_TMP));

              Item.Group = Line_Group;
              Item.SubItems.AddRange(new ListViewItem.ListViewSubItem[] {Sub_Item_IPTMA1, Sub_Item_IPTMA2});
              Data_Dev_Line_Table.Items.Add(Item);


              // The NTC row is added only for revision 4 and above.
              if (Dev.Revision > 3)
              {
                Item = new ListViewItem();
                ListViewItem.ListViewSubItem Sub_Item_IPTMA4 = new ListViewItem.ListViewSubItem();
                ListViewItem.ListViewSubItem Sub_Item_IPTMA5_2 = new ListViewItem.ListViewSubItem();

                Item.Text = "NTC";
                Sub_Item_IPTMA4.Text = Convert.ToString((IPTM_Dev.Alarm_Temp_NTC));
                Sub_Item_IPTMA5_2.Text = Convert.ToString((IPTM_Dev.Real_Temp_NTC));

                Item.Group = Line_Group;
                Item.SubItems.AddRange(new ListViewItem.ListViewSubItem[] {Sub_Item_IPTMA4, Sub_Item_IPTMA5_2});
                Data_Dev_Line_Table.Items.Add(Item);
              }
              break;
          }
          
        }
        else
        {
          // Не подключенный извещатель
          Line_Group.Header = "Адрес " + Convert.ToString(Dev.Adr);

          ListViewItem Item = new ListViewItem();
          Item.Group = Line_Group;
          Item.Text = " Не подключен";
          Data_Dev_Line_Table.Items.Add(Item);
          
          Data_Dev_Line_Table.Groups.Add(Line_Group);
        }

        // Установка активной строки
        if (Autoscroll.Checked == true)
        {
          //  Позиция последней записи
          int LastItem = Data_Dev_Line_Table.Items.Count;
          // The guard keeps the index at 0 or above. Here rows were just added, so the index is
          // the last row.
          if (LastItem > 0)
          {
            LastItem--;
          }
          Data_Dev_Line_Table.EnsureVisible(LastItem);
        }

        // Columns are fitted after every added device so that longer new values are not cut off.
        Resize_Data_Dev_Line_Table();

        //Логирование - ведение списка всех извещателей
        Diagnostics_Log.AppendText(UCD_Devices.Data_Dev_2_Str(Dev));
      }
    }
    #endregion

    // Форматирование контекстного меню
    private void TableContextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
    {

      // With no results, both menu items are disabled and the address is dropped from the text.
      if (DataDevList.Count > 0)
      {
        // ищем выбранную строку и берем адрес ее группы
        int Group_Adr = 0;

        // The loop does not stop at the first match, so the last selected row decides the address.
        // With nothing selected, the text shows 0.
        foreach (ListViewItem Item in Data_Dev_Line_Table.Items)
        {
          if (Item.Selected == true)
          {
            Group_Adr = (int)Item.Group.Tag;
          }
        }

        TableContextMenu.Items[0].Text = "Копировать данные по адресу " + Convert.ToString(Group_Adr);
        TableContextMenu.Items[0].Enabled = true;
        TableContextMenu.Items[1].Enabled = true;
      }
      else
      {
        TableContextMenu.Items[0].Text = "Копировать данные по адресу ";
        TableContextMenu.Items[0].Enabled = false;
        TableContextMenu.Items[1].Enabled = false;
      }

    }

    // Обработка щелчка по первой кнопке меню - копировать строку состояния указанного адреса 
    private void Copy_Data_Adr_Click(object sender, EventArgs e)
    {
      // -1 marks "no selection"; in that case nothing is copied and the clipboard is left
      // unchanged.
      int Group_Adr = -1;
      string Text_Buf = "";

      foreach (ListViewItem Item in Data_Dev_Line_Table.Items)
      {
        if (Item.Selected == true)
        {
          Group_Adr = (int)Item.Group.Tag;
          break;
        }
      }

      if (Group_Adr >= 0)
      {
        foreach (General_Data_Dev _Dev in DataDevList)
        {
          // Copies the first record with a matching address. Each address appears once per scan,
          // because the list is cleared at each start.
          if (_Dev.Adr == Group_Adr)
          {
            Text_Buf = UCD_Devices.Data_Dev_2_Str(_Dev);

            Clipboard.Clear();
            Clipboard.SetData(DataFormats.Text, Text_Buf);

            break;
          }
        }
      }
    }

    // Обработка щелчка по второй кнопке меню - копировать всю таблицу
    private void Copy_All_Data_Click(object sender, EventArgs e)
    {

      // All records are joined in scan order into one text; with an empty list the clipboard is
      // not touched.
      if (DataDevList.Count > 0)
      {
        string Text_Buf = "";

        Clipboard.Clear();

        // Вносим данные по всем строкам
        foreach (General_Data_Dev _Dev in DataDevList)
        {
          Text_Buf += UCD_Devices.Data_Dev_2_Str(_Dev);
        }
          Clipboard.SetData(DataFormats.Text, Text_Buf);
      }

    }

    #endregion

    // Обработка изменения видимости формы
    private void Diagnostics_Menu_VisibleChanged(object sender, EventArgs e)
    {
      // Поверхность формы будет получать извещения о всех нажатых клавишах независимо от того,
      // какой из дочерних элементов управления является активным.
      KeyPreview = Visible;

      // Hiding the form asks a running scan to stop and locks the button until RunWorkerCompleted
      // unlocks it.
      if (Visible == false)
      {
        if (Thread_Diagnostics.IsBusy == true)
        {
          StartStopBut.Enabled = false;
          Thread_Diagnostics.CancelAsync();
        }
      }
    }

    // Обработка нажатий клавиш: запуск/останов опроса и возврат в меню
    private void Diagnostics_Menu_KeyUp(object sender, KeyEventArgs e)
    {
      // Enter toggles the scan exactly as the button does.
      if (e.KeyCode == Keys.Return)
      {
        StartStop_Diagnostic();

        e.Handled = true;
      }

      // Escape calls the parent's menu callback with 0.
      if (e.KeyCode == Keys.Escape)
      {
        // Показать меню
        if (hMenu_Show != null)
        {
          hMenu_Show(0);
        }
        e.Handled = true;
      }

      // Backspace leaves the form only when neither address editor has focus, so it still deletes
      // digits while an address is being edited.
      if (e.KeyCode == Keys.Back)
      {
        //Обработка исключительного случая удаления символа
        if (StartAdrVal.Focused == false && EndAdrVal.Focused == false)
        {
          // Показать меню
          if (hMenu_Show != null)
          {
            hMenu_Show(0);
          }
        }
        e.Handled = true;
      }
    }

    // Обработка закрытия формы
    private void Diagnostics_Menu_FormClosing(object sender, FormClosingEventArgs e)
    {
      Config.CFG_Res SaveRet = Config.CFG_Res.CFG_Ok;
      // Запись конфигурации
      SaveRet = ConfigParser.CFG_Save_DiagnosticsMenu((short)StartAdrVal.Value, (short)EndAdrVal.Value, Stop_when_finds.Checked, Autoscroll.Checked);
      if (SaveRet != CFG_Res.CFG_Ok)
      {
        // Only a failed save is reported; the form closes either way.
        MessageBox.Show(ConfigParser.CFG_Res_2_Str(SaveRet), "Ошибка файла конфигурации", MessageBoxButtons.OK);
      }
    }

    /// <summary>
    /// Opens the parent's service menu for the address of the first selected row, passing 2 as the
    /// second argument.
    /// </summary>
    private void Data_Dev_Line_Table_MouseDoubleClick(object sender, MouseEventArgs e)
    {
      int Group_Adr = -1;
      foreach (ListViewItem Item in Data_Dev_Line_Table.Items)
      {
        if (Item.Selected == true)
        {
          Group_Adr = (int)Item.Group.Tag;
          hService_Menu_Show(Group_Adr, 2);
          break;
        }

      }
    }

    /// <summary>
    /// With KeyPreview on, marking Enter, space and Escape as handled keeps the focused child from
    /// also acting on those characters, since KeyUp already handles Enter and Escape.
    /// </summary>
    private void Diagnostics_Menu_KeyPress(object sender, KeyPressEventArgs e)
    {
      if (e.KeyChar=='\r')
      {
        e.Handled = true;
      }
      if (e.KeyChar=='\x0020')
      {
        e.Handled = true;
      }
      if (e.KeyChar == '\x001B')
      {
        e.Handled = true;
      }
    }

    // Функция "Resize_Data_Dev_Line_Table" служит для подгонки ширин столбцов таблицы
    // Функция переведена в статичекий вид
    static void Resize_Data_Dev_Line_Table()
    {
      // This is static so that the static SetFont can call it.
      if (hMenu != null)
      {
        if (hMenu.Data_Dev_Line_Table.Items.Count > 0)
        {
          foreach (ColumnHeader Col in hMenu.Data_Dev_Line_Table.Columns)
          {
            // A width of -1 fits each column to its longest item text. This is skipped when the
            // table is empty.
            Col.Width = -1;
          }
        }
      }
    }

    /// <summary>
    /// Keeps the start address no higher than the end address when focus leaves the start editor.
    /// </summary>
    private void StartAdrVal_Leave(object sender, EventArgs e)
    {
      // Проверка совместимости адресов
      if (StartAdrVal.Value > EndAdrVal.Value)
      {
        StartAdrVal.Value = EndAdrVal.Value;
      }
    }

    /// <summary>
    /// Keeps the end address no lower than the start address when focus leaves the end editor.
    /// </summary>
    private void EndAdrVal_Leave(object sender, EventArgs e)
    {
      // Проверка совместимости адресов
      if (EndAdrVal.Value < StartAdrVal.Value)
      {
        EndAdrVal.Value = StartAdrVal.Value;
      }
    }
  }
}
