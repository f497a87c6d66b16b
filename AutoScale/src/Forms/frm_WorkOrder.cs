/*
 * Shows work orders in a read-only grid and runs every action on them from one right-click menu.
 * BindWorkOrder is the single refresh path: it loads rows from B_WorkOrder using the public filter
 * properties and the isDefaultLoad flag, then colours each row by its hidden state column. Each
 * action either opens a modal dialog and subscribes to its completion events before showing it, or
 * checks with B_WorkOrder, asks for confirmation and acts directly. After a change the handlers
 * rebind this grid and call B_MainForm refresh methods so the main window's work order list stays
 * in step. Message texts come from dtLang by control name, with a built-in fallback when no row
 * matches.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using AutoScale.Forms.frmTemplates;
using AutoScale.Model;
using AutoScale.BLL.Forms;
using UserAuthority;
using AutoScale.Business.Common.SystemClass;
using AutoScale.BLL;

namespace AutoScale.Forms
{
    /// <summary>
    /// 工单管理
    /// </summary>
    public partial class frm_WorkOrder : FrmTemp2
    {
        /// <summary>
        /// Filter values handed to GetWorkOrder on every rebind. They are public so code outside
        /// this class can set them; this class only reads them.
        /// </summary>
        private DateTime? _DateF = null;
        private DateTime? _DateT = null;
        private string _strProductNo = String.Empty;
        public string strProductNo
        {
            get { return _strProductNo; }
            set { _strProductNo = value; }
        }
        public DateTime? DateF
        {
            get { return _DateF; }
            set { _DateF = value; }
        }
        public DateTime? DateT
        {
            get { return _DateT; }
            set { _DateT = value; }
        }
        /// <summary>
        /// 工单状态
        /// </summary>
        List<string> _ltState;
        /// <summary>
        /// 工单状态
        /// </summary>
        public List<string> ltState
        {
            get { return _ltState; }
            set { _ltState = value; }
        }
        public frm_WorkOrder()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Passed to GetWorkOrder. Load sets it to true, and a finished query sets it to false.
        /// Nothing else resets it, so rebinds after later adds or deletes keep whichever mode was
        /// last chosen.
        /// </summary>
        private bool isDefaultLoad = true;

        private void frm_WorkOrder_Load(object sender, EventArgs e)
        {
            isDefaultLoad = true;
            BindWorkOrder();
            SetLanguage();

            //如果是秤重配料,值改为KG
            if (Common.Mtd.FunctionType == 3 && Common.Mtd.MachineType == 99) 
            {
                // The four-decimal format replaces the designer's "N1"; for example, 1.23456 shows
                // as "1.2346" instead of "1.2". Each of the two columns has its own cell style
                // object, so setting one does not change the other.
                this.OrderWeight.DefaultCellStyle.Format = "0.0000";
                this.FinishWeight.DefaultCellStyle.Format = "0.0000";

                // The designer header texts contain no "(g)", so this replacement only has an
                // effect when the header text was changed after InitializeComponent.
                if (OrderWeight.HeaderText.Contains("(g)"))
                    OrderWeight.HeaderText = OrderWeight.HeaderText.Replace("(g)", "(kg)");
                if (FinishWeight.HeaderText.Contains("(g)"))
                    FinishWeight.HeaderText = FinishWeight.HeaderText.Replace("(g)", "(kg)");
            }
            //乳化机工单需要显示对应机台编号
            if (Common.Mtd.FunctionType == 2)
                MachineCode.Visible = true;
            else
                MachineCode.Visible = false;
            
        }

        private void BindWorkOrder()
        {
            try
            {
                B_WorkOrder bll = new B_WorkOrder();
                // Keeps the grid to the designer columns, which match fields by DataPropertyName.
                // Without this, every other field of the data source would be appended as an extra
                // column.
                dgvWorkOrder.AutoGenerateColumns = false;
                // Assigning DataSource rebuilds all rows and drops any earlier row styles, so the
                // colouring loop below must run after every bind.
                dgvWorkOrder.DataSource = bll.GetWorkOrder(strProductNo, DateF, DateT, ltState, isDefaultLoad);

                for (int i = 0; i < dgvWorkOrder.Rows.Count; i++)
                {
                    // OrderState is hidden but still bound, so it can be read here. A state of "2"
                    // gets a green foreground, "1" gets orange, and any other value, including a
                    // DBNull that converts to "", keeps the default colour.
                    if (dgvWorkOrder.Rows[i].Cells["OrderState"].Value.ToString() == "2")
                    {
                        dgvWorkOrder.Rows[i].DefaultCellStyle.ForeColor = Color.FromArgb(18, 250, 177);
                    }
                    else if (dgvWorkOrder.Rows[i].Cells["OrderState"].Value.ToString() == "1")
                    {
                        dgvWorkOrder.Rows[i].DefaultCellStyle.ForeColor = Color.FromArgb(230, 146, 4);
                    }
                }

            }
            catch (Exception ex)
            {
                // Load and refresh errors are shown to the user instead of being thrown, so the
                // Load handler and the refresh calls after BindWorkOrder in the other handlers
                // still run.
                MessageBox.Show(ex.Message);
            }
        }

        private void dgvWorkOrder_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // A row or column index of -1 means a header cell was clicked, and no menu is
                // shown for it here.
                if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
                {
                    // Right-clicking an unselected row makes it the only selection, so the menu
                    // actions, which all read SelectedRows[0], act on the row under the cursor.
                    if (!dgvWorkOrder.Rows[e.RowIndex].Selected)
                    {
                        dgvWorkOrder.ClearSelection();
                        dgvWorkOrder.Rows[e.RowIndex].Selected = true;
                    }
                    if (dgvWorkOrder.SelectedRows.Count == 1)
                    {
                        // Moving the current cell along with the selection keeps the keyboard
                        // position on the row that was right-clicked.
                        dgvWorkOrder.CurrentCell = dgvWorkOrder.Rows[e.RowIndex].Cells[e.ColumnIndex];
                    }
                    cms_WorkOrder.Show(System.Windows.Forms.Control.MousePosition.X, System.Windows.Forms.Control.MousePosition.Y);
                }
            }
        }

        /// <summary>
        /// Fires for clicks anywhere on the grid, including the empty area below the rows. This
        /// lets the menu open on an empty grid, where Add, Import, Query and Sort still make sense.
        /// </summary>
        private void dgvWorkOrder_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                cms_WorkOrder.Show(System.Windows.Forms.Control.MousePosition.X, System.Windows.Forms.Control.MousePosition.Y);
            }
        }

        private void tsmiAdd_Click(object sender, EventArgs e)
        {
            var form = new frm_WorkOrderAdd();
            // Both events are subscribed before ShowDialog because the modal dialog raises them
            // while it is open. The second event passes an object to the main form's parameterised
            // refresh.
            form.EndAddWorkOrder += () =>
            {
                BindWorkOrder();
                B_MainForm.RefreshWorkOrderList();
            };
            form.EndParmAddWorkOrder += (obj) =>
            {
                B_MainForm.RefreshWorkOrderList(obj);
            };
            form.ShowDialog();
        }

        private void tsmiQuery_Click(object sender, EventArgs e)
        {
            var form = new frm_WorkOrderQuery();
            // Setting Owner lets the query dialog reach this form through its Owner property.
            form.Owner = this;
            form.EndQuery += () => 
            {
                // Set before rebinding so this refresh and all later ones use the query mode
                // instead of the default load.
                isDefaultLoad = false;
                this.BindWorkOrder();
            };
            form.ShowDialog();
        }

        private void tsmiDelete_Click(object sender, EventArgs e)
        {
            if (dgvWorkOrder.SelectedRows.Count <= 0)
                return;

            string strWorkOrderNo = dgvWorkOrder.SelectedRows[0].Cells["WorkOrderNo"].Value.ToString();
            string strMachineCode = dgvWorkOrder.SelectedRows[0].Cells["MachineCode"].Value.ToString();

            try
            {
                B_WorkOrder bll = new B_WorkOrder();
                // The deletable check runs before the confirmation, so the user is never asked to
                // confirm a delete that would be refused.
                if (bll.CanBeDeleteWorkOrder(strWorkOrderNo) == false)
                {
                    DataRow[] drr = this.dtLang.Select("ControlName='W0114'");
                    // If dtLang has no row for the control name, the hard-coded text is used
                    // instead.
                    string strMsg1 = drr.Length > 0 ? drr[0]["ControlText"].ToString() : "工单已生产,不可删除";  
                    MessageBox.Show(strMsg1);
                    return;
                }

                DataRow[] dr = this.dtLang.Select("ControlName='W0113'");
                string strMsg = dr.Length > 0 ? dr[0]["ControlText"].ToString() : "确认删除该工单?";
                if (MessageBox.Show(strMsg, "Message", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;

                // The log entry is written only after DeleteWorkOrder returns. If DeleteWorkOrder
                // throws, control skips the log and the refreshes and goes to the message box.
                bll.DeleteWorkOrder(strWorkOrderNo);

                //新增删除工单操作记录
                OperationLog log = new OperationLog();
                log.Operator = UserAuthority.Common.Mtd.UserName;
                log.OperatingForm = "W0098";
                log.OperatingType = "W1190";
                log.OperatingObject = strWorkOrderNo;
                log.OperatingTime = DateTime.Now;
                log.Field = "W0084";
                log.NewValue = strWorkOrderNo;
                new BLL.Forms.B_OperationLog().AddOperationLog(log);

                BindWorkOrder();
                B_MainForm.RefreshWorkOrderList();
                // The parameterless refresh and the machine-code refresh are both called, with the
                // code taken from the deleted row before it disappeared from the grid.
                B_MainForm.RefreshWorkOrderList(strMachineCode);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void tsmiModifyBatch_Click(object sender, EventArgs e)
        {
            if (dgvWorkOrder.SelectedRows.Count <= 0)
                return;
            // This local string hides the MachineCode column field for the rest of the method, so
            // MachineCode inside the lambda below is this string.
            string MachineCode = dgvWorkOrder.SelectedRows[0].Cells["MachineCode"].Value.ToString();

            WorkOrderModel order = new WorkOrderModel();
            order.id = int.Parse(dgvWorkOrder.SelectedRows[0].Cells["id"].Value.ToString());
            int machineid = 0;
            // MachineID is read with TryParse, so an empty or non-numeric cell gives 0. The other
            // numeric cells use int.Parse and must hold integer text.
            int.TryParse(dgvWorkOrder.SelectedRows[0].Cells["MachineID"].Value.ToString(), out machineid);
            order.MachineID = machineid;
            order.WorkOrderNo = dgvWorkOrder.SelectedRows[0].Cells["WorkOrderNo"].Value.ToString();
            order.ProductNo = dgvWorkOrder.SelectedRows[0].Cells["ProductNo"].Value.ToString();
            order.OrderBatchNum = int.Parse(dgvWorkOrder.SelectedRows[0].Cells["OrderBatchNum"].Value.ToString());
            order.TargetBatchNum = int.Parse(dgvWorkOrder.SelectedRows[0].Cells["TargetBatchNum"].Value.ToString());

            order.FinishBatchNum = int.Parse(dgvWorkOrder.SelectedRows[0].Cells["FinishBatchNum"].Value.ToString());

            try
            {
                B_WorkOrder bll = new B_WorkOrder();
                int intFlageID = bll.CanBeModifyTargetBatchNum(order);

                // CanBeModifyTargetBatchNum returns a number. A result below 3 opens the batch
                // dialog, while 3 or more shows the "already finished" message; for example, 2
                // opens the dialog and 3 refuses.
                if (intFlageID < 3)
                {
                    var form = new frm_WorkOrderModBatch(order);
                    form.EndModifyWorkOrder += (workOrderNo, Batch) =>
                    {
                        BindWorkOrder();
                        B_MainForm.RefreshWorkOrderList();
                        B_MainForm.RefreshWorkOrderList(workOrderNo, Batch);
                        // Passes the new batch to the main form's update together with the machine
                        // code captured from the selected row.
                        B_MainForm.UpdateWorkOrderBatch_SWS(MachineCode.ToString(), workOrderNo, Batch, true);
                    };
                    form.ShowDialog();
                }
                else
                {
                    DataRow[] dr = this.dtLang.Select("ControlName='W0115'");
                    string strMsg = dr.Length > 0 ? dr[0]["ControlText"].ToString() : "工单已完工,无法修改目标批次";
                    MessageBox.Show(strMsg);
                }

              
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }

        private void tsmiSort_Click(object sender, EventArgs e)
        {
            // Reordering works on the whole list, so unlike the other row actions this needs no
            // selected row.
            var form = new frm_WorkOrderModSort();
            form.EndModifyWorkOrderSort += () =>
            {
                BindWorkOrder();
                B_MainForm.RefreshWorkOrderList();
            };
            form.ShowDialog();
        }

        private void tsmiEnd_Click(object sender, EventArgs e)
        {
            try
            {
                if (dgvWorkOrder.SelectedRows.Count <= 0)
                    return;

                string strWorkOrderNo = dgvWorkOrder.SelectedRows[0].Cells["WorkOrderNo"].Value.ToString();
                string strCurWorkOrderNo = global::AutoScale.Business.Common.SystemClass.RealTimeValue.CurrentWorkOrderNo;
                string strMachineCode = dgvWorkOrder.SelectedRows[0].Cells["MachineCode"].Value.ToString();

                B_WorkOrder bll = new B_WorkOrder();
                // When FunctionType is 2, only CanBeEndSWSWorkOrder decides. Otherwise the order
                // is also refused when it matches RealTimeValue.CurrentWorkOrderNo.
                if (Common.Mtd.FunctionType == 2)
                {
                    if (bll.CanBeEndSWSWorkOrder(strWorkOrderNo) == false )
                    {
                        DataRow[] drr = this.dtLang.Select("ControlName='W0116'");
                        string strMsg1 = drr.Length > 0 ? drr[0]["ControlText"].ToString() : "工单当前状态不可结案";
                        MessageBox.Show(strMsg1);
                        return;
                    }
                }
                else
                {
                    if (bll.CanBeEndWorkOrder(strWorkOrderNo) == false || strCurWorkOrderNo == strWorkOrderNo)
                    {
                        DataRow[] drr = this.dtLang.Select("ControlName='W0116'");
                        string strMsg1 = drr.Length > 0 ? drr[0]["ControlText"].ToString() : "工单当前状态不可结案";
                        MessageBox.Show(strMsg1);
                        return;
                    }
                }

                DataRow[] dr = this.dtLang.Select("ControlName='W0612'");
                string strMsg = dr.Length > 0 ? dr[0]["ControlText"].ToString() : "确认{0}?";
                //替换
                strMsg = string.Format(strMsg, tsmiEnd.Text);
                if (MessageBox.Show(strMsg, "Message", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;

                bll.EndWorkOrder(strWorkOrderNo);

                //新增工单结案操作记录
                OperationLog log = new OperationLog();
                log.Operator = UserAuthority.Common.Mtd.UserName;
                log.OperatingForm = "W0098";
                log.OperatingType = "A0042";
                log.OperatingObject = strWorkOrderNo;
                log.OperatingTime = DateTime.Now;
                log.Field = "W0084";
                log.NewValue = strWorkOrderNo;
                new BLL.Forms.B_OperationLog().AddOperationLog(log);

                BindWorkOrder();
                B_MainForm.RefreshWorkOrderList();
                B_MainForm.RefreshWorkOrderList(strMachineCode);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void dgvWorkOrder_RowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
        {
            // Shows a 1-based position in the row header, so row index 0 shows "1". The header
            // value is set again whenever that row's state changes.
            e.Row.HeaderCell.Value = (e.Row.Index + 1).ToString();
        }

        private void tsmiFormulaAndPara_Click(object sender, EventArgs e)
        {
            if (dgvWorkOrder.SelectedRows.Count <= 0)
                return;
            string strWorkOrderNo = dgvWorkOrder.SelectedRows[0].Cells["WorkOrderNo"].Value.ToString();
            try
            {
                frm_WorkOrderFormula form = new frm_WorkOrderFormula(strWorkOrderNo);
                form.ShowDialog();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void tsmiImport_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog OpenFileDialog1 = new OpenFileDialog();
                OpenFileDialog1.Filter = "(*.csv)|*.csv";
                // If the "ImportPath" setting is missing, the indexer returns null, ToString
                // throws, and the catch below shows the error before any dialog opens.
                OpenFileDialog1.InitialDirectory = System.Configuration.ConfigurationManager.AppSettings["ImportPath"].ToString();
                OpenFileDialog1.Multiselect = false;
                if (OpenFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    DataTable dtSource = new Common.CSVFileHelper().OpenCSV(OpenFileDialog1.FileName);
                    B_WorkOrder bll = new B_WorkOrder();
                    // ImportWorkOrder returns the number of imported records, which is shown
                    // before the text; for example, 5 gives "5 条记录导入成功". Only the parameterless
                    // main-list refresh follows an import.
                    int nCount = bll.ImportWorkOrder(dtSource);
                    DataRow[] dr = this.dtLang.Select("ControlName='W0178'");
                    string strMsg = dr.Length > 0 ? dr[0]["ControlText"].ToString() : "条记录导入成功";
                    MessageBox.Show(nCount + " " + strMsg);
                    BindWorkOrder();
                    B_MainForm.RefreshWorkOrderList();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
