/*
 * Collects work order query criteria: product number, date range and checked states. It writes
 * them into the owning frm_WorkOrder, raises EndQuery so the owner can query again, and closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AutoScale.Forms
{
    /// <summary>
    /// 工单查询条件: 产品、工单日期区间与状态, 写回打开它的 frm_WorkOrder(Owner)后通知它重查
    /// </summary>
    public class frm_WorkOrderQuery : Form
    {
        public event Action EndQuery;
        TextBox txtProductNo = new TextBox();
        DateTimePicker dtpFrom = new DateTimePicker();
        DateTimePicker dtpTo = new DateTimePicker();
        CheckedListBox clbState = new CheckedListBox();
        Button btnQuery = new Button();

        public frm_WorkOrderQuery()
        {
            Text = "查询";
            Width = 320;
            Height = 320;
            // The default range covers today and the six days before it, from midnight to one
            // second before tomorrow.
            dtpFrom.Value = DateTime.Today.AddDays(-6);
            dtpTo.Value = DateTime.Today.AddDays(1).AddSeconds(-1);
            clbState.Items.AddRange(new object[] { "0 新", "1 未完工", "2 计量中", "3 完工" });
            // The first three states start checked; 3 完工 starts unchecked.
            for (int i = 0; i < 3; i++) clbState.SetItemChecked(i, true);
            btnQuery.Text = "查询";
            btnQuery.Click += btnQuery_Click;
            FlowLayoutPanel p = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            p.Controls.AddRange(new Control[] { new Label { Text = "产品编号" }, txtProductNo, dtpFrom, dtpTo, clbState, btnQuery });
            Controls.Add(p);
        }

        void btnQuery_Click(object sender, EventArgs e)
        {
            frm_WorkOrder owner = Owner as frm_WorkOrder;
            // Without an frm_WorkOrder owner nothing is written, yet EndQuery still fires.
            if (owner != null)
            {
                owner.strProductNo = txtProductNo.Text.Trim();
                owner.DateF = dtpFrom.Value;
                owner.DateT = dtpTo.Value;
                List<string> states = new List<string>();
                // CheckedIndices are positions, which match each item's leading digit only because
                // the list is in 0 to 3 order. E.g. checking only 2 计量中 gives a list holding 2.
                foreach (int i in clbState.CheckedIndices) states.Add(i.ToString());
                owner.ltState = states;
            }
            if (EndQuery != null) EndQuery();
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
