/*
 * Lets an operator lower the recorded stock of each bucket. On load it fetches the stock table,
 * binds it to the grid and keeps a copy as loaded. On save it checks each row's adjusted quantity
 * and builds records for the changed rows. It saves them, logs the old and new tables, raises
 * FinishStockAdjust and closes with OK.
 */
using AutoScale.Forms.frmTemplates;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace AutoScale.Forms
{
    public partial class frm_BucketStockAdjust : FrmTemp1
    {
        public event ParamEventArgs FinishStockAdjust;
        public delegate void ParamEventArgs();

        DataTable dtStock = new DataTable();
        DataTable OldtStock = new DataTable();
        public frm_BucketStockAdjust()
        {
            InitializeComponent();
        }

        private void frm_BucketStockAdjust_Load(object sender, EventArgs e)
        {
            BLL.Forms.B_WorkOrder bll = new BLL.Forms.B_WorkOrder();
            bll.BucketStockWorkOrder("Test001", 0);

            bindDgv();
            SetLanguage();
        }

        private void bindDgv()
        {
            try
            {
                AutoScale.BLL.Forms.B_BucketStockAdjust bll = new AutoScale.BLL.Forms.B_BucketStockAdjust();
                dtStock = bll.GetBucketStock();

                this.dgvStock.AutoGenerateColumns = false;
                this.dgvStock.DataSource = dtStock;

                // The copy is taken before any edit, so OldtStock holds the stock as loaded and
                // can be compared with the edited dtStock when logging.
                OldtStock = ((DataTable)this.dgvStock.DataSource).Copy();
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        }

        private void tsmiSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Validate runs before the rows are read, so a value still being edited in the
                // grid is checked first.
                this.Validate();

                List<AutoScale.Model.BucketStockAdjustmentModel> list = new List<AutoScale.Model.BucketStockAdjustmentModel>();

                foreach (DataGridViewRow r in this.dgvStock.Rows)
                {
                    // An empty adjusted quantity in any row aborts the whole save, and nothing is
                    // written. The message text is looked up as W0096 in dtLang, with a built-in
                    // fallback.
                    if (r.Cells["Qty2"].Value == null || string.IsNullOrEmpty(r.Cells["Qty2"].Value.ToString()))
                    {
                        DataRow[] drLang = dtLang.Select("ControlName='W0096'");
                        string sTitle = drLang.Length > 0 ? drLang[0]["ControlText"].ToString() : "调整后的存量不可为空";
                        MessageBox.Show(sTitle);
                        return;
                    }

                    // Rows without a current quantity are skipped and produce no adjustment.
                    if (r.Cells["Qty"].Value == null || string.IsNullOrEmpty(r.Cells["Qty"].Value.ToString()))
                    {
                        continue;
                    }

                    decimal Qty1 = r.Cells["Qty"].Value == null ? 0 : decimal.Parse(r.Cells["Qty"].Value.ToString());
                    decimal Qty2 = decimal.Parse(r.Cells["Qty2"].Value.ToString());

                    // Only decreases are accepted. Qty 500 with Qty2 600 aborts the save, and Qty
                    // 500 with Qty2 500 adds no record.
                    if (Qty2 > Qty1)
                    {
                        DataRow[] drLang = dtLang.Select("ControlName='W0097'");
                        string sTitle = drLang.Length > 0 ? drLang[0]["ControlText"].ToString() : "修改后的存量不可大于当前存量";
                        MessageBox.Show(sTitle);
                        return;
                    }
                    if (Qty1 != Qty2)
                    {
                        AutoScale.Model.BucketStockAdjustmentModel model = new AutoScale.Model.BucketStockAdjustmentModel();
                        model.BucketNo = r.Cells["BucketNo"].Value.ToString();
                        model.MaterialNo = r.Cells["PartNo"].Value.ToString();
                        // The record stores the reduction divided by 1000, marked with AdjustFlag
                        // -1. For example, Qty 1500 and Qty2 500 give Qty 1.
                        model.Qty = (Qty1 - Qty2) / 1000;
                        model.AdjustFlag = -1;
                        list.Add(model);
                    }
                }

                AutoScale.BLL.Forms.B_BucketStockAdjust bll = new AutoScale.BLL.Forms.B_BucketStockAdjust();
                bll.SaveBucketStockAdjustment(list);

                // Compares the stock as loaded with the edited table for the operation log under
                // code W0093.
                AddtOperationLog(OldtStock, dtStock, this.dgvStock, "W0093", 0);

                // Subscribers hear of the change only after the save and the log have both
                // succeeded.
                if (FinishStockAdjust != null) FinishStockAdjust();

                DoDelegCommon(null);

                DialogResult = DialogResult.OK;
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        }
    }
}
