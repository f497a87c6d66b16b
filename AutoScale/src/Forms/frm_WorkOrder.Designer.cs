namespace AutoScale.Forms
{
    partial class frm_WorkOrder
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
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

        #region Windows 窗体设计器生成的代码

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
            this.dgvWorkOrder = new System.Windows.Forms.DataGridView();
            this.id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.WorkOrderNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MachineCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FormDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ProductNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OrderBatchNum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TargetBatchNum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OrderWeight = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FinishBatchNum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FinishWeight = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RejectsWeight = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.StartTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FinishTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OrderState = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CreateTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UpdateTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MachineID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cms_WorkOrder = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiImport = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiQuery = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiModifyBatch = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSort = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiFormulaAndPara = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiEnd = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.dtLang)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvWorkOrder)).BeginInit();
            this.cms_WorkOrder.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvWorkOrder
            // 
            this.dgvWorkOrder.AllowUserToAddRows = false;
            this.dgvWorkOrder.AllowUserToDeleteRows = false;
            this.dgvWorkOrder.AllowUserToResizeRows = false;
            this.dgvWorkOrder.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvWorkOrder.BackgroundColor = System.Drawing.Color.White;
            this.dgvWorkOrder.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvWorkOrder.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.id,
            this.WorkOrderNo,
            this.MachineCode,
            this.FormDate,
            this.ProductNo,
            this.OrderBatchNum,
            this.TargetBatchNum,
            this.OrderWeight,
            this.FinishBatchNum,
            this.FinishWeight,
            this.RejectsWeight,
            this.StartTime,
            this.FinishTime,
            this.OrderState,
            this.CreateTime,
            this.UpdateTime,
            this.MachineID});
            this.dgvWorkOrder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvWorkOrder.Location = new System.Drawing.Point(0, 0);
            this.dgvWorkOrder.MultiSelect = false;
            this.dgvWorkOrder.Name = "dgvWorkOrder";
            this.dgvWorkOrder.ReadOnly = true;
            this.dgvWorkOrder.RowHeadersWidth = 65;
            this.dgvWorkOrder.RowTemplate.Height = 23;
            this.dgvWorkOrder.Size = new System.Drawing.Size(1008, 649);
            this.dgvWorkOrder.TabIndex = 0;
            this.dgvWorkOrder.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvWorkOrder_CellMouseDown);
            this.dgvWorkOrder.RowStateChanged += new System.Windows.Forms.DataGridViewRowStateChangedEventHandler(this.dgvWorkOrder_RowStateChanged);
            this.dgvWorkOrder.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgvWorkOrder_MouseDown);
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
            // WorkOrderNo
            // 
            this.WorkOrderNo.DataPropertyName = "WorkOrderNo";
            this.WorkOrderNo.HeaderText = "工单号";
            this.WorkOrderNo.Name = "WorkOrderNo";
            this.WorkOrderNo.ReadOnly = true;
            this.WorkOrderNo.Width = 66;
            // 
            // MachineCode
            // 
            this.MachineCode.DataPropertyName = "MachineCode";
            this.MachineCode.HeaderText = "机台编号";
            this.MachineCode.Name = "MachineCode";
            this.MachineCode.ReadOnly = true;
            this.MachineCode.Width = 78;
            // 
            // FormDate
            // 
            this.FormDate.DataPropertyName = "FormDate";
            dataGridViewCellStyle1.Format = "yyyy-MM-dd";
            this.FormDate.DefaultCellStyle = dataGridViewCellStyle1;
            this.FormDate.HeaderText = "单据日期";
            this.FormDate.Name = "FormDate";
            this.FormDate.ReadOnly = true;
            this.FormDate.Width = 78;
            // 
            // ProductNo
            // 
            this.ProductNo.DataPropertyName = "ProductNo";
            this.ProductNo.HeaderText = "产品编号";
            this.ProductNo.Name = "ProductNo";
            this.ProductNo.ReadOnly = true;
            this.ProductNo.Width = 78;
            // 
            // OrderBatchNum
            // 
            this.OrderBatchNum.DataPropertyName = "OrderBatchNum";
            this.OrderBatchNum.HeaderText = "工单批次";
            this.OrderBatchNum.Name = "OrderBatchNum";
            this.OrderBatchNum.ReadOnly = true;
            this.OrderBatchNum.Visible = false;
            this.OrderBatchNum.Width = 78;
            // 
            // TargetBatchNum
            // 
            this.TargetBatchNum.DataPropertyName = "TargetBatchNum";
            this.TargetBatchNum.HeaderText = "工单批次";
            this.TargetBatchNum.Name = "TargetBatchNum";
            this.TargetBatchNum.ReadOnly = true;
            this.TargetBatchNum.Width = 78;
            // 
            // OrderWeight
            // 
            this.OrderWeight.DataPropertyName = "OrderWeight";
            dataGridViewCellStyle2.Format = "N1";
            this.OrderWeight.DefaultCellStyle = dataGridViewCellStyle2;
            this.OrderWeight.HeaderText = "派工重量";
            this.OrderWeight.Name = "OrderWeight";
            this.OrderWeight.ReadOnly = true;
            this.OrderWeight.Width = 78;
            // 
            // FinishBatchNum
            // 
            this.FinishBatchNum.DataPropertyName = "FinishBatchNum";
            this.FinishBatchNum.HeaderText = "完工批次";
            this.FinishBatchNum.Name = "FinishBatchNum";
            this.FinishBatchNum.ReadOnly = true;
            this.FinishBatchNum.Width = 78;
            // 
            // FinishWeight
            // 
            this.FinishWeight.DataPropertyName = "FinishWeight";
            dataGridViewCellStyle3.Format = "N1";
            this.FinishWeight.DefaultCellStyle = dataGridViewCellStyle3;
            this.FinishWeight.HeaderText = "完工重量";
            this.FinishWeight.Name = "FinishWeight";
            this.FinishWeight.ReadOnly = true;
            this.FinishWeight.Width = 78;
            // 
            // RejectsWeight
            // 
            this.RejectsWeight.DataPropertyName = "RejectsWeight";
            this.RejectsWeight.HeaderText = "不良品重量";
            this.RejectsWeight.Name = "RejectsWeight";
            this.RejectsWeight.ReadOnly = true;
            this.RejectsWeight.Visible = false;
            this.RejectsWeight.Width = 90;
            // 
            // StartTime
            // 
            this.StartTime.DataPropertyName = "StartTime";
            dataGridViewCellStyle4.Format = "yyyy-MM-dd HH:mm";
            this.StartTime.DefaultCellStyle = dataGridViewCellStyle4;
            this.StartTime.HeaderText = "开工时间";
            this.StartTime.Name = "StartTime";
            this.StartTime.ReadOnly = true;
            this.StartTime.Width = 78;
            // 
            // FinishTime
            // 
            this.FinishTime.DataPropertyName = "FinishTime";
            dataGridViewCellStyle5.Format = "yyyy-MM-dd HH:mm";
            this.FinishTime.DefaultCellStyle = dataGridViewCellStyle5;
            this.FinishTime.HeaderText = "完工时间";
            this.FinishTime.Name = "FinishTime";
            this.FinishTime.ReadOnly = true;
            this.FinishTime.Width = 78;
            // 
            // OrderState
            // 
            this.OrderState.DataPropertyName = "OrderState";
            this.OrderState.HeaderText = "工单状态";
            this.OrderState.Name = "OrderState";
            this.OrderState.ReadOnly = true;
            this.OrderState.Visible = false;
            this.OrderState.Width = 78;
            // 
            // CreateTime
            // 
            this.CreateTime.DataPropertyName = "CreateTime";
            dataGridViewCellStyle6.Format = "yyyy-MM-dd HH:mm";
            this.CreateTime.DefaultCellStyle = dataGridViewCellStyle6;
            this.CreateTime.HeaderText = "创建时间";
            this.CreateTime.Name = "CreateTime";
            this.CreateTime.ReadOnly = true;
            this.CreateTime.Width = 78;
            // 
            // UpdateTime
            // 
            this.UpdateTime.DataPropertyName = "UpdateTime";
            dataGridViewCellStyle7.Format = "yyyy-MM-dd HH:mm";
            this.UpdateTime.DefaultCellStyle = dataGridViewCellStyle7;
            this.UpdateTime.HeaderText = "修改时间";
            this.UpdateTime.Name = "UpdateTime";
            this.UpdateTime.ReadOnly = true;
            this.UpdateTime.Width = 78;
            // 
            // MachineID
            // 
            this.MachineID.DataPropertyName = "MachineID";
            this.MachineID.HeaderText = "MachineID";
            this.MachineID.Name = "MachineID";
            this.MachineID.ReadOnly = true;
            this.MachineID.Visible = false;
            this.MachineID.Width = 84;
            // 
            // cms_WorkOrder
            // 
            this.cms_WorkOrder.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiAdd,
            this.tsmiImport,
            this.tsmiQuery,
            this.tsmiDelete,
            this.tsmiModifyBatch,
            this.tsmiSort,
            this.tsmiFormulaAndPara,
            this.tsmiEnd});
            this.cms_WorkOrder.Name = "cms_WorkOrder";
            this.cms_WorkOrder.Size = new System.Drawing.Size(161, 202);
            // 
            // tsmiAdd
            // 
            this.tsmiAdd.Name = "tsmiAdd";
            this.tsmiAdd.Size = new System.Drawing.Size(160, 22);
            this.tsmiAdd.Text = "新建工单";
            this.tsmiAdd.Click += new System.EventHandler(this.tsmiAdd_Click);
            // 
            // tsmiImport
            // 
            this.tsmiImport.Name = "tsmiImport";
            this.tsmiImport.Size = new System.Drawing.Size(160, 22);
            this.tsmiImport.Text = "导入";
            this.tsmiImport.Click += new System.EventHandler(this.tsmiImport_Click);
            // 
            // tsmiQuery
            // 
            this.tsmiQuery.Name = "tsmiQuery";
            this.tsmiQuery.Size = new System.Drawing.Size(160, 22);
            this.tsmiQuery.Text = "查询工单";
            this.tsmiQuery.Click += new System.EventHandler(this.tsmiQuery_Click);
            // 
            // tsmiDelete
            // 
            this.tsmiDelete.Name = "tsmiDelete";
            this.tsmiDelete.Size = new System.Drawing.Size(160, 22);
            this.tsmiDelete.Text = "删除工单";
            this.tsmiDelete.Click += new System.EventHandler(this.tsmiDelete_Click);
            // 
            // tsmiModifyBatch
            // 
            this.tsmiModifyBatch.Name = "tsmiModifyBatch";
            this.tsmiModifyBatch.Size = new System.Drawing.Size(160, 22);
            this.tsmiModifyBatch.Text = "修改生产批次";
            this.tsmiModifyBatch.Click += new System.EventHandler(this.tsmiModifyBatch_Click);
            // 
            // tsmiSort
            // 
            this.tsmiSort.Name = "tsmiSort";
            this.tsmiSort.Size = new System.Drawing.Size(160, 22);
            this.tsmiSort.Text = "派工顺序调整";
            this.tsmiSort.Click += new System.EventHandler(this.tsmiSort_Click);
            // 
            // tsmiFormulaAndPara
            // 
            this.tsmiFormulaAndPara.Name = "tsmiFormulaAndPara";
            this.tsmiFormulaAndPara.Size = new System.Drawing.Size(160, 22);
            this.tsmiFormulaAndPara.Tag = "FD";
            this.tsmiFormulaAndPara.Text = "查看配方及参数";
            this.tsmiFormulaAndPara.Click += new System.EventHandler(this.tsmiFormulaAndPara_Click);
            // 
            // tsmiEnd
            // 
            this.tsmiEnd.Name = "tsmiEnd";
            this.tsmiEnd.Size = new System.Drawing.Size(160, 22);
            this.tsmiEnd.Text = "工单结案";
            this.tsmiEnd.Click += new System.EventHandler(this.tsmiEnd_Click);
            // 
            // frm_WorkOrder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1008, 649);
            this.Controls.Add(this.dgvWorkOrder);
            this.Name = "frm_WorkOrder";
            this.Text = "工单管理";
            this.Load += new System.EventHandler(this.frm_WorkOrder_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dtLang)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvWorkOrder)).EndInit();
            this.cms_WorkOrder.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView dgvWorkOrder;
        private System.Windows.Forms.ContextMenuStrip cms_WorkOrder;
        private System.Windows.Forms.ToolStripMenuItem tsmiAdd;
        private System.Windows.Forms.ToolStripMenuItem tsmiQuery;
        private System.Windows.Forms.ToolStripMenuItem tsmiDelete;
        private System.Windows.Forms.ToolStripMenuItem tsmiModifyBatch;
        private System.Windows.Forms.ToolStripMenuItem tsmiSort;
        private System.Windows.Forms.ToolStripMenuItem tsmiEnd;
        private System.Windows.Forms.ToolStripMenuItem tsmiFormulaAndPara;
        private System.Windows.Forms.ToolStripMenuItem tsmiImport;
        private System.Windows.Forms.DataGridViewTextBoxColumn id;
        private System.Windows.Forms.DataGridViewTextBoxColumn WorkOrderNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn MachineCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn FormDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn ProductNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn OrderBatchNum;
        private System.Windows.Forms.DataGridViewTextBoxColumn TargetBatchNum;
        private System.Windows.Forms.DataGridViewTextBoxColumn OrderWeight;
        private System.Windows.Forms.DataGridViewTextBoxColumn FinishBatchNum;
        private System.Windows.Forms.DataGridViewTextBoxColumn FinishWeight;
        private System.Windows.Forms.DataGridViewTextBoxColumn RejectsWeight;
        private System.Windows.Forms.DataGridViewTextBoxColumn StartTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn FinishTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn OrderState;
        private System.Windows.Forms.DataGridViewTextBoxColumn CreateTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn UpdateTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn MachineID;
    }
}
