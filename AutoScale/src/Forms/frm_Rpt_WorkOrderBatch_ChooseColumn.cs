/*
 * Lets the user pick which report columns to print. Every header from the given name-to-header map
 * starts checked. On 确定 the checked positions are mapped back to their entries, passed to
 * ChooseColumnCompleted, and the dialog ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace AutoScale.Forms
{
    /// <summary>
    /// 批次报表打印设定: 从当前表格的各栏(列名 -> 标题)勾选要打印的栏, 确定后交回勾选的栏
    /// </summary>
    public class frm_Rpt_WorkOrderBatch_ChooseColumn : Form
    {
        public delegate void DelegChooseColumnCompleted(Dictionary<string, string> DicColumnsPrint);
        public event DelegChooseColumnCompleted ChooseColumnCompleted;

        readonly Dictionary<string, string> columns;
        CheckedListBox clbColumns = new CheckedListBox();
        Button btnOK = new Button();

        public frm_Rpt_WorkOrderBatch_ChooseColumn(Dictionary<string, string> DicColumnsAll)
        {
            columns = DicColumnsAll;
            Text = "打印设定";
            Width = 320;
            Height = 400;
            clbColumns.Dock = DockStyle.Fill;
            clbColumns.CheckOnClick = true;
            // Items are added in the dictionary's Values order, so item i matches
            // Keys.ElementAt(i) and Values.ElementAt(i) as long as the map is not changed while
            // the form is open.
            foreach (string header in columns.Values)
                clbColumns.Items.Add(header, true);
            btnOK.Text = "确定";
            btnOK.Dock = DockStyle.Bottom;
            btnOK.Click += btnOK_Click;
            Controls.Add(clbColumns);
            Controls.Add(btnOK);
        }

        void btnOK_Click(object sender, EventArgs e)
        {
            Dictionary<string, string> chosen = new Dictionary<string, string>();
            // E.g. with entries A, B and C and only B unchecked, chosen holds A and C with their
            // headers, in that order.
            for (int i = 0; i < columns.Count; i++)
                if (clbColumns.GetItemChecked(i))
                    chosen.Add(columns.Keys.ElementAt(i), columns.Values.ElementAt(i));
            if (ChooseColumnCompleted != null)
                ChooseColumnCompleted(chosen);
            DialogResult = DialogResult.OK;
        }
    }
}
