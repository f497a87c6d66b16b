/*
 * Adds stock to a chosen bucket. Load fills a drop-down list from GetBucketStock. Saving checks
 * that a bucket is picked, that the weight parses to a positive number and that the bucket has a
 * PartNo. It then stores a single increase adjustment with the weight divided by 1000, runs
 * DoDelegCommon and ends the dialog.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using AutoScale.BLL.Forms;
using AutoScale.Model;

namespace AutoScale.Forms
{
    /// <summary>
    /// 储罐入库(菜单 M041): 选料桶、输入入库重量(g), 存量增加并记入库存调整记录(AdjustFlag 1), 之后引发 doDelegCommon
    /// </summary>
    public class frm_TankStorageAdd : AutoScale.Forms.frmTemplates.FrmTemp1
    {
        B_BucketStockAdjust bm = new B_BucketStockAdjust();
        Label lblBucketNo = new Label() { Name = "lblBucketNo", Text = "料桶编号", Location = new System.Drawing.Point(20, 23), AutoSize = true };
        /// <summary>
        /// DropDownList lets the user choose only buckets from the loaded list, never type one in.
        /// </summary>
        ComboBox cbBucketNo = new ComboBox() { Name = "cbBucketNo", DropDownStyle = ComboBoxStyle.DropDownList, Location = new System.Drawing.Point(120, 20), Width = 160 };
        Label lblQty = new Label() { Name = "lblQty", Text = "入库重量(g)", Location = new System.Drawing.Point(20, 63), AutoSize = true };
        TextBox txtQty = new TextBox() { Name = "txtQty", Location = new System.Drawing.Point(120, 60), Width = 160 };
        Button btnSave = new Button() { Name = "btnSave", Text = "保存", Location = new System.Drawing.Point(205, 100) };

        public frm_TankStorageAdd()
        {
            Name = "frm_TankStorageAdd";
            Text = "储罐入库";
            ClientSize = new System.Drawing.Size(310, 140);
            Controls.AddRange(new Control[] { lblBucketNo, cbBucketNo, lblQty, txtQty, btnSave });
            btnSave.Click += btnSave_Click;
            Load += delegate
            {
                try
                {
                    // DisplayMember is set before DataSource so the list shows BucketNo as soon as
                    // it is bound. SelectedItem is then a DataRowView of the bucket row.
                    cbBucketNo.DisplayMember = "BucketNo";
                    cbBucketNo.DataSource = bm.GetBucketStock();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            };
        }

        private string Word(string ControlName, string Text)
        {
            DataRow[] dr = dtLang.Columns.Contains("ControlName") ? dtLang.Select("ControlName='" + ControlName + "'") : new DataRow[0];
            return dr.Length > 0 ? dr[0]["ControlText"].ToString() : Text;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                DataRowView bucket = cbBucketNo.SelectedItem as DataRowView;
                // Null when the list is empty or nothing is selected.
                if (bucket == null)
                {
                    MessageBox.Show(string.Format(Word("W0801", "请输入{0}"), lblBucketNo.Text));
                    return;
                }
                if (txtQty.Text.Trim() == "")
                {
                    MessageBox.Show(string.Format(Word("W0801", "请输入{0}"), lblQty.Text));
                    txtQty.Focus();
                    return;
                }
                decimal qty;
                // TryParse rejects text such as 12a, and a zero or negative weight is refused as
                // well.
                if (!decimal.TryParse(txtQty.Text.Trim(), out qty) || qty <= 0)
                {
                    MessageBox.Show(Word("W0047", "请输入正确格式的重量值"));
                    txtQty.Focus();
                    txtQty.SelectAll();
                    return;
                }
                // A bucket with a null or empty PartNo has no material to post against, so the
                // save stops here.
                if (bucket["PartNo"] == DBNull.Value || bucket["PartNo"].ToString() == "")
                {
                    MessageBox.Show(Word("W1802", "该料桶未指定物料"));
                    return;
                }
                // Qty is the entered grams divided by 1000, e.g. 2500 g is saved as 2.5.
                // AdjustFlag 1 marks an increase, and the bucket's PartNo goes in as MaterialNo.
                bm.SaveBucketStockAdjustment(new List<BucketStockAdjustmentModel>() {
                    new BucketStockAdjustmentModel() { BucketNo = bucket["BucketNo"].ToString(), MaterialNo = bucket["PartNo"].ToString(), Qty = qty / 1000, AdjustFlag = 1 } });
                // Runs only after the save succeeds. An exception from the save skips this line
                // and leaves the dialog open with the error shown.
                DoDelegCommon();
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
