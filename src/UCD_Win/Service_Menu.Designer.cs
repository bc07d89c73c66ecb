namespace UCD_Win
{
    partial class Service_Menu
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.NewAdrVal = new UCD_Win.Menu.AdrEditor();
            this.CurAdrVal = new UCD_Win.Menu.AdrEditor();
            this.TypeDevVal_1 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.State_Led = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.StatusVal_mA = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.PriznakVal_mA = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.LineVal_mA = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.StateDevVal = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.TypeDevVal = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.Write_But = new System.Windows.Forms.Button();
            this.Thread_Service = new System.ComponentModel.BackgroundWorker();
            this.Thread_Write_New_Adr = new System.ComponentModel.BackgroundWorker();
            this.BKA_Set_Panel = new System.Windows.Forms.Panel();
            this.Activate_BKA = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.BKA_Pulse_Mode = new System.Windows.Forms.CheckBox();
            this.BKA_St_Dev = new System.Windows.Forms.GroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.Base_Adr_BKA_Val = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.BKA_St_Dev_Val = new System.Windows.Forms.Label();
            this.BKA_Channel_2 = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.BKA_St_Ch_2_Value = new System.Windows.Forms.Label();
            this.BKA_TW_NO_Ch_2 = new System.Windows.Forms.RadioButton();
            this.BKA_TW_NC_Ch_2 = new System.Windows.Forms.RadioButton();
            this.BKA_Ch_2_Enable = new System.Windows.Forms.CheckBox();
            this.BKA_Channel_1 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.BKA_St_Ch_1_Value = new System.Windows.Forms.Label();
            this.BKA_TW_NO_Ch_1 = new System.Windows.Forms.RadioButton();
            this.BKA_TW_NC_Ch_1 = new System.Windows.Forms.RadioButton();
            this.BKA_Ch_1_Enable = new System.Windows.Forms.CheckBox();
            this.Thread_Write_EEPROM = new System.ComponentModel.BackgroundWorker();
            this.panel4 = new System.Windows.Forms.Panel();
            this.Massege_Lab = new System.Windows.Forms.Label();
            this.BSA_Set_Panel = new System.Windows.Forms.Panel();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label10 = new System.Windows.Forms.Label();
            this.BSA_St_Ch_4_Value = new System.Windows.Forms.Label();
            this.BSA_TW_NC_Ch_4 = new System.Windows.Forms.RadioButton();
            this.BSA_TW_NO_Ch_4 = new System.Windows.Forms.RadioButton();
            this.BSA_Ch_4_Enable = new System.Windows.Forms.CheckBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.label16 = new System.Windows.Forms.Label();
            this.BSA_St_Ch_2_Value = new System.Windows.Forms.Label();
            this.BSA_TW_NC_Ch_2 = new System.Windows.Forms.RadioButton();
            this.BSA_TW_NO_Ch_2 = new System.Windows.Forms.RadioButton();
            this.BSA_Ch_2_Enable = new System.Windows.Forms.CheckBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.label14 = new System.Windows.Forms.Label();
            this.BSA_St_Ch_3_Value = new System.Windows.Forms.Label();
            this.BSA_TW_NC_Ch_3 = new System.Windows.Forms.RadioButton();
            this.BSA_TW_NO_Ch_3 = new System.Windows.Forms.RadioButton();
            this.BSA_Ch_3_Enable = new System.Windows.Forms.CheckBox();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.label18 = new System.Windows.Forms.Label();
            this.BSA_St_Ch_1_Value = new System.Windows.Forms.Label();
            this.BSA_TW_NC_Ch_1 = new System.Windows.Forms.RadioButton();
            this.BSA_TW_NO_Ch_1 = new System.Windows.Forms.RadioButton();
            this.BSA_Ch_1_Enable = new System.Windows.Forms.CheckBox();
            this.BPKPA_Set_Panel = new System.Windows.Forms.Panel();
            this.DeActivate_BPKPA = new System.Windows.Forms.Button();
            this.Activate_BPKPA = new System.Windows.Forms.Button();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.BPKPA_St_But_Test_Value = new System.Windows.Forms.Label();
            this.BPKPA_St_But_Opening_Value = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.BPKPA_Overload_Alarm_Out_Value = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.BPKPA_St_Protected_Line_Value = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.BPKPA_St_Alarm_Out_Value = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.BPKPA_St_Power_Value = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.label28 = new System.Windows.Forms.Label();
            this.BPKPA_St_Ch_2_Value = new System.Windows.Forms.Label();
            this.BPKPA_TW_NC_Ch_2 = new System.Windows.Forms.RadioButton();
            this.BPKPA_TW_NO_Ch_2 = new System.Windows.Forms.RadioButton();
            this.BPKPA_Ch_2_Enable = new System.Windows.Forms.CheckBox();
            this.groupBox11 = new System.Windows.Forms.GroupBox();
            this.label30 = new System.Windows.Forms.Label();
            this.BPKPA_St_Ch_1_Value = new System.Windows.Forms.Label();
            this.BPKPA_TW_NC_Ch_1 = new System.Windows.Forms.RadioButton();
            this.BPKPA_TW_NO_Ch_1 = new System.Windows.Forms.RadioButton();
            this.BPKPA_Ch_1_Enable = new System.Windows.Forms.CheckBox();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.BKA_Set_Panel.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.BKA_St_Dev.SuspendLayout();
            this.BKA_Channel_2.SuspendLayout();
            this.BKA_Channel_1.SuspendLayout();
            this.panel4.SuspendLayout();
            this.BSA_Set_Panel.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.BPKPA_Set_Panel.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.groupBox10.SuspendLayout();
            this.groupBox11.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.NewAdrVal);
            this.panel1.Controls.Add(this.CurAdrVal);
            this.panel1.Controls.Add(this.TypeDevVal_1);
            this.panel1.Controls.Add(this.label12);
            this.panel1.Controls.Add(this.State_Led);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Location = new System.Drawing.Point(12, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(666, 69);
            this.panel1.TabIndex = 0;
            // 
            // NewAdrVal
            // 
            this.NewAdrVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.NewAdrVal.Location = new System.Drawing.Point(179, 35);
            this.NewAdrVal.Margin = new System.Windows.Forms.Padding(4);
            this.NewAdrVal.MinimumSize = new System.Drawing.Size(63, 27);
            this.NewAdrVal.Name = "NewAdrVal";
            this.NewAdrVal.ReadOnly = false;
            this.NewAdrVal.Size = new System.Drawing.Size(64, 30);
            this.NewAdrVal.TabIndex = 9;
            this.NewAdrVal.Value = 0L;
            // 
            // CurAdrVal
            // 
            this.CurAdrVal.Enabled = false;
            this.CurAdrVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.CurAdrVal.Location = new System.Drawing.Point(179, 4);
            this.CurAdrVal.Margin = new System.Windows.Forms.Padding(4);
            this.CurAdrVal.MinimumSize = new System.Drawing.Size(63, 27);
            this.CurAdrVal.Name = "CurAdrVal";
            this.CurAdrVal.ReadOnly = false;
            this.CurAdrVal.Size = new System.Drawing.Size(64, 30);
            this.CurAdrVal.TabIndex = 8;
            this.CurAdrVal.Value = 0L;
            // 
            // TypeDevVal_1
            // 
            this.TypeDevVal_1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.TypeDevVal_1.ForeColor = System.Drawing.Color.LimeGreen;
            this.TypeDevVal_1.Location = new System.Drawing.Point(248, 35);
            this.TypeDevVal_1.Name = "TypeDevVal_1";
            this.TypeDevVal_1.Size = new System.Drawing.Size(399, 26);
            this.TypeDevVal_1.TabIndex = 4;
            this.TypeDevVal_1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label12
            // 
            this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label12.Location = new System.Drawing.Point(16, 35);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(150, 20);
            this.label12.TabIndex = 6;
            this.label12.Text = "Новый адрес:";
            // 
            // State_Led
            // 
            this.State_Led.AutoSize = true;
            this.State_Led.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.State_Led.Location = new System.Drawing.Point(298, 5);
            this.State_Led.Name = "State_Led";
            this.State_Led.Size = new System.Drawing.Size(163, 24);
            this.State_Led.TabIndex = 5;
            this.State_Led.Text = "Светодиод: Выкл";
            this.State_Led.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label1.Location = new System.Drawing.Point(16, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(150, 20);
            this.label1.TabIndex = 3;
            this.label1.Text = "Текуший адрес:";
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.groupBox2);
            this.panel2.Controls.Add(this.groupBox1);
            this.panel2.Location = new System.Drawing.Point(12, 395);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(665, 80);
            this.panel2.TabIndex = 1;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.StatusVal_mA);
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Controls.Add(this.PriznakVal_mA);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Controls.Add(this.LineVal_mA);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Location = new System.Drawing.Point(238, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(222, 75);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            // 
            // StatusVal_mA
            // 
            this.StatusVal_mA.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.StatusVal_mA.Location = new System.Drawing.Point(92, 51);
            this.StatusVal_mA.Name = "StatusVal_mA";
            this.StatusVal_mA.Size = new System.Drawing.Size(106, 20);
            this.StatusVal_mA.TabIndex = 9;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label11.Location = new System.Drawing.Point(6, 51);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(66, 20);
            this.label11.TabIndex = 8;
            this.label11.Text = "Статус:";
            // 
            // PriznakVal_mA
            // 
            this.PriznakVal_mA.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.PriznakVal_mA.Location = new System.Drawing.Point(92, 31);
            this.PriznakVal_mA.Name = "PriznakVal_mA";
            this.PriznakVal_mA.Size = new System.Drawing.Size(106, 20);
            this.PriznakVal_mA.TabIndex = 7;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label9.Location = new System.Drawing.Point(6, 31);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(77, 20);
            this.label9.TabIndex = 6;
            this.label9.Text = "Признак:";
            // 
            // LineVal_mA
            // 
            this.LineVal_mA.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.LineVal_mA.Location = new System.Drawing.Point(92, 11);
            this.LineVal_mA.Name = "LineVal_mA";
            this.LineVal_mA.Size = new System.Drawing.Size(106, 20);
            this.LineVal_mA.TabIndex = 5;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label7.Location = new System.Drawing.Point(6, 11);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(61, 20);
            this.label7.TabIndex = 4;
            this.label7.Text = "Линия:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.StateDevVal);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.TypeDevVal);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new System.Drawing.Point(10, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(222, 75);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // StateDevVal
            // 
            this.StateDevVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.StateDevVal.Location = new System.Drawing.Point(107, 31);
            this.StateDevVal.Name = "StateDevVal";
            this.StateDevVal.Size = new System.Drawing.Size(109, 20);
            this.StateDevVal.TabIndex = 3;
            this.StateDevVal.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label5.Location = new System.Drawing.Point(6, 31);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(91, 20);
            this.label5.TabIndex = 2;
            this.label5.Text = "Состояние";
            // 
            // TypeDevVal
            // 
            this.TypeDevVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.TypeDevVal.Location = new System.Drawing.Point(103, 11);
            this.TypeDevVal.Name = "TypeDevVal";
            this.TypeDevVal.Size = new System.Drawing.Size(113, 20);
            this.TypeDevVal.TabIndex = 1;
            this.TypeDevVal.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.label2.Location = new System.Drawing.Point(6, 11);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(36, 20);
            this.label2.TabIndex = 0;
            this.label2.Text = "Тип";
            // 
            // panel3
            // 
            this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.Write_But);
            this.panel3.Location = new System.Drawing.Point(12, 523);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(665, 66);
            this.panel3.TabIndex = 2;
            // 
            // Write_But
            // 
            this.Write_But.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.Write_But.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Write_But.Location = new System.Drawing.Point(169, 3);
            this.Write_But.Name = "Write_But";
            this.Write_But.Size = new System.Drawing.Size(302, 58);
            this.Write_But.TabIndex = 0;
            this.Write_But.Text = "Записать";
            this.Write_But.UseVisualStyleBackColor = true;
            this.Write_But.Click += new System.EventHandler(this.Write_But_Click);
            // 
            // Thread_Service
            // 
            this.Thread_Service.WorkerReportsProgress = true;
            this.Thread_Service.WorkerSupportsCancellation = true;
            this.Thread_Service.DoWork += new System.ComponentModel.DoWorkEventHandler(this.Thread_Service_DoWork);
            this.Thread_Service.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.Thread_Service_ProgressChanged);
            // 
            // Thread_Write_New_Adr
            // 
            this.Thread_Write_New_Adr.WorkerReportsProgress = true;
            // 
            // BKA_Set_Panel
            // 
            this.BKA_Set_Panel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.BKA_Set_Panel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.BKA_Set_Panel.Controls.Add(this.Activate_BKA);
            this.BKA_Set_Panel.Controls.Add(this.groupBox3);
            this.BKA_Set_Panel.Controls.Add(this.BKA_St_Dev);
            this.BKA_Set_Panel.Controls.Add(this.BKA_Channel_2);
            this.BKA_Set_Panel.Controls.Add(this.BKA_Channel_1);
            this.BKA_Set_Panel.Location = new System.Drawing.Point(12, 83);
            this.BKA_Set_Panel.Name = "BKA_Set_Panel";
            this.BKA_Set_Panel.Size = new System.Drawing.Size(665, 307);
            this.BKA_Set_Panel.TabIndex = 3;
            this.BKA_Set_Panel.Visible = false;
            // 
            // Activate_BKA
            // 
            this.Activate_BKA.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Activate_BKA.Location = new System.Drawing.Point(198, 247);
            this.Activate_BKA.Name = "Activate_BKA";
            this.Activate_BKA.Size = new System.Drawing.Size(224, 51);
            this.Activate_BKA.TabIndex = 6;
            this.Activate_BKA.Text = "Активировать реле";
            this.Activate_BKA.UseVisualStyleBackColor = true;
            this.Activate_BKA.Click += new System.EventHandler(this.Activate_BKA_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.BKA_Pulse_Mode);
            this.groupBox3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.groupBox3.Location = new System.Drawing.Point(10, 175);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(650, 50);
            this.groupBox3.TabIndex = 5;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Импульсный режим";
            // 
            // BKA_Pulse_Mode
            // 
            this.BKA_Pulse_Mode.AutoSize = true;
            this.BKA_Pulse_Mode.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.BKA_Pulse_Mode.Location = new System.Drawing.Point(10, 19);
            this.BKA_Pulse_Mode.Name = "BKA_Pulse_Mode";
            this.BKA_Pulse_Mode.Size = new System.Drawing.Size(107, 24);
            this.BKA_Pulse_Mode.TabIndex = 6;
            this.BKA_Pulse_Mode.Text = "Выключен";
            this.BKA_Pulse_Mode.UseVisualStyleBackColor = true;
            // 
            // BKA_St_Dev
            // 
            this.BKA_St_Dev.Controls.Add(this.label8);
            this.BKA_St_Dev.Controls.Add(this.Base_Adr_BKA_Val);
            this.BKA_St_Dev.Controls.Add(this.label4);
            this.BKA_St_Dev.Controls.Add(this.BKA_St_Dev_Val);
            this.BKA_St_Dev.Location = new System.Drawing.Point(10, 3);
            this.BKA_St_Dev.Name = "BKA_St_Dev";
            this.BKA_St_Dev.Size = new System.Drawing.Size(650, 51);
            this.BKA_St_Dev.TabIndex = 4;
            this.BKA_St_Dev.TabStop = false;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label8.Location = new System.Drawing.Point(430, 17);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(129, 20);
            this.label8.TabIndex = 6;
            this.label8.Text = "Базовый адрес:";
            // 
            // Base_Adr_BKA_Val
            // 
            this.Base_Adr_BKA_Val.AutoSize = true;
            this.Base_Adr_BKA_Val.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Base_Adr_BKA_Val.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Base_Adr_BKA_Val.Location = new System.Drawing.Point(592, 17);
            this.Base_Adr_BKA_Val.Name = "Base_Adr_BKA_Val";
            this.Base_Adr_BKA_Val.Size = new System.Drawing.Size(36, 20);
            this.Base_Adr_BKA_Val.TabIndex = 5;
            this.Base_Adr_BKA_Val.Text = "120";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.label4.Location = new System.Drawing.Point(6, 16);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(144, 20);
            this.label4.TabIndex = 4;
            this.label4.Text = "Состояние блока:";
            // 
            // BKA_St_Dev_Val
            // 
            this.BKA_St_Dev_Val.AutoSize = true;
            this.BKA_St_Dev_Val.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.BKA_St_Dev_Val.ForeColor = System.Drawing.SystemColors.ControlText;
            this.BKA_St_Dev_Val.Location = new System.Drawing.Point(172, 17);
            this.BKA_St_Dev_Val.Name = "BKA_St_Dev_Val";
            this.BKA_St_Dev_Val.Size = new System.Drawing.Size(59, 20);
            this.BKA_St_Dev_Val.TabIndex = 3;
            this.BKA_St_Dev_Val.Text = "Норма";
            // 
            // BKA_Channel_2
            // 
            this.BKA_Channel_2.Controls.Add(this.label6);
            this.BKA_Channel_2.Controls.Add(this.BKA_St_Ch_2_Value);
            this.BKA_Channel_2.Controls.Add(this.BKA_TW_NO_Ch_2);
            this.BKA_Channel_2.Controls.Add(this.BKA_TW_NC_Ch_2);
            this.BKA_Channel_2.Controls.Add(this.BKA_Ch_2_Enable);
            this.BKA_Channel_2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.BKA_Channel_2.Location = new System.Drawing.Point(10, 117);
            this.BKA_Channel_2.Name = "BKA_Channel_2";
            this.BKA_Channel_2.Size = new System.Drawing.Size(650, 51);
            this.BKA_Channel_2.TabIndex = 4;
            this.BKA_Channel_2.TabStop = false;
            this.BKA_Channel_2.Text = "Подшлейф 2";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label6.Location = new System.Drawing.Point(430, 16);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(95, 20);
            this.label6.TabIndex = 6;
            this.label6.Text = "Состояние:";
            // 
            // BKA_St_Ch_2_Value
            // 
            this.BKA_St_Ch_2_Value.AutoSize = true;
            this.BKA_St_Ch_2_Value.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.BKA_St_Ch_2_Value.Location = new System.Drawing.Point(551, 16);
            this.BKA_St_Ch_2_Value.Name = "BKA_St_Ch_2_Value";
            this.BKA_St_Ch_2_Value.Size = new System.Drawing.Size(70, 20);
            this.BKA_St_Ch_2_Value.TabIndex = 3;
            this.BKA_St_Ch_2_Value.Text = "Тревога";
            // 
            // BKA_TW_NO_Ch_2
            // 
            this.BKA_TW_NO_Ch_2.AutoSize = true;
            this.BKA_TW_NO_Ch_2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.BKA_TW_NO_Ch_2.Location = new System.Drawing.Point(103, 19);
            this.BKA_TW_NO_Ch_2.Name = "BKA_TW_NO_Ch_2";
            this.BKA_TW_NO_Ch_2.Size = new System.Drawing.Size(50, 24);
            this.BKA_TW_NO_Ch_2.TabIndex = 2;
            this.BKA_TW_NO_Ch_2.Text = "НЗ";
            this.BKA_TW_NO_Ch_2.UseVisualStyleBackColor = true;
            // 
            // BKA_TW_NC_Ch_2
            // 
            this.BKA_TW_NC_Ch_2.AutoSize = true;
            this.BKA_TW_NC_Ch_2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.BKA_TW_NC_Ch_2.Location = new System.Drawing.Point(35, 19);
            this.BKA_TW_NC_Ch_2.Name = "BKA_TW_NC_Ch_2";
            this.BKA_TW_NC_Ch_2.Size = new System.Drawing.Size(49, 24);
            this.BKA_TW_NC_Ch_2.TabIndex = 1;
            this.BKA_TW_NC_Ch_2.Text = "НР";
            this.BKA_TW_NC_Ch_2.UseVisualStyleBackColor = true;
            // 
            // BKA_Ch_2_Enable
            // 
            this.BKA_Ch_2_Enable.AutoSize = true;
            this.BKA_Ch_2_Enable.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.BKA_Ch_2_Enable.Location = new System.Drawing.Point(165, 19);
            this.BKA_Ch_2_Enable.Name = "BKA_Ch_2_Enable";
            this.BKA_Ch_2_Enable.Size = new System.Drawing.Size(107, 24);
            this.BKA_Ch_2_Enable.TabIndex = 0;
            this.BKA_Ch_2_Enable.Text = "Выключен";
            this.BKA_Ch_2_Enable.UseVisualStyleBackColor = true;
            // 
            // BKA_Channel_1
            // 
            this.BKA_Channel_1.Controls.Add(this.label3);
            this.BKA_Channel_1.Controls.Add(this.BKA_St_Ch_1_Value);
            this.BKA_Channel_1.Controls.Add(this.BKA_TW_NO_Ch_1);
            this.BKA_Channel_1.Controls.Add(this.BKA_TW_NC_Ch_1);
            this.BKA_Channel_1.Controls.Add(this.BKA_Ch_1_Enable);
            this.BKA_Channel_1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.BKA_Channel_1.Location = new System.Drawing.Point(10, 60);
            this.BKA_Channel_1.Name = "BKA_Channel_1";
            this.BKA_Channel_1.Size = new System.Drawing.Size(650, 51);
            this.BKA_Channel_1.TabIndex = 3;
            this.BKA_Channel_1.TabStop = false;
            this.BKA_Channel_1.Text = "Подшлейф 1";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label3.Location = new System.Drawing.Point(430, 19);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(95, 20);
            this.label3.TabIndex = 5;
            this.label3.Text = "Состояние:";
            // 
            // BKA_St_Ch_1_Value
            // 
            this.BKA_St_Ch_1_Value.AutoSize = true;
            this.BKA_St_Ch_1_Value.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.BKA_St_Ch_1_Value.Location = new System.Drawing.Point(553, 19);
            this.BKA_St_Ch_1_Value.Name = "BKA_St_Ch_1_Value";
            this.BKA_St_Ch_1_Value.Size = new System.Drawing.Size(59, 20);
            this.BKA_St_Ch_1_Value.TabIndex = 3;
            this.BKA_St_Ch_1_Value.Text = "Норма";
            // 
            // BKA_TW_NO_Ch_1
            // 
            this.BKA_TW_NO_Ch_1.AutoSize = true;
            this.BKA_TW_NO_Ch_1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.BKA_TW_NO_Ch_1.Location = new System.Drawing.Point(103, 19);
            this.BKA_TW_NO_Ch_1.Name = "BKA_TW_NO_Ch_1";
            this.BKA_TW_NO_Ch_1.Size = new System.Drawing.Size(50, 24);
            this.BKA_TW_NO_Ch_1.TabIndex = 2;
            this.BKA_TW_NO_Ch_1.Text = "НЗ";
            this.BKA_TW_NO_Ch_1.UseVisualStyleBackColor = true;
            // 
            // BKA_TW_NC_Ch_1
            // 
            this.BKA_TW_NC_Ch_1.AutoSize = true;
            this.BKA_TW_NC_Ch_1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.BKA_TW_NC_Ch_1.Location = new System.Drawing.Point(35, 19);
            this.BKA_TW_NC_Ch_1.Name = "BKA_TW_NC_Ch_1";
            this.BKA_TW_NC_Ch_1.Size = new System.Drawing.Size(49, 24);
            this.BKA_TW_NC_Ch_1.TabIndex = 1;
            this.BKA_TW_NC_Ch_1.Text = "НР";
            this.BKA_TW_NC_Ch_1.UseVisualStyleBackColor = true;
            // 
            // BKA_Ch_1_Enable
            // 
            this.BKA_Ch_1_Enable.AutoSize = true;
            this.BKA_Ch_1_Enable.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.BKA_Ch_1_Enable.Location = new System.Drawing.Point(165, 19);
            this.BKA_Ch_1_Enable.Name = "BKA_Ch_1_Enable";
            this.BKA_Ch_1_Enable.Size = new System.Drawing.Size(107, 24);
            this.BKA_Ch_1_Enable.TabIndex = 0;
            this.BKA_Ch_1_Enable.Text = "Выключен";
            this.BKA_Ch_1_Enable.UseVisualStyleBackColor = true;
            // 
            // Thread_Write_EEPROM
            // 
            this.Thread_Write_EEPROM.WorkerReportsProgress = true;
            this.Thread_Write_EEPROM.DoWork += new System.ComponentModel.DoWorkEventHandler(this.Thread_Write_EEPROM_DoWork);
            this.Thread_Write_EEPROM.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.Thread_Write_EEPROM_ProgressChanged);
            this.Thread_Write_EEPROM.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.Thread_Write_EEPROM_RunWorkerCompleted);
            // 
            // panel4
            // 
            this.panel4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panel4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel4.Controls.Add(this.Massege_Lab);
            this.panel4.Location = new System.Drawing.Point(12, 479);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(665, 42);
            this.panel4.TabIndex = 4;
            // 
            // Massege_Lab
            // 
            this.Massege_Lab.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Massege_Lab.Location = new System.Drawing.Point(3, 9);
            this.Massege_Lab.Name = "Massege_Lab";
            this.Massege_Lab.Size = new System.Drawing.Size(654, 20);
            this.Massege_Lab.TabIndex = 7;
            // 
            // BSA_Set_Panel
            // 
            this.BSA_Set_Panel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.BSA_Set_Panel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.BSA_Set_Panel.Controls.Add(this.groupBox4);
            this.BSA_Set_Panel.Controls.Add(this.groupBox6);
            this.BSA_Set_Panel.Controls.Add(this.groupBox5);
            this.BSA_Set_Panel.Controls.Add(this.groupBox7);
            this.BSA_Set_Panel.Location = new System.Drawing.Point(12, 83);
            this.BSA_Set_Panel.Name = "BSA_Set_Panel";
            this.BSA_Set_Panel.Size = new System.Drawing.Size(665, 307);
            this.BSA_Set_Panel.TabIndex = 7;
            this.BSA_Set_Panel.Visible = false;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.label10);
            this.groupBox4.Controls.Add(this.BSA_St_Ch_4_Value);
            this.groupBox4.Controls.Add(this.BSA_TW_NC_Ch_4);
            this.groupBox4.Controls.Add(this.BSA_TW_NO_Ch_4);
            this.groupBox4.Controls.Add(this.BSA_Ch_4_Enable);
            this.groupBox4.Location = new System.Drawing.Point(10, 174);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(650, 51);
            this.groupBox4.TabIndex = 7;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Подшлейф 4";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label10.Location = new System.Drawing.Point(430, 19);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(95, 20);
            this.label10.TabIndex = 6;
            this.label10.Text = "Состояние:";
            // 
            // BSA_St_Ch_4_Value
            // 
            this.BSA_St_Ch_4_Value.AutoSize = true;
            this.BSA_St_Ch_4_Value.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.BSA_St_Ch_4_Value.Location = new System.Drawing.Point(553, 19);
            this.BSA_St_Ch_4_Value.Name = "BSA_St_Ch_4_Value";
            this.BSA_St_Ch_4_Value.Size = new System.Drawing.Size(59, 20);
            this.BSA_St_Ch_4_Value.TabIndex = 3;
            this.BSA_St_Ch_4_Value.Text = "Норма";
            // 
            // BSA_TW_NC_Ch_4
            // 
            this.BSA_TW_NC_Ch_4.AutoSize = true;
            this.BSA_TW_NC_Ch_4.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.BSA_TW_NC_Ch_4.Location = new System.Drawing.Point(103, 19);
            this.BSA_TW_NC_Ch_4.Name = "BSA_TW_NC_Ch_4";
            this.BSA_TW_NC_Ch_4.Size = new System.Drawing.Size(50, 24);
            this.BSA_TW_NC_Ch_4.TabIndex = 2;
            this.BSA_TW_NC_Ch_4.Text = "НЗ";
            this.BSA_TW_NC_Ch_4.UseVisualStyleBackColor = true;
            // 
            // BSA_TW_NO_Ch_4
            // 
            this.BSA_TW_NO_Ch_4.AutoSize = true;
            this.BSA_TW_NO_Ch_4.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.BSA_TW_NO_Ch_4.Location = new System.Drawing.Point(35, 19);
            this.BSA_TW_NO_Ch_4.Name = "BSA_TW_NO_Ch_4";
            this.BSA_TW_NO_Ch_4.Size = new System.Drawing.Size(49, 24);
            this.BSA_TW_NO_Ch_4.TabIndex = 1;
            this.BSA_TW_NO_Ch_4.Text = "НР";
            this.BSA_TW_NO_Ch_4.UseVisualStyleBackColor = true;
            // 
            // BSA_Ch_4_Enable
            // 
            this.BSA_Ch_4_Enable.AutoSize = true;
            this.BSA_Ch_4_Enable.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.BSA_Ch_4_Enable.Location = new System.Drawing.Point(159, 19);
            this.BSA_Ch_4_Enable.Name = "BSA_Ch_4_Enable";
            this.BSA_Ch_4_Enable.Size = new System.Drawing.Size(107, 24);
            this.BSA_Ch_4_Enable.TabIndex = 0;
            this.BSA_Ch_4_Enable.Text = "Выключен";
            this.BSA_Ch_4_Enable.UseVisualStyleBackColor = true;
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.label16);
            this.groupBox6.Controls.Add(this.BSA_St_Ch_2_Value);
            this.groupBox6.Controls.Add(this.BSA_TW_NC_Ch_2);
            this.groupBox6.Controls.Add(this.BSA_TW_NO_Ch_2);
            this.groupBox6.Controls.Add(this.BSA_Ch_2_Enable);
            this.groupBox6.Location = new System.Drawing.Point(10, 60);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(650, 51);
            this.groupBox6.TabIndex = 4;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Подшлейф 2";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label16.Location = new System.Drawing.Point(430, 19);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(95, 20);
            this.label16.TabIndex = 6;
            this.label16.Text = "Состояние:";
            // 
            // BSA_St_Ch_2_Value
            // 
            this.BSA_St_Ch_2_Value.AutoSize = true;
            this.BSA_St_Ch_2_Value.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.BSA_St_Ch_2_Value.Location = new System.Drawing.Point(553, 19);
            this.BSA_St_Ch_2_Value.Name = "BSA_St_Ch_2_Value";
            this.BSA_St_Ch_2_Value.Size = new System.Drawing.Size(59, 20);
            this.BSA_St_Ch_2_Value.TabIndex = 3;
            this.BSA_St_Ch_2_Value.Text = "Норма";
            // 
            // BSA_TW_NC_Ch_2
            // 
            this.BSA_TW_NC_Ch_2.AutoSize = true;
            this.BSA_TW_NC_Ch_2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.BSA_TW_NC_Ch_2.Location = new System.Drawing.Point(103, 19);
            this.BSA_TW_NC_Ch_2.Name = "BSA_TW_NC_Ch_2";
            this.BSA_TW_NC_Ch_2.Size = new System.Drawing.Size(50, 24);
            this.BSA_TW_NC_Ch_2.TabIndex = 2;
            this.BSA_TW_NC_Ch_2.Text = "НЗ";
            this.BSA_TW_NC_Ch_2.UseVisualStyleBackColor = true;
            // 
            // BSA_TW_NO_Ch_2
            // 
            this.BSA_TW_NO_Ch_2.AutoSize = true;
            this.BSA_TW_NO_Ch_2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.BSA_TW_NO_Ch_2.Location = new System.Drawing.Point(35, 19);
            this.BSA_TW_NO_Ch_2.Name = "BSA_TW_NO_Ch_2";
            this.BSA_TW_NO_Ch_2.Size = new System.Drawing.Size(49, 24);
            this.BSA_TW_NO_Ch_2.TabIndex = 1;
            this.BSA_TW_NO_Ch_2.Text = "НР";
            this.BSA_TW_NO_Ch_2.UseVisualStyleBackColor = true;
            // 
            // BSA_Ch_2_Enable
            // 
            this.BSA_Ch_2_Enable.AutoSize = true;
            this.BSA_Ch_2_Enable.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.BSA_Ch_2_Enable.Location = new System.Drawing.Point(159, 19);
            this.BSA_Ch_2_Enable.Name = "BSA_Ch_2_Enable";
            this.BSA_Ch_2_Enable.Size = new System.Drawing.Size(107, 24);
            this.BSA_Ch_2_Enable.TabIndex = 0;
            this.BSA_Ch_2_Enable.Text = "Выключен";
            this.BSA_Ch_2_Enable.UseVisualStyleBackColor = true;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.label14);
            this.groupBox5.Controls.Add(this.BSA_St_Ch_3_Value);
            this.groupBox5.Controls.Add(this.BSA_TW_NC_Ch_3);
            this.groupBox5.Controls.Add(this.BSA_TW_NO_Ch_3);
            this.groupBox5.Controls.Add(this.BSA_Ch_3_Enable);
            this.groupBox5.Location = new System.Drawing.Point(10, 117);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(650, 51);
            this.groupBox5.TabIndex = 6;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Подшлейф 3";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label14.Location = new System.Drawing.Point(430, 19);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(95, 20);
            this.label14.TabIndex = 5;
            this.label14.Text = "Состояние:";
            // 
            // BSA_St_Ch_3_Value
            // 
            this.BSA_St_Ch_3_Value.AutoSize = true;
            this.BSA_St_Ch_3_Value.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.BSA_St_Ch_3_Value.Location = new System.Drawing.Point(553, 19);
            this.BSA_St_Ch_3_Value.Name = "BSA_St_Ch_3_Value";
            this.BSA_St_Ch_3_Value.Size = new System.Drawing.Size(59, 20);
            this.BSA_St_Ch_3_Value.TabIndex = 3;
            this.BSA_St_Ch_3_Value.Text = "Норма";
            // 
            // BSA_TW_NC_Ch_3
            // 
            this.BSA_TW_NC_Ch_3.AutoSize = true;
            this.BSA_TW_NC_Ch_3.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.BSA_TW_NC_Ch_3.Location = new System.Drawing.Point(103, 19);
            this.BSA_TW_NC_Ch_3.Name = "BSA_TW_NC_Ch_3";
            this.BSA_TW_NC_Ch_3.Size = new System.Drawing.Size(50, 24);
            this.BSA_TW_NC_Ch_3.TabIndex = 2;
            this.BSA_TW_NC_Ch_3.Text = "НЗ";
            this.BSA_TW_NC_Ch_3.UseVisualStyleBackColor = true;
            // 
            // BSA_TW_NO_Ch_3
            // 
            this.BSA_TW_NO_Ch_3.AutoSize = true;
            this.BSA_TW_NO_Ch_3.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.BSA_TW_NO_Ch_3.Location = new System.Drawing.Point(35, 19);
            this.BSA_TW_NO_Ch_3.Name = "BSA_TW_NO_Ch_3";
            this.BSA_TW_NO_Ch_3.Size = new System.Drawing.Size(49, 24);
            this.BSA_TW_NO_Ch_3.TabIndex = 1;
            this.BSA_TW_NO_Ch_3.Text = "НР";
            this.BSA_TW_NO_Ch_3.UseVisualStyleBackColor = true;
            // 
            // BSA_Ch_3_Enable
            // 
            this.BSA_Ch_3_Enable.AutoSize = true;
            this.BSA_Ch_3_Enable.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.BSA_Ch_3_Enable.Location = new System.Drawing.Point(159, 19);
            this.BSA_Ch_3_Enable.Name = "BSA_Ch_3_Enable";
            this.BSA_Ch_3_Enable.Size = new System.Drawing.Size(107, 24);
            this.BSA_Ch_3_Enable.TabIndex = 0;
            this.BSA_Ch_3_Enable.Text = "Выключен";
            this.BSA_Ch_3_Enable.UseVisualStyleBackColor = true;
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.label18);
            this.groupBox7.Controls.Add(this.BSA_St_Ch_1_Value);
            this.groupBox7.Controls.Add(this.BSA_TW_NC_Ch_1);
            this.groupBox7.Controls.Add(this.BSA_TW_NO_Ch_1);
            this.groupBox7.Controls.Add(this.BSA_Ch_1_Enable);
            this.groupBox7.Location = new System.Drawing.Point(10, 3);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(650, 51);
            this.groupBox7.TabIndex = 3;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "Подшлейф 1";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label18.Location = new System.Drawing.Point(430, 19);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(95, 20);
            this.label18.TabIndex = 5;
            this.label18.Text = "Состояние:";
            // 
            // BSA_St_Ch_1_Value
            // 
            this.BSA_St_Ch_1_Value.AutoSize = true;
            this.BSA_St_Ch_1_Value.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.BSA_St_Ch_1_Value.Location = new System.Drawing.Point(553, 19);
            this.BSA_St_Ch_1_Value.Name = "BSA_St_Ch_1_Value";
            this.BSA_St_Ch_1_Value.Size = new System.Drawing.Size(59, 20);
            this.BSA_St_Ch_1_Value.TabIndex = 3;
            this.BSA_St_Ch_1_Value.Text = "Норма";
            // 
            // BSA_TW_NC_Ch_1
            // 
            this.BSA_TW_NC_Ch_1.AutoSize = true;
            this.BSA_TW_NC_Ch_1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.BSA_TW_NC_Ch_1.Location = new System.Drawing.Point(103, 19);
            this.BSA_TW_NC_Ch_1.Name = "BSA_TW_NC_Ch_1";
            this.BSA_TW_NC_Ch_1.Size = new System.Drawing.Size(50, 24);
            this.BSA_TW_NC_Ch_1.TabIndex = 2;
            this.BSA_TW_NC_Ch_1.Text = "НЗ";
            this.BSA_TW_NC_Ch_1.UseVisualStyleBackColor = true;
            // 
            // BSA_TW_NO_Ch_1
            // 
            this.BSA_TW_NO_Ch_1.AutoSize = true;
            this.BSA_TW_NO_Ch_1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.BSA_TW_NO_Ch_1.Location = new System.Drawing.Point(35, 19);
            this.BSA_TW_NO_Ch_1.Name = "BSA_TW_NO_Ch_1";
            this.BSA_TW_NO_Ch_1.Size = new System.Drawing.Size(49, 24);
            this.BSA_TW_NO_Ch_1.TabIndex = 1;
            this.BSA_TW_NO_Ch_1.Text = "НР";
            this.BSA_TW_NO_Ch_1.UseVisualStyleBackColor = true;
            // 
            // BSA_Ch_1_Enable
            // 
            this.BSA_Ch_1_Enable.AutoSize = true;
            this.BSA_Ch_1_Enable.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.BSA_Ch_1_Enable.Location = new System.Drawing.Point(159, 19);
            this.BSA_Ch_1_Enable.Name = "BSA_Ch_1_Enable";
            this.BSA_Ch_1_Enable.Size = new System.Drawing.Size(107, 24);
            this.BSA_Ch_1_Enable.TabIndex = 0;
            this.BSA_Ch_1_Enable.Text = "Выключен";
            this.BSA_Ch_1_Enable.UseVisualStyleBackColor = true;
            // 
            // BPKPA_Set_Panel
            // 
            this.BPKPA_Set_Panel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.BPKPA_Set_Panel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.BPKPA_Set_Panel.Controls.Add(this.DeActivate_BPKPA);
            this.BPKPA_Set_Panel.Controls.Add(this.Activate_BPKPA);
            this.BPKPA_Set_Panel.Controls.Add(this.groupBox8);
            this.BPKPA_Set_Panel.Controls.Add(this.groupBox9);
            this.BPKPA_Set_Panel.Controls.Add(this.groupBox10);
            this.BPKPA_Set_Panel.Controls.Add(this.groupBox11);
            this.BPKPA_Set_Panel.Location = new System.Drawing.Point(12, 83);
            this.BPKPA_Set_Panel.Name = "BPKPA_Set_Panel";
            this.BPKPA_Set_Panel.Size = new System.Drawing.Size(665, 307);
            this.BPKPA_Set_Panel.TabIndex = 8;
            this.BPKPA_Set_Panel.Visible = false;
            // 
            // DeActivate_BPKPA
            // 
            this.DeActivate_BPKPA.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.DeActivate_BPKPA.Location = new System.Drawing.Point(334, 256);
            this.DeActivate_BPKPA.Name = "DeActivate_BPKPA";
            this.DeActivate_BPKPA.Size = new System.Drawing.Size(318, 47);
            this.DeActivate_BPKPA.TabIndex = 10;
            this.DeActivate_BPKPA.Text = "Деактивировать выход на оповещение";
            this.DeActivate_BPKPA.UseVisualStyleBackColor = true;
            this.DeActivate_BPKPA.Click += new System.EventHandler(this.DeActivate_BPKPA_Click);
            // 
            // Activate_BPKPA
            // 
            this.Activate_BPKPA.BackColor = System.Drawing.SystemColors.Control;
            this.Activate_BPKPA.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Activate_BPKPA.Location = new System.Drawing.Point(10, 255);
            this.Activate_BPKPA.Name = "Activate_BPKPA";
            this.Activate_BPKPA.Size = new System.Drawing.Size(318, 47);
            this.Activate_BPKPA.TabIndex = 9;
            this.Activate_BPKPA.Text = "Активировать выход на оповещение";
            this.Activate_BPKPA.UseVisualStyleBackColor = true;
            this.Activate_BPKPA.Click += new System.EventHandler(this.Activate_BPKPA_Click);
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.BPKPA_St_But_Test_Value);
            this.groupBox8.Controls.Add(this.BPKPA_St_But_Opening_Value);
            this.groupBox8.Controls.Add(this.label17);
            this.groupBox8.Controls.Add(this.label19);
            this.groupBox8.Controls.Add(this.BPKPA_Overload_Alarm_Out_Value);
            this.groupBox8.Controls.Add(this.label21);
            this.groupBox8.Controls.Add(this.BPKPA_St_Protected_Line_Value);
            this.groupBox8.Controls.Add(this.label23);
            this.groupBox8.Location = new System.Drawing.Point(10, 148);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(650, 105);
            this.groupBox8.TabIndex = 7;
            this.groupBox8.TabStop = false;
            // 
            // BPKPA_St_But_Test_Value
            // 
            this.BPKPA_St_But_Test_Value.AutoSize = true;
            this.BPKPA_St_But_Test_Value.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.BPKPA_St_But_Test_Value.Location = new System.Drawing.Point(427, 76);
            this.BPKPA_St_But_Test_Value.Name = "BPKPA_St_But_Test_Value";
            this.BPKPA_St_But_Test_Value.Size = new System.Drawing.Size(73, 20);
            this.BPKPA_St_But_Test_Value.TabIndex = 13;
            this.BPKPA_St_But_Test_Value.Text = "Активно";
            // 
            // BPKPA_St_But_Opening_Value
            // 
            this.BPKPA_St_But_Opening_Value.AutoSize = true;
            this.BPKPA_St_But_Opening_Value.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.BPKPA_St_But_Opening_Value.Location = new System.Drawing.Point(427, 56);
            this.BPKPA_St_But_Opening_Value.Name = "BPKPA_St_But_Opening_Value";
            this.BPKPA_St_But_Opening_Value.Size = new System.Drawing.Size(59, 20);
            this.BPKPA_St_But_Opening_Value.TabIndex = 12;
            this.BPKPA_St_But_Opening_Value.Text = "Норма";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label17.Location = new System.Drawing.Point(6, 76);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(202, 20);
            this.label17.TabIndex = 11;
            this.label17.Text = "Состояние кнопки \"Тест\":";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label19.Location = new System.Drawing.Point(6, 56);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(241, 20);
            this.label19.TabIndex = 10;
            this.label19.Text = "Состояние кнопки \"Вскрытие\":";
            // 
            // BPKPA_Overload_Alarm_Out_Value
            // 
            this.BPKPA_Overload_Alarm_Out_Value.AutoSize = true;
            this.BPKPA_Overload_Alarm_Out_Value.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.BPKPA_Overload_Alarm_Out_Value.Location = new System.Drawing.Point(427, 36);
            this.BPKPA_Overload_Alarm_Out_Value.Name = "BPKPA_Overload_Alarm_Out_Value";
            this.BPKPA_Overload_Alarm_Out_Value.Size = new System.Drawing.Size(39, 20);
            this.BPKPA_Overload_Alarm_Out_Value.TabIndex = 8;
            this.BPKPA_Overload_Alarm_Out_Value.Text = "Нет";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label21.Location = new System.Drawing.Point(6, 36);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(290, 20);
            this.label21.TabIndex = 9;
            this.label21.Text = "Перегрузка выхода на оповещатель:";
            // 
            // BPKPA_St_Protected_Line_Value
            // 
            this.BPKPA_St_Protected_Line_Value.AutoSize = true;
            this.BPKPA_St_Protected_Line_Value.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.BPKPA_St_Protected_Line_Value.Location = new System.Drawing.Point(427, 16);
            this.BPKPA_St_Protected_Line_Value.Name = "BPKPA_St_Protected_Line_Value";
            this.BPKPA_St_Protected_Line_Value.Size = new System.Drawing.Size(59, 20);
            this.BPKPA_St_Protected_Line_Value.TabIndex = 6;
            this.BPKPA_St_Protected_Line_Value.Text = "Норма";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label23.Location = new System.Drawing.Point(6, 16);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(246, 20);
            this.label23.TabIndex = 7;
            this.label23.Text = "Состояние защищенной линии:";
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.BPKPA_St_Alarm_Out_Value);
            this.groupBox9.Controls.Add(this.label25);
            this.groupBox9.Controls.Add(this.BPKPA_St_Power_Value);
            this.groupBox9.Controls.Add(this.label27);
            this.groupBox9.Location = new System.Drawing.Point(10, 85);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(650, 63);
            this.groupBox9.TabIndex = 8;
            this.groupBox9.TabStop = false;
            // 
            // BPKPA_St_Alarm_Out_Value
            // 
            this.BPKPA_St_Alarm_Out_Value.AutoSize = true;
            this.BPKPA_St_Alarm_Out_Value.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.BPKPA_St_Alarm_Out_Value.Location = new System.Drawing.Point(427, 38);
            this.BPKPA_St_Alarm_Out_Value.Name = "BPKPA_St_Alarm_Out_Value";
            this.BPKPA_St_Alarm_Out_Value.Size = new System.Drawing.Size(109, 20);
            this.BPKPA_St_Alarm_Out_Value.TabIndex = 17;
            this.BPKPA_St_Alarm_Out_Value.Text = "Активирован";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label25.Location = new System.Drawing.Point(6, 15);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(162, 20);
            this.label25.TabIndex = 14;
            this.label25.Text = "Состояние питания:";
            // 
            // BPKPA_St_Power_Value
            // 
            this.BPKPA_St_Power_Value.AutoSize = true;
            this.BPKPA_St_Power_Value.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.BPKPA_St_Power_Value.Location = new System.Drawing.Point(306, 13);
            this.BPKPA_St_Power_Value.Name = "BPKPA_St_Power_Value";
            this.BPKPA_St_Power_Value.Size = new System.Drawing.Size(233, 20);
            this.BPKPA_St_Power_Value.TabIndex = 16;
            this.BPKPA_St_Power_Value.Text = "Неисправность питания 1 и 2";
            this.BPKPA_St_Power_Value.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label27.Location = new System.Drawing.Point(6, 38);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(275, 20);
            this.label27.TabIndex = 15;
            this.label27.Text = "Состояние выхода на оповещение:";
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.label28);
            this.groupBox10.Controls.Add(this.BPKPA_St_Ch_2_Value);
            this.groupBox10.Controls.Add(this.BPKPA_TW_NC_Ch_2);
            this.groupBox10.Controls.Add(this.BPKPA_TW_NO_Ch_2);
            this.groupBox10.Controls.Add(this.BPKPA_Ch_2_Enable);
            this.groupBox10.Location = new System.Drawing.Point(10, 43);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(650, 42);
            this.groupBox10.TabIndex = 6;
            this.groupBox10.TabStop = false;
            this.groupBox10.Text = "Подшлейф 2";
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label28.Location = new System.Drawing.Point(430, 12);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(95, 20);
            this.label28.TabIndex = 6;
            this.label28.Text = "Состояние:";
            // 
            // BPKPA_St_Ch_2_Value
            // 
            this.BPKPA_St_Ch_2_Value.AutoSize = true;
            this.BPKPA_St_Ch_2_Value.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.BPKPA_St_Ch_2_Value.Location = new System.Drawing.Point(553, 12);
            this.BPKPA_St_Ch_2_Value.Name = "BPKPA_St_Ch_2_Value";
            this.BPKPA_St_Ch_2_Value.Size = new System.Drawing.Size(59, 20);
            this.BPKPA_St_Ch_2_Value.TabIndex = 3;
            this.BPKPA_St_Ch_2_Value.Text = "Норма";
            // 
            // BPKPA_TW_NC_Ch_2
            // 
            this.BPKPA_TW_NC_Ch_2.AutoSize = true;
            this.BPKPA_TW_NC_Ch_2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.BPKPA_TW_NC_Ch_2.Location = new System.Drawing.Point(216, 12);
            this.BPKPA_TW_NC_Ch_2.Name = "BPKPA_TW_NC_Ch_2";
            this.BPKPA_TW_NC_Ch_2.Size = new System.Drawing.Size(50, 24);
            this.BPKPA_TW_NC_Ch_2.TabIndex = 2;
            this.BPKPA_TW_NC_Ch_2.Text = "НЗ";
            this.BPKPA_TW_NC_Ch_2.UseVisualStyleBackColor = true;
            // 
            // BPKPA_TW_NO_Ch_2
            // 
            this.BPKPA_TW_NO_Ch_2.AutoSize = true;
            this.BPKPA_TW_NO_Ch_2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.BPKPA_TW_NO_Ch_2.Location = new System.Drawing.Point(148, 12);
            this.BPKPA_TW_NO_Ch_2.Name = "BPKPA_TW_NO_Ch_2";
            this.BPKPA_TW_NO_Ch_2.Size = new System.Drawing.Size(49, 24);
            this.BPKPA_TW_NO_Ch_2.TabIndex = 1;
            this.BPKPA_TW_NO_Ch_2.Text = "НР";
            this.BPKPA_TW_NO_Ch_2.UseVisualStyleBackColor = true;
            // 
            // BPKPA_Ch_2_Enable
            // 
            this.BPKPA_Ch_2_Enable.AutoSize = true;
            this.BPKPA_Ch_2_Enable.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.BPKPA_Ch_2_Enable.Location = new System.Drawing.Point(272, 12);
            this.BPKPA_Ch_2_Enable.Name = "BPKPA_Ch_2_Enable";
            this.BPKPA_Ch_2_Enable.Size = new System.Drawing.Size(107, 24);
            this.BPKPA_Ch_2_Enable.TabIndex = 0;
            this.BPKPA_Ch_2_Enable.Text = "Выключен";
            this.BPKPA_Ch_2_Enable.UseVisualStyleBackColor = true;
            // 
            // groupBox11
            // 
            this.groupBox11.Controls.Add(this.label30);
            this.groupBox11.Controls.Add(this.BPKPA_St_Ch_1_Value);
            this.groupBox11.Controls.Add(this.BPKPA_TW_NC_Ch_1);
            this.groupBox11.Controls.Add(this.BPKPA_TW_NO_Ch_1);
            this.groupBox11.Controls.Add(this.BPKPA_Ch_1_Enable);
            this.groupBox11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.groupBox11.ForeColor = System.Drawing.SystemColors.ControlText;
            this.groupBox11.Location = new System.Drawing.Point(10, 0);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Size = new System.Drawing.Size(650, 42);
            this.groupBox11.TabIndex = 5;
            this.groupBox11.TabStop = false;
            this.groupBox11.Text = "Подшлейф 1";
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label30.Location = new System.Drawing.Point(430, 12);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(95, 20);
            this.label30.TabIndex = 5;
            this.label30.Text = "Состояние:";
            // 
            // BPKPA_St_Ch_1_Value
            // 
            this.BPKPA_St_Ch_1_Value.AutoSize = true;
            this.BPKPA_St_Ch_1_Value.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.BPKPA_St_Ch_1_Value.Location = new System.Drawing.Point(553, 13);
            this.BPKPA_St_Ch_1_Value.Name = "BPKPA_St_Ch_1_Value";
            this.BPKPA_St_Ch_1_Value.Size = new System.Drawing.Size(59, 20);
            this.BPKPA_St_Ch_1_Value.TabIndex = 3;
            this.BPKPA_St_Ch_1_Value.Text = "Норма";
            // 
            // BPKPA_TW_NC_Ch_1
            // 
            this.BPKPA_TW_NC_Ch_1.AutoSize = true;
            this.BPKPA_TW_NC_Ch_1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.BPKPA_TW_NC_Ch_1.Location = new System.Drawing.Point(216, 13);
            this.BPKPA_TW_NC_Ch_1.Name = "BPKPA_TW_NC_Ch_1";
            this.BPKPA_TW_NC_Ch_1.Size = new System.Drawing.Size(50, 24);
            this.BPKPA_TW_NC_Ch_1.TabIndex = 2;
            this.BPKPA_TW_NC_Ch_1.Text = "НЗ";
            this.BPKPA_TW_NC_Ch_1.UseVisualStyleBackColor = true;
            // 
            // BPKPA_TW_NO_Ch_1
            // 
            this.BPKPA_TW_NO_Ch_1.AutoSize = true;
            this.BPKPA_TW_NO_Ch_1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.BPKPA_TW_NO_Ch_1.Location = new System.Drawing.Point(148, 13);
            this.BPKPA_TW_NO_Ch_1.Name = "BPKPA_TW_NO_Ch_1";
            this.BPKPA_TW_NO_Ch_1.Size = new System.Drawing.Size(49, 24);
            this.BPKPA_TW_NO_Ch_1.TabIndex = 1;
            this.BPKPA_TW_NO_Ch_1.Text = "НР";
            this.BPKPA_TW_NO_Ch_1.UseVisualStyleBackColor = true;
            // 
            // BPKPA_Ch_1_Enable
            // 
            this.BPKPA_Ch_1_Enable.AutoSize = true;
            this.BPKPA_Ch_1_Enable.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.BPKPA_Ch_1_Enable.Location = new System.Drawing.Point(272, 13);
            this.BPKPA_Ch_1_Enable.Name = "BPKPA_Ch_1_Enable";
            this.BPKPA_Ch_1_Enable.Size = new System.Drawing.Size(107, 24);
            this.BPKPA_Ch_1_Enable.TabIndex = 0;
            this.BPKPA_Ch_1_Enable.Text = "Выключен";
            this.BPKPA_Ch_1_Enable.UseVisualStyleBackColor = true;
            // 
            // Service_Menu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(690, 590);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.BKA_Set_Panel);
            this.Controls.Add(this.BSA_Set_Panel);
            this.Controls.Add(this.BPKPA_Set_Panel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "Service_Menu";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Service_Menu";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Shown += new System.EventHandler(this.Service_Menu_Shown);
            this.VisibleChanged += new System.EventHandler(this.Service_Menu_VisibleChanged);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Service_Menu_KeyDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Service_Menu_KeyPress);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Service_Menu_KeyUp);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.BKA_Set_Panel.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.BKA_St_Dev.ResumeLayout(false);
            this.BKA_St_Dev.PerformLayout();
            this.BKA_Channel_2.ResumeLayout(false);
            this.BKA_Channel_2.PerformLayout();
            this.BKA_Channel_1.ResumeLayout(false);
            this.BKA_Channel_1.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.BSA_Set_Panel.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.BPKPA_Set_Panel.ResumeLayout(false);
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            this.groupBox10.ResumeLayout(false);
            this.groupBox10.PerformLayout();
            this.groupBox11.ResumeLayout(false);
            this.groupBox11.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox State_Led;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label LineVal_mA;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label StateDevVal;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label TypeDevVal;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label StatusVal_mA;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label PriznakVal_mA;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Button Write_But;
        private System.ComponentModel.BackgroundWorker Thread_Service;
        private System.Windows.Forms.Label label12;
        private System.ComponentModel.BackgroundWorker Thread_Write_New_Adr;
        private System.Windows.Forms.Panel BKA_Set_Panel;
        private System.Windows.Forms.GroupBox BKA_Channel_1;
        private System.Windows.Forms.Label BKA_St_Ch_1_Value;
        private System.Windows.Forms.RadioButton BKA_TW_NO_Ch_1;
        private System.Windows.Forms.RadioButton BKA_TW_NC_Ch_1;
        private System.Windows.Forms.CheckBox BKA_Ch_1_Enable;
        private System.Windows.Forms.GroupBox BKA_St_Dev;
        private System.Windows.Forms.Label BKA_St_Dev_Val;
        private System.Windows.Forms.GroupBox BKA_Channel_2;
        private System.Windows.Forms.Label BKA_St_Ch_2_Value;
        private System.Windows.Forms.RadioButton BKA_TW_NO_Ch_2;
        private System.Windows.Forms.RadioButton BKA_TW_NC_Ch_2;
        private System.Windows.Forms.CheckBox BKA_Ch_2_Enable;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.CheckBox BKA_Pulse_Mode;
        private System.Windows.Forms.Button Activate_BKA;
        private System.ComponentModel.BackgroundWorker Thread_Write_EEPROM;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label Base_Adr_BKA_Val;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label Massege_Lab;
        private System.Windows.Forms.Panel BSA_Set_Panel;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label BSA_St_Ch_4_Value;
        private System.Windows.Forms.RadioButton BSA_TW_NC_Ch_4;
        private System.Windows.Forms.RadioButton BSA_TW_NO_Ch_4;
        private System.Windows.Forms.CheckBox BSA_Ch_4_Enable;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label BSA_St_Ch_2_Value;
        private System.Windows.Forms.RadioButton BSA_TW_NC_Ch_2;
        private System.Windows.Forms.RadioButton BSA_TW_NO_Ch_2;
        private System.Windows.Forms.CheckBox BSA_Ch_2_Enable;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label BSA_St_Ch_3_Value;
        private System.Windows.Forms.RadioButton BSA_TW_NC_Ch_3;
        private System.Windows.Forms.RadioButton BSA_TW_NO_Ch_3;
        private System.Windows.Forms.CheckBox BSA_Ch_3_Enable;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label BSA_St_Ch_1_Value;
        private System.Windows.Forms.RadioButton BSA_TW_NC_Ch_1;
        private System.Windows.Forms.RadioButton BSA_TW_NO_Ch_1;
        private System.Windows.Forms.CheckBox BSA_Ch_1_Enable;
        private System.Windows.Forms.Panel BPKPA_Set_Panel;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.Label BPKPA_St_But_Test_Value;
        private System.Windows.Forms.Label BPKPA_St_But_Opening_Value;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label BPKPA_Overload_Alarm_Out_Value;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label BPKPA_St_Protected_Line_Value;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.GroupBox groupBox9;
        private System.Windows.Forms.Label BPKPA_St_Alarm_Out_Value;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label BPKPA_St_Power_Value;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.GroupBox groupBox10;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label BPKPA_St_Ch_2_Value;
        private System.Windows.Forms.RadioButton BPKPA_TW_NC_Ch_2;
        private System.Windows.Forms.RadioButton BPKPA_TW_NO_Ch_2;
        private System.Windows.Forms.CheckBox BPKPA_Ch_2_Enable;
        private System.Windows.Forms.GroupBox groupBox11;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Label BPKPA_St_Ch_1_Value;
        private System.Windows.Forms.RadioButton BPKPA_TW_NC_Ch_1;
        private System.Windows.Forms.RadioButton BPKPA_TW_NO_Ch_1;
        private System.Windows.Forms.CheckBox BPKPA_Ch_1_Enable;
        private System.Windows.Forms.Label TypeDevVal_1;
        private System.Windows.Forms.Button Activate_BPKPA;
        private System.Windows.Forms.Button DeActivate_BPKPA;
        private UCD_Win.Menu.AdrEditor CurAdrVal;
        private UCD_Win.Menu.AdrEditor NewAdrVal;
    }
}
