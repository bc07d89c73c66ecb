/*
 * A settings form for the serial port, the sound flag and the menu fonts. The constructor fills
 * the fixed baud-rate list and the sound check box from Config. Each time the form becomes
 * visible, VisibleChanged rebuilds the port list from Port_UCD and selects the current port and
 * baud rate. The set button reopens the port, writes the new values to the config file, then shows
 * Processing_Win modally. The sound box and the font buttons save their values as soon as they
 * change.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using UCD_Win.Properties;

namespace UCD_Win
{
    public class Settings_Menu: Form
    {
        private System.ComponentModel.IContainer components;
        private GroupBox groupBox1;
        private ComboBox Port_Names_Val;
        private Label label1;
        private Label label2;
        private ComboBox BaudRate_Val;
        private Button Set_Param_Port_But;
        private GroupBox groupBox2;
        private CheckBox Sound;
        private Label label4;
        private GroupBox groupBox3;
        private Button Search_Menu_Font;
        private FontDialog fontDialog1;
        private Button Service_Menu_Font;
        private Button Diagnostics_Menu_Font;
        private Button Sys_Font;
        /// <summary>
        /// Port object handed in by the caller and shared with it; Dispose below never disposes it,
        /// only the designer components.
        /// </summary>
        private UCD_Port.UCDPort Port_UCD;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The baud combo box is created disabled, and groupBox3 with the three
        /// per-menu font buttons is both disabled and hidden, so Sys_Font is the only font button a
        /// user can click.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new GroupBox();
            this.Set_Param_Port_But = new Button();
            this.BaudRate_Val = new ComboBox();
            this.Port_Names_Val = new ComboBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.groupBox2 = new GroupBox();
            this.Sys_Font = new Button();
            this.Sound = new CheckBox();
            this.label4 = new Label();
            this.groupBox3 = new GroupBox();
            this.Diagnostics_Menu_Font = new Button();
            this.Service_Menu_Font = new Button();
            this.Search_Menu_Font = new Button();
            this.fontDialog1 = new FontDialog();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.Set_Param_Port_But);
            this.groupBox1.Controls.Add(this.BaudRate_Val);
            this.groupBox1.Controls.Add(this.Port_Names_Val);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new Point(49, 23);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(574, 154);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Установки Com - порта";
            // 
            // Set_Param_Port_But
            // 
            this.Set_Param_Port_But.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.Set_Param_Port_But.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.Set_Param_Port_But.Location = new Point(119, 109);
            this.Set_Param_Port_But.Name = "Set_Param_Port_But";
            this.Set_Param_Port_But.Size = new Size(302, 39);
            this.Set_Param_Port_But.TabIndex = 8;
            this.Set_Param_Port_But.Text = "Установить";
            this.Set_Param_Port_But.UseVisualStyleBackColor = true;
            this.Set_Param_Port_But.Click += new EventHandler(this.Set_Param_Port_But_Click);
            // 
            // BaudRate_Val
            // 
            this.BaudRate_Val.Enabled = false;
            this.BaudRate_Val.FormattingEnabled = true;
            this.BaudRate_Val.Location = new Point(269, 52);
            this.BaudRate_Val.Name = "BaudRate_Val";
            this.BaudRate_Val.Size = new Size(121, 21);
            this.BaudRate_Val.TabIndex = 7;
            // 
            // Port_Names_Val
            // 
            this.Port_Names_Val.FormattingEnabled = true;
            this.Port_Names_Val.Location = new Point(269, 25);
            this.Port_Names_Val.Name = "Port_Names_Val";
            this.Port_Names_Val.Size = new Size(121, 21);
            this.Port_Names_Val.TabIndex = 6;
            // 
            // label1
            // 
            this.label1.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.label1.Location = new Point(15, 46);
            this.label1.Name = "label1";
            this.label1.Size = new Size(230, 20);
            this.label1.TabIndex = 5;
            this.label1.Text = "Скорость передачи данных:";
            // 
            // label2
            // 
            this.label2.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.label2.Location = new Point(15, 26);
            this.label2.Name = "label2";
            this.label2.Size = new Size(218, 20);
            this.label2.TabIndex = 4;
            this.label2.Text = "Com - порт:";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.Sys_Font);
            this.groupBox2.Controls.Add(this.Sound);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Location = new Point(49, 183);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(574, 90);
            this.groupBox2.TabIndex = 9;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Установки программы";
            // 
            // Sys_Font
            // 
            this.Sys_Font.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.Sys_Font.Location = new Point(11, 19);
            this.Sys_Font.Name = "Sys_Font";
            this.Sys_Font.Size = new Size(149, 32);
            this.Sys_Font.TabIndex = 3;
            this.Sys_Font.Text = "Шрифт";
            this.Sys_Font.UseVisualStyleBackColor = true;
            this.Sys_Font.Click += new EventHandler(this.Sys_Font_Click);
            // 
            // Sound
            // 
            this.Sound.AutoSize = true;
            this.Sound.Font = new Font("Microsoft Sans Serif", 12F);
            this.Sound.Location = new Point(92, 54);
            this.Sound.Name = "Sound";
            this.Sound.Size = new Size(68, 24);
            this.Sound.TabIndex = 5;
            this.Sound.Text = "Выкл";
            this.Sound.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.label4.Location = new Point(11, 54);
            this.label4.Name = "label4";
            this.label4.Size = new Size(75, 20);
            this.label4.TabIndex = 4;
            this.label4.Text = "Звук";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.Diagnostics_Menu_Font);
            this.groupBox3.Controls.Add(this.Service_Menu_Font);
            this.groupBox3.Controls.Add(this.Search_Menu_Font);
            this.groupBox3.Enabled = false;
            this.groupBox3.Location = new Point(49, 279);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(574, 149);
            this.groupBox3.TabIndex = 10;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Шрифты меню программы";
            this.groupBox3.Visible = false;
            // 
            // Diagnostics_Menu_Font
            // 
            this.Diagnostics_Menu_Font.Location = new Point(15, 95);
            this.Diagnostics_Menu_Font.Name = "Diagnostics_Menu_Font";
            this.Diagnostics_Menu_Font.Size = new Size(149, 32);
            this.Diagnostics_Menu_Font.TabIndex = 2;
            this.Diagnostics_Menu_Font.Text = "Меню \"Диагностика\"";
            this.Diagnostics_Menu_Font.UseVisualStyleBackColor = true;
            this.Diagnostics_Menu_Font.Click += new EventHandler(this.Diagnostics_Menu_Font_Click);
            // 
            // Service_Menu_Font
            // 
            this.Service_Menu_Font.Location = new Point(15, 57);
            this.Service_Menu_Font.Name = "Service_Menu_Font";
            this.Service_Menu_Font.Size = new Size(149, 32);
            this.Service_Menu_Font.TabIndex = 1;
            this.Service_Menu_Font.Text = "Меню \"Сервис\"";
            this.Service_Menu_Font.UseVisualStyleBackColor = true;
            this.Service_Menu_Font.Click += new EventHandler(this.Service_Menu_Font_Click);
            // 
            // Search_Menu_Font
            // 
            this.Search_Menu_Font.Location = new Point(15, 19);
            this.Search_Menu_Font.Name = "Search_Menu_Font";
            this.Search_Menu_Font.Size = new Size(149, 32);
            this.Search_Menu_Font.TabIndex = 0;
            this.Search_Menu_Font.Text = "Меню \"Поиск адреса\"";
            this.Search_Menu_Font.UseVisualStyleBackColor = true;
            this.Search_Menu_Font.Click += new EventHandler(this.Search_Menu_Font_Click);
            // 
            // Settings_Menu
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(674, 552);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "Settings_Menu";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Settings_Menu";
            this.VisibleChanged += new EventHandler(this.Settings_Menu_VisibleChanged);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public Settings_Menu(UCD_Port.UCDPort _Port_UCD)
        {
            InitializeComponent();

            Port_UCD = _Port_UCD;
            //заполнение скорости передачи
            BaudRate_Val.Items.Add(600);
            // Items are boxed ints; later handlers read them back with Convert.ToInt32, and
            // VisibleChanged finds the current rate by its index in this list.
            BaudRate_Val.Items.Add(1200);
            BaudRate_Val.Items.Add(2400);
            BaudRate_Val.Items.Add(4800);
            BaudRate_Val.Items.Add(9600);
            BaudRate_Val.Items.Add(14400);
            BaudRate_Val.Items.Add(19200);
            BaudRate_Val.Items.Add(28800);
            BaudRate_Val.Items.Add(38400);
            BaudRate_Val.Items.Add(56000);
            BaudRate_Val.Items.Add(57600);
            BaudRate_Val.Items.Add(115200);
            BaudRate_Val.Items.Add(128000);
            BaudRate_Val.Items.Add(256000);
            //режим - проигрывать мелодию всользени в главном окне
            Sound.Checked = Config.ConfigParser.SongEnable;
            Sound.Text = Sound.Checked ? "Вкл" : "Выкл";
            Sound.CheckedChanged += Sound_CheckedChanged;
        }
        /// <summary>
        /// Вывод установок 
        /// </summary>
        private void Settings_Menu_VisibleChanged(object sender, EventArgs e)
        {
            // Runs on both show and hide, but only the show branch does work, so the port list is
            // fresh each time the form appears.
            string[] Names_Com = null;
            string Cur_Name_Com = null;
            int BaudRate;
            int i = 0;
            if(Visible)
            {
                //установки COM порта
                Port_Names_Val.SelectedIndex = -1;
                // The selection is reset before clearing so no stale index survives; ports that
                // appeared since the last show are picked up here.
                Port_Names_Val.Items.Clear();

                Names_Com = Port_UCD.Get_Names_Com();
                
                Cur_Name_Com = Port_UCD.Get_Name_Cur_Com();
                 
                // When no names come back the list stays empty and nothing is selected, which
                // makes the set button report an error.
                if(Names_Com != null)
                {
                    foreach( string s in Names_Com)
                    {
                        Port_Names_Val.Items.Add(s);
                        // For names {"COM1","COM3"} with current "COM3", i is 1 on the match, so
                        // index 1 is selected; if the current port is not listed, nothing is
                        // selected.
                        if (Cur_Name_Com != null && s == Cur_Name_Com)
                        {
                            Port_Names_Val.SelectedIndex = i;
                        }
                        i++;
                    }
                }
                //установки текущей скорости передачи
                i = 0;
                BaudRate = Port_UCD.Get_BaudRate();
                // A rate of zero or less skips the search. The baud selection is never reset here,
                // so an unlisted rate leaves the earlier selection in place.
                if (BaudRate > 0)
                {
                    foreach(Object o in BaudRate_Val.Items)
                    {
                        // With BaudRate 9600 the loop stops at i = 4, the fifth entry in the
                        // constructor's list.
                        if( BaudRate == Convert.ToInt32(o))
                        {
                            BaudRate_Val.SelectedIndex = i ;
                            break;
                        }
                        i++;
                    }
                }
                
            }
        }
        /// <summary>
        /// Установка новых параметров Com порта
        /// </summary>
        private void Set_Param_Port_But_Click(object sender, EventArgs e)
        {
            Object Obj = null;
            int BaudRate;
            string Name_Com;
            Obj = BaudRate_Val.SelectedItem;
            Name_Com = Convert.ToString(Port_Names_Val.SelectedItem);
            // Both combo boxes must have a selection; Convert.ToString above turns a null item
            // into an empty string, so the null test is made on SelectedItem itself.
            if (Obj == null || Port_Names_Val.SelectedItem == null)
            {
                MessageBox.Show(this, "Не корректное имя порта или скорость передачи данных", "Ошибка",
                                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation,
                                            MessageBoxDefaultButton.Button1);
                return;
            }
            BaudRate = Convert.ToInt32(Obj);
            // Any result other than Err_No returns before anything is saved, so the config file
            // keeps the old port and rate.
            if (Port_UCD.ReOpen_Com(Name_Com, BaudRate) != UCD_Port.Err_com_port.Err_No)
            {
                MessageBox.Show(this, "Ошибка открытия порта", "Ошибка",
                                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation,
                                            MessageBoxDefaultButton.Button1);
                return;
            }
            //запись установок в файл
            Config.CFG_Res rs = Config.CFG_Res.CFG_Ok;
            //сохранение в файле настроек
            rs = Config.ConfigParser.CFG_Save_Config_Port(Name_Com, BaudRate);
            // A save failure only warns; the port has already been reopened and Processing_Win is
            // still shown.
            if (Config.CFG_Res.CFG_Ok != rs)
                MessageBox.Show(this, Config.ConfigParser.CFG_Res_2_Str(rs), "Ошибка файла конфигурации",
                                       MessageBoxButtons.OK, MessageBoxIcon.Exclamation,
                                       MessageBoxDefaultButton.Button1);
            // Shown modally with the same port object and disposed once the user closes it.
            Processing_Win processing_win = new Processing_Win(Port_UCD);
            processing_win.ShowDialog();
            processing_win.Dispose();
        }
        /// <summary>
        /// Звук
        /// </summary>
        private void Sound_CheckedChanged(object sender, EventArgs e)
        {
            Config.CFG_Res rs = Config.CFG_Res.CFG_Ok;
            // Saves on every toggle; the caption below is updated even when the save failed.
            rs = Config.ConfigParser.CFG_Save_SongEnable(Sound.Checked);
            if (Config.CFG_Res.CFG_Ok != rs)
                MessageBox.Show(this, Config.ConfigParser.CFG_Res_2_Str(rs), "Ошибка файла конфигурации",
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation,
                                MessageBoxDefaultButton.Button1);
            if (Sound.Checked)
            {
                Sound.Text = "Вкл";
            }
            else
                Sound.Text = "Выкл";
        }
        /// <summary>
        /// Шрифт для меню поиска
        /// </summary>
        private void Search_Menu_Font_Click(object sender, EventArgs e)
        {
            // The dialog starts from the stored font. A size above 12 is capped: a 16 pt choice
            // becomes a new 12 pt font with the same name and style, while 10 pt is kept as
            // chosen.
            fontDialog1.Font = Settings.Default.Search_Menu_Font;
            if (fontDialog1.ShowDialog() != DialogResult.Cancel)
            {
                Font FNT;
                if (fontDialog1.Font.Size > 12f)
                {
                    FNT = new Font(fontDialog1.Font.Name, 12f, fontDialog1.Font.Style);
                }
                else
                {
                    FNT = fontDialog1.Font;
                }
                Settings.Default.Search_Menu_Font = FNT; 
                Settings.Default.Save();
                // Saved first, then passed to Search_Menu.SetFont; Cancel leaves both the setting
                // and the menu unchanged.
                Search_Menu.SetFont(FNT);
            }
          
        }
        /// <summary>
        /// Шрифт для меню "Сервис"
        /// </summary>
        private void Service_Menu_Font_Click(object sender, EventArgs e)
        {
            // Same flow and 12 pt cap as the search menu handler, applied to the service menu
            // setting.
            fontDialog1.Font = Settings.Default.Service_Menu_Font;
            if (fontDialog1.ShowDialog() != DialogResult.Cancel)
            {
                Font FNT;
                if (fontDialog1.Font.Size > 12f)
                {
                    FNT = new Font(fontDialog1.Font.Name, 12f, fontDialog1.Font.Style);
                }
                else
                {
                    FNT = fontDialog1.Font;
                }
                Settings.Default.Service_Menu_Font = FNT; 
                Settings.Default.Save();
                Service_Menu.SetFont(FNT);
            }
          
        }
        /// <summary>
        /// Шрифт для меню "Диагностика"
        /// </summary>
        private void Diagnostics_Menu_Font_Click(object sender, EventArgs e)
        {
            // Same flow and 12 pt cap, applied to the diagnostics menu setting.
            fontDialog1.Font = Settings.Default.Diagnostics_Menu_Font;
            if (fontDialog1.ShowDialog() != DialogResult.Cancel)
            {
                Font FNT;
                if (fontDialog1.Font.Size > 12f)
                {
                    FNT = new Font(fontDialog1.Font.Name, 12f, fontDialog1.Font.Style);
                }
                else
                {
                    FNT = fontDialog1.Font;
                }
                Settings.Default.Diagnostics_Menu_Font = FNT; 
                Settings.Default.Save();
                Diagnostics_Menu.SetFont(FNT);
            }
          
        }
        /// <summary>
        /// Шрифт для всех меню программы
        /// </summary>
        private void Sys_Font_Click(object sender, EventArgs e)
        {
            // Writes one capped font to all four font settings and all three menus, overwriting
            // any per-menu choice.
            fontDialog1.Font = Settings.Default.Sys_Font;
            if (fontDialog1.ShowDialog() != DialogResult.Cancel)
            {
                Font FNT;
                if (fontDialog1.Font.Size > 12f)
                {
                    FNT = new Font(fontDialog1.Font.Name, 12f, fontDialog1.Font.Style);
                }
                else
                {
                    FNT = fontDialog1.Font;
                }
                Settings.Default.Search_Menu_Font = FNT; 
                Settings.Default.Service_Menu_Font = FNT; 
                Settings.Default.Diagnostics_Menu_Font = FNT;
                Settings.Default.Sys_Font = FNT; 
                // One Save after all four assignments, so the stored settings are written
                // together.
                Settings.Default.Save();
                Diagnostics_Menu.SetFont(FNT);
                Service_Menu.SetFont(FNT); 
                Search_Menu.SetFont(FNT);
            }
          
        }
    }
}
