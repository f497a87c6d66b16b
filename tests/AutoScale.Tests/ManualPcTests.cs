/*
 * Runs the manual scale business layers against the database through whole order cycles. Rows are
 * seeded under T-PC keys, an order is read, a batch is recorded and the order state is updated,
 * then the tables are read back. Both the PC layer and the station layer pick an order already in
 * metering, state 2, before a waiting one, and hand over to the next order once it is closed with
 * state 3. Clean runs before and after each test, so leftover rows and the AWS_T-PC barcode serial
 * do not carry into another run.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using AutoScale.BLL.ManualPC;
using AutoScale.Business.StationUI.Manual;
using AutoScale.Business.PropertyUI;
using WeighingRecordModel = AutoScale.Model.WeighingRecordModel;
using WorkOrderCompletionBarcodeModel = AutoScale.Model.WorkOrderCompletionBarcodeModel;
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
            // Removes every row the tests create, including the AWS_T-PC serial, so the barcode
            // counter of the second test starts again at 1.
            db.ExecuteNonQuery("delete from [t_WorkOrder] where [WorkOrderNo] like 'T-PC-%'");
            db.ExecuteNonQuery("delete from [t_WeighingRecord] where [WorkOrderNo] like 'T-PC-%'");
            db.ExecuteNonQuery("delete from [t_Formula] where [GUID]='T-PC-G'");
            db.ExecuteNonQuery("delete from [t_FormulaEntry] where [MFormulaGUID]='T-PC-G'");
            db.ExecuteNonQuery("delete from [t_Parts] where [PartNo] like 'T-PC-%'");
            db.ExecuteNonQuery("delete from [t_Bucket] where [BucketNo] like 'T-PC.%'");
            db.ExecuteNonQuery("delete from [t_BarcodeSerial] where [SerialKey]='AWS_T-PC'");
        }

        [Fact]
        public void OrderLeftMeteringResumesAtItsNextBatchAndAfterItsLastBatchTheNextScheduledOrderFollows()
        {
            Clean();
            db.ExecuteNonQuery("insert into [t_Parts]([PartNo],[PartName]) values('T-PC-M1','Salt'),('T-PC-M2','Sugar')");
            db.ExecuteNonQuery("insert into [t_Formula]([GUID],[FormulaCode],[FormulaName]) values('T-PC-G','T-PC-F','Mix')");
            // Entries are inserted with NO.02 first, yet the listing is still expected in NO.01,
            // NO.02 order.
            db.ExecuteNonQuery("insert into [t_FormulaEntry]([EntryID],[MFormulaGUID],[BucketNo],[MaterialNo],[MaterialWeight],[Tolerance]) values"
                + "(9102,'T-PC-G','NO.02','T-PC-M2',0.05,0.1),(9101,'T-PC-G','NO.01','T-PC-M1',2,0.1)");
            db.ExecuteNonQuery("insert into [t_WorkOrder]([WorkOrderNo],[FormulaGUID],[TargetBatchNum],[FinishBatchNum],[OrderState],[IsJump],[Sort]) values"
                + "('T-PC-1','T-PC-G',2,1,2,1,0),('T-PC-2','T-PC-G',1,0,0,1,1)");
            B_WorkOrder bWorkOrder = new B_WorkOrder();
            ConvertHelper<FormulaDetail> chFormulaDetail = new ConvertHelper<FormulaDetail>();

            // The start-up reset runs before the schedule is read, and T-PC-1 is still expected to
            // be listed afterwards.
            bWorkOrder.UpdateWorkOrderState();
            // The anonymous key compares by value, so DenseRank must be given as a long, 1L, to
            // match.
            var groups = chFormulaDetail.ConvertToList(bWorkOrder.GetWorkOrder("0").Tables[0]).GroupBy(w => new { w.WorkOrderNo, w.Batch, w.CurrentBatch, w.IsJump, w.DenseRank }).ToList();

            Assert.Single(groups);
            // Only T-PC-1 is listed, though T-PC-2 is waiting; with 1 of 2 batches finished, its
            // current batch is 2.
            Assert.Equal(new { WorkOrderNo = "T-PC-1", Batch = 2, CurrentBatch = 2, IsJump = true, DenseRank = 1L }, groups[0].Key);
            Assert.Equal(new[] { "Salt:2.0000:NO.01", "Sugar:0.0500:NO.02" }, groups[0].Select(f => f.MaterialName + ":" + f.SetValue.ToString("0.0000") + ":" + f.BucketNO));

            WorkOrderModel batch = new WorkOrderModel() { WorkOrderNo = "T-PC-1", CurrentBatch = 2, Barcode = "T-PC-1-0002" };
            // Each weighed value is its set value plus 0.01, so 2.01 for salt and 0.06 for sugar.
            batch.listFormulaDetails = new ObservableCollection<FormulaDetail>(groups[0].Select(f => new FormulaDetail() { MaterialNO = f.MaterialNO, MaterialName = f.MaterialName, BucketNO = f.BucketNO, SetValue = f.SetValue, WeighingValue = f.SetValue + 0.01m }));
            new B_WeighingRecord().AddWeighingRecord(batch);
            bWorkOrder.UpdateWorkOrderState(new WorkOrderModel() { WorkOrderNo = "T-PC-1", State = 3 });

            DataTable records = db.ExecuteDataTable("select [Batch],[ChannelNo],[ChannelNo_Sort],[WeighingValue],[IsOutside],[Barcode] from [t_WeighingRecord] where [WorkOrderNo]='T-PC-1' order by [ChannelNo_Sort]");
            // One record per material, numbered by channel order 1 and 2, both carrying batch 2
            // and the barcode.
            Assert.Equal(new[] { "2 NO.01 1 2.0100 1 T-PC-1-0002", "2 NO.02 2 0.0600 1 T-PC-1-0002" }, records.Rows.Cast<DataRow>().Select(r => string.Join(" ", r.ItemArray)));
            DataRow order = db.ExecuteDataTable("select [FinishBatchNum],[FinishWeight],[OrderState],[FinishTime] from [t_WorkOrder] where [WorkOrderNo]='T-PC-1'").Rows[0];
            // Finished batches rise from 1 to 2, and FinishWeight sums the batch: 2.01 + 0.06 =
            // 2.07.
            Assert.Equal("2 2.0700 3", order[0] + " " + order[1] + " " + order[2]);
            Assert.NotEqual(System.DBNull.Value, order[3]);
            // With T-PC-1 closed, T-PC-2 is the only order listed.
            Assert.Equal(new[] { "T-PC-2" }, chFormulaDetail.ConvertToList(bWorkOrder.GetWorkOrder("0").Tables[0]).Select(f => f.WorkOrderNo).Distinct());
            Clean();
        }

        /// <summary>
        /// The manual station (ManualScale): its order in metering comes before a waiting one, a batch
        /// takes its channels' weights out of their buckets and is recorded, then the waiting order follows.
        /// </summary>
        [Fact]
        public void ManualStationFinishesItsOrderInMeteringFirstAndTakesEachBatchOutOfTheChannelBuckets()
        {
            Clean();
            db.ExecuteNonQuery("insert into [t_Parts]([PartNo],[PartName]) values('T-PC-M1','Salt')");
            db.ExecuteNonQuery("insert into [t_Bucket]([BucketNo],[Qty]) values('T-PC.01',10)");
            db.ExecuteNonQuery("insert into [t_FormulaEntry]([EntryID],[MFormulaGUID],[BucketNo],[MaterialNo],[MaterialWeight],[Tolerance]) values(9101,'T-PC-G','T-PC.01','T-PC-M1',2,0.1)");
            // Machine 97 has T-PC-3 waiting at Sort 0 and T-PC-4 in metering at Sort 5; T-PC-5
            // belongs to machine 96 and must not be listed.
            db.ExecuteNonQuery("insert into [t_WorkOrder]([WorkOrderNo],[FormulaGUID],[TargetBatchNum],[FinishBatchNum],[OrderState],[MachineID],[Sort]) values"
                + "('T-PC-3','T-PC-G',1,0,0,97,0),('T-PC-4','T-PC-G',2,1,2,97,5),('T-PC-5','T-PC-G',1,0,2,96,0)");
            AutoScale.BLL.Manual.B_WorkOrder bWorkOrder = new AutoScale.BLL.Manual.B_WorkOrder();
            AutoScale.BLL.Manual.B_WeighingRecord bWeighingRecord = new AutoScale.BLL.Manual.B_WeighingRecord();
            ConvertHelper<WorkOrderFormula> ch = new ConvertHelper<WorkOrderFormula>();

            // Single: only T-PC-4 comes back for machine 97, ahead of T-PC-3 despite its larger
            // Sort.
            WorkOrderFormula wof = ch.ConvertToList(bWorkOrder.GetWorkOrder("97").Tables[0]).Single();
            Assert.Equal("T-PC-4 2/2 T-PC.01 Salt 2.0000", wof.WorkOrderNo + " " + wof.CurrentBatch + "/" + wof.Batch + " " + wof.ChannelNo + " " + wof.MaterialName + " " + wof.SetValue.ToString("0.0000"));

            WorkOrderCompletionBarcodeModel wcbm = new WorkOrderCompletionBarcodeModel() { WorkOrderNo = "T-PC-4", Batch = 2, CurrentBatch = 2 };
            // Both calls share the AWS_T-PC serial, so the prefix P takes 000001 and the separator
            // / takes 000002, giving P000001/000002.
            wcbm.Barcode = new AutoScale.BLL.Forms.B_WeighingRecord().GetBarcode("P", "AWS_T-PC") + new AutoScale.BLL.Forms.B_WeighingRecord().GetBarcode("/", "AWS_T-PC");
            wcbm.listWeighingRecordModels = new List<WeighingRecordModel>() { new WeighingRecordModel() { ChannelNo = "T-PC.01", MaterialNo = "T-PC-M1", SetValue = 2, WeighingValue = 2.05m } };
            // The real-time record takes 2.05 out of the bucket: 10 - 2.05 = 7.95.
            bWeighingRecord.AddRealTimeWeighingRecord(wcbm.listWeighingRecordModels);
            bWeighingRecord.AddWeighingRecord(wcbm);
            // Closing T-PC-4 lets the waiting T-PC-3 follow at its batch 1.
            bWorkOrder.UpdateWorkOrderState("T-PC-4", (int)AutoScale.Model.Manual.E_OrderState.计量完成);

            Assert.Equal("7.950", db.ExecuteScalar("select [Qty] from [t_Bucket] where [BucketNo]='T-PC.01'").ToString());
            Assert.Equal("2 2.0500 1 P000001/000002", string.Join(" ", db.ExecuteDataTable("select [Batch],[WeighingValue],[IsOutside],[Barcode] from [t_WeighingRecord] where [WorkOrderNo]='T-PC-4'").Rows[0].ItemArray));
            wof = ch.ConvertToList(bWorkOrder.GetWorkOrder("97").Tables[0]).Single();
            Assert.Equal("T-PC-3 1", wof.WorkOrderNo + " " + wof.CurrentBatch);
            Clean();
        }

        /// <summary>
        /// BarcodeScanSWS: a barcode of the part number alone opens the bucket that holds the part.
        /// </summary>
        [Fact]
        public void PartNumberBarcodeGivesTheNumberOfItsBucketAndUnknownOrDisabledPartsGiveTheirAlarmCodes()
        {
            Clean();
            // T-PC-M1 is enabled and in bucket T-PC.07, T-PC-M2 is disabled but in T-PC.08,
            // T-PC-M3 is enabled without a bucket, and T-PC-M9 does not exist.
            db.ExecuteNonQuery("insert into [t_Parts]([PartNo],[PartName],[ValidFlag]) values('T-PC-M1','Salt',1),('T-PC-M2','Sugar',0),('T-PC-M3','Flour',1)");
            db.ExecuteNonQuery("insert into [t_Bucket]([BucketNo],[Qty],[PartNo]) values('T-PC.07',1,'T-PC-M1'),('T-PC.08',1,'T-PC-M2')");
            AutoScale.BLL.B_MainForm bMainForm = new AutoScale.BLL.B_MainForm();

            // The enabled part gives its bucket's number 7 and the disabled one gives 94; both the
            // bucketless part and the unknown part give 91.
            Assert.Equal(new[] { 7, 94, 91, 91 }, new[] { "T-PC-M1", "T-PC-M2", "T-PC-M3", "T-PC-M9" }.Select(bMainForm.IsValidBarcodeOnlyPartNo));
            Clean();
        }
    }
}
