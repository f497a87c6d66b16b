namespace AutoScale.Forms.ReportsForms
{
    partial class frm_Rpt_DataAnalyse
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.Panel panelChart;
        private System.Windows.Forms.Button btnExportImg;
        private System.Windows.Forms.Button btnQuery;
        private System.Windows.Forms.DateTimePicker dtpFinishTime;
        private System.Windows.Forms.Label lblFinishTime;
        private System.Windows.Forms.DateTimePicker dtpStartTime;
        private System.Windows.Forms.Label lblStartTime;
        private System.Windows.Forms.Label lblDataAnalyse;
        private System.Windows.Forms.CheckBox chkShowZero;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tpCropHour;
        private System.Windows.Forms.TabPage tpCropDay;
        private System.Windows.Forms.TabPage tpMaterialUseAnalyse;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartCropHour;
        private System.Windows.Forms.DataGridView dgvCropHour;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartCropDay;
        private System.Windows.Forms.DataGridView dgvCropDay;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartMaterialUseAnalyse;
        private System.Windows.Forms.DataGridView dgvMaterialUseAnalyse;
        private System.Windows.Forms.DataGridViewTextBoxColumn MaterialNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn Weight;
        private System.Windows.Forms.DataGridViewTextBoxColumn Percent;
        private System.Windows.Forms.DataGridViewTextBoxColumn Hour;
        private System.Windows.Forms.DataGridViewTextBoxColumn Crop;
        private System.Windows.Forms.DataGridViewTextBoxColumn Date;
        private System.Windows.Forms.DataGridViewTextBoxColumn CropDay;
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

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend2 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series2 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea3 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend3 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series3 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.panelTop = new System.Windows.Forms.Panel();
            this.chkShowZero = new System.Windows.Forms.CheckBox();
            this.btnExportImg = new System.Windows.Forms.Button();
            this.btnQuery = new System.Windows.Forms.Button();
            this.dtpFinishTime = new System.Windows.Forms.DateTimePicker();
            this.lblFinishTime = new System.Windows.Forms.Label();
            this.dtpStartTime = new System.Windows.Forms.DateTimePicker();
            this.lblStartTime = new System.Windows.Forms.Label();
            this.lblDataAnalyse = new System.Windows.Forms.Label();
            this.panelChart = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpCropHour = new System.Windows.Forms.TabPage();
            this.chartCropHour = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.dgvCropHour = new System.Windows.Forms.DataGridView();
            this.Hour = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Crop = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tpCropDay = new System.Windows.Forms.TabPage();
            this.chartCropDay = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.dgvCropDay = new System.Windows.Forms.DataGridView();
            this.Date = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CropDay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tpMaterialUseAnalyse = new System.Windows.Forms.TabPage();
            this.chartMaterialUseAnalyse = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.dgvMaterialUseAnalyse = new System.Windows.Forms.DataGridView();
            this.MaterialNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Weight = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Percent = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dtLang)).BeginInit();
            this.panelTop.SuspendLayout();
            this.panelChart.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tpCropHour.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartCropHour)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCropHour)).BeginInit();
            this.tpCropDay.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartCropDay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCropDay)).BeginInit();
            this.tpMaterialUseAnalyse.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartMaterialUseAnalyse)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMaterialUseAnalyse)).BeginInit();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.chkShowZero);
            this.panelTop.Controls.Add(this.btnExportImg);
            this.panelTop.Controls.Add(this.btnQuery);
            this.panelTop.Controls.Add(this.dtpFinishTime);
            this.panelTop.Controls.Add(this.lblFinishTime);
            this.panelTop.Controls.Add(this.dtpStartTime);
            this.panelTop.Controls.Add(this.lblStartTime);
            this.panelTop.Controls.Add(this.lblDataAnalyse);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(1071, 81);
            this.panelTop.TabIndex = 1;
            // 
            // chkShowZero
            // 
            this.chkShowZero.Checked = true;
            this.chkShowZero.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkShowZero.Location = new System.Drawing.Point(276, 50);
            this.chkShowZero.Name = "chkShowZero";
            this.chkShowZero.Size = new System.Drawing.Size(181, 16);
            this.chkShowZero.TabIndex = 7;
            this.chkShowZero.Text = "显示0值的时间点";
            this.chkShowZero.UseVisualStyleBackColor = true;
            this.chkShowZero.CheckedChanged += new System.EventHandler(this.chkShowZero_CheckedChanged);
            // 
            // btnExportImg
            // 
            this.btnExportImg.Location = new System.Drawing.Point(853, 46);
            this.btnExportImg.Name = "btnExportImg";
            this.btnExportImg.Size = new System.Drawing.Size(112, 23);
            this.btnExportImg.TabIndex = 6;
            this.btnExportImg.Text = "导出图片";
            this.btnExportImg.UseVisualStyleBackColor = true;
            this.btnExportImg.Click += new System.EventHandler(this.btnExportImg_Click);
            // 
            // btnQuery
            // 
            this.btnQuery.Location = new System.Drawing.Point(853, 17);
            this.btnQuery.Name = "btnQuery";
            this.btnQuery.Size = new System.Drawing.Size(112, 23);
            this.btnQuery.TabIndex = 5;
            this.btnQuery.Text = "查询";
            this.btnQuery.UseVisualStyleBackColor = true;
            this.btnQuery.Click += new System.EventHandler(this.btnQuery_Click);
            // 
            // dtpFinishTime
            // 
            this.dtpFinishTime.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            this.dtpFinishTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpFinishTime.Location = new System.Drawing.Point(639, 18);
            this.dtpFinishTime.Name = "dtpFinishTime";
            this.dtpFinishTime.Size = new System.Drawing.Size(152, 21);
            this.dtpFinishTime.TabIndex = 4;
            // 
            // lblFinishTime
            // 
            this.lblFinishTime.Location = new System.Drawing.Point(511, 22);
            this.lblFinishTime.Name = "lblFinishTime";
            this.lblFinishTime.Size = new System.Drawing.Size(126, 12);
            this.lblFinishTime.TabIndex = 3;
            this.lblFinishTime.Text = "截止时间";
            this.lblFinishTime.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // dtpStartTime
            // 
            this.dtpStartTime.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            this.dtpStartTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpStartTime.Location = new System.Drawing.Point(333, 18);
            this.dtpStartTime.Name = "dtpStartTime";
            this.dtpStartTime.Size = new System.Drawing.Size(152, 21);
            this.dtpStartTime.TabIndex = 2;
            // 
            // lblStartTime
            // 
            this.lblStartTime.Location = new System.Drawing.Point(201, 22);
            this.lblStartTime.Name = "lblStartTime";
            this.lblStartTime.Size = new System.Drawing.Size(126, 12);
            this.lblStartTime.TabIndex = 1;
            this.lblStartTime.Text = "开始时间";
            this.lblStartTime.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblDataAnalyse
            // 
            this.lblDataAnalyse.Font = new System.Drawing.Font("宋体", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblDataAnalyse.ForeColor = System.Drawing.Color.Blue;
            this.lblDataAnalyse.Location = new System.Drawing.Point(12, 32);
            this.lblDataAnalyse.Name = "lblDataAnalyse";
            this.lblDataAnalyse.Size = new System.Drawing.Size(177, 22);
            this.lblDataAnalyse.TabIndex = 0;
            this.lblDataAnalyse.Text = "数据分析";
            // 
            // panelChart
            // 
            this.panelChart.Controls.Add(this.tabControl1);
            this.panelChart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelChart.Location = new System.Drawing.Point(0, 81);
            this.panelChart.Name = "panelChart";
            this.panelChart.Size = new System.Drawing.Size(1071, 578);
            this.panelChart.TabIndex = 2;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tpCropHour);
            this.tabControl1.Controls.Add(this.tpCropDay);
            this.tabControl1.Controls.Add(this.tpMaterialUseAnalyse);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1071, 578);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tpCropHour
            // 
            this.tpCropHour.Controls.Add(this.chartCropHour);
            this.tpCropHour.Controls.Add(this.dgvCropHour);
            this.tpCropHour.Location = new System.Drawing.Point(4, 22);
            this.tpCropHour.Name = "tpCropHour";
            this.tpCropHour.Padding = new System.Windows.Forms.Padding(3);
            this.tpCropHour.Size = new System.Drawing.Size(1063, 552);
            this.tpCropHour.TabIndex = 0;
            this.tpCropHour.Text = "产量统计（小时）";
            this.tpCropHour.UseVisualStyleBackColor = true;
            // 
            // chartCropHour
            // 
            chartArea1.Name = "ChartArea1";
            this.chartCropHour.ChartAreas.Add(chartArea1);
            this.chartCropHour.Dock = System.Windows.Forms.DockStyle.Fill;
            legend1.Name = "Legend1";
            this.chartCropHour.Legends.Add(legend1);
            this.chartCropHour.Location = new System.Drawing.Point(3, 3);
            this.chartCropHour.Name = "chartCropHour";
            series1.ChartArea = "ChartArea1";
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            this.chartCropHour.Series.Add(series1);
            this.chartCropHour.Size = new System.Drawing.Size(783, 546);
            this.chartCropHour.TabIndex = 2;
            this.chartCropHour.Text = "chart1";
            // 
            // dgvCropHour
            // 
            this.dgvCropHour.AllowUserToAddRows = false;
            this.dgvCropHour.BackgroundColor = System.Drawing.Color.White;
            this.dgvCropHour.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvCropHour.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Hour,
            this.Crop});
            this.dgvCropHour.Dock = System.Windows.Forms.DockStyle.Right;
            this.dgvCropHour.Location = new System.Drawing.Point(786, 3);
            this.dgvCropHour.Name = "dgvCropHour";
            this.dgvCropHour.RowTemplate.Height = 23;
            this.dgvCropHour.Size = new System.Drawing.Size(274, 546);
            this.dgvCropHour.TabIndex = 0;
            // 
            // Hour
            // 
            this.Hour.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Hour.DataPropertyName = "Date";
            this.Hour.HeaderText = "时间(小时)";
            this.Hour.Name = "Hour";
            this.Hour.Width = 130;
            // 
            // Crop
            // 
            this.Crop.DataPropertyName = "Weight";
            this.Crop.HeaderText = "产量(kg)";
            this.Crop.Name = "Crop";
            // 
            // tpCropDay
            // 
            this.tpCropDay.Controls.Add(this.chartCropDay);
            this.tpCropDay.Controls.Add(this.dgvCropDay);
            this.tpCropDay.Location = new System.Drawing.Point(4, 22);
            this.tpCropDay.Name = "tpCropDay";
            this.tpCropDay.Padding = new System.Windows.Forms.Padding(3);
            this.tpCropDay.Size = new System.Drawing.Size(1063, 552);
            this.tpCropDay.TabIndex = 1;
            this.tpCropDay.Text = "产量统计（天）";
            this.tpCropDay.UseVisualStyleBackColor = true;
            // 
            // chartCropDay
            // 
            chartArea2.Name = "ChartArea1";
            this.chartCropDay.ChartAreas.Add(chartArea2);
            this.chartCropDay.Dock = System.Windows.Forms.DockStyle.Fill;
            legend2.Name = "Legend1";
            this.chartCropDay.Legends.Add(legend2);
            this.chartCropDay.Location = new System.Drawing.Point(3, 3);
            this.chartCropDay.Name = "chartCropDay";
            series2.ChartArea = "ChartArea1";
            series2.Legend = "Legend1";
            series2.Name = "Series1";
            this.chartCropDay.Series.Add(series2);
            this.chartCropDay.Size = new System.Drawing.Size(784, 546);
            this.chartCropDay.TabIndex = 2;
            this.chartCropDay.Text = "chart1";
            // 
            // dgvCropDay
            // 
            this.dgvCropDay.AllowUserToAddRows = false;
            this.dgvCropDay.BackgroundColor = System.Drawing.Color.White;
            this.dgvCropDay.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvCropDay.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Date,
            this.CropDay});
            this.dgvCropDay.Dock = System.Windows.Forms.DockStyle.Right;
            this.dgvCropDay.Location = new System.Drawing.Point(787, 3);
            this.dgvCropDay.Name = "dgvCropDay";
            this.dgvCropDay.RowTemplate.Height = 23;
            this.dgvCropDay.Size = new System.Drawing.Size(273, 546);
            this.dgvCropDay.TabIndex = 1;
            // 
            // Date
            // 
            this.Date.DataPropertyName = "Date";
            this.Date.HeaderText = "日期";
            this.Date.Name = "Date";
            // 
            // CropDay
            // 
            this.CropDay.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.CropDay.DataPropertyName = "Weight";
            this.CropDay.HeaderText = "产量(kg)";
            this.CropDay.Name = "CropDay";
            this.CropDay.Width = 130;
            // 
            // tpMaterialUseAnalyse
            // 
            this.tpMaterialUseAnalyse.Controls.Add(this.chartMaterialUseAnalyse);
            this.tpMaterialUseAnalyse.Controls.Add(this.dgvMaterialUseAnalyse);
            this.tpMaterialUseAnalyse.Location = new System.Drawing.Point(4, 22);
            this.tpMaterialUseAnalyse.Name = "tpMaterialUseAnalyse";
            this.tpMaterialUseAnalyse.Padding = new System.Windows.Forms.Padding(3);
            this.tpMaterialUseAnalyse.Size = new System.Drawing.Size(1063, 552);
            this.tpMaterialUseAnalyse.TabIndex = 2;
            this.tpMaterialUseAnalyse.Text = "原料耗用分析";
            this.tpMaterialUseAnalyse.UseVisualStyleBackColor = true;
            // 
            // chartMaterialUseAnalyse
            // 
            chartArea3.Name = "ChartArea1";
            this.chartMaterialUseAnalyse.ChartAreas.Add(chartArea3);
            this.chartMaterialUseAnalyse.Dock = System.Windows.Forms.DockStyle.Fill;
            legend3.Name = "Legend1";
            this.chartMaterialUseAnalyse.Legends.Add(legend3);
            this.chartMaterialUseAnalyse.Location = new System.Drawing.Point(3, 3);
            this.chartMaterialUseAnalyse.Name = "chartMaterialUseAnalyse";
            series3.ChartArea = "ChartArea1";
            series3.Legend = "Legend1";
            series3.Name = "Series1";
            this.chartMaterialUseAnalyse.Series.Add(series3);
            this.chartMaterialUseAnalyse.Size = new System.Drawing.Size(740, 546);
            this.chartMaterialUseAnalyse.TabIndex = 2;
            this.chartMaterialUseAnalyse.Text = "chart1";
            // 
            // dgvMaterialUseAnalyse
            // 
            this.dgvMaterialUseAnalyse.AllowUserToAddRows = false;
            this.dgvMaterialUseAnalyse.BackgroundColor = System.Drawing.Color.White;
            this.dgvMaterialUseAnalyse.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvMaterialUseAnalyse.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.MaterialNo,
            this.Weight,
            this.Percent});
            this.dgvMaterialUseAnalyse.Dock = System.Windows.Forms.DockStyle.Right;
            this.dgvMaterialUseAnalyse.Location = new System.Drawing.Point(743, 3);
            this.dgvMaterialUseAnalyse.Name = "dgvMaterialUseAnalyse";
            this.dgvMaterialUseAnalyse.RowTemplate.Height = 23;
            this.dgvMaterialUseAnalyse.Size = new System.Drawing.Size(317, 546);
            this.dgvMaterialUseAnalyse.TabIndex = 1;
            // 
            // MaterialNo
            // 
            this.MaterialNo.DataPropertyName = "MaterialNo";
            this.MaterialNo.HeaderText = "原料编号";
            this.MaterialNo.Name = "MaterialNo";
            // 
            // Weight
            // 
            this.Weight.DataPropertyName = "Weight";
            this.Weight.HeaderText = "用量(kg)";
            this.Weight.Name = "Weight";
            // 
            // Percent
            // 
            this.Percent.DataPropertyName = "Percent";
            this.Percent.HeaderText = "百分比(%)";
            this.Percent.Name = "Percent";
            // 
            // frm_Rpt_DataAnalyse
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1071, 659);
            this.Controls.Add(this.panelChart);
            this.Controls.Add(this.panelTop);
            this.Name = "frm_Rpt_DataAnalyse";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "数据分析";
            this.Load += new System.EventHandler(this.frmDataAnalyse_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dtLang)).EndInit();
            this.panelTop.ResumeLayout(false);
            this.panelChart.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tpCropHour.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chartCropHour)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCropHour)).EndInit();
            this.tpCropDay.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chartCropDay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCropDay)).EndInit();
            this.tpMaterialUseAnalyse.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chartMaterialUseAnalyse)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMaterialUseAnalyse)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
