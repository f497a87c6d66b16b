/*
 * Dialog that adds one material line to a formula. The same form serves bucket materials and,
 * through the manual subclass, hand-weighed parts. The flag picks the material list, and only
 * bucket rows supply the bucket number and the feed parameters. Saving checks the choice, the
 * weight and duplicates, converts to kg, stores the line under the formula's machine, and raises
 * AfterAdd before closing.
 */
using System;
using System.Data;
using System.Windows.Forms;
using AutoScale.BLL.Forms;
using AutoScale.Model;

namespace AutoScale.Forms
{
    /// <summary>
    /// 配方加原料: 选料桶中的原料(料桶与默认参数随之带入)及重量(g; 工厂模式专机 FunctionType 3 / MachineType 99 为 kg)
    /// </summary>
    public class frm_FormulaEntryAdd : Form
    {
        public event Action AfterAdd;
        readonly FormulaModel formula;
        readonly bool manual;
        protected ComboBox cmbMaterial = new ComboBox();
        protected TextBox txtWeight = new TextBox();
        Button btnSave = new Button();
        B_Formula bf = new B_Formula();

        public frm_FormulaEntryAdd(FormulaModel fm) : this(fm, false) { }

        protected frm_FormulaEntryAdd(FormulaModel fm, bool Manual)
        {
            formula = fm;
            manual = Manual;
            Text = fm.FormulaCode;
            Width = 320;
            Height = 200;
            FlowLayoutPanel p = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            p.Controls.AddRange(new Control[] { new Label { Text = "原料编号" }, cmbMaterial, new Label { Text = "重量" }, txtWeight, btnSave });
            Controls.Add(p);
            cmbMaterial.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbMaterial.DisplayMember = "PartNo";
            cmbMaterial.ValueMember = "PartNo";
            // Manual mode lists plain parts; otherwise each row is a bucket that carries the feed
            // parameter columns read on save.
            cmbMaterial.DataSource = manual ? bf.GetParts() : bf.GetMachineInfo();
            cmbMaterial.BindingContext = new BindingContext();
            btnSave.Text = "保存";
            btnSave.Click += btnSave_Click;
        }

        void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                DataRowView m = cmbMaterial.SelectedItem as DataRowView;
                if (m == null)
                {
                    MessageBox.Show("物料编号不可为空");
                    return;
                }
                decimal w;
                if (!decimal.TryParse(txtWeight.Text.Trim(), out w) || w <= 0)
                {
                    MessageBox.Show("请输入正确格式的重量值");
                    return;
                }
                string partNo = m["PartNo"].ToString();
                // Quotes in the part number are doubled so that the filter string stays valid when
                // matching the existing lines of this formula.
                if (bf.GetFormulaEntryParam(new FormulaEntryParamModel { MFormulaGUID = formula.GUID }).Select("MaterialNo='" + partNo.Replace("'", "''") + "'").Length > 0)
                {
                    MessageBox.Show("配方中有重复料号");
                    return;
                }
                // The typed weight is in grams except on that machine. So 2500 becomes 2.5 kg,
                // while on that machine 2.5 is taken as 2.5 kg.
                decimal divisor = global::Common.Mtd.FunctionType == global::Common.Device.FunctionType.三合一 && global::Common.Mtd.MachineType == 99 ? 1 : 1000;
                FormulaEntryParamModel fem = new FormulaEntryParamModel { MFormulaGUID = formula.GUID, MaterialNo = partNo, MaterialWeight = w / divisor, BucketNo = string.Empty };
                if (!manual)
                {
                    // Bucket parameters are converted from g to kg on every machine, unlike the
                    // typed weight.
                    fem.BucketNo = m["BucketNo"].ToString();
                    fem.Speed2 = Kg(m["Speed2"]);
                    fem.Speed3 = Kg(m["Speed3"]);
                    fem.Inching = Kg(m["Inching"]);
                    fem.DropDiff = Kg(m["DropDiff"]);
                    fem.Tolerance = Kg(m["Tolerance"]);
                }
                bf.AddFormulaEntry(fem, formula.MachineCode);
                // Raised before closing, so listeners run while the dialog is still open.
                if (AfterAdd != null) AfterAdd();
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        static decimal Kg(object g)
        {
            // An empty database value becomes 0; otherwise grams are divided by 1000, so 150 gives
            // 0.15.
            return g == DBNull.Value ? 0 : Convert.ToDecimal(g) / 1000;
        }
    }

    /// <summary>
    /// 配方加手工称的原料(不在料桶中, 料桶空白, 无下料参数)
    /// </summary>
    public class frm_FormulaEntryAddManual : frm_FormulaEntryAdd
    {
        /// <summary>
        /// Passes true to the protected constructor, so parts replace buckets and the bucket fields
        /// keep their defaults.
        /// </summary>
        public frm_FormulaEntryAddManual(FormulaModel fm) : base(fm, true) { }
    }
}
