/*
 * xUnit tests that open business-layer forms through FormHost, drive them through their controls
 * and private handlers, and check both what the forms show and what they store in the database.
 * Each test first deletes and re-inserts its own rows, keyed by test-only numbers, so that it can
 * run on a database that is also used by the other tests. Every message box the code raises is
 * answered by the host, and its text is collected in boxes, so tests can assert exactly which
 * questions and refusals appeared and in what order. Weights are stored in kilograms but shown in
 * grams, so many checks compare the same value on both scales.
 */
using System;
using System.Collections.Generic;
using System.Data;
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
    /// Forms on the business layer (AutoScale.BLL.Forms) under Mono + Xvfb: bucket stock, work-order
    /// parameters, materials, formulas, work orders and shifts.
    /// </summary>
    public class BllFormsTests : IDisposable
    {
        // the text of each message box the code under test shows (host answers it)
        readonly List<string> boxes = new List<string>();
        readonly FormHost host;
        readonly DB db = new DB();

        public BllFormsTests()
        {
            // The host is created with DialogResult.OK, so every question a form asks is answered
            // as accepted, and the code under test carries on past it.
            host = new FormHost(boxes, DialogResult.OK);
            // The Chinese language is set because the assertions compare the exact Chinese message
            // texts; MachineID "1" is the machine whose buckets the bucket test seeds and reads
            // back.
            UserAuthority.Common.Mtd.Language = "zh-CN";
            global::Common.Mtd.FunctionType = 0;
            global::Common.Mtd.MachineType = 0;
            global::Common.Mtd.MachineID = "1";
        }

        public void Dispose()
        {
            host.Dispose();
        }

        /// <summary>
        /// Invokes a private instance handler by name through reflection; an exception thrown
        /// inside the handler reaches the test wrapped in a TargetInvocationException.
        /// </summary>
        static void Call(object form, string name, params object[] args)
        {
            form.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
        }

        static DataGridViewRow Row(DataGridView grid, string column, string value)
        {
            // Single fails when no row, or more than one row, has the value, so finding a row also
            // asserts that it is unique; a null cell in that column throws.
            return grid.Rows.Cast<DataGridViewRow>().Single(r => r.Cells[column].Value.ToString() == value);
        }

        /// <summary>
        /// Polls for up to 10 seconds, pumping the message loop every 50 ms so that background work
        /// and its UI callbacks can finish; on timeout it returns without failing, and the
        /// assertion that follows reports the problem.
        /// </summary>
        static void Until(Func<bool> done)
        {
            DateTime until = DateTime.Now.AddSeconds(10);
            while (!done() && DateTime.Now < until)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
        }

        [Fact]
        public void BucketStockCanOnlyBeLoweredAndTheDecreaseIsStoredInKgWithItsAdjustment()
        {
            db.ExecuteNonQuery("delete from [t_Bucket] where [BucketNo]='T.01'");
            db.ExecuteNonQuery("delete from [t_BucketStockAdjust] where [BucketNo]='T.01'");
            // Bucket T.01 starts with 5 kg of material T-M1.
            db.ExecuteNonQuery("insert into [t_Bucket]([BucketNo],[Qty],[PartNo]) values('T.01',5,'T-M1')");
            db.ExecuteNonQuery("delete from [t_OperationLog] where [OperatingForm]='W0093' and [OperatingObject]='T.01'");
            Word("frm_BucketStockAdjust", "BucketNo", "T_W21", "桶号");
            Word("frm_BucketStockAdjust", "Qty2", "T_W22", "调整后存量");
            frm_BucketStockAdjust f = Shown(new frm_BucketStockAdjust());
            DataGridViewRow row = Row(Field<DataGridView>(f, "dgvStock"), "BucketNo", "T.01");
            // The stock is shown in grams: 5 kg becomes 5000.
            Assert.Equal(5000m, Convert.ToDecimal(row.Cells["Qty"].Value));

            // 6000 g is more than the 5000 g in stock, so the save is refused with a box, and the
            // stored 5 kg is left as it was.
            row.Cells["Qty2"].Value = "6000";
            Field<ToolStripMenuItem>(f, "tsmiSave").PerformClick();
            Assert.Equal(new[] { "修改后的存量不可大于当前存量" }, boxes);
            Assert.Equal(5m, Convert.ToDecimal(db.ExecuteScalar("select [Qty] from [t_Bucket] where [BucketNo]='T.01'")));

            // 3500 g is stored as 3.5 kg, and the adjustment row records the decrease of 5 − 3.5 =
            // 1.5 kg with AdjustFlag −1 and the bucket's material.
            row.Cells["Qty2"].Value = "3500";
            Field<ToolStripMenuItem>(f, "tsmiSave").PerformClick();
            Assert.Equal(3.5m, Convert.ToDecimal(db.ExecuteScalar("select [Qty] from [t_Bucket] where [BucketNo]='T.01'")));
            DataRow adj = db.ExecuteDataTable("select [PartNo],[Qty],[AdjustFlag] from [t_BucketStockAdjust] where [BucketNo]='T.01'").Rows.Cast<DataRow>().Single();
            Assert.Equal("T-M1", adj["PartNo"]);
            Assert.Equal(1.5m, Convert.ToDecimal(adj["Qty"]));
            Assert.Equal(-1, Convert.ToInt32(adj["AdjustFlag"]));
            // The log holds one row for the bucket number, with an empty old value, and one for
            // the stock change in grams; the ordinal sort makes the order fixed.
            Assert.Equal(new[] { "桶号::T.01", "调整后存量:5000:3500" }, db.ExecuteDataTable("select [Field],[OldValue],[NewValue] from [t_OperationLog] where [OperatingForm]='W0093' and [OperatingObject]='T.01'")
                .Rows.Cast<DataRow>().Select(r => r[0] + ":" + r[1] + ":" + r[2]).OrderBy(x => x, StringComparer.Ordinal));
            // The successful save adds no box, so the refusal is still the only one.
            Assert.Single(boxes);
        }

        [Fact]
        public void ChuteParametersAreShownInGramsSavedInKgAndAThirdSpeedAboveTheSecondIsRefused()
        {
            db.ExecuteNonQuery("delete from [t_WorkOrderParameter] where [WorkOrderNo]='T-WO1'");
            // The parameters are seeded in kilograms; Speed2 of 0.03 kg is shown as 30 g.
            db.ExecuteNonQuery("insert into [t_WorkOrderParameter]([WorkOrderNo],[ChannelNo],[MaterialNo],[MaterialWeight],[Speed2],[Speed3],[Inching],[DropDiff],[Tolerance]) values('T-WO1',2,'T-M1',0.3,0.03,0.02,0.005,0.01,0.015)");
            bool updated = false;
            frm_ModifyParameter f = new frm_ModifyParameter("T-WO1", 2);
            f.FinishUpdate += () => updated = true;
            Shown(f);
            DataGridViewRow row = Field<DataGridView>(f, "dgvPara").Rows[0];
            Assert.Equal(30m, Convert.ToDecimal(row.Cells["Speed2"].Value));

            // A third speed of 40 g is above the second speed of 30 g, so the save is refused, and
            // FinishUpdate is never raised.
            row.Cells["Speed3"].Value = 40m;
            Field<ToolStripMenuItem>(f, "tsmiSave").PerformClick();
            Assert.Equal(new[] { "三段速不可大于二段速" }, boxes);
            Assert.False(updated);

            // Valid values are stored back in kilograms: 25 g becomes 0.025 and 12 g becomes
            // 0.012, while the untouched MaterialWeight stays 0.3.
            row.Cells["Speed3"].Value = 25m;
            row.Cells["Tolerance"].Value = 12m;
            Field<ToolStripMenuItem>(f, "tsmiSave").PerformClick();
            Assert.True(updated);
            DataRow saved = db.ExecuteDataTable("select [Speed3],[Tolerance],[MaterialWeight] from [t_WorkOrderParameter] where [WorkOrderNo]='T-WO1'").Rows[0];
            Assert.Equal(0.025m, Convert.ToDecimal(saved["Speed3"]));
            Assert.Equal(0.012m, Convert.ToDecimal(saved["Tolerance"]));
            Assert.Equal(0.3m, Convert.ToDecimal(saved["MaterialWeight"]));
        }

        [Fact]
        public void MaterialInABucketCannotBeDeletedAndAnEditedNameIsSaved()
        {
            db.ExecuteNonQuery("delete from [t_Parts] where [PartNo] in ('T-MA','T-MB')");
            db.ExecuteNonQuery("delete from [t_Bucket] where [BucketNo]='T.09'");
            db.ExecuteNonQuery("insert into [t_Parts]([PartNo],[PartName],[Units]) values('T-MA','Salt','kg'),('T-MB','Sugar','kg')");
            // Bucket T.09 holds T-MA, which is what makes T-MA impossible to delete; T-MB is in no
            // bucket.
            db.ExecuteNonQuery("insert into [t_Bucket]([BucketNo],[Qty],[PartNo]) values('T.09',1,'T-MA')");
            frm_Material f = Shown(new frm_Material());
            DataGridView grid = Field<DataGridView>(f, "dgvPN");

            // ClearSelection first, so the delete acts only on the row picked next.
            grid.ClearSelection();
            Row(grid, "PartNo", "T-MA").Selected = true;
            Field<ToolStripMenuItem>(f, "tsmDelete").PerformClick();
            // Deleting the material that a bucket still holds fails with a single failure box.
            Assert.Equal(new[] { "执行失败!" }, boxes);

            Row(grid, "PartNo", "T-MB").Cells["PartName"].Value = "Brown sugar";
            Field<ToolStripMenuItem>(f, "tsmSave").PerformClick();
            Assert.Equal("Brown sugar", db.ExecuteScalar("select [PartName] from [t_Parts] where [PartNo]='T-MB'"));
            // Saving the edited grid changes only the row that was edited.
            Assert.Equal("Salt", db.ExecuteScalar("select [PartName] from [t_Parts] where [PartNo]='T-MA'"));
            Assert.Single(boxes);
        }

        [Fact]
        public void BucketGivenAnotherMaterialLosesTheStockOfTheOldOneOnlyAfterTheQuestion()
        {
            db.ExecuteNonQuery("delete from [t_Parts] where [PartNo] in ('T-MA','T-MB','T-MC')");
            // All buckets of machine "1" are removed as well, so the final query sees only the two
            // seeded here.
            db.ExecuteNonQuery("delete from [t_Bucket] where [BucketNo] in ('T.21','T.22') or [MachineID]='1'");
            db.ExecuteNonQuery("insert into [t_Parts]([PartNo],[PartName],[Units]) values('T-MA','Salt','kg'),('T-MB','Sugar','kg'),('T-MC','Pepper','kg')");
            db.ExecuteNonQuery("insert into [t_Bucket]([BucketNo],[Qty],[PartNo],[MachineID]) values('T.21',2,'T-MA','1'),('T.22',3,'T-MB','1')");
            Word("frm_MaterialAndBucket", "BucketNo", "T_W23", "桶号");
            bool changed = false;
            frm_MaterialAndBucket f = new frm_MaterialAndBucket();
            f.ModifyBucketConfig += () => changed = true;
            Shown(f);
            DataGridView grid = Field<DataGridView>(f, "dgvBucket");
            DataGridViewRow row = Row(grid, "BucketNo", "T.21");
            // The combo cell is set and the row's edit is then ended, so the new material number
            // is committed to the bound DataRow before the save reads it.
            row.Cells["cbPartNo"].Value = "T-MC";
            // what the form's Validate does on Windows (Mono leaves the row edit open)
            ((DataRowView)row.DataBoundItem).EndEdit();
            Field<ToolStripMenuItem>(f, "tsmSaveBucket").PerformClick();

            // T.21 still holds stock of its old material, so the save first asks whether that
            // stock may be cleared; the host answers OK.
            Assert.Equal(new[] { "料桶[T.21]中料号[T-MA]还有存量，若存档存量将被清零，确认存档？" }, boxes);
            Assert.True(changed);
            // After the accepted question, T.21 carries T-MC with stock 0, while T.22 keeps T-MB
            // and 3 kg; the "0.#" format drops trailing zeros.
            Assert.Equal(new[] { "T.21:T-MC:0", "T.22:T-MB:3" }, db.ExecuteDataTable("select [BucketNo],[PartNo],[Qty] from [t_Bucket] where [MachineID]='1' order by [BucketNo]")
                .Rows.Cast<DataRow>().Select(r => r[0] + ":" + r[1] + ":" + Convert.ToDecimal(r[2]).ToString("0.#")));
        }

        [Fact]
        public void FinishedWorkOrderExportsItsWeighingRecordsByBatchScaleFirstToACsv()
        {
            db.ExecuteNonQuery("delete from [t_WeighingRecord] where [WorkOrderNo]='T-WO9'");
            // A fresh temporary folder is used, so the single file found later can only be this
            // export.
            string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "bll-" + Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(dir);
            global::AutoScale.Business.Common.SystemClass.SysteSetting.WorkOrderCompletionPath = dir;
            AutoScale.BLL.Forms.B_WeighingRecord bwr = new AutoScale.BLL.Forms.B_WeighingRecord();
            // Batch 2 is stored before batch 1, and the second argument is true only for batch 1;
            // the CSV check below shows that the export sorts them anyway.
            foreach (int batch in new[] { 2, 1 })
            {
                WorkOrderCompletionBarcodeModel m = new WorkOrderCompletionBarcodeModel { WorkOrderNo = "T-WO9", Batch = batch, Barcode = "B" + batch };
                m.listWeighingRecordModels = new List<WeighingRecordModel> { new WeighingRecordModel { ChannelNo = "NO.02", ChannelNo_Sort = 2, MaterialNo = "T-M1", WeighingValue = 0.3m } };
                m.listOutsideWeighingRecordModels = new List<WeighingRecordModel> { new WeighingRecordModel { ChannelNo = "M1", ChannelNo_Sort = 1, MaterialNo = "T-M2", WeighingValue = 0.2m } };
                Assert.True(bwr.AddWeighingRecord(m, batch == 1));
            }

            // The file is waited for up to 10 seconds and then 200 ms more, so a file that is
            // still being written is not read.
            new global::AutoScale.Business.Common.File.FileFunction().SaveWorkOrderDetail(new WorkOrderCompletionBarcodeModel { WorkOrderNo = "T-WO9" });
            DateTime until = DateTime.Now.AddSeconds(10);
            while (DateTime.Now < until && System.IO.Directory.GetFiles(dir).Length == 0) System.Threading.Thread.Sleep(50);
            System.Threading.Thread.Sleep(200);
            string file = System.IO.Directory.GetFiles(dir).Single();
            Assert.EndsWith("_T-WO9.csv", file);
            DataTable csv = new global::Common.CSVFileHelper().OpenCSV(file);
            // Batch 1's rows come before batch 2's, although batch 2 was stored first.
            Assert.Equal(new[] { "1:T-M1:B1", "1:T-M2:B1", "2:T-M1:B2" }, csv.Rows.Cast<DataRow>().Select(r => r["Batch"] + ":" + r["MaterialNo"] + ":" + r["Barcode"]));
        }

        [Fact]
        public void OutputPerDayAndHourCountsTheRecordsOfEachPeriodAndListsEmptyPeriodsOnlyWhenAsked()
        {
            // Records of this work order and all records in the three-day window are cleared, so
            // no other data falls into the totals.
            db.ExecuteNonQuery("delete from [t_WeighingRecord] where [WorkOrderNo]='T-WO8' or ([WeighingTime]>=@a and [WeighingTime]<@b)",
                db.CreateParameter("@a", new DateTime(2001, 3, 4)), db.CreateParameter("@b", new DateTime(2001, 3, 7)));
            // Two records fall on the first day (0.3 + 0.2 = 0.5, the second just before
            // midnight), none on the second day, and one exactly at midnight starting the third
            // day (0.5).
            foreach (object[] r in new[] { new object[] { new DateTime(2001, 3, 4, 8, 10, 0), 0.3m }, new object[] { new DateTime(2001, 3, 4, 23, 59, 30), 0.2m }, new object[] { new DateTime(2001, 3, 6, 0, 0, 0), 0.5m } })
            {
                db.ExecuteNonQuery("insert into [t_WeighingRecord]([WorkOrderNo],[Batch],[MaterialNo],[WeighingValue],[WeighingTime]) values('T-WO8',1,'T-M1',@w,@t)", db.CreateParameter("@w", r[1]), db.CreateParameter("@t", r[0]));
            }
            // The analysis form's charts do not run under Mono (Chart.BeginInit is not implemented there):
            // its queries are called with the range strings the form builds from the date pickers.
            AutoScale.BLL.Forms.B_Rpt_DataAnalyse brd = new AutoScale.BLL.Forms.B_Rpt_DataAnalyse();
            // With true, the empty middle day is listed with 0, and the record at exactly midnight
            // counts for the third day rather than the second.
            Assert.Equal(new[] { "2001-03-04:0.5", "2001-03-05:0", "2001-03-06:0.5" }, brd.GetDayCrop("2001-03-04 00:00:00", "2001-03-06 23:59:59", true)
                .Rows.Cast<DataRow>().Select(r => r["Date"] + ":" + Convert.ToDouble(r["Weight"]).ToString("0.##")));
            // With false, empty days are left out, so a range over the first two days gives only
            // the first day.
            Assert.Equal(new[] { "2001-03-04:0.5" }, brd.GetDayCrop("2001-03-04 00:00:00", "2001-03-05 23:59:59", false)
                .Rows.Cast<DataRow>().Select(r => r["Date"] + ":" + Convert.ToDouble(r["Weight"]).ToString("0.##")));
            // The 08:10 record falls in the 08:00 hour with 0.3, and the empty 09:00 hour is
            // listed with 0 because empty periods were asked for.
            Assert.Equal(new[] { "2001-03-04 08:00:0.3", "2001-03-04 09:00:0" }, brd.GetHourCrop("2001-03-04 08:00:00", "2001-03-04 09:59:59", true)
                .Rows.Cast<DataRow>().Select(r => r["Date"] + ":" + Convert.ToDouble(r["Weight"]).ToString("0.##")));
        }

        [Fact]
        public void FormulaGroupInUseIsKeptAndAnAddedFreeGroupCanBeDeleted()
        {
            // Formula seeds group T-GRP with formula T-F1, so T-GRP is in use.
            Formula();
            db.ExecuteNonQuery("delete from [t_FormulaGroup] where [GroupNo]='T-GRP2'");
            db.ExecuteNonQuery("delete from [t_OperationLog] where [OperatingForm]='W0796' and [NewValue]='T-GRP2'");
            bool added = false;
            frm_FormulaGroupAdd a = new frm_FormulaGroupAdd();
            a.EndAddFormulaGroup += () => added = true;
            Shown(a);
            Field<TextBox>(a, "txtGroupNo").Text = "T-GRP2";
            // T-GRP2 is created through the add form, so that form's log entry is written too.
            Field<Button>(a, "btnSave").PerformClick();
            Assert.True(added);

            frm_FormulaGroup f = Shown(new frm_FormulaGroup());
            DataGridView grid = Field<DataGridView>(f, "dgvFormulaGroup");
            // Both groups are deleted in turn, and the host answers OK to each question.
            foreach (string group in new[] { "T-GRP", "T-GRP2" })
            {
                grid.ClearSelection();
                Row(grid, "GroupNo", group).Selected = true;
                Field<ToolStripMenuItem>(f, "tsmiDelete").PerformClick();
            }
            // Deleting T-GRP is asked about and then refused because a formula uses it; T-GRP2 is
            // only asked about, since a successful delete shows no further box.
            Assert.Equal(new[] { "确定删除该配方分组:T-GRP?", "该配方分组已关联配方资料,无法删除!", "确定删除该配方分组:T-GRP2?" }, boxes);
            // Only the group in use survives.
            Assert.Equal(new[] { "T-GRP" }, db.ExecuteDataTable("select [GroupNo] from [t_FormulaGroup] where [GroupNo] like 'T-GRP%'").Rows.Cast<DataRow>().Select(r => r[0].ToString()));
            // T-GRP2 leaves two log rows with different operating types, one from the add form and
            // one from the delete.
            Assert.Equal(new[] { "W1189:T-GRP2", "W1190:T-GRP2" }, db.ExecuteDataTable("select [OperatingType],[NewValue] from [t_OperationLog] where [OperatingForm]='W0796' and [NewValue]='T-GRP2' order by [OperatingType]")
                .Rows.Cast<DataRow>().Select(r => r[0] + ":" + r[1]));
        }

        /// <summary>
        /// Seeds formula T-F1 in group T-GRP with a total of 0.5 kg: an entry on bucket NO.02 for
        /// T-M1 (0.3 kg, with speeds and tolerances in kg) and an entry with no bucket for T-M2
        /// (0.2 kg, all parameters 0). The fixed entry ids are cleared first by formula GUID, so
        /// repeated runs do not clash.
        /// </summary>
        void Formula()
        {
            db.ExecuteNonQuery("delete from [t_Formula] where [GUID]='T-G1'");
            db.ExecuteNonQuery("delete from [t_FormulaEntry] where [MFormulaGUID]='T-G1'");
            db.ExecuteNonQuery("delete from [t_FormulaGroup] where [GroupNo]='T-GRP'");
            db.ExecuteNonQuery("insert into [t_FormulaGroup]([GroupNo]) values('T-GRP')");
            db.ExecuteNonQuery("insert into [t_Formula]([GUID],[FormulaCode],[FormulaName],[FormulaGroupNo],[FormulaVersion],[MaterialTotalWeight],[ReviewState]) values('T-G1','T-F1','Test','T-GRP','1',0.5,1)");
            db.ExecuteNonQuery("insert into [t_FormulaEntry]([EntryID],[ParamID],[MFormulaGUID],[MachineCode],[BucketNo],[MaterialNo],[MaterialWeight],[Speed2],[Speed3],[Inching],[DropDiff],[Tolerance]) values"
                + "(9001,9001,'T-G1',1,'NO.02','T-M1',0.3,0.03,0.02,0.005,0.01,0.015),(9002,9002,'T-G1',1,'','T-M2',0.2,0,0,0,0,0)");
        }

        [Fact]
        public void ChosenFormulaMaterialIsHandedOnWithItsParameters()
        {
            Formula();
            FormulaEntryParamModel chosen = null;
            frm_ManualChooseFormula f = new frm_ManualChooseFormula();
            f.FormulaChoosed += fe => chosen = fe;
            Shown(f);
            // Typing the formula code makes the form look the formula up; DoEvents lets those
            // handlers run before the grid is read.
            Field<TextBox>(f, "txtFormula").Text = "T-F1";
            Application.DoEvents();
            DataGridView entries = Field<DataGridView>(f, "dgvFormulaEntry");
            // The entry without a bucket is listed before the NO.02 entry.
            Assert.Equal(new[] { "", "NO.02" }, entries.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["BucketNo"].Value.ToString()));

            entries.ClearSelection();
            entries.Rows[1].Selected = true;
            // The double-click handler is called directly for row 1, the NO.02 entry, after that
            // row has been selected.
            Call(f, "dgvFormulaEntry_CellMouseDoubleClick", entries, new DataGridViewCellMouseEventArgs(0, 1, 0, 0, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0)));
            Assert.Equal("T-F1", chosen.FormulaCode);
            Assert.Equal("T-M1", chosen.MaterialNo);
            // Values are handed on in grams: 0.3 kg becomes 300, and a Speed3 of 0.02 kg becomes
            // 20.
            Assert.Equal(300m, chosen.MaterialWeight);
            Assert.Equal(20m, chosen.Speed3);
            Assert.Equal(DialogResult.OK, f.DialogResult);
            Assert.Empty(boxes);
        }

        [Fact]
        public void NewWorkOrderGetsTheNextNumberOfItsDateAndTheChuteParametersOfItsFormulaInKg()
        {
            Formula();
            db.ExecuteNonQuery("delete from [t_WorkOrderParameter] where [WorkOrderNo] like '20010203%'");
            db.ExecuteNonQuery("delete from [t_WorkOrder] where [WorkOrderNo] like '20010203%'");
            // An existing number ending in 004 for the chosen date makes the new work order take
            // the number ending in 005.
            db.ExecuteNonQuery("insert into [t_WorkOrder]([id],[WorkOrderNo]) values(-1,'20010203004')");
            frm_WorkOrderAdd f = Shown(new frm_WorkOrderAdd());
            Field<TextBox>(f, "txtFormula").Text = "T-F1";
            Application.DoEvents();
            Assert.Equal("T-F1", Field<TextBox>(f, "txtFormulaCode").Text);
            Field<CheckBox>(f, "cbClose").Checked = false;
            Field<DateTimePicker>(f, "dtpDate").Value = new DateTime(2001, 2, 3);
            // 3 batches of a 0.5 kg formula give an order weight of 1.5 kg.
            Field<TextBox>(f, "txtBatch").Text = "3";
            Field<Button>(f, "btnSave").PerformClick();
            Assert.Empty(boxes);

            DataRow wo = db.ExecuteDataTable("select [ProductNo],[FormulaGUID],[OrderBatchNum],[TargetBatchNum],[OrderWeight],[OrderState] from [t_WorkOrder] where [WorkOrderNo]='20010203005'").Rows[0];
            // The order holds the formula code and GUID, 3 ordered and target batches, 1.5 kg and
            // state 0; decimals are formatted with "0.##", so 1.50 reads 1.5.
            Assert.Equal(new[] { "T-F1", "T-G1", "3", "3", "1.5", "0" }, wo.ItemArray.Select(v => v is decimal ? ((decimal)v).ToString("0.##") : v.ToString()));
            // Creating the order also writes a log entry for the new number.
            Assert.Equal("20010203005", db.ExecuteScalar("select [OperatingObject] from [t_OperationLog] where [OperatingForm]='W0098' and [Field]='W0119' and [OperatingObject] like '20010203%'"));

            frm_WorkOrderFormula wf = Shown(new frm_WorkOrderFormula("20010203005"));
            // Only the entry with a bucket becomes a chute parameter: NO.02 gives channel 2, with
            // 300 g shown and Speed2 stored as 0.03 kg.
            DataGridViewRow chute = Field<DataGridView>(wf, "dgvWoFormula").Rows.Cast<DataGridViewRow>().Single();
            Assert.Equal(2, Convert.ToInt32(chute.Cells["ChannelNo"].Value));
            Assert.Equal(300m, Convert.ToDecimal(chute.Cells["MaterialWeight"].Value));
            Assert.Equal(0.03m, Convert.ToDecimal(db.ExecuteScalar("select [Speed2] from [t_WorkOrderParameter] where [WorkOrderNo]='20010203005'")));
        }

        [Fact]
        public void WorkOrderOfAFormulaWithoutAnyBucketMaterialIsRefused()
        {
            Formula();
            // With every entry lacking a bucket, the formula has no material the order can use, so
            // the save is refused and no work order is created.
            db.ExecuteNonQuery("update [t_FormulaEntry] set [BucketNo]='' where [MFormulaGUID]='T-G1'");
            db.ExecuteNonQuery("delete from [t_WorkOrder] where [WorkOrderNo] like '20010204%'");
            frm_WorkOrderAdd f = Shown(new frm_WorkOrderAdd());
            Field<TextBox>(f, "txtFormula").Text = "T-F1";
            Application.DoEvents();
            Field<DateTimePicker>(f, "dtpDate").Value = new DateTime(2001, 2, 4);
            Field<TextBox>(f, "txtBatch").Text = "2";
            Field<Button>(f, "btnSave").PerformClick();
            Assert.Equal(new[] { "配方中至少包含一个微磅原料" }, boxes);
            Assert.Equal(0, Convert.ToInt32(db.ExecuteScalar("select count(*) from [t_WorkOrder] where [WorkOrderNo] like '20010204%'")));
        }

        [Fact]
        public void ReprintFinishedOrdersAndTheBatchTraceShowWeightsInGrams()
        {
            DateTime day = new DateTime(2001, 5, 6, 9, 0, 0);
            db.ExecuteNonQuery("delete from [t_WorkOrder] where [WorkOrderNo]='T-WO25'");
            db.ExecuteNonQuery("delete from [t_WeighingRecord] where [WorkOrderNo]='T-WO25'");
            // The finished order weighs 1.1 kg, with 0.05 kg of rejects.
            db.ExecuteNonQuery("insert into [t_WorkOrder]([id],[WorkOrderNo],[OrderWeight],[RejectsWeight],[OrderState],[FinishTime]) values(-25,'T-WO25',1.1,0.05,3,@t)", db.CreateParameter("@t", day));
            // Both records share batch 1 and barcode T-BC25: 0.3515 + 0.211 = 0.5625 kg, which is
            // 562.5 g for the batch.
            db.ExecuteNonQuery("insert into [t_WeighingRecord]([WorkOrderNo],[Batch],[ChannelNo],[ChannelNo_Sort],[MaterialNo],[WeighingValue],[IsOutside],[Barcode],[WeighingTime]) "
                + "values('T-WO25',1,'NO.02',2,'T-M1',0.3515,0,'T-BC25',@t),('T-WO25',1,'NO.03',3,'T-M2',0.211,0,'T-BC25',@t)", db.CreateParameter("@t", day));
            // The three forms share the controls dtpFrom, dtpTo and btnQuery, so one loop queries
            // each of them over the same whole day.
            Form[] forms = { new frm_PrintBarcode(), new frm_FinishWorkOrder(), new frm_Rpt_BatchReport() };
            foreach (Form f in forms)
            {
                Shown(f);
                // M056 queries in the background: the query of the first quick date range, then this one
                Until(() => Field<Button>(f, "btnQuery").Enabled);
                // The range runs from the start of the day to one second before the next day.
                Field<DateTimePicker>(f, "dtpFrom").Value = day.Date;
                Field<DateTimePicker>(f, "dtpTo").Value = day.Date.AddDays(1).AddSeconds(-1);
                Call(f, "btnQuery_Click", null, EventArgs.Empty);
                // The query runs in the background, and the disabled button is enabled again once
                // it ends.
                Until(() => Field<Button>(f, "btnQuery").Enabled);
            }
            Assert.Equal(562.5m, Convert.ToDecimal(Row(Field<DataGridView>(forms[0], "dgvWeighing"), "Barcode", "T-BC25").Cells["BatchWeight"].Value));
            DataGridViewRow finished = Row(Field<DataGridView>(forms[1], "dgvWo"), "WorkOrderNo", "T-WO25");
            // The order weights are shown in grams: 1.1 kg becomes 1100 and 0.05 kg becomes 50.
            Assert.Equal(new[] { 1100m, 50m }, new[] { "OrderWeight", "RejectsWeight" }.Select(c => Convert.ToDecimal(finished.Cells[c].Value)));

            DataGridView orders = Field<DataGridView>(forms[2], "dgvWO");
            orders.ClearSelection();
            Row(orders, "WorkOrderNo", "T-WO25").Selected = true;
            // The selection handlers are called directly and in order, since the batch grid is
            // filled from the chosen order and the trace grid from the chosen batch.
            Call(forms[2], "dgvWO_SelectionChanged", null, EventArgs.Empty);
            Field<DataGridView>(forms[2], "dgvBatch").Rows[0].Selected = true;
            Call(forms[2], "dgvBatch_SelectionChanged", null, EventArgs.Empty);
            // Each weighing is traced in grams: 0.3515 kg becomes 351.5 and 0.211 kg becomes 211.
            Assert.Equal(new[] { 351.5m, 211m }, Field<DataGridView>(forms[2], "dgvTrace").Rows.Cast<DataGridViewRow>().Select(r => Convert.ToDecimal(r.Cells["WeighingValue2"].Value)));
            Assert.Empty(boxes);
        }

        [Fact]
        public void WorkThatFailsBehindTheWaitingBoxFailsItsCaller()
        {
            // The waiting box runs the work while it is being constructed, and the work's
            // exception reaches the code that created the box.
            Assert.Throws<InvalidOperationException>(() => new frmWaitingBox((obj, args) => { throw new InvalidOperationException("query failed"); }));
        }

        [Fact]
        public void WeighingRecordReportOpensOnTodayFromTheFirstQuickDateRange()
        {
            db.ExecuteNonQuery("delete from [t_WeighingRecord] where [WorkOrderNo]='T-WO26'");
            // The record lies at noon today, so the first quick range, today, must include it.
            db.ExecuteNonQuery("insert into [t_WeighingRecord]([WorkOrderNo],[Batch],[ChannelNo],[ChannelNo_Sort],[MaterialNo],[WeighingValue],[IsOutside],[WeighingTime]) values('T-WO26',1,'NO.02',2,'T-M1',0.3,0,@t)",
                db.CreateParameter("@t", DateTime.Today.AddHours(12)));
            frm_Rpt_WeighingRecord f = Shown(new frm_Rpt_WeighingRecord());
            DataGridView grid = Field<DataGridView>(f, "dgvWeighing");
            // The report loads in the background, so the test waits until rows appear.
            Until(() => grid.Rows.Count > 0);
            // The quick ranges are codes 1, 3, 7 and 30 with their shown names, and the first one,
            // today, is the one that opens.
            Assert.Equal(new[] { "1:今天", "3:近3天", "7:近7天", "30:近30天" }, ((DataTable)Field<ComboBox>(f, "cbDateRange").DataSource).Rows.Cast<DataRow>().Select(r => r["WordCode"] + ":" + r["WordName"]));
            // Row throws when the seeded record is missing, which fails the test.
            Row(grid, "WorkOrderNo", "T-WO26");
            Assert.Empty(boxes);
        }

        [Fact]
        public void AutomaticScaleCheckListsEachScaleWithItsToleranceAndWhetherItIsWithin()
        {
            db.ExecuteNonQuery("delete from [t_AutoCheckScaleRecord] where [ScaleNo] in ('91','92')");
            // a run as MMScale.RecordCalibrationData hands it to SwitchScale's SaveAutoCheckDataToDB (kg)
            new AutoScale.BLL.Forms.B_WeighingRecord().SaveAutoCheckScaleRecord(new List<AutoCalibrateScaleModel>
            {
                new AutoCalibrateScaleModel { ScaleNo = 91, StandardValue = 0.5m, RealValue = 0.501m, Tolerance = 0.002m, StartTime = DateTime.Now, EndTime = DateTime.Now },
                new AutoCalibrateScaleModel { ScaleNo = 92, StandardValue = 0.5m, RealValue = 0.4975m, Tolerance = 0.002m, StartTime = DateTime.Now, EndTime = DateTime.Now }
            });
            DataGridView grid = Field<DataGridView>(Shown(new frm_Rpt_AutoCheckScaleRecord()), "dgvReport");
            // Each scale is listed with its tolerance, and IsOK is true only for 91.
            foreach (string[] scale in new[] { new[] { "91", "True" }, new[] { "92", "False" } })
            {
                DataGridViewRow row = Row(grid, "ScaleNo", scale[0]);
                Assert.Equal(0.002m, Convert.ToDecimal(row.Cells["Tolerance"].Value));
                Assert.Equal(bool.Parse(scale[1]), Convert.ToBoolean(row.Cells["IsOK"].Value));
            }
        }

        [Fact]
        public void EachMesUploadOfAFinishedBatchIsListedInTheInterfaceLogWithItsAnswer()
        {
            db.ExecuteNonQuery("delete from [t_MFG_InterfaceLog] where [WorkOrderNo]='T-WO27'");
            db.ExecuteNonQuery("delete from [t_WeighingRecord] where [WorkOrderNo]='T-WO27'");
            db.ExecuteNonQuery("insert into [t_WeighingRecord]([WorkOrderNo],[Batch],[ChannelNo],[ChannelNo_Sort],[MaterialNo],[WeighingValue],[IsOutside],[WeighingTime]) values('T-WO27',1,'NO.02',2,'T-M1',0.3,0,@t)",
                db.CreateParameter("@t", new DateTime(2001, 5, 7)));
            // The store path is reused: unreadable content makes the first upload fail, and
            // deleting the file makes the second upload succeed.
            string store = MEGAMESAPI.MES.StorePath;
            Func<int> logged = () => Convert.ToInt32(db.ExecuteScalar("select count(*) from [t_MFG_InterfaceLog] where [WorkOrderNo]='T-WO27'"));
            try
            {
                // a store the MES stand-in cannot read: the first upload fails
                System.IO.File.WriteAllText(store, "no data set");
                // Each finished batch is uploaded and logged in the background, so the test waits
                // for the log count to grow by one before it changes the store.
                new BatchCompleteReporter().MicroScale_BatchComplete("T-WO27", 1);
                Until(() => logged() == 1);
                System.IO.File.Delete(store);
                new BatchCompleteReporter().MicroScale_BatchComplete("T-WO27", 1);
                Until(() => logged() == 2);
            }
            finally
            {
                // Deleting the file in finally means that a failed run does not leave it behind
                // for later runs.
                System.IO.File.Delete(store);
            }
            DataGridViewRow[] rows = Field<DataGridView>(Shown(new frm_MFG_InterfaceLog()), "dgvReport").Rows.Cast<DataGridViewRow>()
                .Where(r => Convert.ToString(r.Cells["WorkOrderNo"].Value) == "T-WO27").ToArray();
            // Both uploads send the same request, with the weight to four decimals; the failed one
            // is logged first as unsuccessful, and the retry as successful.
            Assert.Equal(new[] { "uploadRecord:False:T-WO27/1: T-M1=0.3000", "uploadRecord:True:T-WO27/1: T-M1=0.3000" },
                rows.Select(r => r.Cells["InterfaceName"].Value + ":" + Convert.ToBoolean(r.Cells["IsSuccess"].Value) + ":" + r.Cells["RequestData"].Value));
            // The failed upload keeps a response text, while the successful one leaves it empty.
            Assert.NotEmpty(rows[0].Cells["ResponseData"].Value.ToString());
            Assert.Empty(rows[1].Cells["ResponseData"].Value.ToString());
        }

        [Fact]
        public void ShiftWithItsTimeSpanIsAddedAnOverlappingSpanIsRefusedAndTheDefaultIsSet()
        {
            DataTable old = db.ExecuteDataTable("select [Guid] from [t_Shifts] where [ShiftNo]='T-S1'");
            // The entries of any earlier T-S1 shift are deleted by its Guid before the shift
            // itself, since they are keyed only by that Guid.
            foreach (DataRow dr in old.Rows) db.ExecuteNonQuery("delete from [t_ShiftEntry] where [ShiftGuid]=@g", db.CreateParameter("@g", dr[0]));
            db.ExecuteNonQuery("delete from [t_Shifts] where [ShiftNo]='T-S1'");
            db.ExecuteNonQuery("delete from [t_Groups] where [GroupNo]='T-GR1'");
            db.ExecuteNonQuery("insert into [t_Groups]([GroupNo]) values('T-GR1')");

            frm_ShiftsA a = Shown(new frm_ShiftsA());
            Field<CheckBox>(a, "cbClose").Checked = false;
            Field<TextBox>(a, "txtShiftNo").Text = "T-S1";
            Field<Button>(a, "btnSave").PerformClick();
            // The new shift's Guid is read from the database, because the entry form needs it.
            string guid = db.ExecuteScalar("select [Guid] from [t_Shifts] where [ShiftNo]='T-S1'").ToString();

            frm_ShiftEntryAdd e = Shown(new frm_ShiftEntryAdd(new ShiftsModel { GUID = guid, ShiftNo = "T-S1" }));
            Field<ComboBox>(e, "cmbGroups").SelectedValue = "T-GR1";
            Field<TextBox>(e, "txtShiftName").Text = "Day";
            // The Day span runs from 08:00 to 16:00, which is stored as 480 and 960 minutes after
            // midnight.
            Field<DateTimePicker>(e, "dtpStartTime").Value = new DateTime(2001, 1, 1, 8, 0, 0);
            Field<DateTimePicker>(e, "dtpEndTime").Value = new DateTime(2001, 1, 1, 16, 0, 0);
            Field<Button>(e, "btnSave").PerformClick();
            Field<TextBox>(e, "txtShiftName").Text = "Late";
            // The Late span from 15:00 to 20:00 overlaps Day by one hour, so it is refused, and
            // only Day is stored.
            Field<DateTimePicker>(e, "dtpStartTime").Value = new DateTime(2001, 1, 1, 15, 0, 0);
            Field<DateTimePicker>(e, "dtpEndTime").Value = new DateTime(2001, 1, 1, 20, 0, 0);
            Field<Button>(e, "btnSave").PerformClick();
            Assert.Equal(new[] { "班次时间段有重复，请确认" }, boxes);
            DataRow span = db.ExecuteDataTable("select [ShiftName],[StartTime],[EndTime],[StartTimeMinutes],[EndTimeMinutes],[GroupNo] from [t_ShiftEntry] where [ShiftGuid]=@g", db.CreateParameter("@g", guid)).Rows.Cast<DataRow>().Single();
            Assert.Equal(new[] { "Day", "08:00", "16:00", "480", "960", "T-GR1" }, span.ItemArray.Select(v => v.ToString()));

            frm_Shifts s = Shown(new frm_Shifts());
            // BindShifts is called directly with the shift number, and DoEvents lets the entry
            // grid fill.
            s.BindShifts("T-S1");
            Application.DoEvents();
            Assert.Equal("Day", Field<DataGridView>(s, "dgvShiftEntry").Rows[0].Cells["ShiftName"].Value);
            Field<ToolStripMenuItem>(s, "tsmiSetDefault").PerformClick();
            // Setting the default marks T-S1, and the count shows that it is the only default
            // shift in the table.
            Assert.True(Convert.ToBoolean(db.ExecuteScalar("select [IsDefault] from [t_Shifts] where [ShiftNo]='T-S1'")));
            Assert.Equal(1, Convert.ToInt32(db.ExecuteScalar("select count(*) from [t_Shifts] where [IsDefault]=1")));
            // The overlap refusal is the only box in the whole run.
            Assert.Single(boxes);
        }
    }
}
