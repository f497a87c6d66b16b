/*
 * Checks a scanned material barcode and records it against its bucket. Enter or 确定 runs
 * btnSave_Click, which refuses a blank entry and maps IsValidBarcode's result code to a message.
 * Only when no message applies is the barcode saved with the current user through
 * AddBarcodeToBucket. The result label then shows the bucket number, and the box is cleared for
 * the next scan.
 */
using System;
using System.Data;
using System.Windows.Forms;
using AutoScale.BLL;
using AutoScale.Model;

namespace AutoScale.Forms
{
    /// <summary>
    /// 物料条码对照(菜单 M007, 防呆模式): 扫入原料条码(22 码, 末两位为桶号), 核对后记下该条码入桶(t_BucketBarcode)
    /// </summary>
    public class frm_MaterialBarcode : AutoScale.Forms.frmTemplates.FrmTemp1
    {
        B_MainForm bm = new B_MainForm();
        Label lblBarcode = new Label() { Name = "lblBarcode", Text = "原料条码", Location = new System.Drawing.Point(20, 23), AutoSize = true };
        TextBox txtBarcode = new TextBox() { Name = "txtBarcode", Location = new System.Drawing.Point(100, 20), Width = 220 };
        Button btnSave = new Button() { Name = "btnSave", Text = "确定", Location = new System.Drawing.Point(245, 60) };
        Label lblResult = new Label() { Name = "lblResult", Text = "", Location = new System.Drawing.Point(20, 65), AutoSize = true };

        public frm_MaterialBarcode()
        {
            Name = "frm_MaterialBarcode";
            Text = "物料条码对照";
            ClientSize = new System.Drawing.Size(340, 100);
            Controls.AddRange(new Control[] { lblBarcode, txtBarcode, btnSave, lblResult });
            // AcceptButton makes Enter in the text box press 确定, so each entry can be confirmed
            // without the mouse.
            AcceptButton = btnSave;
            btnSave.Click += btnSave_Click;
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
                string barcode = txtBarcode.Text.Trim();
                // Cleared first so an OK from the previous scan never stays beside a failed one.
                lblResult.Text = "";
                if (barcode == "")
                {
                    MessageBox.Show(string.Format(Word("W0801", "请输入{0}"), lblBarcode.Text));
                    txtBarcode.Focus();
                    return;
                }
                // Codes 92, 93 and 94 each block the save with their own message. Any other value
                // falls through to saving.
                int check = bm.IsValidBarcode(barcode);
                string msg = check == 92 ? Word("W1803", "条码长度须为22码") : check == 93 ? Word("W1804", "条码末两位须为料桶号") : check == 94 ? Word("W1805", "条码所指的料桶不存在") : null;
                if (msg != null)
                {
                    MessageBox.Show(msg);
                    txtBarcode.Focus();
                    txtBarcode.SelectAll();
                    return;
                }
                bm.AddBarcodeToBucket(new MaterialBarcodeModel() { Barcode = barcode, op1 = UserAuthority.Common.Mtd.UserName });
                // Shows the last two characters, e.g. a barcode ending in 07 gives NO.07 OK.
                lblResult.Text = "NO." + barcode.Substring(barcode.Length - 2) + " OK";
                // Clearing and refocusing readies the box for the next scan without a click.
                txtBarcode.Clear();
                txtBarcode.Focus();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
