/*
 * Shows the automatic check-scale record table in a ReportViewer using a local RDLC file. On Load
 * it points the viewer at the report and binds the table passed to the constructor. It then sets
 * BU, machine and user parameters from Common.Mtd and applies word-bank texts for this form. Last,
 * it switches to print layout at 100% zoom and renders.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using AutoScale.BLL;

namespace AutoScale.Forms.ReportsForms
{
    public class frm_Rpt_RdlcAutoCheckScaleRecord : Form 
    {
        DataTable dtRecord;

        private ReportViewer reportViewer1;
        private IContainer components = null;

        public frm_Rpt_RdlcAutoCheckScaleRecord()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The table is stored before InitializeComponent; the parameterless constructor leaves
        /// dtRecord null.
        /// </summary>
        public frm_Rpt_RdlcAutoCheckScaleRecord(DataTable dt)
        {
            dtRecord = dt;

            InitializeComponent();
        }

        private void frm_Rpt_RdlcAutoCheckScaleRecord_Load(object sender, EventArgs e)
        {


            try
            {
                // The .rdlc file is read from a Forms\Reports folder under the executable's
                // directory.
                this.reportViewer1.LocalReport.ReportPath = Application.StartupPath + "\\Forms\\Reports\\AutoCheckScaleRecord.rdlc";
                this.reportViewer1.LocalReport.DataSources.Clear();

                // This name must match the dataset name declared inside the RDLC.
                this.reportViewer1.LocalReport.DataSources.Add(new ReportDataSource("AutoCheckScaleRecord", dtRecord));
                this.reportViewer1.LocalReport.SetParameters(new ReportParameter("BUCode", Common.Mtd.BU_Code));
                this.reportViewer1.LocalReport.SetParameters(new ReportParameter("MachineID", Common.Mtd.MachineID));
                this.reportViewer1.LocalReport.SetParameters(new ReportParameter("LoginUser", Common.Mtd.UserName));



                B_WordBank bw = new B_WordBank();
                DataTable dt =  bw.GetMultiLanguageWords(this.Name);
                if (dt != null)
                {
                    foreach (DataRow dr in dt.Rows)
                    {

                        // A row keyed by the form's own Name supplies the window title and is not
                        // passed to the report. Every other row becomes a report parameter named
                        // by its ControlName.
                        if (dr["ControlName"].ToString() == this.Name) 
                        {
                            this.Text = dr["ControlText"].ToString();
                            continue;
                        }
                        ReportParameter rp = new ReportParameter(dr["ControlName"].ToString(), dr["ControlText"].ToString());
                        this.reportViewer1.LocalReport.SetParameters(rp);

                    }
                }


                this.reportViewer1.SetDisplayMode(DisplayMode.PrintLayout); //打印布局输出
                this.reportViewer1.ZoomMode = ZoomMode.Percent;
                this.reportViewer1.ZoomPercent = 100;
                this.reportViewer1.RefreshReport();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            // This call runs even after a caught exception, so the viewer still renders with
            // whatever was set up before the failure.
            this.reportViewer1.RefreshReport();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.reportViewer1 = new ReportViewer();
            this.SuspendLayout();
            // 
            // reportViewer1
            // 
            this.reportViewer1.Dock = DockStyle.Fill;
            this.reportViewer1.Location = new Point(0, 0);
            this.reportViewer1.Name = "reportViewer1";
            this.reportViewer1.Size = new Size(692, 586);
            this.reportViewer1.TabIndex = 1;
            // 
            // frm_Rpt_RdlcAutoCheckScaleRecord
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(692, 586);
            this.Controls.Add(this.reportViewer1);
            this.Name = "frm_Rpt_RdlcAutoCheckScaleRecord";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "frm_Rpt_RdlcAutoCheckScaleRecord";
            this.WindowState = FormWindowState.Maximized;
            this.Load += new EventHandler(this.frm_Rpt_RdlcAutoCheckScaleRecord_Load);
            this.ResumeLayout(false);
        }

    }
}
