/*
 * Asks the BPI for its version on the given port as soon as the dialog is shown, and records the
 * result in the configuration. On success it stores and displays the version and gives an OK beep.
 * On failure it resets the stored hardware info, shows the error text and gives an error beep. OK
 * stays disabled until the request returns.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Config;
using UCD_Port;

namespace UCD_Win
{
    /// <summary>
    /// Проверка БПИ после смены порта: запрос версии, запись ее в конфигурацию и показ результата
    /// </summary>
    public class Processing_Win : Form
    {
        private Label Massege_Lab;
        private Button OK_But;
        private UCDPort Port_UCD;

        private void InitializeComponent()
        {
            this.Massege_Lab = new Label();
            this.OK_But = new Button();
            this.SuspendLayout();
            // 
            // Massege_Lab
            // 
            this.Massege_Lab.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.Massege_Lab.Location = new Point(12, 15);
            this.Massege_Lab.Name = "Massege_Lab";
            this.Massege_Lab.Size = new Size(360, 60);
            this.Massege_Lab.TabIndex = 0;
            this.Massege_Lab.Text = "Проверка БПИ...";
            this.Massege_Lab.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // OK_But
            // 
            this.OK_But.DialogResult = DialogResult.OK;
            this.OK_But.Enabled = false;
            this.OK_But.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.OK_But.Location = new Point(142, 85);
            this.OK_But.Name = "OK_But";
            this.OK_But.Size = new Size(100, 32);
            this.OK_But.TabIndex = 1;
            this.OK_But.Text = "OK";
            this.OK_But.UseVisualStyleBackColor = true;
            // 
            // Processing_Win
            // 
            this.AcceptButton = this.OK_But;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(384, 130);
            this.Controls.Add(this.Massege_Lab);
            this.Controls.Add(this.OK_But);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Processing_Win";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Проверка БПИ";
            this.Shown += new EventHandler(this.Processing_Win_Shown);
            this.ResumeLayout(false);
        }

        public Processing_Win(UCDPort _Port_UCD)
        {
            InitializeComponent();
            Port_UCD = _Port_UCD;
        }

        /// <summary>
        /// Запрос версии БПИ после показа окна
        /// </summary>
        private void Processing_Win_Shown(object sender, EventArgs e)
        {
            UCD_Types.Re_Get_Version Version = new UCD_Types.Re_Get_Version();
            Err_com_port Err;

            // The request runs synchronously on the UI thread, so the label is repainted first;
            // otherwise the "Проверка БПИ..." text would not appear while it waits.
            Refresh();
            Err = Port_UCD.Get_Version_BPI(ref Version);
            if (Err == Err_com_port.Err_No)
            {
                ConfigParser.Set_Info_Hardware(Version.Major, Version.Minor, Version.Soft_Ver);
                Massege_Lab.Text = "БПИ подключен. Версия: " + Version.Major + "." + Version.Minor + "." + Version.Soft_Ver;
                Sound.Beep_OK();
            }
            else
            {
                ConfigParser.Reset_Info_Hardware();
                Massege_Lab.Text = "БПИ не отвечает: " + UCDPort.Code_Err_2_Str(Err);
                Sound.Beep_Err();
            }
            OK_But.Enabled = true;
            OK_But.Focus();
        }
    }
}
