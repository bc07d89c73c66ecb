using System;
using System.Reflection;
using System.Windows.Forms;

using Config;
using UCD_Port;

namespace UCD_Win
{
    /// <summary>
    /// Главное окно: главное меню (0) и экраны Поиск (1), Диагностика (2), Сервис (3), Настройки (4)
    /// </summary>
    public partial class Main_Form : Form
    {
        UCDPort Port_UCD;

        /// <summary>
        /// Экраны по номеру окна; элемент 0 - главное меню (Menu_Panel)
        /// </summary>
        Form[] Screens;

        Search_Menu Search;
        Diagnostics_Menu Diagnostics;
        Service_Menu Service;
        Settings_Menu Settings;

        /// <summary>
        /// Номер показанного окна
        /// </summary>
        int Cur_Win;

        /// <summary>
        /// Результат открытия порта при запуске
        /// </summary>
        Err_com_port Open_Err;

        public Main_Form()
        {
            InitializeComponent();

            // Загрузка конфигурации
            ConfigParser.Load_Config();

            // Открытие порта; ошибка показывается при первом показе окна
            Port_UCD = new UCDPort();
            Open_Err = Port_UCD.Open(ConfigParser.PortName, ConfigParser.UCDPort_BaudRate);

            Search = new Search_Menu(Port_UCD, Show_Service_Menu);
            Diagnostics = new Diagnostics_Menu(Port_UCD, Show_Service_Menu, Show_Menu);
            Service = new Service_Menu(Port_UCD, Show_Menu);
            Settings = new Settings_Menu(Port_UCD);
            Screens = new Form[] { null, Search, Diagnostics, Service, Settings };

            for (int i = 1; i < Screens.Length; i++)
            {
                Screens[i].TopLevel = false;
                Screens[i].Visible = false;
                Screens[i].WindowState = FormWindowState.Normal;
                Screens[i].Dock = DockStyle.Fill;
                this.Controls.Add(Screens[i]);
            }

            Show_Menu(0);
        }

        /// <summary>
        /// Показ окна по номеру; скрытый экран останавливает свой поток (VisibleChanged)
        /// </summary>
        public void Show_Menu(Int32 Win_Index)
        {
            if (Cur_Win != 0)
            {
                Screens[Cur_Win].Visible = false;
            }
            Menu_Panel.Visible = false;

            Cur_Win = Win_Index;

            if (Cur_Win == 0)
            {
                Show_Version_BPI();
                Menu_Panel.Visible = true;
                Search_But.Focus();
            }
            else
            {
                Screens[Cur_Win].Visible = true;
                Screens[Cur_Win].BringToFront();
            }
        }

        /// <summary>
        /// Показ меню "Сервис" для адреса data; PrevWin - окно, из которого пришли
        /// </summary>
        public void Show_Service_Menu(object data, Int32 PrevWin)
        {
            Service.Set_Current_Adr((int)data);
            Service.Set_Prev_Win(PrevWin);
            Show_Menu(3);
        }

        /// <summary>
        /// Включение двойной буферизации для элемента (свойство защищенное)
        /// </summary>
        public static void SetDoubleBuffered(Control control)
        {
            typeof(Control).InvokeMember("DoubleBuffered",
                BindingFlags.SetProperty | BindingFlags.Instance | BindingFlags.NonPublic,
                null, control, new object[] { true });
        }

        private void Show_Version_BPI()
        {
            if (ConfigParser.Info_Hardware.Data_Is_Valid)
            {
                Version_Lab.Text = "Версия БПИ: " + ConfigParser.Info_Hardware.Major + "." +
                                   ConfigParser.Info_Hardware.Minor + "." + ConfigParser.Info_Hardware.Soft_Ver;
            }
            else
            {
                Version_Lab.Text = "";
            }
        }

        private void Main_Form_Shown(object sender, EventArgs e)
        {
            if (Open_Err != Err_com_port.Err_No)
            {
                MessageBox.Show(this, UCDPort.Code_Err_2_Str(Open_Err) + " " + ConfigParser.PortName, "Ошибка",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Escape и Backspace возвращают в главное меню из окон "Поиск" и "Настройки"
        /// (Диагностика и Сервис делают это сами); Backspace в поле ввода стирает символ
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if ((Cur_Win == 1 || Cur_Win == 4) &&
                (keyData == Keys.Escape || (keyData == Keys.Back && !(Screens[Cur_Win].ActiveControl is TextBoxBase))))
            {
                Show_Menu(0);
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void Menu_But_Click(object sender, EventArgs e)
        {
            Show_Menu(Convert.ToInt32(((Button)sender).Tag));
        }

        /// <summary>
        /// Скрытие экрана (останавливает его поток), закрытие экранов (каждый сохраняет свои
        /// настройки), затем порта
        /// </summary>
        private void Main_Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            Show_Menu(0);
            for (int i = 1; i < Screens.Length; i++)
            {
                Screens[i].Close();
            }
            Port_UCD.Close();
        }
    }
}
