/*
 * Dialog that adds a formula and, through two subclasses, copies a formula or moves it to another
 * group. All three share the layout and the save path. The click handler calls the virtual Save,
 * and each override does its own work. Done then raises EndAddFormula with the formula code and
 * closes the dialog with OK. Errors thrown while saving are shown and leave the dialog open.
 */
using System;
using System.Data;
using System.Windows.Forms;
using AutoScale.BLL.Forms;
using AutoScale.Model;

namespace AutoScale.Forms
{
    /// <summary>
    /// 新增配方: 编号、名称、配方组; 存后交回新配方编号. frm_FormulaCopy(复制)与 frm_FormulaGroupChange(换组)用同一画面
    /// </summary>
    public class frm_FormulaAdd : Form
    {
        public event Action<string> EndAddFormula;
        protected TextBox txtFormulaCode = new TextBox();
        protected TextBox txtFormulaName = new TextBox();
        protected ComboBox cmbFormulaGroup = new ComboBox();
        protected Button btnSave = new Button();
        protected B_Formula bf = new B_Formula();

        public frm_FormulaAdd() : this(string.Empty) { }

        public frm_FormulaAdd(string FormulaGroupNo)
        {
            Text = "配方";
            Width = 320;
            Height = 200;
            FlowLayoutPanel p = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            p.Controls.AddRange(new Control[] { new Label { Text = "配方编号" }, txtFormulaCode, new Label { Text = "配方名称" }, txtFormulaName, cmbFormulaGroup, btnSave });
            Controls.Add(p);
            cmbFormulaGroup.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbFormulaGroup.DisplayMember = "GroupNo";
            cmbFormulaGroup.ValueMember = "GroupNo";
            cmbFormulaGroup.DataSource = bf.GetFormulaGroup(true);
            // A separate BindingContext keeps this combo's current row apart from other controls
            // bound to the same list.
            cmbFormulaGroup.BindingContext = new BindingContext();
            // A null group number is treated as empty before it is selected.
            cmbFormulaGroup.SelectedValue = FormulaGroupNo ?? string.Empty;
            btnSave.Text = "保存";
            btnSave.Click += btnSave_Click;
        }

        /// <summary>
        /// 编号不可为空, 不可与已有配方重复
        /// </summary>
        protected bool CheckNewCode()
        {
            // The code is trimmed before both checks, so " A1 " and "A1" count as the same code.
            if (string.IsNullOrEmpty(txtFormulaCode.Text.Trim()))
            {
                MessageBox.Show("配方编号不可为空");
                return false;
            }
            if (bf.isFormulaExisting(new FormulaModel { FormulaCode = txtFormulaCode.Text.Trim() }))
            {
                MessageBox.Show("该配方编号已存在,无法重复增加!");
                return false;
            }
            return true;
        }

        protected virtual void Save()
        {
            if (!CheckNewCode()) return;
            // With no group selected, the group is stored as an empty string; the machine is this
            // program's MachineID.
            bf.AddFormula(new FormulaModel { FormulaCode = txtFormulaCode.Text.Trim(), FormulaName = txtFormulaName.Text.Trim(),
                FormulaGroupNo = (cmbFormulaGroup.SelectedValue ?? "").ToString(), MachineCode = global::Common.Mtd.MachineID });
            Done(txtFormulaCode.Text.Trim());
        }

        protected void Done(string FormulaCode)
        {
            // Listeners are told the code first; setting DialogResult to OK then marks the result
            // for a modal caller.
            if (EndAddFormula != null) EndAddFormula(FormulaCode);
            DialogResult = DialogResult.OK;
            Close();
        }

        void btnSave_Click(object sender, EventArgs e)
        {
            try { Save(); }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        }
    }

    /// <summary>
    /// 复制配方: 新编号与名称, 原料一并复制
    /// </summary>
    public class frm_FormulaCopy : frm_FormulaAdd
    {
        readonly FormulaModel source;
        /// <summary>
        /// EndCopyFormula is only another name for EndAddFormula, so Done calls both kinds of
        /// subscriber.
        /// </summary>
        public event Action<string> EndCopyFormula { add { EndAddFormula += value; } remove { EndAddFormula -= value; } }

        public frm_FormulaCopy(FormulaModel fm) : base(fm.FormulaGroupNo)
        {
            source = fm;
            txtFormulaName.Text = fm.FormulaName;
            // The copy keeps the source's group, so the group list is locked and the name starts
            // as the source's name.
            cmbFormulaGroup.Enabled = false;
        }

        protected override void Save()
        {
            if (!CheckNewCode()) return;
            bf.CopyFormula(source, txtFormulaCode.Text.Trim(), txtFormulaName.Text.Trim());
            Done(txtFormulaCode.Text.Trim());
        }
    }

    /// <summary>
    /// 改配方的配方组
    /// </summary>
    public class frm_FormulaGroupChange : frm_FormulaAdd
    {
        readonly FormulaModel source;
        public event Action<string> EndCopyFormula { add { EndAddFormula += value; } remove { EndAddFormula -= value; } }

        public frm_FormulaGroupChange(FormulaModel fm) : base(fm.FormulaGroupNo)
        {
            source = fm;
            txtFormulaCode.Text = fm.FormulaCode;
            txtFormulaCode.ReadOnly = true;
            txtFormulaName.Enabled = false;
        }

        protected override void Save()
        {
            // The code belongs to an existing formula, so the new-code checks are skipped.
            bf.ChangeFormulaGroup(source.FormulaCode, (cmbFormulaGroup.SelectedValue ?? "").ToString());
            Done(source.FormulaCode);
        }
    }
}
