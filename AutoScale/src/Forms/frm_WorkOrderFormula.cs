/*
 * Shows a read-only grid of the formula rows for one work order number, fetched from a
 * business-layer object when the form loads. The constructor stores the number before the controls
 * are built. The Load handler then sets which columns are visible from system settings and machine
 * type, applies the language, and binds the data. Any exception is shown in a message box and sets
 * the dialog result to Cancel.
 */
using AutoScale.Business.Common.SystemClass;
using AutoScale.Forms.frmTemplates;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace AutoScale.Forms
{
    public class frm_WorkOrderFormula : FrmTemp1
    {
        private DataGridView dgvWoFormula;
        private DataGridViewTextBoxColumn ChannelNo;
        private DataGridViewTextBoxColumn MaterialNo;
        private DataGridViewTextBoxColumn MaterialWeight;
        private DataGridViewTextBoxColumn Speed2;
        private DataGridViewTextBoxColumn Speed3;
        private DataGridViewTextBoxColumn Inching;
        private DataGridViewTextBoxColumn DropDiff;
        private DataGridViewTextBoxColumn Tolerance;
        private IContainer components = null;

        string WorkOrderNo = string.Empty;
        public frm_WorkOrderFormula(string _WorkOrderNo)
        {
            WorkOrderNo = _WorkOrderNo;
            InitializeComponent();
        }

        private void frm_WorkOrderFormula_Load(object sender, EventArgs e)
        {
            try
            {
                // In smart mode only the drop column follows the Drop setting, and the speed and
                // inching columns keep their designer default of hidden; otherwise all four are
                // shown.
                if(SysteSetting.SmartMode)
                {
                    if (SysteSetting.Drop) DropDiff.Visible = true; else DropDiff.Visible = false;
                }
                else
                {
                    Speed2.Visible = true; Speed3.Visible = true; Inching.Visible = true; DropDiff.Visible = true;
                }

                // Header units are rewritten after this call, so the (g) to (kg) replacement below
                // acts on the header text it leaves.
                SetLanguage();
                // For function type 3 on machine type 99, only material number, weight and
                // tolerance stay visible, and weight and tolerance switch to kg with four
                // decimals, e.g. 1.5 is shown as 1.5000.
                if (Common.Mtd.FunctionType == 3 && Common.Mtd.MachineType == 99)
                {
                    ChannelNo.Visible = false;
                    Speed2.Visible = false;
                    Speed3.Visible = false;
                    Inching.Visible = false;
                    DropDiff.Visible = false;
                    if (MaterialWeight.HeaderText.Contains("(g)")) MaterialWeight.HeaderText = MaterialWeight.HeaderText.Replace("(g)", "(kg)");
                    if (Tolerance.HeaderText.Contains("(g)")) Tolerance.HeaderText = Tolerance.HeaderText.Replace("(g)", "(kg)");
                    MaterialWeight.DefaultCellStyle.Format = "0.0000";
                    Tolerance.DefaultCellStyle.Format = "0.0000";
                }

                AutoScale.BLL.Forms.B_WorkOrder bll = new AutoScale.BLL.Forms.B_WorkOrder();
                // Turning off auto-generation keeps the grid to the eight designed columns, each
                // matched to the source by DataPropertyName.
                dgvWoFormula.AutoGenerateColumns = false;
                dgvWoFormula.DataSource = bll.GetWorkOrderFormula(WorkOrderNo);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                this.DialogResult = DialogResult.Cancel;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every column is read-only with default format N1, and the speed and inching columns
        /// start hidden.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle materialWeightStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle speed2Style = new DataGridViewCellStyle();
            DataGridViewCellStyle speed3Style = new DataGridViewCellStyle();
            DataGridViewCellStyle inchingStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle dropDiffStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle toleranceStyle = new DataGridViewCellStyle();
            this.dgvWoFormula = new DataGridView();
            this.ChannelNo = new DataGridViewTextBoxColumn();
            this.MaterialNo = new DataGridViewTextBoxColumn();
            this.MaterialWeight = new DataGridViewTextBoxColumn();
            this.Speed2 = new DataGridViewTextBoxColumn();
            this.Speed3 = new DataGridViewTextBoxColumn();
            this.Inching = new DataGridViewTextBoxColumn();
            this.DropDiff = new DataGridViewTextBoxColumn();
            this.Tolerance = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)(this.dtLang)).BeginInit();
            ((ISupportInitialize)(this.dgvWoFormula)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvWoFormula
            // 
            this.dgvWoFormula.AllowUserToAddRows = false;
            this.dgvWoFormula.AllowUserToDeleteRows = false;
            this.dgvWoFormula.AllowUserToResizeRows = false;
            this.dgvWoFormula.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvWoFormula.BackgroundColor = Color.White;
            this.dgvWoFormula.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvWoFormula.Columns.AddRange(new DataGridViewColumn[] {
                this.ChannelNo,
                this.MaterialNo,
                this.MaterialWeight,
                this.Speed2,
                this.Speed3,
                this.Inching,
                this.DropDiff,
                this.Tolerance});
            this.dgvWoFormula.Dock = DockStyle.Fill;
            this.dgvWoFormula.Location = new Point(0, 0);
            this.dgvWoFormula.Name = "dgvWoFormula";
            this.dgvWoFormula.ReadOnly = true;
            this.dgvWoFormula.RowHeadersVisible = false;
            this.dgvWoFormula.RowTemplate.Height = 23;
            this.dgvWoFormula.Size = new Size(676, 476);
            this.dgvWoFormula.TabIndex = 0;
            // 
            // ChannelNo
            // 
            this.ChannelNo.DataPropertyName = "ChannelNo";
            this.ChannelNo.HeaderText = "料桶编号";
            this.ChannelNo.Name = "ChannelNo";
            this.ChannelNo.ReadOnly = true;
            // 
            // MaterialNo
            // 
            this.MaterialNo.DataPropertyName = "MaterialNo";
            this.MaterialNo.HeaderText = "原料编号";
            this.MaterialNo.Name = "MaterialNo";
            this.MaterialNo.ReadOnly = true;
            // 
            // MaterialWeight
            // 
            this.MaterialWeight.DataPropertyName = "MaterialWeight";
            materialWeightStyle.Format = "N1";
            this.MaterialWeight.DefaultCellStyle = materialWeightStyle;
            this.MaterialWeight.HeaderText = "原料重量";
            this.MaterialWeight.Name = "MaterialWeight";
            this.MaterialWeight.ReadOnly = true;
            // 
            // Speed2
            // 
            this.Speed2.DataPropertyName = "Speed2";
            speed2Style.Format = "N1";
            this.Speed2.DefaultCellStyle = speed2Style;
            this.Speed2.HeaderText = "二段速";
            this.Speed2.Name = "Speed2";
            this.Speed2.ReadOnly = true;
            this.Speed2.Visible = false;
            // 
            // Speed3
            // 
            this.Speed3.DataPropertyName = "Speed3";
            speed3Style.Format = "N1";
            this.Speed3.DefaultCellStyle = speed3Style;
            this.Speed3.HeaderText = "三段速";
            this.Speed3.Name = "Speed3";
            this.Speed3.ReadOnly = true;
            this.Speed3.Visible = false;
            // 
            // Inching
            // 
            this.Inching.DataPropertyName = "Inching";
            inchingStyle.Format = "N1";
            this.Inching.DefaultCellStyle = inchingStyle;
            this.Inching.HeaderText = "寸动";
            this.Inching.Name = "Inching";
            this.Inching.ReadOnly = true;
            this.Inching.Visible = false;
            // 
            // DropDiff
            // 
            this.DropDiff.DataPropertyName = "DropDiff";
            dropDiffStyle.Format = "N1";
            this.DropDiff.DefaultCellStyle = dropDiffStyle;
            this.DropDiff.HeaderText = "落差";
            this.DropDiff.Name = "DropDiff";
            this.DropDiff.ReadOnly = true;
            // 
            // Tolerance
            // 
            this.Tolerance.DataPropertyName = "Tolerance";
            toleranceStyle.Format = "N1";
            this.Tolerance.DefaultCellStyle = toleranceStyle;
            this.Tolerance.HeaderText = "超差";
            this.Tolerance.Name = "Tolerance";
            this.Tolerance.ReadOnly = true;
            // 
            // frm_WorkOrderFormula
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(676, 476);
            this.Controls.Add(this.dgvWoFormula);
            this.Name = "frm_WorkOrderFormula";
            this.Text = "工单配方及参数";
            this.Load += new EventHandler(this.frm_WorkOrderFormula_Load);
            ((ISupportInitialize)(this.dtLang)).EndInit();
            ((ISupportInitialize)(this.dgvWoFormula)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
