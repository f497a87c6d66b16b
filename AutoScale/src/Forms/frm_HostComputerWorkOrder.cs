/*
 * Imports work orders from the host system's MES into the local database. Loading the form fills
 * the order grid from MEGAMESAPI.MES.getSch. Each selection change reloads that order's formula
 * entries into dtformulaEnty and copies its PN into txtFormulaCode. A double-click then relies on
 * that table: it registers the formula, checks the row and entries, builds one order model and one
 * entry model per material, and saves them through B_WorkOrder. EndAddWorkOrder is raised only
 * after a save.
 */
using AutoScale.BLL;
using AutoScale.BLL.Forms;
using AutoScale.Forms.frmTemplates;
using AutoScale.Model;
using Common;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace AutoScale.Forms
{
    public partial class frm_HostComputerWorkOrder : FrmTemp2
    {
        /// <summary>
        /// The event carries no data. Subscribers learn only that an import finished and must
        /// reload orders themselves.
        /// </summary>
        public delegate void PopEventArgs();

        //结束新增工单
        public event PopEventArgs EndAddWorkOrder;

        /// <summary>
        /// A single FormulaModel is reused, and AddFormula overwrites its fields on each import.
        /// </summary>
        private FormulaModel fm = new FormulaModel();
        B_WorkOrder bw = new B_WorkOrder();
        B_Formula bf = new B_Formula();

        private DataTable dtworkOrder; //上位机工单
        private DataTable dtformula; //配方主体
        private DataTable dtformulaEnty; //配方明细        

        public frm_HostComputerWorkOrder()
        {
            InitializeComponent();
        }

        private void frm_HostComputerWorkOrder_Load(object sender, EventArgs e)
        {
            try
            {
                try
                {
                    // If the fetch fails, the method returns before binding, so the grid stays
                    // empty.
                    dtworkOrder = MEGAMESAPI.MES.getSch();
                }
                catch
                {
                    MessageBox.Show("获取上位机工单异常");
                    return;
                }
                dgvWorkOrder.AutoGenerateColumns = false;
                dgvWorkOrder.DataSource = dtworkOrder;
                B_WeighingRecord b_wr = new B_WeighingRecord();
                // Selecting the first row raises SelectionChanged, which loads that order's
                // entries before any double-click.
                if (dgvWorkOrder.Rows.Count > 0)
                    dgvWorkOrder.Rows[0].Selected = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void dgvWorkOrder_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Header cells report row index -1.
                if (e.RowIndex < 0) return;
                // The formula record is added before any check below, so it is kept even when the
                // import is later rejected.
                AddFormula(txtFormulaCode.Text.Trim());
                List<WorkOrderModel> modelList = new List<WorkOrderModel>();
                Mtd mtd = new Mtd();
                if (dgvWorkOrder.SelectedRows.Count <= 0) return;
                // The message text comes from dtLang row W0120 when that row exists. Otherwise a
                // fixed text is shown.
                if (!mtd.isPosNum(dgvWorkOrder.Rows[e.RowIndex].Cells["Number"].Value.ToString()))
                {
                    DataRow[] drs = dtLang.Select("ControlName='W0120'");
                    string CtrolText = drs.Length > 0 ? drs[0]["ControlText"].ToString() : "批数格式必须为数字格式";
                    MessageBox.Show(CtrolText);
                    return;
                }
                // Only orders whose status is exactly "新建" are imported.
                if (dgvWorkOrder.Rows[e.RowIndex].Cells["AutoStatus"].Value.ToString() != "新建")
                {
                    MessageBox.Show("上位机工单应为新建状态");
                    return;
                }
                // This is the weight of one batch. Entries of 2.5 and 1.5 give 4.0, and with
                // Number 3 the order weight at 434 becomes 12.0.
                decimal materialWeight = 0;
                // dtformulaEnty is whatever the last selection loaded. If that load failed, it
                // is null. A line with an empty or
                // non-numeric Qty stops the import before anything is saved.
                foreach (DataRow dr in dtformulaEnty.Rows)
                {
                    if (string.IsNullOrEmpty(dr["Qty"].ToString()) || !new Mtd().isFloat(dr["Qty"].ToString()))
                    {
                        string CtrolText1 = "获取配方原料重量异常";
                        MessageBox.Show(CtrolText1);
                        return;
                    }

                    materialWeight = materialWeight + Convert.ToDecimal(dr["Qty"].ToString());
                    modelList.Add(GetWorPrameter(dr["PN"].ToString(), decimal.Parse(dr["Qty"].ToString())));
                }
                WorkOrderModel model = new WorkOrderModel();
                model.WorkOrderNo = dgvWorkOrder.Rows[e.RowIndex].Cells["BOM"].Value.ToString();
                // The time of day is dropped, so the form date is always midnight of the
                // production day.
                string date = Convert.ToDateTime(dgvWorkOrder.Rows[e.RowIndex].Cells["UpdateTime"].Value).ToString("yyyy-MM-dd 00:00:00");;
                model.FormDate2 = DateTime.Parse(date);
                model.ProductNo = dgvWorkOrder.Rows[e.RowIndex].Cells["PN"].Value.ToString();
                model.FormulaGUID = bf.GetFormulaGUID(dgvWorkOrder.Rows[e.RowIndex].Cells["PN"].Value.ToString());
                model.OrderBatchNum = int.Parse(dgvWorkOrder.Rows[e.RowIndex].Cells["Number"].Value.ToString());
                model.OrderWeight = model.OrderBatchNum * materialWeight;
                // Both fields come from the same setting. A non-integer MachineID throws, and the
                // catch at the end shows the message.
                model.MachineID = int.Parse(Mtd.MachineID);
                model.MachineCode = int.Parse(Mtd.MachineID);
                model.CUSID = int.Parse(dgvWorkOrder.Rows[e.RowIndex].Cells["ID"].Value.ToString());
                model.CUSMachinePro = dgvWorkOrder.Rows[e.RowIndex].Cells["MachinePro"].Value.ToString();
                model.CusWorkOrderNo = dgvWorkOrder.Rows[e.RowIndex].Cells["Customer"].Value.ToString();

                // Material numbers are compared with spaces removed, so "A 1" and "A1" count as
                // the same material. Only the first duplicate is named.
                var groupsRe = from r in dtformulaEnty.AsEnumerable()
                               group r by r.Field<string>("PN").Replace(" ", "") into FormulaEntry
                               where (FormulaEntry.Count() > 1)
                               select FormulaEntry;
                if (groupsRe != null && groupsRe.ToList().Count > 0)
                {
                    MessageBox.Show(string.Format("原料 {0} 在配方中只能包含一次", groupsRe.FirstOrDefault().Key.ToString()));
                    return;
                }

                // The checks run in this order, and the first failure returns before anything is
                // written: unknown materials, at least one entry that passes CheckFormulaEntry,
                // and an order number already present.
                ArrayList list = bw.GetNotExistMaterial(modelList);
                if (list.Count > 0)
                {
                    MessageBox.Show(string.Format("原料 {0} 在原料基本信息中不存在", string.Join(",", list.ToArray())));
                    return;
                }
                if (!bw.CheckFormulaEntry(modelList))
                {
                    MessageBox.Show("配方中至少包含一种微磅桶内料");
                    return;
                }
                if (bw.isWorkOrderExisting(model.WorkOrderNo))
                {
                    MessageBox.Show("工单号已存在！");
                    return;
                }
                bw.AddWorkOrders(model, modelList);
                if (EndAddWorkOrder != null)
                    EndAddWorkOrder();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Copies the material's channel, tolerance, speeds, drop difference and inching from the
        /// first row of bf.GetParameter. A material with no row gets a null bucket, a tolerance of
        /// 0.005 and zero for the rest. If a lookup or parse throws, the message is shown and null
        /// is returned, and the caller adds that null to its list.
        /// </summary>
        public WorkOrderModel GetWorPrameter(string MaterialNo, decimal MaterialWeight)
        {
            try
            {
                var model = new WorkOrderModel();
                DataTable dt = bf.GetParameter(MaterialNo);
                if (dt.Rows.Count > 0)
                {                   
                    model.MaterialNo = MaterialNo;
                    model.MaterialWeight = MaterialWeight;
                    model.BucketNo = dt.Rows[0]["ChannelNo"].ToString();
                    model.Tolerance = decimal.Parse(dt.Rows[0]["Tolerance"].ToString());
                    model.Speed2 = decimal.Parse(dt.Rows[0]["Speed2"].ToString());
                    model.Speed3 = decimal.Parse(dt.Rows[0]["Speed3"].ToString());
                    model.DropDiff = decimal.Parse(dt.Rows[0]["DropDiff"].ToString());
                    model.Inching = decimal.Parse(dt.Rows[0]["Inching"].ToString());
                }
                else
                {                    
                    model.MaterialNo = MaterialNo;
                    model.MaterialWeight = MaterialWeight;
                    model.BucketNo = null;
                    model.Tolerance = 0.005m;
                    model.Speed2 = 0; 
                    model.Speed3 = 0;
                    model.DropDiff = 0;
                    model.Inching = 0;
                }
                return model;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return null;
        }

        /// <summary>
        /// The name and the code are both set to the given text. A record is added only when
        /// isFormulaExisting reports none, so importing the same code again adds nothing.
        /// </summary>
        public void AddFormula(string FormulaName)
        {
            fm.FormulaName = FormulaName;
            fm.FormulaCode = FormulaName;
            fm.MachineCode = Mtd.MachineID;
            if (!bf.isFormulaExisting(fm))
            {
                bf.AddFormula(fm);
            }
        }

        private void dgvWorkOrder_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                if (dgvWorkOrder.SelectedRows.Count > 0)
                {
                    try
                    {
                        // The entry table is reloaded each time the selection changes, and the
                        // import uses it. A failed load shows a message, clears the old table
                        // and still fills the code box from the new row.
                        dtformulaEnty = MEGAMESAPI.MES.getList((long)int.Parse(dgvWorkOrder.SelectedRows[0].Cells["ID"].Value.ToString()));
                    }
                    catch (Exception ex)
                    {
                        dtformulaEnty = null;
                        MessageBox.Show("获取上位机配方明细信息异常");
                    }
                    dgvFormulaEntry.AutoGenerateColumns = false;
                    dgvFormulaEntry.DataSource = dtformulaEnty;

                    // The code box is disabled, so this line is its only source. AddFormula reads
                    // it on import.
                    txtFormulaCode.Text = dgvWorkOrder.SelectedRows[0].Cells["PN"].Value.ToString();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
