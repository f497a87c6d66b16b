/*
 * Dialog that adds one material from a part number and a part name. Save checks that both are
 * filled and that the number is not already taken. It then inserts the part with fixed defaults
 * and raises EndAddPart so the caller can refresh. The fields are then cleared for the next entry.
 * The dialog stays open unless the close-after-save box is checked.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using AutoScale.Forms.frmTemplates;
using AutoScale.Model;
using AutoScale.BLL.Forms;

namespace AutoScale.Forms
{
    public partial class frm_Material_Add : AutoScale.Forms.frmTemplates.FrmTemp1
    {
        public frm_Material_Add()
        {
            InitializeComponent();
        }

        /// <summary>
        /// One model instance is reused for every save, and each save overwrites all of its fields.
        /// </summary>
        PartsModel pm = new PartsModel();

        /// <summary>
        /// Parameterless callback used to tell the caller that a part was added.
        /// </summary>
        public delegate void PopEventArgs();

        public event PopEventArgs EndAddPart;

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                pm.PartNo = txtPartNo.Text.Trim().ToString();
                pm.PartName = txtPartName.Text.Trim().ToString();
                // Whitespace-only input counts as empty because the text was trimmed.
                if (string.IsNullOrWhiteSpace(pm.PartNo))
                {
                    DataRow[] drs = dtLang.Select("ControlName='W0027'");
                    string msg = drs.Length > 0 ? drs[0]["ControlText"].ToString() : "物料编号不可为空";
                    MessageBox.Show(msg);
                    txtPartNo.Focus();
                    return;
                }

                if (string.IsNullOrWhiteSpace(pm.PartName))
                {
                    DataRow[] drs = dtLang.Select("ControlName='W0028'");
                    string msg = drs.Length > 0 ? drs[0]["ControlText"].ToString() : "物料名称不可为空";
                    MessageBox.Show(msg);
                    txtPartName.Focus();
                    return;
                }
                // Every new part gets these fixed defaults; the user enters only the number and
                // the name.
                pm.PartClass = "5";
                pm.Units = "kg";
                pm.UnitBarcodeWeight = 0M;
                pm.Notes = "";
                pm.UnitBagWeight = 0M;
                pm.BarcodeFormat = "";
                pm.UsefulLife = 0;

                var pbll = new B_MaterialAndBucket();
                // Rejects a duplicate before inserting, then selects the number so it can be
                // retyped.
                if (pbll.isPartNoExisting(pm))
                {
                    DataRow[] drs = dtLang.Select("ControlName='W0026'");
                    string msg = drs.Length > 0 ? drs[0]["ControlText"].ToString() : "该物料编号已存在,无法重复增加!";
                    MessageBox.Show(msg);
                    txtPartNo.Focus();
                    txtPartNo.SelectAll();
                    return;
                }

                pbll.AddParts(pm);

                // Raised only after AddParts returns. A throw skips the event and leaves the
                // fields filled.
                if (EndAddPart != null)
                    EndAddPart();
                txtPartNo.Clear();
                txtPartName.Clear();
                txtPartNo.Focus();
                // Setting DialogResult closes the modal dialog and returns OK to ShowDialog.
                if (cbClose.Checked)
                    this.DialogResult = DialogResult.OK;
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message);
            }
        }

        private void frm_Material_Add_Load(object sender, EventArgs e)
        {
            try
            {
                SetLanguage();
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message);
            }
        }

        private void txtPartNo_Leave(object sender, EventArgs e)
        {
            // Part numbers are uppercased whenever focus leaves the box.
            txtPartNo.Text = txtPartNo.Text.ToUpper();
        }
       
    }
}
