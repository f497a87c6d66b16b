/*
 * Runs parts of the CustomScale line control against the database. A subclass of FactoryConfigBase
 * is shown over seeded t_MachineParameter rows and saves a grid edit. B_WorkOrder lists an order
 * in state 1 ahead of one in state 0, B_MainForm maps scanned barcodes to bucket numbers or codes,
 * and B_WeighingRecord hands out label serials. Each test deletes and reseeds the rows it reads,
 * so it does not depend on the order in which the tests run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AutoScale.BLL;
using AutoScale.BLL.Forms;
using CustomScale.Business.Common.SystemManage.SystemClass;
using CustomScale.Business.Common.SystemManage.SystemEnum;
using CustomScale.Business.CustomModel;
using CustomScale.Business.SystemConfig;
using UserAuthority.dbHelper;
using Xunit;

namespace AutoScale.Tests
{
    /// <summary>
    /// The line control of part 006 (CustomScale): the factory dialog's default feeding parameters, and the
    /// business layer the line reads its orders, barcodes and scanned buckets from.
    /// </summary>
    public class LineControlTests
    {
        readonly DB db = new DB();

        /// <summary>
        /// Opens the base dialog in zh-CN and makes its protected SaveParameter callable from the
        /// test.
        /// </summary>
        class FactoryDialog : FactoryConfigBase
        {
            public FactoryDialog(List<SystemSettingGroup> groups, SystemSetting setting) : base(groups, "zh-CN", setting) { }
            public void Save(string tab) { SaveParameter(tab); }
        }

        [Fact]
        public void FactoryDialogShowsDefaultFeedParametersPerBucketAndSavesTheEdit()
        {
            db.ExecuteNonQuery("delete from [t_MachineParameter]");
            db.ExecuteNonQuery("insert into [t_MachineParameter]([pid],[ChannelNo],[Speed2],[Speed3],[Inching],[DropDiff],[Tolerance]) values(7,'NO.01',0.1,0.05,0.01,0.02,0.03),(8,'NO.02',0.2,0.06,0.01,0.02,0.03)");
            // There is one setting item per bucket. With one scale of two buckets the grid is
            // expected to show two rows, and row 1 carries the pid 8 values of NO.02.
            List<SystemSettingItem> items = new List<SystemSettingItem> { new SystemSettingItem { ClientHandle = 1, Name = "B1" }, new SystemSettingItem { ClientHandle = 2, Name = "B2" } };
            List<SystemSettingGroup> groups = new List<SystemSettingGroup> { new SystemSettingGroup { Name = "BlankingWay", LineNo = 1, ListItems = items } };
            using (FactoryDialog dialog = new FactoryDialog(groups, new SystemSetting { ScaleNum = 1, EachScaleBucketNum = 2 }))
            {
                dialog.Show();
                // The grid is a private field of the base class, so it is read through
                // typeof(FactoryConfigBase); reflection on the subclass type does not return
                // private fields declared on a base type.
                DataGridView grid = (DataGridView)typeof(FactoryConfigBase).GetField("dgvBlankingWay", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
                Assert.Equal(2, grid.Rows.Count);
                Assert.Equal(0.2m, Convert.ToDecimal(grid.Rows[1].Cells["Speed2"].Value));
                grid.Rows[1].Cells["Speed2"].Value = 0.25m;
                Dictionary<int, bool> switches = null;
                // Captures the switch values the save raises, one entry per bucket.
                dialog.SaveBoolenValue += (line, type, values) => switches = values;
                dialog.Save("tabBlankingWay");
                // Only the edited row, pid 8, changes; pid 7 keeps 0.1.
                Assert.Equal(0.25m, Convert.ToDecimal(db.ExecuteScalar("select [Speed2] from [t_MachineParameter] where [pid]=8")));
                Assert.Equal(0.1m, Convert.ToDecimal(db.ExecuteScalar("select [Speed2] from [t_MachineParameter] where [pid]=7")));
                Assert.Equal(new[] { 1, 2 }, switches.Keys.OrderBy(k => k).ToArray());
            }
        }

        [Fact]
        public void LineTakesTheUnfinishedOrderFirstWithItsConduitsInKg()
        {
            db.ExecuteNonQuery("delete from [t_WorkOrderParameter] where [WorkOrderNo] like 'LC-%'");
            db.ExecuteNonQuery("delete from [t_WorkOrder] where [WorkOrderNo] like 'LC-%'");
            db.ExecuteNonQuery("insert into [t_WorkOrder]([WorkOrderNo],[FormulaCode],[TargetBatchNum],[ProductNo],[FinishBatchNum],[OrderState],[CreateTime]) values('LC-NEW','F1',5,'P1',0,0,'2000-01-01'),('LC-RUN','F2',4,'P2',2,1,'2000-01-02')");
            db.ExecuteNonQuery("insert into [t_WorkOrderParameter]([WorkOrderNo],[ChannelNo],[MaterialNo],[MaterialWeight],[Speed2],[Speed3],[Inching],[DropDiff],[Tolerance]) values('LC-RUN',3,'LC-M3',1.5,0.1,0.05,0.01,0.02,0.03),('LC-NEW',1,'M1',2,0.1,0.05,0.01,0.02,0.03)");
            db.ExecuteNonQuery("delete from [t_Parts] where [PartNo]='LC-M3'");
            db.ExecuteNonQuery("insert into [t_Parts]([PartNo],[PartName]) values('LC-M3','Resin')");
            B_WorkOrder bll = new B_WorkOrder();
            // Other orders may share the table, so the first row whose number starts with LC- is
            // taken.
            DataRow first = bll.GetWorkOrder(0).Tables[0].Rows.Cast<DataRow>().First(r => r["WorkOrderNo"].ToString().StartsWith("LC-"));
            // LC-RUN, in state 1 with 2 of 4 batches done, comes ahead of LC-NEW even though
            // LC-NEW was created earlier.
            Assert.Equal("LC-RUN", first["WorkOrderNo"]);
            // The channel number 3 stored in t_WorkOrderParameter is shown as NO.03.
            Assert.Equal("NO.03", first["ConduitNo"]);
            Assert.Equal(3, Convert.ToInt32(first["CurrentBatch"]));   // 2 batches done: the next is 3
            Assert.Equal(1.5m, Convert.ToDecimal(first["SetValue"]));
            Assert.Equal("Resin", first["MaterialName"]);
            Assert.Equal("NO.03", bll.GetWorkOrderUpdateParameter("LC-RUN").Tables[0].Rows[0]["ChannelNo"]);
            // State 3 sets FinishTime and moves LC-NEW to the front of the LC- rows.
            bll.UpdateWorkOrderState("LC-RUN", 3);
            Assert.Equal("LC-NEW", bll.GetWorkOrder(0).Tables[0].Rows.Cast<DataRow>().First(r => r["WorkOrderNo"].ToString().StartsWith("LC-"))["WorkOrderNo"]);
            Assert.NotEqual(DBNull.Value, db.ExecuteScalar("select [FinishTime] from [t_WorkOrder] where [WorkOrderNo]='LC-RUN'"));
        }

        [Fact]
        public void ScannedBarcodeNamesItsBucketOrTheReasonItFails()
        {
            db.ExecuteNonQuery("delete from [t_Bucket] where [BucketNo] in ('NO.07','NO.08')");
            db.ExecuteNonQuery("insert into [t_Bucket]([BucketNo],[Qty]) values('NO.07',1)");
            B_MainForm bll = new B_MainForm();
            // A 22-character code ending in 07, whose bucket NO.07 exists, gives 7. The
            // five-character code gives 92, a non-numeric ending gives 93, and an ending whose
            // bucket NO.08 is absent gives 94.
            Assert.Equal(7, bll.IsValidBarcode("ABCDEFGHIJ0123456789" + "07"));
            Assert.Equal(92, bll.IsValidBarcode("ABC07"));
            Assert.Equal(93, bll.IsValidBarcode("ABCDEFGHIJ0123456789" + "0X"));
            Assert.Equal(94, bll.IsValidBarcode("ABCDEFGHIJ0123456789" + "08"));
        }

        [Fact]
        public void LabelSerialCountsUpPerContentUnderTodaysHead()
        {
            // A fresh content text, so its serial starts at 1 whatever earlier runs left behind.
            string text = "LC" + Guid.NewGuid().ToString("N").Substring(0, 8);
            B_WeighingRecord bll = new B_WeighingRecord();
            DataRow a = bll.GetPrintBarcode("12", text).Tables[0].Rows[0];
            DataRow b = bll.GetPrintBarcode("12", text).Tables[0].Rows[0];
            Assert.Equal(DateTime.Now.ToString("yyMMdd"), a["headTime"]);
            Assert.Equal(1, a["serialnumber"]);
            Assert.Equal(2, b["serialnumber"]);
            // The same text under a different first argument, 112, starts its own count at 1.
            Assert.Equal(1, bll.GetPrintBarcode("112", text).Tables[0].Rows[0]["serialnumber"]);
        }
    }
}
