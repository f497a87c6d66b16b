/*
 * Work-order batch report: takes weighing-record, alarm and trace-back tables plus a parameter
 * model, and feeds them to WorkOrderBatch.rdlc as three datasets. Word-bank texts under
 * "rdlc_Batch" become report parameters, except the Yes and No entries. Those label each weighing
 * record's IsError flag in an added IsErrorText column instead. Each public property of the model
 * that has a non-empty value also becomes a parameter. Loading failures appear in a message box
 * rather than propagating.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using Microsoft.Reporting.WinForms;
using AutoScale.Model;
using AutoScale.BLL;

namespace AutoScale.Forms
{
    public class frm_Rpt_RdlcBatch : Form
    {
        private ReportViewer reportViewer1;

        DataTable dtWeighingRecord = null;
        DataTable dtAlarm = null;
        DataTable dtTraceBack = null;

        RdlcParametersBatchModel rdlcParameters = null;

        /// <summary>
        /// Created with the form and queried once during Load.
        /// </summary>
        B_WordBank bw = new B_WordBank();

        private IContainer components = null;

        public frm_Rpt_RdlcBatch()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The fields are filled after InitializeComponent; Load only reads them later, when the
        /// form is shown.
        /// </summary>
        public frm_Rpt_RdlcBatch(DataTable pDtWeighingRecord, DataTable pDtAlarm, DataTable pDtTraceBack, RdlcParametersBatchModel pRdlcParameters)
        {
            InitializeComponent();
            dtWeighingRecord = pDtWeighingRecord;
            dtAlarm = pDtAlarm;
            dtTraceBack = pDtTraceBack;
            rdlcParameters = pRdlcParameters;

        }

        private void frm_Rpt_WorkOrderBatchWeighingRecord_Load(object sender, EventArgs e)
        {
            try
            {
                this.reportViewer1.LocalReport.ReportPath = Application.StartupPath + "/Forms/Reports/WorkOrderBatch.rdlc";
                this.reportViewer1.LocalReport.DataSources.Clear();

                // Fallback labels, used when the word bank has no Yes or No row.
                string strHegeName = "是";
                string strBuhegeName = "否";

                var dt = bw.GetMultiLanguageWords("rdlc_Batch");
                if (dt != null)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        // Keys are compared after Trim, so padded ControlName values still match
                        // Yes and No.
                        if (dr["ControlName"].ToString().Trim() == "Yes")
                        {
                            strHegeName = dr["ControlText"].ToString();
                        }
                        else if (dr["ControlName"].ToString().Trim() == "No")
                        {
                            strBuhegeName = dr["ControlText"].ToString();
                        }
                        else
                        {
                            ReportParameter rp = new ReportParameter(dr["ControlName"].ToString(), dr["ControlText"].ToString());
                            this.reportViewer1.LocalReport.SetParameters(rp);
                        }
                    }
                }


                // A null or empty table is skipped, and the column is only added when there are
                // rows to label.
                if (dtWeighingRecord != null && dtWeighingRecord.Rows.Count > 0)
                {
                    if (!dtWeighingRecord.Columns.Contains("IsErrorText"))
                    {
                        dtWeighingRecord.Columns.Add("IsErrorText");
                    }
                    foreach (DataRow dr in dtWeighingRecord.Rows)
                    {
                        // "1" gets the Yes text and "0" the No text. Any other value, including
                        // DBNull, leaves IsErrorText unset for that row.
                        if (dr["IsError"].ToString() == "1")
                        {
                            dr["IsErrorText"] = strHegeName;
                        }
                        else if(dr["IsError"].ToString() == "0")
                        {
                            dr["IsErrorText"] = strBuhegeName;
                        }
                    }

                }


                // Names must match the three datasets in the RDLC; each table is registered even
                // when it is null.
                this.reportViewer1.LocalReport.DataSources.Add(new ReportDataSource("WeighingRecord", dtWeighingRecord));
                this.reportViewer1.LocalReport.DataSources.Add(new ReportDataSource("Alarm", dtAlarm));
                this.reportViewer1.LocalReport.DataSources.Add(new ReportDataSource("TraceBack", dtTraceBack));


                this.reportViewer1.SetDisplayMode(DisplayMode.PrintLayout); //打印布局输出
                this.reportViewer1.ZoomMode = ZoomMode.Percent;
                this.reportViewer1.ZoomPercent = 100;


                // Each public property of the model is read through reflection and sent as a
                // parameter of the same name. With the parameterless constructor rdlcParameters is
                // null, and GetType throws into the catch below.
                Type t = rdlcParameters.GetType();
                object o = null;
                string str = "";
                string pname = "";
                ReportParameter rpt = null;
                foreach (PropertyInfo p in t.GetProperties())
                {
                    o = p.GetValue(rdlcParameters, null);
                    pname = p.Name;
                    str = o == null ? "" : o.ToString();
                    // Null or empty values are skipped, so this code does not set those
                    // parameters.
                    if (str != "")
                    {
                        rpt = new ReportParameter(pname, str);
                        reportViewer1.LocalReport.SetParameters(rpt);
                    }
                }
                this.reportViewer1.RefreshReport();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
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
            this.reportViewer1.Size = new Size(858, 558);
            this.reportViewer1.TabIndex = 0;
            // 
            // frm_Rpt_RdlcBatch
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(858, 558);
            this.Controls.Add(this.reportViewer1);
            this.Name = "frm_Rpt_RdlcWorkOrder";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "工单报表";
            this.WindowState = FormWindowState.Maximized;
            this.Load += new EventHandler(this.frm_Rpt_WorkOrderBatchWeighingRecord_Load);
            this.ResumeLayout(false);
        }
    }
}
