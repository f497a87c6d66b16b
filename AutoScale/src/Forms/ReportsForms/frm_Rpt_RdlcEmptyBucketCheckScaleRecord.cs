/*
 * Shows the empty-bucket check-scale record table in a ReportViewer backed by
 * EmptyBucketCheckScaleRecord.rdlc. Loading follows a set order: report path, dataset, the BU,
 * machine and user parameters from Common.Mtd, then word-bank texts looked up by this form's Name,
 * and finally print layout and rendering. Any exception during setup is shown in a message box,
 * not thrown.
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
    public class frm_Rpt_RdlcEmptyBucketCheckScaleRecord : Form
    {
        /// <summary>
        /// Rows for the report's single dataset; only the table-taking constructor sets this field.
        /// </summary>
        DataTable dtRecord;

        private ReportViewer reportViewer1;
        private IContainer components = null;

        public frm_Rpt_RdlcEmptyBucketCheckScaleRecord()
        {
            InitializeComponent();
        }

        public frm_Rpt_RdlcEmptyBucketCheckScaleRecord(DataTable dt)
        {
            dtRecord = dt;
            InitializeComponent();
        }

        private void frm_Rpt_RdlcEmptyBucketCheckScaleRecord_Load(object sender, EventArgs e)
        {
            try
            {
                // The path is built from the executable's startup folder, so the .rdlc must ship
                // under Forms\Reports there.
                this.reportViewer1.LocalReport.ReportPath = Application.StartupPath + "\\Forms\\Reports\\EmptyBucketCheckScaleRecord.rdlc";
                this.reportViewer1.LocalReport.DataSources.Clear();

                // The dataset name has to equal the one defined in the RDLC for the table to reach
                // the report.
                this.reportViewer1.LocalReport.DataSources.Add(new ReportDataSource("EmptyBucketCheckScaleRecord", dtRecord));
                this.reportViewer1.LocalReport.SetParameters(new ReportParameter("BUCode", Common.Mtd.BU_Code));
                this.reportViewer1.LocalReport.SetParameters(new ReportParameter("MachineID", Common.Mtd.MachineID));
                this.reportViewer1.LocalReport.SetParameters(new ReportParameter("LoginUser", Common.Mtd.UserName));



                B_WordBank bw = new B_WordBank();
                DataTable dt =  bw.GetMultiLanguageWords(this.Name);
                if (dt != null)
                {
                    foreach (DataRow dr in dt.Rows)
                    {

                        // The word-bank row named after this form sets the window title, and
                        // continue keeps it out of the report parameters.
                        if (dr["ControlName"].ToString() == this.Name) 
                        {
                            this.Text = dr["ControlText"].ToString();
                            continue;
                        }
                        ReportParameter rp = new ReportParameter(dr["ControlName"].ToString(), dr["ControlText"].ToString());
                        this.reportViewer1.LocalReport.SetParameters(rp);

                    }
                }


                // The report is shown as its printed pages at actual size.
                this.reportViewer1.SetDisplayMode(DisplayMode.PrintLayout); //打印布局输出
                this.reportViewer1.ZoomMode = ZoomMode.Percent;
                this.reportViewer1.ZoomPercent = 100;
                this.reportViewer1.RefreshReport();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            // This runs whether or not setup threw, after the message box has been closed.
            this.reportViewer1.RefreshReport();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // components is never assigned in this class, so only base.Dispose does real work.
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
            this.reportViewer1.TabIndex = 0;
            // 
            // frm_Rpt_RdlcEmptyBucketCheckScaleRecord
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(692, 586);
            this.Controls.Add(this.reportViewer1);
            this.Name = "frm_Rpt_RdlcEmptyBucketCheckScaleRecord";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "frm_Rpt_RdlcEmptyBucketCheckScaleRecord";
            this.WindowState = FormWindowState.Maximized;
            this.Load += new EventHandler(this.frm_Rpt_RdlcEmptyBucketCheckScaleRecord_Load);
            this.ResumeLayout(false);
        }
        
    }
}
