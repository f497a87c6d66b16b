/*
 * Looks up weighing records by work order, formula code and time range, shows them in a read-only
 * grid, and reprints barcode labels for the selected row. On load, the date-range combo is bound
 * and the label printer template is chosen. Picking a range sets both pickers and runs the query.
 * The query runs on a Task and fills dtRpt, then binds the grid on the UI thread. Printing reads
 * the first selected row's cells and sends them to the printer once per requested copy.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using AutoScale.BarcodePrint;
using AutoScale.Business.Common;
using SystemClass = AutoScale.Business.Common.SystemClass;
using AutoScale.BLL.Forms;
using AutoScale.BLL;
using AutoScale.Forms.frmTemplates;
using System.Threading.Tasks;

namespace AutoScale.Forms
{
    public partial class frm_PrintBarcode : FrmTemp1
    {
        /// <summary>
        /// Created in Load and used by btnPrint_Click, so printing depends on Load having run
        /// first.
        /// </summary>
        Printer barcodePrinter;
        /// <summary>
        /// Replaced by each query result. The background task writes it, and the grid is then bound
        /// to it inside Invoke.
        /// </summary>
        DataTable dtRpt = new DataTable();
        B_Rpt_WeighingRecord br = new B_Rpt_WeighingRecord();
        public frm_PrintBarcode()
        {
            InitializeComponent();
        }

        private void frm_PrintBarcode_Load(object sender, EventArgs e)
        {
            bindCB();
            SetLanguage();
            // The 2D template is used only when barcode creation is on and the uppercased factory
            // code matches Common.Mtd.FactoryCode2DBarcode.
            if (SystemClass.SysteSetting.CreateBarcode && SystemClass.SysteSetting.FactoryCode.ToUpper() == Common.Mtd.FactoryCode2DBarcode)
                barcodePrinter = new Printer("MMicroScale012DBarcode");
            else
                barcodePrinter = new Printer("MMicroScale01");
        }
        void bindCB()
        {
            try
            {
                B_WordBank bw = new B_WordBank();
                this.cbDateRange.DisplayMember = "WordName";
                this.cbDateRange.ValueMember = "WordCode";
                // WordCode values of the DateRange entries are later parsed as integer day counts
                // in cbDateRange_SelectedIndexChanged.
                DataTable dt = bw.GetWords("DateRange", 3, null);
                this.cbDateRange.DataSource = dt;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void btnQuery_Click(object sender, EventArgs e)
        {
            // Stays disabled until the results are bound inside Invoke below, so queries cannot
            // overlap.
            btnQuery.Enabled = false;
            // Filter values are read here, on the UI thread before the task starts, so one query
            // uses a single snapshot of the inputs.
            string sWo = txtWorkOrderNo.Text.Trim();
            DateTime? sDtf = dtpFrom.Value;
            DateTime? sDtt = dtpTo.Value;
            string sFc = txtFormulaCode.Text.Trim();
            Task myTask = new Task(delegate
            {
                try
                {
                    // The waiting box receives the delegate that fills dtRpt, and the grid update
                    // follows it.
                    frmWaitingBox wb = new frmWaitingBox((obj, args) =>
                    {
                        {
                            dtRpt = br.GetPrintBarcode(sWo, sDtf, sDtt, sFc);
                        }
                    });
                    // The task runs off the UI thread, so grid and button changes are marshalled
                    // through Invoke.
                    dgvWeighing.Invoke(new Action(() =>
                    {
                        // Clearing DataSource and turning off AutoGenerateColumns makes the rebind
                        // reuse the designer columns, matched by DataPropertyName, instead of
                        // adding generated ones.
                        this.dgvWeighing.DataSource = null;
                        this.dgvWeighing.AutoGenerateColumns = false;
                        this.dgvWeighing.DataSource = dtRpt;
                        SetLanguage();
                        btnQuery.Enabled = true;
                    }));
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.From上上倒);
                }
            });
            myTask.Start();
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            try
            {
                int iPages = 0;
                // Text that is not a number only selects the box for re-entry. A count of 0
                // parses, writes the log line, and prints nothing.
                if (int.TryParse(txtPages.Text, out iPages))
                {
                    if (dgvWeighing.SelectedRows.Count > 0)
                    {
                        // Only the first selected row is used, and its cells are looked up by
                        // column Name, including the hidden ProductNo.
                        string barcode = dgvWeighing.SelectedRows[0].Cells["Barcode"].Value.ToString();
                        string workorder = dgvWeighing.SelectedRows[0].Cells["WorkOrderNo"].Value.ToString();
                        string batch = dgvWeighing.SelectedRows[0].Cells["Batch"].Value.ToString();
                        string batchweight = dgvWeighing.SelectedRows[0].Cells["BatchWeight"].Value.ToString();
                        string weighingtime = dgvWeighing.SelectedRows[0].Cells["WeighingTime"].Value.ToString();
                        string formulano = dgvWeighing.SelectedRows[0].Cells["FormulaNo"].Value.ToString();
                        string formulaname = dgvWeighing.SelectedRows[0].Cells["FormulaName"].Value.ToString();
                        string productNo = dgvWeighing.SelectedRows[0].Cells["ProductNo"].Value.ToString();
                        //写日志
                        ArrayList alist = new ArrayList();
                        // One log line holding every field and the copy count is written before
                        // any label prints.
                        alist.Add(string.Format("条码补印条码:{0}工单号:{1}批次:{2}配方名称:{3}配方编号:{4}产品编号:{5}批次重量:{6}时间:{7}份数{8}", barcode, workorder, batch, formulaname, formulano, productNo, batchweight, weighingtime, iPages));
                        Common.Log.GetIns().WriteReadmeLog(alist, Common.Log.LogType.From账本下载, "PrintBarcode");
                        // For example, if txtPages is "3", PrintBarcode is called three times with
                        // identical arguments.
                        for (int i = 1; i <= iPages; i++)
                        {
                            barcodePrinter.PrintBarcode(barcode, workorder, batch, formulaname, formulano, productNo, batchweight, weighingtime);
                        }
                    }
                }
                else
                {
                    txtPages.SelectAll();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void cbDateRange_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbDateRange.SelectedValue == null) return;
            int iDate = int.Parse(cbDateRange.SelectedValue.ToString());
            // With code 7, From is midnight six days ago and To is 23:59:59 today, covering seven
            // calendar days including today. Code 1 covers today only.
            dtpFrom.Value = DateTime.Now.AddDays(-(iDate - 1)).Date;
            dtpTo.Value = DateTime.Now.AddDays(1).Date.AddSeconds(-1);
            // The new range is queried at once, with no button press needed.
            btnQuery_Click(null, null);
        }

        private void dgvWeighing_RowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
        {
            // Row headers show 1-based numbers, so index 0 displays "1".
            e.Row.HeaderCell.Value = (e.Row.Index + 1).ToString();
        }

        private void frm_PrintBarcode_Shown(object sender, EventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }
    }
}
