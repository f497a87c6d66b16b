namespace AutoScale.Forms
{
    partial class frm_ModifyParameter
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dgvPara = new System.Windows.Forms.DataGridView();
            this.WorkOrderNo1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ChannelNo2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MaterialWeight = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Speed2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Speed3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Inching = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DropDiff = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Tolerance = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cms1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiSave = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPara)).BeginInit();
            this.cms1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvPara
            // 
            this.dgvPara.AllowUserToAddRows = false;
            this.dgvPara.AllowUserToDeleteRows = false;
            this.dgvPara.AllowUserToResizeRows = false;
            this.dgvPara.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvPara.BackgroundColor = System.Drawing.Color.White;
            this.dgvPara.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvPara.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.WorkOrderNo1,
            this.ChannelNo2,
            this.MaterialWeight,
            this.Speed2,
            this.Speed3,
            this.Inching,
            this.DropDiff,
            this.Tolerance});
            this.dgvPara.ContextMenuStrip = this.cms1;
            this.dgvPara.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvPara.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvPara.Location = new System.Drawing.Point(0, 0);
            this.dgvPara.Name = "dgvPara";
            this.dgvPara.RowHeadersVisible = false;
            this.dgvPara.RowTemplate.Height = 23;
            this.dgvPara.Size = new System.Drawing.Size(873, 207);
            this.dgvPara.TabIndex = 0;
            this.dgvPara.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgvPara_DataError);
            // 
            // WorkOrderNo1
            // 
            this.WorkOrderNo1.DataPropertyName = "WorkOrderNo";
            this.WorkOrderNo1.HeaderText = "工单编号";
            this.WorkOrderNo1.Name = "WorkOrderNo1";
            this.WorkOrderNo1.ReadOnly = true;
            // 
            // ChannelNo2
            // 
            this.ChannelNo2.DataPropertyName = "ChannelNo";
            this.ChannelNo2.HeaderText = "料桶编号";
            this.ChannelNo2.Name = "ChannelNo2";
            this.ChannelNo2.ReadOnly = true;
            // 
            // MaterialWeight
            // 
            this.MaterialWeight.DataPropertyName = "MaterialWeight";
            dataGridViewCellStyle1.Format = "0.0";
            this.MaterialWeight.DefaultCellStyle = dataGridViewCellStyle1;
            this.MaterialWeight.HeaderText = "配方值";
            this.MaterialWeight.Name = "MaterialWeight";
            this.MaterialWeight.ReadOnly = true;
            // 
            // Speed2
            // 
            this.Speed2.DataPropertyName = "Speed2";
            dataGridViewCellStyle2.Format = "0.0";
            this.Speed2.DefaultCellStyle = dataGridViewCellStyle2;
            this.Speed2.HeaderText = "二段速";
            this.Speed2.Name = "Speed2";
            // 
            // Speed3
            // 
            this.Speed3.DataPropertyName = "Speed3";
            dataGridViewCellStyle3.Format = "0.0";
            this.Speed3.DefaultCellStyle = dataGridViewCellStyle3;
            this.Speed3.HeaderText = "三段速";
            this.Speed3.Name = "Speed3";
            // 
            // Inching
            // 
            this.Inching.DataPropertyName = "Inching";
            dataGridViewCellStyle4.Format = "0.0";
            this.Inching.DefaultCellStyle = dataGridViewCellStyle4;
            this.Inching.HeaderText = "寸动";
            this.Inching.Name = "Inching";
            // 
            // DropDiff
            // 
            this.DropDiff.DataPropertyName = "DropDiff";
            dataGridViewCellStyle5.Format = "0.0";
            this.DropDiff.DefaultCellStyle = dataGridViewCellStyle5;
            this.DropDiff.HeaderText = "落差";
            this.DropDiff.Name = "DropDiff";
            // 
            // Tolerance
            // 
            this.Tolerance.DataPropertyName = "Tolerance";
            dataGridViewCellStyle6.Format = "0.0";
            this.Tolerance.DefaultCellStyle = dataGridViewCellStyle6;
            this.Tolerance.HeaderText = "超差";
            this.Tolerance.Name = "Tolerance";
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
            // frm_ModifyParameter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(873, 207);
            this.Controls.Add(this.dgvPara);
            this.Name = "frm_ModifyParameter";
            this.Text = "工单参数修改";
            this.Load += new System.EventHandler(this.frm_ModifyParameter_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvPara)).EndInit();
            this.cms1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView dgvPara;
        private System.Windows.Forms.ContextMenuStrip cms1;
        private System.Windows.Forms.ToolStripMenuItem tsmiSave;
        private System.Windows.Forms.DataGridViewTextBoxColumn WorkOrderNo1;
        private System.Windows.Forms.DataGridViewTextBoxColumn ChannelNo2;
        private System.Windows.Forms.DataGridViewTextBoxColumn MaterialWeight;
        private System.Windows.Forms.DataGridViewTextBoxColumn Speed2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Speed3;
        private System.Windows.Forms.DataGridViewTextBoxColumn Inching;
        private System.Windows.Forms.DataGridViewTextBoxColumn DropDiff;
        private System.Windows.Forms.DataGridViewTextBoxColumn Tolerance;
    }
}
