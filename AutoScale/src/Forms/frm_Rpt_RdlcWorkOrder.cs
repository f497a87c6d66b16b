/*
 * Work-order report form: binds a work-order table and a formula table to WorkOrder.rdlc. It sets
 * report parameters first from each non-empty public property of a parameter model, then from
 * every word-bank row under "rdlc_WorkOrder". Everything runs in the Load handler, and any
 * exception is shown in a message box.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using AutoScale.Model;
using System.Reflection;
using AutoScale.BLL;

namespace AutoScale.Forms
{
    public class frm_Rpt_RdlcWorkOrder  : Form 
    {
        private ReportViewer reportViewer1;

        DataTable dtWorkOrder = null;
        DataTable dtFormula = null;

        RdlcParametersWOModel rdlcParameters = null;

        B_WordBank bw = new B_WordBank();

        private IContainer components = null;

        public frm_Rpt_RdlcWorkOrder()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The data arrives here and is used only when Load fires.
        /// </summary>
        public frm_Rpt_RdlcWorkOrder(DataTable pDtWorkOrder, DataTable pDtFormula, RdlcParametersWOModel pRdlcParameters)
        {
            InitializeComponent();
            dtWorkOrder = pDtWorkOrder;
            dtFormula = pDtFormula;
            rdlcParameters = pRdlcParameters;
        }

        private void frm_Rpt_WorkOrderBatchWeighingRecord_Load(object sender, EventArgs e)
        {
            try
            {
                // The report path uses forward slashes under the executable's startup folder.
                this.reportViewer1.LocalReport.ReportPath = Application.StartupPath + "/Forms/Reports/WorkOrder.rdlc";
                this.reportViewer1.LocalReport.DataSources.Clear();

                // These two names must match the datasets declared in WorkOrder.rdlc.
                this.reportViewer1.LocalReport.DataSources.Add(new ReportDataSource("WorkOrder", dtWorkOrder));
                this.reportViewer1.LocalReport.DataSources.Add(new ReportDataSource("Formula", dtFormula));


                this.reportViewer1.SetDisplayMode(DisplayMode.PrintLayout); //打印布局输出
                this.reportViewer1.ZoomMode = ZoomMode.Percent;
                this.reportViewer1.ZoomPercent = 100;

                // Reflection: a property Foo with value "X" becomes report parameter Foo = "X";
                // properties that are null or give an empty string are skipped.
                Type t = rdlcParameters.GetType();
                object o = null;
                string str = "";
                string pname  ="";
                ReportParameter rp = null;
                foreach (PropertyInfo p in t.GetProperties()) {
                    o = p.GetValue(rdlcParameters, null);
                    pname = p.Name;
                    str = o == null?"":o.ToString();
                    if (str != "")
                    {
                        rp = new ReportParameter(pname, str);
                        reportViewer1.LocalReport.SetParameters(rp);
                    }
                }


                // These are set after the model's properties, so a word-bank row sharing a
                // property's name is the value that remains. Unlike the other report forms, no row
                // is treated as the window title.
                var dt = bw.GetMultiLanguageWords("rdlc_WorkOrder");
                if (dt != null)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        ReportParameter rp2 = new ReportParameter(dr["ControlName"].ToString(), dr["ControlText"].ToString());
                        this.reportViewer1.LocalReport.SetParameters(rp2);
                    }
                }




                this.reportViewer1.RefreshReport();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// components is never assigned in this class, so base.Dispose releases the viewer and the
        /// form.
        /// </summary>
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
            // frm_Rpt_RdlcWorkOrder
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
