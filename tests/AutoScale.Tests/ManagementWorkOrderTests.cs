/*
 * Drives the work order list and batch edit forms against the database, with a FormHost answering
 * each message box with OK and collecting its text. xunit builds a new instance for each test, so
 * the constructor resets the language and mode flags and reseeds two orders every time. U16-WO2
 * has no batch finished, and U16-WO3 has one finished and is in state 1. The tests then check
 * which edits are refused, by message text, and what reaches t_WorkOrder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AutoScale.Forms;
using AutoScale.Model;
using UserAuthority.dbHelper;
using Xunit;
using static AutoScale.Tests.FormHost;

namespace AutoScale.Tests
{
    /// <summary>
    /// frm_WorkOrder and frm_WorkOrderModBatch under Mono + Xvfb against MariaDB. Rows keyed "U16".
    /// </summary>
    public class ManagementWorkOrderTests : IDisposable
    {
        readonly List<string> boxes = new List<string>();
        readonly FormHost host;
        readonly DB db = new DB();

        public ManagementWorkOrderTests()
        {
            // Started before any form is shown, so the message boxes the forms raise are answered
            // instead of blocking the test.
            host = new FormHost(boxes, DialogResult.OK);
            UserAuthority.Common.Mtd.Language = "zh-CN";
            global::Common.Mtd.FunctionType = 0;
            global::Common.Mtd.MachineType = 0;
            global::Common.Mtd.MESExist = false;
            db.ExecuteNonQuery("delete from [t_WorkOrder] where [WorkOrderNo] like 'U16%'");
            db.ExecuteNonQuery("insert into [t_WorkOrder]([id],[WorkOrderNo],[ProductNo],[FormDate],[OrderBatchNum],[TargetBatchNum],[FinishBatchNum],[OrderState],[MachineID]) "
                + "values(9162,'U16-WO2','U16-P',@d,3,3,0,0,1),(9163,'U16-WO3','U16-P',@d,3,3,1,1,1)", db.CreateParameter("@d", DateTime.Today));
        }

        public void Dispose()
        {
            host.Dispose();
        }

        [Fact]
        public void WorkOrderIsListedAndItsTargetBatchesChangedButAStartedOneIsNotDeleted()
        {
            frm_WorkOrder f = new frm_WorkOrder();
            f.Show();
            Application.DoEvents();
            DataGridView grid = Field<DataGridView>(f, "dgvWorkOrder");
            grid.ClearSelection();
            grid.Rows.Cast<DataGridViewRow>().Single(r => r.Cells["WorkOrderNo"].Value.ToString() == "U16-WO3").Selected = true;
            // The delete handler is private, so it is invoked by reflection with the selected
            // U16-WO3 row as its target.
            f.GetType().GetMethod("tsmiDelete_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { null, EventArgs.Empty });
            Assert.Equal(new[] { "工单已生产,不可删除" }, boxes);

            int changed = 0;
            frm_WorkOrderModBatch m = new frm_WorkOrderModBatch(new WorkOrderModel { id = 9162, WorkOrderNo = "U16-WO2", OrderBatchNum = 3, TargetBatchNum = 3 });
            m.EndModifyWorkOrder += (no, batch) => changed = batch;
            m.Show();
            Application.DoEvents();
            // An empty target is refused with a box before anything is saved.
            Field<TextBox>(m, "txtTargetBatchNum").Text = "";
            Field<Button>(m, "btnSave").PerformClick();
            Assert.Equal("批次格式必须为整数", boxes.Last());
            Field<TextBox>(m, "txtTargetBatchNum").Text = "5";
            Field<Button>(m, "btnSave").PerformClick();
            Assert.Equal(5, changed);
            Assert.Equal(5, Convert.ToInt32(db.ExecuteScalar("select [TargetBatchNum] from [t_WorkOrder] where [WorkOrderNo]='U16-WO2'")));
            // Only the delete refusal and the empty-target refusal showed boxes; the successful
            // save of 5 shows none.
            Assert.Equal(2, boxes.Count);
        }

        [Fact]
        public void TargetOfANewOrderStaysUnsavedWhenTheFinishedBatchesEnteredForTheMesAreRefused()
        {
            // With a MES present the form also checks the finished batch count. Raising it from 0
            // to 1 is refused, and the new target 5 is not saved either.
            global::Common.Mtd.MESExist = true;
            frm_WorkOrderModBatch m = new frm_WorkOrderModBatch(new WorkOrderModel { id = 9162, WorkOrderNo = "U16-WO2", OrderBatchNum = 3, TargetBatchNum = 3, FinishBatchNum = 0 });
            m.Show();
            Application.DoEvents();
            Field<TextBox>(m, "txtTargetBatchNum").Text = "5";
            Field<TextBox>(m, "txtFinishBatchNum").Text = "1";
            Field<Button>(m, "btnSave").PerformClick();
            Assert.Equal(new[] { "完工批次非法修改" }, boxes);
            Assert.Equal(3, Convert.ToInt32(db.ExecuteScalar("select [TargetBatchNum] from [t_WorkOrder] where [WorkOrderNo]='U16-WO2'")));
        }
    }
}
