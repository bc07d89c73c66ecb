namespace UCD_Win
{
    partial class Main_Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Menu_Panel = new System.Windows.Forms.Panel();
            this.Search_But = new System.Windows.Forms.Button();
            this.Diagnostics_But = new System.Windows.Forms.Button();
            this.Service_But = new System.Windows.Forms.Button();
            this.Settings_But = new System.Windows.Forms.Button();
            this.Version_Lab = new System.Windows.Forms.Label();
            this.Menu_Panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // Menu_Panel
            // 
            this.Menu_Panel.Controls.Add(this.Search_But);
            this.Menu_Panel.Controls.Add(this.Diagnostics_But);
            this.Menu_Panel.Controls.Add(this.Service_But);
            this.Menu_Panel.Controls.Add(this.Settings_But);
            this.Menu_Panel.Controls.Add(this.Version_Lab);
            this.Menu_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Menu_Panel.Location = new System.Drawing.Point(0, 0);
            this.Menu_Panel.Name = "Menu_Panel";
            this.Menu_Panel.Size = new System.Drawing.Size(690, 590);
            this.Menu_Panel.TabIndex = 0;
            // 
            // Search_But
            // 
            this.Search_But.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Search_But.Location = new System.Drawing.Point(220, 100);
            this.Search_But.Name = "Search_But";
            this.Search_But.Size = new System.Drawing.Size(250, 50);
            this.Search_But.TabIndex = 1;
            this.Search_But.Tag = "1";
            this.Search_But.Text = "Поиск";
            this.Search_But.UseVisualStyleBackColor = true;
            this.Search_But.Click += new System.EventHandler(this.Menu_But_Click);
            // 
            // Diagnostics_But
            // 
            this.Diagnostics_But.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Diagnostics_But.Location = new System.Drawing.Point(220, 170);
            this.Diagnostics_But.Name = "Diagnostics_But";
            this.Diagnostics_But.Size = new System.Drawing.Size(250, 50);
            this.Diagnostics_But.TabIndex = 2;
            this.Diagnostics_But.Tag = "2";
            this.Diagnostics_But.Text = "Диагностика";
            this.Diagnostics_But.UseVisualStyleBackColor = true;
            this.Diagnostics_But.Click += new System.EventHandler(this.Menu_But_Click);
            // 
            // Service_But
            // 
            this.Service_But.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Service_But.Location = new System.Drawing.Point(220, 240);
            this.Service_But.Name = "Service_But";
            this.Service_But.Size = new System.Drawing.Size(250, 50);
            this.Service_But.TabIndex = 3;
            this.Service_But.Tag = "3";
            this.Service_But.Text = "Сервис";
            this.Service_But.UseVisualStyleBackColor = true;
            this.Service_But.Click += new System.EventHandler(this.Menu_But_Click);
            // 
            // Settings_But
            // 
            this.Settings_But.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Settings_But.Location = new System.Drawing.Point(220, 310);
            this.Settings_But.Name = "Settings_But";
            this.Settings_But.Size = new System.Drawing.Size(250, 50);
            this.Settings_But.TabIndex = 4;
            this.Settings_But.Tag = "4";
            this.Settings_But.Text = "Настройки";
            this.Settings_But.UseVisualStyleBackColor = true;
            this.Settings_But.Click += new System.EventHandler(this.Menu_But_Click);
            // 
            // Version_Lab
            // 
            this.Version_Lab.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Version_Lab.Location = new System.Drawing.Point(220, 400);
            this.Version_Lab.Name = "Version_Lab";
            this.Version_Lab.Size = new System.Drawing.Size(250, 30);
            this.Version_Lab.TabIndex = 5;
            this.Version_Lab.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Main_Form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(690, 590);
            this.Controls.Add(this.Menu_Panel);
            this.Name = "Main_Form";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Сервисная программа БПИ";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Main_Form_FormClosing);
            this.Shown += new System.EventHandler(this.Main_Form_Shown);
            this.Menu_Panel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel Menu_Panel;
        private System.Windows.Forms.Button Search_But;
        private System.Windows.Forms.Button Diagnostics_But;
        private System.Windows.Forms.Button Service_But;
        private System.Windows.Forms.Button Settings_But;
        private System.Windows.Forms.Label Version_Lab;
    }
}
