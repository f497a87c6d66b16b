namespace AutoScale.Forms
{
    partial class frm_ManualChooseFormula
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.dgvFormula = new System.Windows.Forms.DataGridView();
            this.txtFormula = new System.Windows.Forms.TextBox();
            this.cmbFormulaGroup = new System.Windows.Forms.ComboBox();
            this.dgvFormulaEntry = new System.Windows.Forms.DataGridView();
            this.EntryID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MaterialNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.BucketNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MaterialWeight = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ParamID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Speed2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Speed3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Inching = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DropDiff = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Tolerance = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UpdateTime2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CreateTime2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FGUID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FormulaCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FormulaName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FormulaGroupNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FormulaVersion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MaterialTotalWeight = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dtLang)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvFormula)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvFormulaEntry)).BeginInit();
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
            this.splitContainer1.Panel1.Controls.Add(this.dgvFormula);
            this.splitContainer1.Panel1.Controls.Add(this.txtFormula);
            this.splitContainer1.Panel1.Controls.Add(this.cmbFormulaGroup);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.dgvFormulaEntry);
            this.splitContainer1.Size = new System.Drawing.Size(911, 504);
            this.splitContainer1.SplitterDistance = 239;
            this.splitContainer1.TabIndex = 0;
            // 
            // dgvFormula
            // 
            this.dgvFormula.AllowUserToAddRows = false;
            this.dgvFormula.AllowUserToDeleteRows = false;
            this.dgvFormula.AllowUserToResizeRows = false;
            this.dgvFormula.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvFormula.BackgroundColor = System.Drawing.Color.White;
            this.dgvFormula.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvFormula.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.FGUID,
            this.FormulaCode,
            this.FormulaName,
            this.FormulaGroupNo,
            this.FormulaVersion,
            this.MaterialTotalWeight});
            this.dgvFormula.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvFormula.Location = new System.Drawing.Point(0, 41);
            this.dgvFormula.MultiSelect = false;
            this.dgvFormula.Name = "dgvFormula";
            this.dgvFormula.ReadOnly = true;
            this.dgvFormula.RowHeadersVisible = false;
            this.dgvFormula.RowTemplate.Height = 23;
            this.dgvFormula.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvFormula.Size = new System.Drawing.Size(239, 463);
            this.dgvFormula.TabIndex = 1;
            this.dgvFormula.TabStop = false;
            this.dgvFormula.SelectionChanged += new System.EventHandler(this.dgvFormula_SelectionChanged);
            // 
            // txtFormula
            // 
            this.txtFormula.Dock = System.Windows.Forms.DockStyle.Top;
            this.txtFormula.Location = new System.Drawing.Point(0, 20);
            this.txtFormula.Name = "txtFormula";
            this.txtFormula.Size = new System.Drawing.Size(239, 21);
            this.txtFormula.TabIndex = 0;
            this.txtFormula.TextChanged += new System.EventHandler(this.txtFormula_TextChanged);
            // 
            // cmbFormulaGroup
            // 
            this.cmbFormulaGroup.Dock = System.Windows.Forms.DockStyle.Top;
            this.cmbFormulaGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFormulaGroup.FormattingEnabled = true;
            this.cmbFormulaGroup.Location = new System.Drawing.Point(0, 0);
            this.cmbFormulaGroup.Name = "cmbFormulaGroup";
            this.cmbFormulaGroup.Size = new System.Drawing.Size(239, 20);
            this.cmbFormulaGroup.TabIndex = 2;
            this.cmbFormulaGroup.SelectedIndexChanged += new System.EventHandler(this.cmbFormulaGroup_SelectedIndexChanged);
            // 
            // dgvFormulaEntry
            // 
            this.dgvFormulaEntry.AllowUserToAddRows = false;
            this.dgvFormulaEntry.AllowUserToDeleteRows = false;
            this.dgvFormulaEntry.AllowUserToResizeRows = false;
            this.dgvFormulaEntry.BackgroundColor = System.Drawing.Color.White;
            this.dgvFormulaEntry.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvFormulaEntry.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.EntryID,
            this.MaterialNo,
            this.pn,
            this.BucketNo,
            this.MaterialWeight,
            this.ParamID,
            this.Speed2,
            this.Speed3,
            this.Inching,
            this.DropDiff,
            this.Tolerance,
            this.UpdateTime2,
            this.CreateTime2});
            this.dgvFormulaEntry.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvFormulaEntry.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvFormulaEntry.Location = new System.Drawing.Point(0, 0);
            this.dgvFormulaEntry.MultiSelect = false;
            this.dgvFormulaEntry.Name = "dgvFormulaEntry";
            this.dgvFormulaEntry.ReadOnly = true;
            this.dgvFormulaEntry.RowHeadersVisible = false;
            this.dgvFormulaEntry.RowTemplate.Height = 23;
            this.dgvFormulaEntry.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvFormulaEntry.Size = new System.Drawing.Size(668, 504);
            this.dgvFormulaEntry.TabIndex = 2;
            this.dgvFormulaEntry.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvFormulaEntry_CellMouseDoubleClick);
            // 
            // EntryID
            // 
            this.EntryID.DataPropertyName = "EntryID";
            this.EntryID.HeaderText = "EntryID";
            this.EntryID.Name = "EntryID";
            this.EntryID.ReadOnly = true;
            this.EntryID.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.EntryID.Visible = false;
            // 
            // MaterialNo
            // 
            this.MaterialNo.DataPropertyName = "MaterialNo";
            this.MaterialNo.HeaderText = "物料编号";
            this.MaterialNo.Name = "MaterialNo";
            this.MaterialNo.ReadOnly = true;
            this.MaterialNo.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.MaterialNo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.MaterialNo.Width = 167;
            // 
            // pn
            // 
            this.pn.DataPropertyName = "pn";
            this.pn.HeaderText = "pn";
            this.pn.Name = "pn";
            this.pn.ReadOnly = true;
            this.pn.Visible = false;
            // 
            // BucketNo
            // 
            this.BucketNo.DataPropertyName = "BucketNo";
            this.BucketNo.HeaderText = "桶号";
            this.BucketNo.Name = "BucketNo";
            this.BucketNo.ReadOnly = true;
            this.BucketNo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.BucketNo.Width = 66;
            // 
            // MaterialWeight
            // 
            this.MaterialWeight.DataPropertyName = "MaterialWeight";
            dataGridViewCellStyle1.Format = "0.0";
            this.MaterialWeight.DefaultCellStyle = dataGridViewCellStyle1;
            this.MaterialWeight.HeaderText = "重量(g)";
            this.MaterialWeight.Name = "MaterialWeight";
            this.MaterialWeight.ReadOnly = true;
            this.MaterialWeight.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.MaterialWeight.Width = 67;
            // 
            // ParamID
            // 
            this.ParamID.DataPropertyName = "ParamID";
            this.ParamID.HeaderText = "ParamID";
            this.ParamID.Name = "ParamID";
            this.ParamID.ReadOnly = true;
            this.ParamID.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ParamID.Visible = false;
            // 
            // Speed2
            // 
            this.Speed2.DataPropertyName = "Speed2";
            dataGridViewCellStyle2.Format = "0.0";
            this.Speed2.DefaultCellStyle = dataGridViewCellStyle2;
            this.Speed2.HeaderText = "二段速";
            this.Speed2.Name = "Speed2";
            this.Speed2.ReadOnly = true;
            this.Speed2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Speed2.Width = 66;
            // 
            // Speed3
            // 
            this.Speed3.DataPropertyName = "Speed3";
            dataGridViewCellStyle3.Format = "0.0";
            this.Speed3.DefaultCellStyle = dataGridViewCellStyle3;
            this.Speed3.HeaderText = "三段速";
            this.Speed3.Name = "Speed3";
            this.Speed3.ReadOnly = true;
            this.Speed3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Speed3.Width = 67;
            // 
            // Inching
            // 
            this.Inching.DataPropertyName = "Inching";
            dataGridViewCellStyle4.Format = "0.0";
            this.Inching.DefaultCellStyle = dataGridViewCellStyle4;
            this.Inching.HeaderText = "寸动";
            this.Inching.Name = "Inching";
            this.Inching.ReadOnly = true;
            this.Inching.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Inching.Width = 66;
            // 
            // DropDiff
            // 
            this.DropDiff.DataPropertyName = "DropDiff";
            dataGridViewCellStyle5.Format = "0.0";
            this.DropDiff.DefaultCellStyle = dataGridViewCellStyle5;
            this.DropDiff.HeaderText = "落差";
            this.DropDiff.Name = "DropDiff";
            this.DropDiff.ReadOnly = true;
            this.DropDiff.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.DropDiff.Width = 67;
            // 
            // Tolerance
            // 
            this.Tolerance.DataPropertyName = "Tolerance";
            dataGridViewCellStyle6.Format = "0.0";
            this.Tolerance.DefaultCellStyle = dataGridViewCellStyle6;
            this.Tolerance.HeaderText = "超差";
            this.Tolerance.Name = "Tolerance";
            this.Tolerance.ReadOnly = true;
            this.Tolerance.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Tolerance.Width = 66;
            // 
            // UpdateTime2
            // 
            this.UpdateTime2.DataPropertyName = "UpdateTime";
            this.UpdateTime2.HeaderText = "修改时间";
            this.UpdateTime2.Name = "UpdateTime2";
            this.UpdateTime2.ReadOnly = true;
            this.UpdateTime2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.UpdateTime2.Width = 67;
            // 
            // CreateTime2
            // 
            this.CreateTime2.DataPropertyName = "CreateTime";
            this.CreateTime2.HeaderText = "创建时间";
            this.CreateTime2.Name = "CreateTime2";
            this.CreateTime2.ReadOnly = true;
            this.CreateTime2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.CreateTime2.Width = 66;
            // 
            // FGUID
            // 
            this.FGUID.DataPropertyName = "GUID";
            this.FGUID.HeaderText = "GUID";
            this.FGUID.Name = "FGUID";
            this.FGUID.ReadOnly = true;
            this.FGUID.Visible = false;
            // 
            // FormulaCode
            // 
            this.FormulaCode.DataPropertyName = "FormulaCode";
            this.FormulaCode.HeaderText = "配方编号";
            this.FormulaCode.Name = "FormulaCode";
            this.FormulaCode.ReadOnly = true;
            // 
            // FormulaName
            // 
            this.FormulaName.DataPropertyName = "FormulaName";
            this.FormulaName.HeaderText = "配方名称";
            this.FormulaName.Name = "FormulaName";
            this.FormulaName.ReadOnly = true;
            this.FormulaName.Visible = false;
            // 
            // FormulaGroupNo
            // 
            this.FormulaGroupNo.DataPropertyName = "FormulaGroupNo";
            this.FormulaGroupNo.HeaderText = "配方分组号";
            this.FormulaGroupNo.Name = "FormulaGroupNo";
            this.FormulaGroupNo.ReadOnly = true;
            this.FormulaGroupNo.Visible = false;
            // 
            // FormulaVersion
            // 
            this.FormulaVersion.DataPropertyName = "FormulaVersion";
            this.FormulaVersion.HeaderText = "配方版本";
            this.FormulaVersion.Name = "FormulaVersion";
            this.FormulaVersion.ReadOnly = true;
            this.FormulaVersion.Visible = false;
            // 
            // MaterialTotalWeight
            // 
            this.MaterialTotalWeight.DataPropertyName = "MaterialTotalWeight";
            this.MaterialTotalWeight.HeaderText = "配方总重";
            this.MaterialTotalWeight.Name = "MaterialTotalWeight";
            this.MaterialTotalWeight.ReadOnly = true;
            this.MaterialTotalWeight.Visible = false;
            // 
            // frm_ManualChooseFormula
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(911, 504);
            this.Controls.Add(this.splitContainer1);
            this.Name = "frm_ManualChooseFormula";
            this.Text = "配方选取";
            this.Load += new System.EventHandler(this.frm_ManualChooseFormula_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dtLang)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvFormula)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvFormulaEntry)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.DataGridView dgvFormula;
        private System.Windows.Forms.TextBox txtFormula;
        private System.Windows.Forms.DataGridView dgvFormulaEntry;
        private System.Windows.Forms.DataGridViewTextBoxColumn EntryID;
        private System.Windows.Forms.DataGridViewTextBoxColumn MaterialNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn pn;
        private System.Windows.Forms.DataGridViewTextBoxColumn BucketNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn MaterialWeight;
        private System.Windows.Forms.DataGridViewTextBoxColumn ParamID;
        private System.Windows.Forms.DataGridViewTextBoxColumn Speed2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Speed3;
        private System.Windows.Forms.DataGridViewTextBoxColumn Inching;
        private System.Windows.Forms.DataGridViewTextBoxColumn DropDiff;
        private System.Windows.Forms.DataGridViewTextBoxColumn Tolerance;
        private System.Windows.Forms.DataGridViewTextBoxColumn UpdateTime2;
        private System.Windows.Forms.DataGridViewTextBoxColumn CreateTime2;
        private System.Windows.Forms.ComboBox cmbFormulaGroup;
        private System.Windows.Forms.DataGridViewTextBoxColumn FGUID;
        private System.Windows.Forms.DataGridViewTextBoxColumn FormulaCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn FormulaName;
        private System.Windows.Forms.DataGridViewTextBoxColumn FormulaGroupNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn FormulaVersion;
        private System.Windows.Forms.DataGridViewTextBoxColumn MaterialTotalWeight;
    }
}
