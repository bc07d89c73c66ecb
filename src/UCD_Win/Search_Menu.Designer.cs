namespace UCD_Win
{
    partial class Search_Menu
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing){
            if (disposing && (components != null)){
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
            this.Data_Dev_Line_Table = new System.Windows.Forms.ListView();
            this.Adr = new System.Windows.Forms.ColumnHeader();
            this.Type_Dev = new System.Windows.Forms.ColumnHeader();
            this.State_Dev = new System.Windows.Forms.ColumnHeader();
            this.panel1 = new System.Windows.Forms.Panel();
            this.Autoscroll = new System.Windows.Forms.CheckBox();
            this.ShowAllDev = new System.Windows.Forms.CheckBox();
            this.EndAdrVal = new UCD_Win.Menu.AdrEditor();
            this.Stop_when_finds = new System.Windows.Forms.CheckBox();
            this.StartAdrVal = new UCD_Win.Menu.AdrEditor();
            this.StartStopBut = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.Thread_Search_Menu = new System.ComponentModel.BackgroundWorker();
            this.Detect_Type_Dev_Thread = new System.ComponentModel.BackgroundWorker();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Data_Dev_Line_Table
            // 
            this.Data_Dev_Line_Table.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Data_Dev_Line_Table.AutoArrange = false;
            this.Data_Dev_Line_Table.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Adr,
            this.Type_Dev,
            this.State_Dev});
            this.Data_Dev_Line_Table.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Data_Dev_Line_Table.FullRowSelect = true;
            this.Data_Dev_Line_Table.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.Data_Dev_Line_Table.Location = new System.Drawing.Point(12, 90);
            this.Data_Dev_Line_Table.MultiSelect = false;
            this.Data_Dev_Line_Table.Name = "Data_Dev_Line_Table";
            this.Data_Dev_Line_Table.Size = new System.Drawing.Size(667, 488);
            this.Data_Dev_Line_Table.TabIndex = 0;
            this.Data_Dev_Line_Table.UseCompatibleStateImageBehavior = false;
            this.Data_Dev_Line_Table.View = System.Windows.Forms.View.Details;
            this.Data_Dev_Line_Table.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.Data_Dev_Line_Table_MouseDoubleClick);
            // 
            // Adr
            // 
            this.Adr.Text = "Адрес";
            this.Adr.Width = 88;
            // 
            // Type_Dev
            // 
            this.Type_Dev.Text = "Тип";
            this.Type_Dev.Width = 196;
            // 
            // State_Dev
            // 
            this.State_Dev.Text = "Состояние";
            this.State_Dev.Width = 305;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.Autoscroll);
            this.panel1.Controls.Add(this.ShowAllDev);
            this.panel1.Controls.Add(this.EndAdrVal);
            this.panel1.Controls.Add(this.Stop_when_finds);
            this.panel1.Controls.Add(this.StartAdrVal);
            this.panel1.Controls.Add(this.StartStopBut);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Location = new System.Drawing.Point(12, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(667, 74);
            this.panel1.TabIndex = 1;
            // 
            // Autoscroll
            // 
            this.Autoscroll.AutoSize = true;
            this.Autoscroll.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.Autoscroll.Location = new System.Drawing.Point(249, 26);
            this.Autoscroll.Name = "Autoscroll";
            this.Autoscroll.Size = new System.Drawing.Size(141, 17);
            this.Autoscroll.TabIndex = 12;
            this.Autoscroll.Text = "Автопрокрутка списка";
            this.Autoscroll.UseVisualStyleBackColor = true;
            // 
            // ShowAllDev
            // 
            this.ShowAllDev.AutoSize = true;
            this.ShowAllDev.Checked = true;
            this.ShowAllDev.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ShowAllDev.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ShowAllDev.Location = new System.Drawing.Point(249, 48);
            this.ShowAllDev.Name = "ShowAllDev";
            this.ShowAllDev.Size = new System.Drawing.Size(110, 17);
            this.ShowAllDev.TabIndex = 6;
            this.ShowAllDev.Text = "Показывать все";
            this.ShowAllDev.UseVisualStyleBackColor = true;
            this.ShowAllDev.CheckedChanged += new System.EventHandler(this.ShowAllDev_CheckedChanged);
            // 
            // EndAdrVal
            // 
            this.EndAdrVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.EndAdrVal.Location = new System.Drawing.Point(169, 41);
            this.EndAdrVal.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.EndAdrVal.MinimumSize = new System.Drawing.Size(47, 22);
            this.EndAdrVal.Name = "EndAdrVal";
            this.EndAdrVal.ReadOnly = false;
            this.EndAdrVal.Size = new System.Drawing.Size(64, 32);
            this.EndAdrVal.TabIndex = 8;
            this.EndAdrVal.Value = 0;
            this.EndAdrVal.Leave += new System.EventHandler(this.EndAdrVal_Leave);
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
            // StartAdrVal
            // 
            this.StartAdrVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.StartAdrVal.Location = new System.Drawing.Point(169, 6);
            this.StartAdrVal.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.StartAdrVal.MinimumSize = new System.Drawing.Size(47, 22);
            this.StartAdrVal.Name = "StartAdrVal";
            this.StartAdrVal.ReadOnly = false;
            this.StartAdrVal.Size = new System.Drawing.Size(64, 30);
            this.StartAdrVal.TabIndex = 7;
            this.StartAdrVal.Value = 0;
            this.StartAdrVal.Leave += new System.EventHandler(this.StartAdrVal_Leave);
            // 
            // StartStopBut
            // 
            this.StartStopBut.FlatAppearance.BorderSize = 0;
            this.StartStopBut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.StartStopBut.Image = global::UCD_Win.Properties.Resources.Button_Play_58x58;
            this.StartStopBut.Location = new System.Drawing.Point(553, 6);
            this.StartStopBut.Name = "StartStopBut";
            this.StartStopBut.Size = new System.Drawing.Size(61, 61);
            this.StartStopBut.TabIndex = 5;
            this.StartStopBut.UseVisualStyleBackColor = true;
            this.StartStopBut.Click += new System.EventHandler(this.StartStopBut_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label2.Location = new System.Drawing.Point(3, 42);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(138, 20);
            this.label2.TabIndex = 1;
            this.label2.Text = "Конечный адрес:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label1.Location = new System.Drawing.Point(3, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(150, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "Начальный адрес:";
            // 
            // Thread_Search_Menu
            // 
            this.Thread_Search_Menu.WorkerReportsProgress = true;
            this.Thread_Search_Menu.WorkerSupportsCancellation = true;
            this.Thread_Search_Menu.DoWork += new System.ComponentModel.DoWorkEventHandler(this.Thread_Search_Menu_DoWork);
            this.Thread_Search_Menu.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.Thread_Search_Menu_ProgressChanged);
            this.Thread_Search_Menu.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.Thread_Search_Menu_RunWorkerCompleted);
            // 
            // Detect_Type_Dev_Thread
            // 
            this.Detect_Type_Dev_Thread.WorkerReportsProgress = true;
            this.Detect_Type_Dev_Thread.WorkerSupportsCancellation = true;
            this.Detect_Type_Dev_Thread.DoWork += new System.ComponentModel.DoWorkEventHandler(this.Detect_Type_Dev_Thread_DoWork);
            this.Detect_Type_Dev_Thread.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.Detect_Type_Dev_Thread_ProgressChanged);
            // 
            // Search_Menu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(690, 590);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.Data_Dev_Line_Table);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Search_Menu";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Search_Menu";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Search_Menu_FormClosing);
            this.Shown += new System.EventHandler(this.Search_Menu_Shown);
            this.VisibleChanged += new System.EventHandler(this.Search_Menu_VisibleChanged);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Search_Menu_KeyUp);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListView Data_Dev_Line_Table;
        private System.Windows.Forms.ColumnHeader Adr;
        private System.Windows.Forms.ColumnHeader Type_Dev;
        private System.Windows.Forms.ColumnHeader State_Dev;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button StartStopBut;
        private System.Windows.Forms.CheckBox Stop_when_finds;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.ComponentModel.BackgroundWorker Thread_Search_Menu;
        private System.Windows.Forms.CheckBox ShowAllDev;
        private System.ComponentModel.BackgroundWorker Detect_Type_Dev_Thread;
        private Menu.AdrEditor StartAdrVal;
        private Menu.AdrEditor EndAdrVal;
        private System.Windows.Forms.CheckBox Autoscroll;
    }
}
