namespace AutoScale.Forms
{
    partial class frm_Shifts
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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.dgvShift = new System.Windows.Forms.DataGridView();
            this.Guid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ShiftNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IsDefault = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.IsEffect = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Notes = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CreateTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UpdateTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cms_Shifts = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSetDefault = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiEffect = new System.Windows.Forms.ToolStripMenuItem();
            this.txtShiftNoQuery = new System.Windows.Forms.TextBox();
            this.dgvShiftEntry = new System.Windows.Forms.DataGridView();
            this.EntryID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ShiftGuid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ShiftName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.StartTime = new AutoScale.UserControls.CalendarColumn();
            this.EndTime = new AutoScale.UserControls.CalendarColumn();
            this.StartTimeMinutes = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.EndTimeMinutes = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IsMorrow = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.GroupNo = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.cms_ShiftEntry = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiEntryAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiEntryDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiEntrySave = new System.Windows.Forms.ToolStripMenuItem();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dtLang)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvShift)).BeginInit();
            this.cms_Shifts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvShiftEntry)).BeginInit();
            this.cms_ShiftEntry.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.dgvShift);
            this.splitContainer1.Panel1.Controls.Add(this.txtShiftNoQuery);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.dgvShiftEntry);
            this.splitContainer1.Size = new System.Drawing.Size(857, 625);
            this.splitContainer1.SplitterDistance = 345;
            this.splitContainer1.TabIndex = 1;
            // 
            // dgvShift
            // 
            this.dgvShift.AllowUserToAddRows = false;
            this.dgvShift.AllowUserToDeleteRows = false;
            this.dgvShift.AllowUserToResizeRows = false;
            this.dgvShift.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvShift.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvShift.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvShift.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Guid,
            this.ShiftNo,
            this.IsDefault,
            this.IsEffect,
            this.Notes,
            this.CreateTime,
            this.UpdateTime});
            this.dgvShift.ContextMenuStrip = this.cms_Shifts;
            this.dgvShift.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvShift.GridColor = System.Drawing.Color.White;
            this.dgvShift.Location = new System.Drawing.Point(0, 21);
            this.dgvShift.MultiSelect = false;
            this.dgvShift.Name = "dgvShift";
            this.dgvShift.ReadOnly = true;
            this.dgvShift.RowHeadersVisible = false;
            this.dgvShift.RowTemplate.Height = 23;
            this.dgvShift.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvShift.Size = new System.Drawing.Size(345, 604);
            this.dgvShift.TabIndex = 0;
            this.dgvShift.TabStop = false;
            this.dgvShift.SelectionChanged += new System.EventHandler(this.dgvShift_SelectionChanged);
            // 
            // Guid
            // 
            this.Guid.DataPropertyName = "Guid";
            this.Guid.HeaderText = "Guid";
            this.Guid.Name = "Guid";
            this.Guid.ReadOnly = true;
            this.Guid.Visible = false;
            // 
            // ShiftNo
            // 
            this.ShiftNo.DataPropertyName = "ShiftNo";
            this.ShiftNo.HeaderText = "班别编号";
            this.ShiftNo.Name = "ShiftNo";
            this.ShiftNo.ReadOnly = true;
            // 
            // IsDefault
            // 
            this.IsDefault.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.IsDefault.DataPropertyName = "IsDefault";
            this.IsDefault.HeaderText = "默认";
            this.IsDefault.Name = "IsDefault";
            this.IsDefault.ReadOnly = true;
            this.IsDefault.Width = 60;
            // 
            // IsEffect
            // 
            this.IsEffect.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.IsEffect.DataPropertyName = "IsEffect";
            this.IsEffect.HeaderText = "生效";
            this.IsEffect.Name = "IsEffect";
            this.IsEffect.ReadOnly = true;
            this.IsEffect.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.IsEffect.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.IsEffect.Width = 60;
            // 
            // Notes
            // 
            this.Notes.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Notes.DataPropertyName = "Notes";
            this.Notes.HeaderText = "备注";
            this.Notes.Name = "Notes";
            this.Notes.ReadOnly = true;
            this.Notes.Width = 180;
            // 
            // CreateTime
            // 
            this.CreateTime.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.CreateTime.DataPropertyName = "CreateTime";
            this.CreateTime.HeaderText = "创建时间";
            this.CreateTime.Name = "CreateTime";
            this.CreateTime.ReadOnly = true;
            this.CreateTime.Width = 130;
            // 
            // UpdateTime
            // 
            this.UpdateTime.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.UpdateTime.DataPropertyName = "UpdateTime";
            this.UpdateTime.HeaderText = "更新时间";
            this.UpdateTime.Name = "UpdateTime";
            this.UpdateTime.ReadOnly = true;
            this.UpdateTime.Width = 130;
            // 
            // cms_Shifts
            // 
            this.cms_Shifts.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiAdd,
            this.tsmiDelete,
            this.tsmiSetDefault,
            this.tsmiEffect});
            this.cms_Shifts.Name = "cms_Formula";
            this.cms_Shifts.Size = new System.Drawing.Size(153, 114);
            // 
            // tsmiAdd
            // 
            this.tsmiAdd.Name = "tsmiAdd";
            this.tsmiAdd.Size = new System.Drawing.Size(152, 22);
            this.tsmiAdd.Text = "新增(&A)";
            this.tsmiAdd.Click += new System.EventHandler(this.tsmiAdd_Click);
            // 
            // tsmiDelete
            // 
            this.tsmiDelete.Name = "tsmiDelete";
            this.tsmiDelete.Size = new System.Drawing.Size(152, 22);
            this.tsmiDelete.Text = "删除(&D)";
            this.tsmiDelete.Click += new System.EventHandler(this.tsmiDelete_Click);
            // 
            // tsmiSetDefault
            // 
            this.tsmiSetDefault.Name = "tsmiSetDefault";
            this.tsmiSetDefault.Size = new System.Drawing.Size(152, 22);
            this.tsmiSetDefault.Text = "设置默认(&S)";
            this.tsmiSetDefault.Click += new System.EventHandler(this.tsmiSetDefault_Click);
            // 
            // tsmiEffect
            // 
            this.tsmiEffect.Name = "tsmiEffect";
            this.tsmiEffect.Size = new System.Drawing.Size(152, 22);
            this.tsmiEffect.Text = "设置生效(&E)";
            this.tsmiEffect.Click += new System.EventHandler(this.tsmiEffect_Click);
            // 
            // txtShiftNoQuery
            // 
            this.txtShiftNoQuery.Dock = System.Windows.Forms.DockStyle.Top;
            this.txtShiftNoQuery.Location = new System.Drawing.Point(0, 0);
            this.txtShiftNoQuery.Name = "txtShiftNoQuery";
            this.txtShiftNoQuery.Size = new System.Drawing.Size(345, 21);
            this.txtShiftNoQuery.TabIndex = 0;
            this.txtShiftNoQuery.TextChanged += new System.EventHandler(this.txtShiftNoQuery_TextChanged);
            // 
            // dgvShiftEntry
            // 
            this.dgvShiftEntry.AllowUserToAddRows = false;
            this.dgvShiftEntry.AllowUserToDeleteRows = false;
            this.dgvShiftEntry.AllowUserToResizeRows = false;
            this.dgvShiftEntry.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvShiftEntry.BackgroundColor = System.Drawing.Color.White;
            this.dgvShiftEntry.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvShiftEntry.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.EntryID,
            this.ShiftGuid,
            this.ShiftName,
            this.StartTime,
            this.EndTime,
            this.StartTimeMinutes,
            this.EndTimeMinutes,
            this.IsMorrow,
            this.GroupNo});
            this.dgvShiftEntry.ContextMenuStrip = this.cms_ShiftEntry;
            this.dgvShiftEntry.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvShiftEntry.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvShiftEntry.Location = new System.Drawing.Point(0, 0);
            this.dgvShiftEntry.MultiSelect = false;
            this.dgvShiftEntry.Name = "dgvShiftEntry";
            this.dgvShiftEntry.RowHeadersVisible = false;
            this.dgvShiftEntry.RowTemplate.Height = 23;
            this.dgvShiftEntry.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvShiftEntry.Size = new System.Drawing.Size(508, 625);
            this.dgvShiftEntry.TabIndex = 1;
            this.dgvShiftEntry.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvShiftEntry_CellMouseDown);
            // 
            // EntryID
            // 
            this.EntryID.DataPropertyName = "id";
            this.EntryID.HeaderText = "EntryID";
            this.EntryID.Name = "EntryID";
            this.EntryID.Visible = false;
            // 
            // ShiftGuid
            // 
            this.ShiftGuid.DataPropertyName = "ShiftGuid";
            this.ShiftGuid.HeaderText = "ShiftGuid";
            this.ShiftGuid.Name = "ShiftGuid";
            this.ShiftGuid.Visible = false;
            // 
            // ShiftName
            // 
            this.ShiftName.DataPropertyName = "ShiftName";
            this.ShiftName.HeaderText = "班次名称";
            this.ShiftName.Name = "ShiftName";
            this.ShiftName.ReadOnly = true;
            // 
            // StartTime
            // 
            this.StartTime.DataPropertyName = "StartTime";
            this.StartTime.HeaderText = "开始时间";
            this.StartTime.Name = "StartTime";
            // 
            // EndTime
            // 
            this.EndTime.DataPropertyName = "EndTime";
            this.EndTime.HeaderText = "结束时间";
            this.EndTime.Name = "EndTime";
            this.EndTime.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.EndTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // StartTimeMinutes
            // 
            this.StartTimeMinutes.DataPropertyName = "StartTimeMinutes";
            this.StartTimeMinutes.HeaderText = "StartTimeMinutes";
            this.StartTimeMinutes.Name = "StartTimeMinutes";
            this.StartTimeMinutes.Visible = false;
            // 
            // EndTimeMinutes
            // 
            this.EndTimeMinutes.DataPropertyName = "EndTimeMinutes";
            this.EndTimeMinutes.HeaderText = "EndTimeMinutes";
            this.EndTimeMinutes.Name = "EndTimeMinutes";
            this.EndTimeMinutes.Visible = false;
            // 
            // IsMorrow
            // 
            this.IsMorrow.DataPropertyName = "IsMorrow";
            this.IsMorrow.HeaderText = "次日";
            this.IsMorrow.Name = "IsMorrow";
            this.IsMorrow.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.IsMorrow.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // GroupNo
            // 
            this.GroupNo.DataPropertyName = "GroupNo";
            this.GroupNo.HeaderText = "组别编号";
            this.GroupNo.Name = "GroupNo";
            this.GroupNo.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.GroupNo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // cms_ShiftEntry
            // 
            this.cms_ShiftEntry.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiEntryAdd,
            this.tsmiEntryDelete,
            this.tsmiEntrySave});
            this.cms_ShiftEntry.Name = "cms_Formula";
            this.cms_ShiftEntry.Size = new System.Drawing.Size(118, 70);
            // 
            // tsmiEntryAdd
            // 
            this.tsmiEntryAdd.Name = "tsmiEntryAdd";
            this.tsmiEntryAdd.Size = new System.Drawing.Size(117, 22);
            this.tsmiEntryAdd.Text = "新增(&A)";
            this.tsmiEntryAdd.Click += new System.EventHandler(this.tsmiEntryAdd_Click);
            // 
            // tsmiEntryDelete
            // 
            this.tsmiEntryDelete.Name = "tsmiEntryDelete";
            this.tsmiEntryDelete.Size = new System.Drawing.Size(117, 22);
            this.tsmiEntryDelete.Text = "删除(&D)";
            this.tsmiEntryDelete.Click += new System.EventHandler(this.tsmiEntryDelete_Click);
            // 
            // tsmiEntrySave
            // 
            this.tsmiEntrySave.Name = "tsmiEntrySave";
            this.tsmiEntrySave.Size = new System.Drawing.Size(117, 22);
            this.tsmiEntrySave.Text = "存档(&S)";
            this.tsmiEntrySave.Click += new System.EventHandler(this.tsmiEntrySave_Click);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.DataPropertyName = "id";
            this.dataGridViewTextBoxColumn1.HeaderText = "id";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Visible = false;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.DataPropertyName = "Guid";
            this.dataGridViewTextBoxColumn2.HeaderText = "ShiftGuid";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.Visible = false;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewTextBoxColumn3.DataPropertyName = "ShiftNo";
            this.dataGridViewTextBoxColumn3.HeaderText = "班别编号";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.Width = 180;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewTextBoxColumn4.DataPropertyName = "Notes";
            this.dataGridViewTextBoxColumn4.HeaderText = "备注";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.Width = 180;
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewTextBoxColumn5.DataPropertyName = "CreateTime";
            this.dataGridViewTextBoxColumn5.HeaderText = "创建时间";
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.Width = 130;
            // 
            // dataGridViewTextBoxColumn6
            // 
            this.dataGridViewTextBoxColumn6.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewTextBoxColumn6.DataPropertyName = "UpdateTime";
            this.dataGridViewTextBoxColumn6.HeaderText = "更新时间";
            this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            this.dataGridViewTextBoxColumn6.Visible = false;
            this.dataGridViewTextBoxColumn6.Width = 130;
            // 
            // dataGridViewTextBoxColumn7
            // 
            this.dataGridViewTextBoxColumn7.DataPropertyName = "ShiftName";
            this.dataGridViewTextBoxColumn7.HeaderText = "班次名称";
            this.dataGridViewTextBoxColumn7.Name = "dataGridViewTextBoxColumn7";
            this.dataGridViewTextBoxColumn7.ReadOnly = true;
            this.dataGridViewTextBoxColumn7.Width = 253;
            // 
            // frm_Shifts
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(857, 625);
            this.Controls.Add(this.splitContainer1);
            this.Name = "frm_Shifts";
            this.Text = "班别基本资料";
            this.Load += new System.EventHandler(this.frm_Shifts_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dtLang)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvShift)).EndInit();
            this.cms_Shifts.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvShiftEntry)).EndInit();
            this.cms_ShiftEntry.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.DataGridView dgvShift;
        private System.Windows.Forms.TextBox txtShiftNoQuery;
        private System.Windows.Forms.ContextMenuStrip cms_Shifts;
        private System.Windows.Forms.ToolStripMenuItem tsmiAdd;
        private System.Windows.Forms.ToolStripMenuItem tsmiDelete;
        private System.Windows.Forms.ContextMenuStrip cms_ShiftEntry;
        private System.Windows.Forms.ToolStripMenuItem tsmiEntryAdd;
        private System.Windows.Forms.ToolStripMenuItem tsmiEntryDelete;
        private System.Windows.Forms.ToolStripMenuItem tsmiSetDefault;
        private System.Windows.Forms.ToolStripMenuItem tsmiEffect;
        private System.Windows.Forms.DataGridView dgvShiftEntry;
        private System.Windows.Forms.ToolStripMenuItem tsmiEntrySave;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn7;
        private System.Windows.Forms.DataGridViewTextBoxColumn Guid;
        private System.Windows.Forms.DataGridViewTextBoxColumn ShiftNo;
        private System.Windows.Forms.DataGridViewCheckBoxColumn IsDefault;
        private System.Windows.Forms.DataGridViewCheckBoxColumn IsEffect;
        private System.Windows.Forms.DataGridViewTextBoxColumn Notes;
        private System.Windows.Forms.DataGridViewTextBoxColumn CreateTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn UpdateTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn EntryID;
        private System.Windows.Forms.DataGridViewTextBoxColumn ShiftGuid;
        private System.Windows.Forms.DataGridViewTextBoxColumn ShiftName;
        private AutoScale.UserControls.CalendarColumn StartTime;
        private AutoScale.UserControls.CalendarColumn EndTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn StartTimeMinutes;
        private System.Windows.Forms.DataGridViewTextBoxColumn EndTimeMinutes;
        private System.Windows.Forms.DataGridViewCheckBoxColumn IsMorrow;
        private System.Windows.Forms.DataGridViewComboBoxColumn GroupNo;
    }
}
