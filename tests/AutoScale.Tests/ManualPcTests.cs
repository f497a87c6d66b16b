using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using AutoScale.BLL.ManualPC;
using AutoScale.Business.PropertyUI;
using AutoScale.Model.ManualPC;
using UserAuthority.dbHelper;
using Xunit;

namespace AutoScale.Tests
{
    /// <summary>
    /// The PC manual scale's business layer (AutoScale.BLL.ManualPC) in the shapes ManualScalePC uses it
    /// (ManualScalePC is a WPF control): start-up reset, the first order of the schedule read through
    /// ConvertHelper&lt;FormulaDetail&gt;, a batch recorded, the order closed.
    /// </summary>
    public class ManualPcTests
    {
        readonly DB db = new DB();

        void Clean()
        {
            db.ExecuteNonQuery("delete from [t_WorkOrder] where [WorkOrderNo] like 'T-PC-%'");
            db.ExecuteNonQuery("delete from [t_WeighingRecord] where [WorkOrderNo] like 'T-PC-%'");
            db.ExecuteNonQuery("delete from [t_Formula] where [GUID]='T-PC-G'");
            db.ExecuteNonQuery("delete from [t_FormulaEntry] where [MFormulaGUID]='T-PC-G'");
            db.ExecuteNonQuery("delete from [t_Parts] where [PartNo] like 'T-PC-%'");
        }

        [Fact]
        public void OrderLeftMeteringResumesAtItsNextBatchAndAfterItsLastBatchTheNextScheduledOrderFollows()
        {
            Clean();
            db.ExecuteNonQuery("insert into [t_Parts]([PartNo],[PartName]) values('T-PC-M1','Salt'),('T-PC-M2','Sugar')");
            db.ExecuteNonQuery("insert into [t_Formula]([GUID],[FormulaCode],[FormulaName]) values('T-PC-G','T-PC-F','Mix')");
            db.ExecuteNonQuery("insert into [t_FormulaEntry]([EntryID],[MFormulaGUID],[BucketNo],[MaterialNo],[MaterialWeight],[Tolerance]) values"
                + "(9102,'T-PC-G','NO.02','T-PC-M2',0.05,0.1),(9101,'T-PC-G','NO.01','T-PC-M1',2,0.1)");
            db.ExecuteNonQuery("insert into [t_WorkOrder]([WorkOrderNo],[FormulaGUID],[TargetBatchNum],[FinishBatchNum],[OrderState],[IsJump],[Sort]) values"
                + "('T-PC-1','T-PC-G',2,1,2,1,0),('T-PC-2','T-PC-G',1,0,0,1,1)");
            B_WorkOrder bWorkOrder = new B_WorkOrder();
            ConvertHelper<FormulaDetail> chFormulaDetail = new ConvertHelper<FormulaDetail>();

            bWorkOrder.UpdateWorkOrderState();
            var groups = chFormulaDetail.ConvertToList(bWorkOrder.GetWorkOrder("0").Tables[0]).GroupBy(w => new { w.WorkOrderNo, w.Batch, w.CurrentBatch, w.IsJump, w.DenseRank }).ToList();

            Assert.Single(groups);
            Assert.Equal(new { WorkOrderNo = "T-PC-1", Batch = 2, CurrentBatch = 2, IsJump = true, DenseRank = 1L }, groups[0].Key);
            Assert.Equal(new[] { "Salt:2.0000:NO.01", "Sugar:0.0500:NO.02" }, groups[0].Select(f => f.MaterialName + ":" + f.SetValue.ToString("0.0000") + ":" + f.BucketNO));

            WorkOrderModel batch = new WorkOrderModel() { WorkOrderNo = "T-PC-1", CurrentBatch = 2, Barcode = "T-PC-1-0002" };
            batch.listFormulaDetails = new ObservableCollection<FormulaDetail>(groups[0].Select(f => new FormulaDetail() { MaterialNO = f.MaterialNO, MaterialName = f.MaterialName, BucketNO = f.BucketNO, SetValue = f.SetValue, WeighingValue = f.SetValue + 0.01m }));
            new B_WeighingRecord().AddWeighingRecord(batch);
            bWorkOrder.UpdateWorkOrderState(new WorkOrderModel() { WorkOrderNo = "T-PC-1", State = 3 });

            DataTable records = db.ExecuteDataTable("select [Batch],[ChannelNo],[ChannelNo_Sort],[WeighingValue],[IsOutside],[Barcode] from [t_WeighingRecord] where [WorkOrderNo]='T-PC-1' order by [ChannelNo_Sort]");
            Assert.Equal(new[] { "2 NO.01 1 2.0100 1 T-PC-1-0002", "2 NO.02 2 0.0600 1 T-PC-1-0002" }, records.Rows.Cast<DataRow>().Select(r => string.Join(" ", r.ItemArray)));
            DataRow order = db.ExecuteDataTable("select [FinishBatchNum],[FinishWeight],[OrderState],[FinishTime] from [t_WorkOrder] where [WorkOrderNo]='T-PC-1'").Rows[0];
            Assert.Equal("2 2.0700 3", order[0] + " " + order[1] + " " + order[2]);
            Assert.NotEqual(System.DBNull.Value, order[3]);
            Assert.Equal(new[] { "T-PC-2" }, chFormulaDetail.ConvertToList(bWorkOrder.GetWorkOrder("0").Tables[0]).Select(f => f.WorkOrderNo).Distinct());
            Clean();
        }
    }
}
