namespace AutoScale.Forms
{
    partial class frm_FormulaGroup
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 释放窗体中所有正在使用的资源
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

        #region Windows 窗体设计器生成的代码
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dgvFormulaGroup = new System.Windows.Forms.DataGridView();
            this.cms_FormulaGroup = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GroupNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CreateTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UpdateTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dtLang)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvFormulaGroup)).BeginInit();
            this.cms_FormulaGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvFormulaGroup
            // 
            this.dgvFormulaGroup.AllowUserToAddRows = false;
            this.dgvFormulaGroup.AllowUserToDeleteRows = false;
            this.dgvFormulaGroup.AllowUserToResizeRows = false;
            this.dgvFormulaGroup.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvFormulaGroup.BackgroundColor = System.Drawing.Color.White;
            this.dgvFormulaGroup.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvFormulaGroup.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.id,
            this.GroupNo,
            this.CreateTime,
            this.UpdateTime});
            this.dgvFormulaGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvFormulaGroup.Location = new System.Drawing.Point(0, 0);
            this.dgvFormulaGroup.MultiSelect = false;
            this.dgvFormulaGroup.Name = "dgvFormulaGroup";
            this.dgvFormulaGroup.ReadOnly = true;
            this.dgvFormulaGroup.RowHeadersWidth = 65;
            this.dgvFormulaGroup.RowTemplate.Height = 23;
            this.dgvFormulaGroup.Size = new System.Drawing.Size(650, 340);
            this.dgvFormulaGroup.TabIndex = 1;
            this.dgvFormulaGroup.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvFormulaGroup_CellMouseDown);
            this.dgvFormulaGroup.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgvFormulaGroup_MouseDown);
            // 
            // cms_FormulaGroup
            // 
            this.cms_FormulaGroup.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiAdd,
            this.tsmiDelete});
            this.cms_FormulaGroup.Name = "cms_FormulaGroup";
            this.cms_FormulaGroup.Size = new System.Drawing.Size(153, 70);
            // 
            // tsmiAdd
            // 
            this.tsmiAdd.Name = "tsmiAdd";
            this.tsmiAdd.Size = new System.Drawing.Size(120, 22);
            this.tsmiAdd.Text = "新增(&A)";
            this.tsmiAdd.Click += new System.EventHandler(this.tsmiAdd_Click);
            // 
            // tsmiDelete
            // 
            this.tsmiDelete.Name = "tsmiDelete";
            this.tsmiDelete.Size = new System.Drawing.Size(120, 22);
            this.tsmiDelete.Text = "删除(&D)";
            this.tsmiDelete.Click += new System.EventHandler(this.tsmiDelete_Click);
            // 
            // id
            // 
            this.id.DataPropertyName = "id";
            this.id.HeaderText = "id";
            this.id.Name = "id";
            this.id.ReadOnly = true;
            this.id.Visible = false;
            this.id.Width = 42;
            // 
            // GroupNo
            // 
            this.GroupNo.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.GroupNo.DataPropertyName = "GroupNo";
            this.GroupNo.HeaderText = "配方分组编号";
            this.GroupNo.Name = "GroupNo";
            this.GroupNo.ReadOnly = true;
            this.GroupNo.Width = 110;
            // 
            // CreateTime
            // 
            this.CreateTime.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.CreateTime.DataPropertyName = "CreateTime";
            dataGridViewCellStyle1.Format = "yyyy-MM-dd HH:mm";
            this.CreateTime.DefaultCellStyle = dataGridViewCellStyle1;
            this.CreateTime.HeaderText = "创建时间";
            this.CreateTime.Name = "CreateTime";
            this.CreateTime.ReadOnly = true;
            this.CreateTime.Width = 150;
            // 
            // UpdateTime
            // 
            this.UpdateTime.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.UpdateTime.DataPropertyName = "UpdateTime";
            dataGridViewCellStyle2.Format = "yyyy-MM-dd HH:mm";
            this.UpdateTime.DefaultCellStyle = dataGridViewCellStyle2;
            this.UpdateTime.HeaderText = "修改时间";
            this.UpdateTime.Name = "UpdateTime";
            this.UpdateTime.ReadOnly = true;
            this.UpdateTime.Width = 150;
            // 
            // frm_FormulaGroup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(650, 340);
            this.Controls.Add(this.dgvFormulaGroup);
            this.Name = "frm_FormulaGroup";
            this.Text = "配方分组管理";
            this.Load += new System.EventHandler(this.frm_FormulaGroup_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dtLang)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvFormulaGroup)).EndInit();
            this.cms_FormulaGroup.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.DataGridView dgvFormulaGroup;
        private System.Windows.Forms.ContextMenuStrip cms_FormulaGroup;
        private System.Windows.Forms.ToolStripMenuItem tsmiAdd;
        private System.Windows.Forms.ToolStripMenuItem tsmiDelete;
        private System.Windows.Forms.DataGridViewTextBoxColumn id;
        private System.Windows.Forms.DataGridViewTextBoxColumn GroupNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn CreateTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn UpdateTime;
    }
}
