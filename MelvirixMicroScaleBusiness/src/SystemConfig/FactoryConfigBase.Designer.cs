namespace Melvirix.MicroScale.Business.SystemConfig
{
    partial class FactoryConfigBase
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabMachineType = new System.Windows.Forms.TabPage();
            this.gbModel = new System.Windows.Forms.GroupBox();
            this.MT1212 = new System.Windows.Forms.RadioButton();
            this.MT0402 = new System.Windows.Forms.RadioButton();
            this.MT1010 = new System.Windows.Forms.RadioButton();
            this.MT0808 = new System.Windows.Forms.RadioButton();
            this.MT0909 = new System.Windows.Forms.RadioButton();
            this.MT2412 = new System.Windows.Forms.RadioButton();
            this.MT0707 = new System.Windows.Forms.RadioButton();
            this.MT2010 = new System.Windows.Forms.RadioButton();
            this.MT0606 = new System.Windows.Forms.RadioButton();
            this.MT1608 = new System.Windows.Forms.RadioButton();
            this.MT0505 = new System.Windows.Forms.RadioButton();
            this.MT1206 = new System.Windows.Forms.RadioButton();
            this.MT0404 = new System.Windows.Forms.RadioButton();
            this.MT0804 = new System.Windows.Forms.RadioButton();
            this.tabBlankingWay = new System.Windows.Forms.TabPage();
            this.dgvBlankingWay = new System.Windows.Forms.DataGridView();
            this.id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IOName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ClientHandle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IOValue = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.pid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Speed2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Speed3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Inching = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DropDiff = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Tolerance = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.cbFlow = new System.Windows.Forms.CheckBox();
            this.btnExplorer = new System.Windows.Forms.Button();
            this.lblDogExpiryDate = new System.Windows.Forms.Label();
            this.btnAppConfig = new System.Windows.Forms.Button();
            this.cbOther = new System.Windows.Forms.CheckBox();
            this.cbWordBank = new System.Windows.Forms.CheckBox();
            this.cbAlarmGroup = new System.Windows.Forms.CheckBox();
            this.cbMachineParameter = new System.Windows.Forms.CheckBox();
            this.cbIOConfig2 = new System.Windows.Forms.CheckBox();
            this.cbIOConfig1 = new System.Windows.Forms.CheckBox();
            this.cbBuckets = new System.Windows.Forms.CheckBox();
            this.btnClearDatabase = new System.Windows.Forms.Button();
            this.tabEmptyMachine = new System.Windows.Forms.TabPage();
            this.gbEmpty = new System.Windows.Forms.GroupBox();
            this.LastScaleNoUse = new System.Windows.Forms.CheckBox();
            this.FoolProofing = new System.Windows.Forms.CheckBox();
            this.cbEmpty = new System.Windows.Forms.CheckBox();
            this.cms1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiSave = new System.Windows.Forms.ToolStripMenuItem();
            this.tabControl1.SuspendLayout();
            this.tabMachineType.SuspendLayout();
            this.gbModel.SuspendLayout();
            this.tabBlankingWay.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBlankingWay)).BeginInit();
            this.tabPage3.SuspendLayout();
            this.tabEmptyMachine.SuspendLayout();
            this.gbEmpty.SuspendLayout();
            this.cms1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabMachineType);
            this.tabControl1.Controls.Add(this.tabBlankingWay);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabEmptyMachine);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(788, 556);
            this.tabControl1.TabIndex = 2;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            // 
            // tabMachineType
            // 
            this.tabMachineType.Controls.Add(this.gbModel);
            this.tabMachineType.Location = new System.Drawing.Point(4, 22);
            this.tabMachineType.Name = "tabMachineType";
            this.tabMachineType.Padding = new System.Windows.Forms.Padding(3);
            this.tabMachineType.Size = new System.Drawing.Size(780, 530);
            this.tabMachineType.TabIndex = 1;
            this.tabMachineType.Text = "机器型号设定";
            this.tabMachineType.UseVisualStyleBackColor = true;
            this.tabMachineType.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tabPage_MouseDown);
            // 
            // gbModel
            // 
            this.gbModel.Controls.Add(this.MT1212);
            this.gbModel.Controls.Add(this.MT0402);
            this.gbModel.Controls.Add(this.MT1010);
            this.gbModel.Controls.Add(this.MT0808);
            this.gbModel.Controls.Add(this.MT0909);
            this.gbModel.Controls.Add(this.MT2412);
            this.gbModel.Controls.Add(this.MT0707);
            this.gbModel.Controls.Add(this.MT2010);
            this.gbModel.Controls.Add(this.MT0606);
            this.gbModel.Controls.Add(this.MT1608);
            this.gbModel.Controls.Add(this.MT0505);
            this.gbModel.Controls.Add(this.MT1206);
            this.gbModel.Controls.Add(this.MT0404);
            this.gbModel.Controls.Add(this.MT0804);
            this.gbModel.Location = new System.Drawing.Point(21, 20);
            this.gbModel.Name = "gbModel";
            this.gbModel.Size = new System.Drawing.Size(270, 336);
            this.gbModel.TabIndex = 2;
            this.gbModel.TabStop = false;
            this.gbModel.Text = "机型选择";
            // 
            // MT1212
            // 
            this.MT1212.AutoSize = true;
            this.MT1212.Location = new System.Drawing.Point(119, 279);
            this.MT1212.Name = "MT1212";
            this.MT1212.Size = new System.Drawing.Size(71, 16);
            this.MT1212.TabIndex = 10;
            this.MT1212.Tag = "0";
            this.MT1212.Text = "12口12磅";
            this.MT1212.UseVisualStyleBackColor = true;
            // 
            // MT0402
            // 
            this.MT0402.AutoSize = true;
            this.MT0402.Location = new System.Drawing.Point(15, 54);
            this.MT0402.Name = "MT0402";
            this.MT0402.Size = new System.Drawing.Size(59, 16);
            this.MT0402.TabIndex = 9;
            this.MT0402.Text = "4口2磅";
            this.MT0402.UseVisualStyleBackColor = true;
            // 
            // MT1010
            // 
            this.MT1010.AutoSize = true;
            this.MT1010.Location = new System.Drawing.Point(119, 246);
            this.MT1010.Name = "MT1010";
            this.MT1010.Size = new System.Drawing.Size(71, 16);
            this.MT1010.TabIndex = 2;
            this.MT1010.Text = "10口10磅";
            this.MT1010.UseVisualStyleBackColor = true;
            // 
            // MT0808
            // 
            this.MT0808.AutoSize = true;
            this.MT0808.Location = new System.Drawing.Point(119, 180);
            this.MT0808.Name = "MT0808";
            this.MT0808.Size = new System.Drawing.Size(59, 16);
            this.MT0808.TabIndex = 2;
            this.MT0808.Text = "8口8磅";
            this.MT0808.UseVisualStyleBackColor = true;
            // 
            // MT0909
            // 
            this.MT0909.AutoSize = true;
            this.MT0909.Location = new System.Drawing.Point(119, 214);
            this.MT0909.Name = "MT0909";
            this.MT0909.Size = new System.Drawing.Size(59, 16);
            this.MT0909.TabIndex = 3;
            this.MT0909.Text = "9口9磅";
            this.MT0909.UseVisualStyleBackColor = true;
            // 
            // MT2412
            // 
            this.MT2412.AutoSize = true;
            this.MT2412.Location = new System.Drawing.Point(15, 212);
            this.MT2412.Name = "MT2412";
            this.MT2412.Size = new System.Drawing.Size(71, 16);
            this.MT2412.TabIndex = 2;
            this.MT2412.Text = "24口12磅";
            this.MT2412.UseVisualStyleBackColor = true;
            // 
            // MT0707
            // 
            this.MT0707.AutoSize = true;
            this.MT0707.Location = new System.Drawing.Point(119, 149);
            this.MT0707.Name = "MT0707";
            this.MT0707.Size = new System.Drawing.Size(59, 16);
            this.MT0707.TabIndex = 3;
            this.MT0707.Text = "7口7磅";
            this.MT0707.UseVisualStyleBackColor = true;
            // 
            // MT2010
            // 
            this.MT2010.AutoSize = true;
            this.MT2010.Location = new System.Drawing.Point(15, 181);
            this.MT2010.Name = "MT2010";
            this.MT2010.Size = new System.Drawing.Size(71, 16);
            this.MT2010.TabIndex = 3;
            this.MT2010.Text = "20口10磅";
            this.MT2010.UseVisualStyleBackColor = true;
            // 
            // MT0606
            // 
            this.MT0606.AutoSize = true;
            this.MT0606.Location = new System.Drawing.Point(119, 118);
            this.MT0606.Name = "MT0606";
            this.MT0606.Size = new System.Drawing.Size(59, 16);
            this.MT0606.TabIndex = 4;
            this.MT0606.Text = "6口6磅";
            this.MT0606.UseVisualStyleBackColor = true;
            // 
            // MT1608
            // 
            this.MT1608.AutoSize = true;
            this.MT1608.Location = new System.Drawing.Point(15, 150);
            this.MT1608.Name = "MT1608";
            this.MT1608.Size = new System.Drawing.Size(65, 16);
            this.MT1608.TabIndex = 4;
            this.MT1608.Text = "16口8磅";
            this.MT1608.UseVisualStyleBackColor = true;
            // 
            // MT0505
            // 
            this.MT0505.AutoSize = true;
            this.MT0505.Location = new System.Drawing.Point(119, 86);
            this.MT0505.Name = "MT0505";
            this.MT0505.Size = new System.Drawing.Size(59, 16);
            this.MT0505.TabIndex = 5;
            this.MT0505.Text = "5口5磅";
            this.MT0505.UseVisualStyleBackColor = true;
            // 
            // MT1206
            // 
            this.MT1206.AutoSize = true;
            this.MT1206.Location = new System.Drawing.Point(15, 118);
            this.MT1206.Name = "MT1206";
            this.MT1206.Size = new System.Drawing.Size(65, 16);
            this.MT1206.TabIndex = 5;
            this.MT1206.Text = "12口6磅";
            this.MT1206.UseVisualStyleBackColor = true;
            // 
            // MT0404
            // 
            this.MT0404.AutoSize = true;
            this.MT0404.Location = new System.Drawing.Point(119, 54);
            this.MT0404.Name = "MT0404";
            this.MT0404.Size = new System.Drawing.Size(59, 16);
            this.MT0404.TabIndex = 6;
            this.MT0404.Text = "4口4磅";
            this.MT0404.UseVisualStyleBackColor = true;
            // 
            // MT0804
            // 
            this.MT0804.AutoSize = true;
            this.MT0804.Location = new System.Drawing.Point(15, 86);
            this.MT0804.Name = "MT0804";
            this.MT0804.Size = new System.Drawing.Size(59, 16);
            this.MT0804.TabIndex = 6;
            this.MT0804.Text = "8口4磅";
            this.MT0804.UseVisualStyleBackColor = true;
            // 
            // tabBlankingWay
            // 
            this.tabBlankingWay.Controls.Add(this.dgvBlankingWay);
            this.tabBlankingWay.Location = new System.Drawing.Point(4, 22);
            this.tabBlankingWay.Name = "tabBlankingWay";
            this.tabBlankingWay.Padding = new System.Windows.Forms.Padding(3);
            this.tabBlankingWay.Size = new System.Drawing.Size(780, 530);
            this.tabBlankingWay.TabIndex = 0;
            this.tabBlankingWay.Text = "磅桶传送型式";
            this.tabBlankingWay.UseVisualStyleBackColor = true;
            // 
            // dgvBlankingWay
            // 
            this.dgvBlankingWay.AllowUserToAddRows = false;
            this.dgvBlankingWay.AllowUserToDeleteRows = false;
            this.dgvBlankingWay.AllowUserToResizeRows = false;
            this.dgvBlankingWay.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvBlankingWay.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvBlankingWay.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvBlankingWay.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvBlankingWay.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.id,
            this.IOName,
            this.ClientHandle,
            this.IOValue,
            this.pid,
            this.Speed2,
            this.Speed3,
            this.Inching,
            this.DropDiff,
            this.Tolerance});
            this.dgvBlankingWay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvBlankingWay.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvBlankingWay.Location = new System.Drawing.Point(3, 3);
            this.dgvBlankingWay.Name = "dgvBlankingWay";
            this.dgvBlankingWay.RowTemplate.Height = 23;
            this.dgvBlankingWay.Size = new System.Drawing.Size(774, 524);
            this.dgvBlankingWay.TabIndex = 1;
            this.dgvBlankingWay.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dgv_EditingControlShowing);
            this.dgvBlankingWay.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgv_MouseDown);
            // 
            // id
            // 
            this.id.DataPropertyName = "id";
            this.id.Frozen = true;
            this.id.HeaderText = "id";
            this.id.Name = "id";
            this.id.ReadOnly = true;
            this.id.Visible = false;
            this.id.Width = 42;
            // 
            // IOName
            // 
            this.IOName.DataPropertyName = "Name";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.IOName.DefaultCellStyle = dataGridViewCellStyle2;
            this.IOName.HeaderText = "磅桶桶号";
            this.IOName.Name = "IOName";
            this.IOName.ReadOnly = true;
            this.IOName.Width = 78;
            // 
            // ClientHandle
            // 
            this.ClientHandle.DataPropertyName = "ClientHandle";
            this.ClientHandle.HeaderText = "ClientHandle";
            this.ClientHandle.Name = "ClientHandle";
            this.ClientHandle.Visible = false;
            this.ClientHandle.Width = 102;
            // 
            // IOValue
            // 
            this.IOValue.DataPropertyName = "Value";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle3.NullValue = false;
            this.IOValue.DefaultCellStyle = dataGridViewCellStyle3;
            this.IOValue.HeaderText = "传送型式(勾选为螺旋,否则为皮带)";
            this.IOValue.Name = "IOValue";
            this.IOValue.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.IOValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.IOValue.Width = 216;
            // 
            // pid
            // 
            this.pid.DataPropertyName = "pid";
            this.pid.HeaderText = "参数ID";
            this.pid.Name = "pid";
            this.pid.ReadOnly = true;
            this.pid.Visible = false;
            this.pid.Width = 66;
            // 
            // Speed2
            // 
            this.Speed2.DataPropertyName = "Speed2";
            dataGridViewCellStyle4.Format = "N1";
            this.Speed2.DefaultCellStyle = dataGridViewCellStyle4;
            this.Speed2.HeaderText = "二段速(g)";
            this.Speed2.Name = "Speed2";
            this.Speed2.Width = 84;
            // 
            // Speed3
            // 
            this.Speed3.DataPropertyName = "Speed3";
            dataGridViewCellStyle5.Format = "N1";
            this.Speed3.DefaultCellStyle = dataGridViewCellStyle5;
            this.Speed3.HeaderText = "三段速(g)";
            this.Speed3.Name = "Speed3";
            this.Speed3.Width = 84;
            // 
            // Inching
            // 
            this.Inching.DataPropertyName = "Inching";
            dataGridViewCellStyle6.Format = "N1";
            this.Inching.DefaultCellStyle = dataGridViewCellStyle6;
            this.Inching.HeaderText = "寸动(g)";
            this.Inching.Name = "Inching";
            this.Inching.Width = 72;
            // 
            // DropDiff
            // 
            this.DropDiff.DataPropertyName = "DropDiff";
            dataGridViewCellStyle7.Format = "N1";
            this.DropDiff.DefaultCellStyle = dataGridViewCellStyle7;
            this.DropDiff.HeaderText = "落差(g)";
            this.DropDiff.Name = "DropDiff";
            this.DropDiff.Width = 72;
            // 
            // Tolerance
            // 
            this.Tolerance.DataPropertyName = "Tolerance";
            dataGridViewCellStyle8.Format = "N1";
            this.Tolerance.DefaultCellStyle = dataGridViewCellStyle8;
            this.Tolerance.HeaderText = "超差(g)";
            this.Tolerance.Name = "Tolerance";
            this.Tolerance.Width = 72;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.cbFlow);
            this.tabPage3.Controls.Add(this.btnExplorer);
            this.tabPage3.Controls.Add(this.lblDogExpiryDate);
            this.tabPage3.Controls.Add(this.btnAppConfig);
            this.tabPage3.Controls.Add(this.cbOther);
            this.tabPage3.Controls.Add(this.cbWordBank);
            this.tabPage3.Controls.Add(this.cbAlarmGroup);
            this.tabPage3.Controls.Add(this.cbMachineParameter);
            this.tabPage3.Controls.Add(this.cbIOConfig2);
            this.tabPage3.Controls.Add(this.cbIOConfig1);
            this.tabPage3.Controls.Add(this.cbBuckets);
            this.tabPage3.Controls.Add(this.btnClearDatabase);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(780, 530);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "恢复出厂设置";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // btnExplorer
            // 
            this.btnExplorer.Location = new System.Drawing.Point(236, 328);
            this.btnExplorer.Name = "btnExplorer";
            this.btnExplorer.Size = new System.Drawing.Size(194, 23);
            this.btnExplorer.TabIndex = 57;
            this.btnExplorer.TabStop = false;
            this.btnExplorer.Text = "Windows 资源管理器";
            this.btnExplorer.UseVisualStyleBackColor = true;
            this.btnExplorer.Visible = false;
            this.btnExplorer.Click += new System.EventHandler(this.btnExplorer_Click);
            // 
            // lblDogExpiryDate
            // 
            this.lblDogExpiryDate.AutoSize = true;
            this.lblDogExpiryDate.Location = new System.Drawing.Point(586, 481);
            this.lblDogExpiryDate.Name = "lblDogExpiryDate";
            this.lblDogExpiryDate.Size = new System.Drawing.Size(0, 12);
            this.lblDogExpiryDate.TabIndex = 56;
            // 
            // btnAppConfig
            // 
            this.btnAppConfig.Location = new System.Drawing.Point(236, 280);
            this.btnAppConfig.Name = "btnAppConfig";
            this.btnAppConfig.Size = new System.Drawing.Size(194, 23);
            this.btnAppConfig.TabIndex = 52;
            this.btnAppConfig.TabStop = false;
            this.btnAppConfig.Text = "系统程序参数配置...";
            this.btnAppConfig.UseVisualStyleBackColor = true;
            this.btnAppConfig.Click += new System.EventHandler(this.btnAppConfig_Click);
            // 
            // cbOther
            // 
            this.cbOther.AutoSize = true;
            this.cbOther.Checked = true;
            this.cbOther.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbOther.Location = new System.Drawing.Point(236, 163);
            this.cbOther.Name = "cbOther";
            this.cbOther.Size = new System.Drawing.Size(108, 16);
            this.cbOther.TabIndex = 13;
            this.cbOther.Tag = "Other";
            this.cbOther.Text = "配方及生产数据";
            this.cbOther.UseVisualStyleBackColor = true;
            // 
            // cbWordBank
            // 
            this.cbWordBank.AutoSize = true;
            this.cbWordBank.Checked = true;
            this.cbWordBank.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbWordBank.Location = new System.Drawing.Point(236, 141);
            this.cbWordBank.Name = "cbWordBank";
            this.cbWordBank.Size = new System.Drawing.Size(48, 16);
            this.cbWordBank.TabIndex = 12;
            this.cbWordBank.Tag = "WordBank";
            this.cbWordBank.Text = "词库";
            this.cbWordBank.UseVisualStyleBackColor = true;
            // 
            // cbAlarmGroup
            // 
            this.cbAlarmGroup.AutoSize = true;
            this.cbAlarmGroup.Checked = true;
            this.cbAlarmGroup.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAlarmGroup.Location = new System.Drawing.Point(236, 119);
            this.cbAlarmGroup.Name = "cbAlarmGroup";
            this.cbAlarmGroup.Size = new System.Drawing.Size(72, 16);
            this.cbAlarmGroup.TabIndex = 11;
            this.cbAlarmGroup.Tag = "AlarmGroup";
            this.cbAlarmGroup.Text = "报警分组";
            this.cbAlarmGroup.UseVisualStyleBackColor = true;
            // 
            // cbMachineParameter
            // 
            this.cbMachineParameter.AutoSize = true;
            this.cbMachineParameter.Checked = true;
            this.cbMachineParameter.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbMachineParameter.Location = new System.Drawing.Point(236, 97);
            this.cbMachineParameter.Name = "cbMachineParameter";
            this.cbMachineParameter.Size = new System.Drawing.Size(96, 16);
            this.cbMachineParameter.TabIndex = 10;
            this.cbMachineParameter.Tag = "MachineParameter";
            this.cbMachineParameter.Text = "默认下料参数";
            this.cbMachineParameter.UseVisualStyleBackColor = true;
            // 
            // cbIOConfig2
            // 
            this.cbIOConfig2.AutoSize = true;
            this.cbIOConfig2.Checked = true;
            this.cbIOConfig2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbIOConfig2.Location = new System.Drawing.Point(236, 75);
            this.cbIOConfig2.Name = "cbIOConfig2";
            this.cbIOConfig2.Size = new System.Drawing.Size(72, 16);
            this.cbIOConfig2.TabIndex = 9;
            this.cbIOConfig2.Tag = "IOConfig2";
            this.cbIOConfig2.Text = "机械结构";
            this.cbIOConfig2.UseVisualStyleBackColor = true;
            // 
            // cbIOConfig1
            // 
            this.cbIOConfig1.AutoSize = true;
            this.cbIOConfig1.Checked = true;
            this.cbIOConfig1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbIOConfig1.Location = new System.Drawing.Point(236, 53);
            this.cbIOConfig1.Name = "cbIOConfig1";
            this.cbIOConfig1.Size = new System.Drawing.Size(72, 16);
            this.cbIOConfig1.TabIndex = 8;
            this.cbIOConfig1.Tag = "IOConfig1";
            this.cbIOConfig1.Text = "设备参数";
            this.cbIOConfig1.UseVisualStyleBackColor = true;
            // 
            // cbBuckets
            // 
            this.cbBuckets.AutoSize = true;
            this.cbBuckets.Checked = true;
            this.cbBuckets.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbBuckets.Location = new System.Drawing.Point(236, 31);
            this.cbBuckets.Name = "cbBuckets";
            this.cbBuckets.Size = new System.Drawing.Size(72, 16);
            this.cbBuckets.TabIndex = 7;
            this.cbBuckets.Tag = "Buckets";
            this.cbBuckets.Text = "料桶资料";
            this.cbBuckets.UseVisualStyleBackColor = true;
            // 
            // btnClearDatabase
            // 
            this.btnClearDatabase.Location = new System.Drawing.Point(236, 233);
            this.btnClearDatabase.Name = "btnClearDatabase";
            this.btnClearDatabase.Size = new System.Drawing.Size(194, 23);
            this.btnClearDatabase.TabIndex = 0;
            this.btnClearDatabase.Text = "恢复数据库出厂设置";
            this.btnClearDatabase.UseVisualStyleBackColor = true;
            this.btnClearDatabase.Click += new System.EventHandler(this.btnClearDatabase_Click);
            // 
            // tabEmptyMachine
            // 
            this.tabEmptyMachine.Controls.Add(this.gbEmpty);
            this.tabEmptyMachine.Location = new System.Drawing.Point(4, 22);
            this.tabEmptyMachine.Name = "tabEmptyMachine";
            this.tabEmptyMachine.Padding = new System.Windows.Forms.Padding(3);
            this.tabEmptyMachine.Size = new System.Drawing.Size(780, 530);
            this.tabEmptyMachine.TabIndex = 4;
            this.tabEmptyMachine.Text = "空车试机";
            this.tabEmptyMachine.UseVisualStyleBackColor = true;
            this.tabEmptyMachine.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tabPage_MouseDown);
            // 
            // gbEmpty
            // 
            this.gbEmpty.Controls.Add(this.LastScaleNoUse);
            this.gbEmpty.Controls.Add(this.FoolProofing);
            this.gbEmpty.Controls.Add(this.cbEmpty);
            this.gbEmpty.Location = new System.Drawing.Point(21, 24);
            this.gbEmpty.Name = "gbEmpty";
            this.gbEmpty.Size = new System.Drawing.Size(305, 135);
            this.gbEmpty.TabIndex = 1;
            this.gbEmpty.TabStop = false;
            this.gbEmpty.Text = "选择";
            // 
            // LastScaleNoUse
            // 
            this.LastScaleNoUse.AutoSize = true;
            this.LastScaleNoUse.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.LastScaleNoUse.Location = new System.Drawing.Point(16, 91);
            this.LastScaleNoUse.Name = "LastScaleNoUse";
            this.LastScaleNoUse.Size = new System.Drawing.Size(199, 23);
            this.LastScaleNoUse.TabIndex = 3;
            this.LastScaleNoUse.Tag = "0";
            this.LastScaleNoUse.Text = "最后一个称位不使用";
            this.LastScaleNoUse.UseVisualStyleBackColor = true;
            // 
            // FoolProofing
            // 
            this.FoolProofing.AutoSize = true;
            this.FoolProofing.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FoolProofing.Location = new System.Drawing.Point(16, 62);
            this.FoolProofing.Name = "FoolProofing";
            this.FoolProofing.Size = new System.Drawing.Size(180, 23);
            this.FoolProofing.TabIndex = 0;
            this.FoolProofing.Text = "入料防呆使用选择";
            this.FoolProofing.UseVisualStyleBackColor = true;
            // 
            // cbEmpty
            // 
            this.cbEmpty.AutoSize = true;
            this.cbEmpty.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cbEmpty.Location = new System.Drawing.Point(16, 33);
            this.cbEmpty.Name = "cbEmpty";
            this.cbEmpty.Size = new System.Drawing.Size(104, 23);
            this.cbEmpty.TabIndex = 0;
            this.cbEmpty.Text = "空桶试机";
            this.cbEmpty.UseVisualStyleBackColor = true;
            // 
            // cms1
            // 
            this.cms1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiSave});
            this.cms1.Name = "cms1";
            this.cms1.Size = new System.Drawing.Size(116, 26);
            // 
            // tsmiSave
            // 
            this.tsmiSave.Name = "tsmiSave";
            this.tsmiSave.Size = new System.Drawing.Size(115, 22);
            this.tsmiSave.Text = "存档(&S)";
            this.tsmiSave.Click += new System.EventHandler(this.tsmiSave_Click);
            // 
            // cbFlow
            // 
            this.cbFlow.AutoSize = true;
            this.cbFlow.Checked = true;
            this.cbFlow.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbFlow.Location = new System.Drawing.Point(236, 185);
            this.cbFlow.Name = "cbFlow";
            this.cbFlow.Size = new System.Drawing.Size(84, 16);
            this.cbFlow.TabIndex = 58;
            this.cbFlow.Tag = "ElmeRen";
            this.cbFlow.Text = "智能化资料";
            this.cbFlow.UseVisualStyleBackColor = true;
            // 
            // FactoryConfigBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(788, 556);
            this.Controls.Add(this.tabControl1);
            this.Name = "FactoryConfigBase";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "出厂参数设定";
            this.Load += new System.EventHandler(this.FactoryConfigBase_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabMachineType.ResumeLayout(false);
            this.gbModel.ResumeLayout(false);
            this.gbModel.PerformLayout();
            this.tabBlankingWay.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvBlankingWay)).EndInit();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.tabEmptyMachine.ResumeLayout(false);
            this.gbEmpty.ResumeLayout(false);
            this.gbEmpty.PerformLayout();
            this.cms1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TabPage tabMachineType;
        private System.Windows.Forms.GroupBox gbModel;
        private System.Windows.Forms.RadioButton MT2412;
        private System.Windows.Forms.RadioButton MT2010;
        private System.Windows.Forms.RadioButton MT1608;
        private System.Windows.Forms.RadioButton MT1206;
        private System.Windows.Forms.RadioButton MT0804;
        private System.Windows.Forms.TabPage tabBlankingWay;
        private System.Windows.Forms.DataGridView dgvBlankingWay;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.Button btnAppConfig;
        private System.Windows.Forms.CheckBox cbOther;
        private System.Windows.Forms.CheckBox cbWordBank;
        private System.Windows.Forms.CheckBox cbAlarmGroup;
        private System.Windows.Forms.CheckBox cbMachineParameter;
        private System.Windows.Forms.CheckBox cbIOConfig2;
        private System.Windows.Forms.CheckBox cbIOConfig1;
        private System.Windows.Forms.CheckBox cbBuckets;
        private System.Windows.Forms.Button btnClearDatabase;
        private System.Windows.Forms.TabPage tabEmptyMachine;
        private System.Windows.Forms.GroupBox gbEmpty;
        private System.Windows.Forms.CheckBox FoolProofing;
        private System.Windows.Forms.CheckBox cbEmpty;
        protected System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.ToolStripMenuItem tsmiSave;
        protected System.Windows.Forms.ContextMenuStrip cms1;
        private System.Windows.Forms.DataGridViewTextBoxColumn id;
        private System.Windows.Forms.DataGridViewTextBoxColumn IOName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ClientHandle;
        private System.Windows.Forms.DataGridViewCheckBoxColumn IOValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn pid;
        private System.Windows.Forms.DataGridViewTextBoxColumn Speed2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Speed3;
        private System.Windows.Forms.DataGridViewTextBoxColumn Inching;
        private System.Windows.Forms.DataGridViewTextBoxColumn DropDiff;
        private System.Windows.Forms.DataGridViewTextBoxColumn Tolerance;
        private System.Windows.Forms.RadioButton MT0808;
        private System.Windows.Forms.RadioButton MT0707;
        private System.Windows.Forms.RadioButton MT0606;
        private System.Windows.Forms.RadioButton MT0505;
        private System.Windows.Forms.RadioButton MT0404;
        private System.Windows.Forms.RadioButton MT1010;
        private System.Windows.Forms.RadioButton MT0909;
        private System.Windows.Forms.RadioButton MT0402;
        private System.Windows.Forms.Label lblDogExpiryDate;
        private System.Windows.Forms.CheckBox LastScaleNoUse;
        private System.Windows.Forms.Button btnExplorer;
        private System.Windows.Forms.RadioButton MT1212;
        private System.Windows.Forms.CheckBox cbFlow;
    }
}
