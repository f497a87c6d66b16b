/*
 * Drives the management forms end to end: each test opens a real form through FormHost, fills its
 * controls found by field name, and fires private event handlers by reflection. Results are
 * checked against the database and against the message boxes and report windows that the host
 * collects. The constructor clears every row keyed U16 and seeds two parts, bucket U.16 holding
 * U16-M1, and a machine parameter for channel U.16. WeighedOrder builds the finished order that
 * the report, label and host-computer tests read. Background work is waited on with Until, which
 * pumps the message loop.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AutoScale.Business.Common.SystemClass;
using AutoScale.Forms;
using AutoScale.Model;
using Stubs.Fatek;
using UserAuthority.dbHelper;
using Xunit;
using static AutoScale.Tests.FormHost;

namespace AutoScale.Tests
{
    /// <summary>
    /// Management forms under Mono + Xvfb against MariaDB: formulas, the weighing-record and batch
    /// reports, label reprint, factory settings and the host computer's (MES stand-in) work orders.
    /// Rows are keyed "U16".
    /// </summary>
    public class ManagementFormsTests : IDisposable
    {
        /// <summary>
        /// Text of every message box the host intercepted, in order; tests assert its exact
        /// contents, so an unexpected prompt fails them.
        /// </summary>
        readonly List<string> boxes = new List<string>();
        // the report windows (ReportViewer stand-in) seen: name and the rows of each data source; closed at once
        readonly List<string> reports = new List<string>();
        /// <summary>
        /// Owns the shown forms and answers dialogs with OK; disposed after every test.
        /// </summary>
        readonly FormHost host;
        readonly DB db = new DB();
        /// <summary>
        /// One fixed instant anchors all seeded times and query ranges, so the date filters give
        /// the same rows on every run.
        /// </summary>
        static readonly DateTime Day = new DateTime(2026, 3, 10, 9, 0, 0);

        /// <summary>
        /// Runs once before any instance, so the base folder is settled before a form reads its
        /// files.
        /// </summary>
        static ManagementFormsTests()
        {
            // PrintSettings.xml and the MES store are read from the base folder (see BarcodePrintTests)
            FormHost.BaseDirectoryWithSeparator();
        }

        public ManagementFormsTests()
        {
            // The callback claims only report forms: it records each form's name with every data
            // source as name=rowcount, for example "frm_Rpt_RdlcWorkOrder:WorkOrder=1,Formula=0",
            // then closes it so no viewer stays open.
            host = new FormHost(boxes, DialogResult.OK, f =>
            {
                if (!f.GetType().Name.StartsWith("frm_Rpt_Rdlc")) return false;
                Microsoft.Reporting.WinForms.ReportViewer viewer = Field<Microsoft.Reporting.WinForms.ReportViewer>(f, "reportViewer1");
                reports.Add(f.GetType().Name + ":" + string.Join(",", viewer.LocalReport.DataSources.Select(d => d.Name + "=" + ((DataTable)d.Value).Rows.Count)));
                f.Close();
                return true;
            });
            // Forms read these globals, so each test starts from the same language and machine 1.
            UserAuthority.Common.Mtd.Language = "zh-CN";
            global::Common.Mtd.FunctionType = 0;
            global::Common.Mtd.MachineType = 0;
            global::Common.Mtd.MachineID = "1";
            // Leftovers from an earlier, possibly failed, run are deleted first, so inserts with
            // fixed ids such as 9161 cannot collide.
            foreach (string sql in new[] { "delete from [t_FormulaEntry] where [MaterialNo] like 'U16%'", "delete from [t_Formula] where [FormulaCode] like 'U16%'",
                "delete from [t_Parts] where [PartNo] like 'U16%'", "delete from [t_Bucket] where [BucketNo]='U.16'", "delete from [t_MachineParameter] where [pid]=9161",
                "delete from [t_WorkOrder] where [WorkOrderNo] like 'U16%'", "delete from [t_WorkOrderParameter] where [WorkOrderNo] like 'U16%'",
                "delete from [t_WeighingRecord] where [WorkOrderNo] like 'U16%'", "delete from [t_IO_Config] where [id] in (9161,9162)", "delete from [t_MenuLevel] where [id]=9161" })
                db.ExecuteNonQuery(sql);
            // Only U16-M1 gets a bucket, so formula entries for U16-M1 resolve to channel U.16
            // while U16-M2 has none.
            db.ExecuteNonQuery("insert into [t_Parts]([PartNo],[PartName],[Units]) values('U16-M1','Salt','kg'),('U16-M2','Water','kg')");
            db.ExecuteNonQuery("insert into [t_Bucket]([BucketNo],[Qty],[PartNo]) values('U.16',5,'U16-M1')");
            // Speeds are stored in kg; the forms show them in grams, so Speed2 0.05 appears as 50.
            db.ExecuteNonQuery("insert into [t_MachineParameter]([pid],[ChannelNo],[Speed2],[Speed3],[Inching],[DropDiff],[Tolerance]) values(9161,'U.16',0.05,0.02,0.01,0.005,0.002)");
        }

        /// <summary>
        /// Closes whatever the test left open, including forms still busy in the background.
        /// </summary>
        public void Dispose()
        {
            host.Dispose();
        }

        /// <summary>
        /// Walks up the base types because a handler may be declared on an inherited form; the
        /// handler gets a null sender and EventArgs.Empty, so only handlers that ignore both can be
        /// fired this way.
        /// </summary>
        static void Click(object form, string name)
        {
            Type t = form.GetType();
            while (t.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance) == null) t = t.BaseType;
            t.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
        }

        /// <summary>
        /// Polls for up to ten seconds, pumping the message loop so background results posted to
        /// the UI thread get applied; on timeout it simply returns and the next assertion reports
        /// the failure.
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

        /// <summary>batch 1 of U16-WO1 on Day (U16-M1 0.25 kg, U16-M2 0.1 kg in error), batch 2 ten days earlier</summary>
        void WeighedOrder()
        {
            // AddFormula must fill fm.GUID, which the work-order insert below links to.
            FormulaModel fm = new FormulaModel { FormulaCode = "U16-F1", FormulaName = "Brine", MachineCode = "1" };
            new AutoScale.BLL.Forms.B_Formula().AddFormula(fm);
            // Two batches are ordered and two targeted, matching the two batches weighed below.
            db.ExecuteNonQuery("insert into [t_WorkOrder]([id],[WorkOrderNo],[FormulaGUID],[ProductNo],[OrderBatchNum],[TargetBatchNum]) values(9161,'U16-WO1',@g,'U16-P',2,2)", db.CreateParameter("@g", fm.GUID));
            // State 3 is set through the business layer; FinishTime is then pinned to Day so the
            // finished-order query can find the order.
            new AutoScale.BLL.Forms.B_WorkOrder().UpdateWorkOrderState("U16-WO1", 3);
            db.ExecuteNonQuery("update [t_WorkOrder] set [FinishTime]=@t where [WorkOrderNo]='U16-WO1'", db.CreateParameter("@t", Day));
            // Each row is batch, material, weight in kg, error flag and time: batch 1 weighs 0.25
            // and 0.1 with U16-M2 flagged, and batch 2 lies ten days before Day.
            foreach (object[] r in new[] { new object[] { 1, "U16-M1", 0.25m, 0, Day }, new object[] { 1, "U16-M2", 0.1m, 1, Day }, new object[] { 2, "U16-M1", 0.3m, 0, Day.AddDays(-10) } })
                db.ExecuteNonQuery("insert into [t_WeighingRecord]([WorkOrderNo],[Batch],[ChannelNo],[ChannelNo_Sort],[MaterialNo],[WeighingValue],[IsError],[IsOutside],[Barcode],[WeighingTime]) "
                    + "values('U16-WO1',@b,'U.16',1,@m,@w,@e,0,@bc,@t)", db.CreateParameter("@b", r[0]), db.CreateParameter("@m", r[1]), db.CreateParameter("@w", r[2]),
                    db.CreateParameter("@e", r[3]), db.CreateParameter("@bc", "U16-BC" + r[0]), db.CreateParameter("@t", r[4]));
        }

        /// <summary>
        /// Spans Day from midnight to one second before the next midnight, so batch 2 drops out;
        /// the order filter is only a prefix that the tests expect to match U16-WO1.
        /// </summary>
        static void Range(Form f)
        {
            Field<DateTimePicker>(f, "dtpFrom").Value = Day.Date;
            Field<DateTimePicker>(f, "dtpTo").Value = Day.Date.AddDays(1).AddSeconds(-1);
            Field<TextBox>(f, "txtWorkOrderNo").Text = "U16-WO";
        }

        [Fact]
        public void FormulaIsAddedWithABucketMaterialAndItsWeightEditedInGrams()
        {
            // Set by the EndAddFormula event; it stays null unless the save succeeded.
            string added = null;
            frm_FormulaAdd add = Shown(new frm_FormulaAdd());
            add.EndAddFormula += s => added = s;
            // Saving with an empty code must stop with exactly one message and add nothing.
            Click(add, "btnSave_Click");
            Assert.Equal(new[] { "配方编号不可为空" }, boxes);
            Field<TextBox>(add, "txtFormulaCode").Text = "U16-F2";
            Click(add, "btnSave_Click");
            Assert.Equal("U16-F2", added);
            // The GUID comes from the database so the entry form is bound to the saved row.
            string guid = db.ExecuteScalar("select [GUID] from [t_Formula] where [FormulaCode]='U16-F2'").ToString();

            frm_FormulaEntryAdd entry = Shown(new frm_FormulaEntryAdd(new FormulaModel { FormulaCode = "U16-F2", GUID = guid, MachineCode = "1" }));
            Field<ComboBox>(entry, "cmbMaterial").SelectedValue = "U16-M1";
            // The weight is entered in grams: 250 is stored as 0.25 kg, and Speed2 0.05 is copied
            // from the parameters of the material's channel U.16.
            Field<TextBox>(entry, "txtWeight").Text = "250";
            Click(entry, "btnSave_Click");
            DataRow e = db.ExecuteDataTable("select [BucketNo],[MaterialWeight],[Speed2] from [t_FormulaEntry] where [MFormulaGUID]=@g", db.CreateParameter("@g", guid)).Rows[0];
            Assert.Equal("U.16", e["BucketNo"]);
            Assert.Equal(0.25m, Convert.ToDecimal(e["MaterialWeight"]));
            Assert.Equal(0.05m, Convert.ToDecimal(e["Speed2"]));

            // the operation log names the changed row by its key column's word (FrmTemp.AddtOperationLog)
            Word("frm_Formula", "BucketNo", "U16_W1", "桶号");
            frm_Formula f = Shown(new frm_Formula());
            DataGridView formulas = Field<DataGridView>(f, "dgvFormula");
            // Selecting only the new formula makes the form load its entries into the lower grid.
            formulas.ClearSelection();
            formulas.Rows.Cast<DataGridViewRow>().Single(r => r.Cells["FormulaCode"].Value.ToString() == "U16-F2").Selected = true;
            DataGridViewRow row = Field<DataGridView>(f, "dgvFormulaEntry").Rows[0];
            Assert.Equal(250m, Convert.ToDecimal(row.Cells["MaterialWeight"].Value));
            // 300 g replaces 250 g; EndEdit pushes the cell into the bound row so the save sees
            // it.
            row.Cells["MaterialWeight"].Value = 300m;
            ((DataRowView)row.DataBoundItem).EndEdit();
            Click(f, "tsmiSave_Click");
            Assert.Equal(0.3m, Convert.ToDecimal(db.ExecuteScalar("select [MaterialWeight] from [t_FormulaEntry] where [MFormulaGUID]=@g", db.CreateParameter("@g", guid))));
            // The formula total is recomputed from its entries: a single entry of 0.3 kg gives
            // 0.3.
            Assert.Equal(0.3m, Convert.ToDecimal(db.ExecuteScalar("select [MaterialTotalWeight] from [t_Formula] where [GUID]=@g", db.CreateParameter("@g", guid))));
            // The only box is still the empty-code message, so the edit and save raised none.
            Assert.Single(boxes);
        }

        [Fact]
        public void ReportsListOnlyTheBatchesWeighedInTheDateRange()
        {
            WeighedOrder();
            frm_Rpt_WeighingRecord w = Shown(new frm_Rpt_WeighingRecord());
            Range(w);
            Click(w, "btnQuery_Click");
            DataGridView grid = Field<DataGridView>(w, "dgvWeighing");
            // Only batch 1 lies inside Range; batch 2 is ten days earlier.
            Assert.Equal(1, grid.Rows.Count);
            Assert.Equal("1", grid.Rows[0].Cells["Batch"].Value.ToString());
            // Each material becomes its own column in grams: 0.25 kg gives 250, and the total is
            // 250 + 100 = 350.
            Assert.Equal(250m, Convert.ToDecimal(grid.Rows[0].Cells["U16-M1"].Value));
            Assert.Equal(350m, Convert.ToDecimal(grid.Rows[0].Cells["Total"].Value));
            // EPN names the material flagged as an error in that batch.
            Assert.Equal("U16-M2", grid.Rows[0].Cells["EPN"].Value);

            frm_Rpt_BatchReport b = Shown(new frm_Rpt_BatchReport());
            Range(b);
            Click(b, "btnQuery_Click");
            DataGridView orders = Field<DataGridView>(b, "dgvWO");
            Assert.Equal(new[] { "U16-WO1" }, orders.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["WorkOrderNo"].Value.ToString()));
            orders.Rows[0].Selected = true;
            // The handler is fired by hand after selecting, since programmatic selection alone is
            // not relied on to load batches.
            Click(b, "dgvWO_SelectionChanged");
            DataGridView batches = Field<DataGridView>(b, "dgvBatch");
            Assert.Equal(new[] { "1:350" }, batches.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Batch"].Value + ":" + Convert.ToDecimal(r.Cells["BatchWeight"].Value).ToString("0.#")));
            batches.Rows[0].Selected = true;
            Click(b, "dgvBatch_SelectionChanged");
            Click(b, "btnPrintBatch_Click");
            Click(b, "btnPrintWorkOrder_Click");
            // The batch report gets batch 1's two weighing rows and two trace rows and no alarms;
            // the order report has one order and no formula rows, as the formula has no entries.
            Assert.Equal(new[] { "frm_Rpt_RdlcBatch:WeighingRecord=2,Alarm=0,TraceBack=2", "frm_Rpt_RdlcWorkOrder:WorkOrder=1,Formula=0" }, reports);

            frm_FinishWorkOrder fin = Shown(new frm_FinishWorkOrder());
            Field<DateTimePicker>(fin, "dtpFrom").Value = Day.Date;
            // The end is the next midnight, which covers the order's FinishTime at 9:00.
            Field<DateTimePicker>(fin, "dtpTo").Value = Day.Date.AddDays(1);
            Click(fin, "btnQuery_Click");
            Assert.Contains("U16-WO1", Field<DataGridView>(fin, "dgvWo").Rows.Cast<DataGridViewRow>().Select(r => r.Cells["WorkOrderNo"].Value.ToString()));
            Assert.Empty(boxes);
        }

        [Fact]
        public void LabelIsReprintedForTheChosenBatchAsManyTimesAsAsked()
        {
            WeighedOrder();
            frm_PrintBarcode f = Shown(new frm_PrintBarcode());
            // queries in the background: the query of the first quick date range, then this one
            Until(() => Field<Button>(f, "btnQuery").Enabled);
            Range(f);
            Click(f, "btnQuery_Click");
            DataGridView grid = Field<DataGridView>(f, "dgvWeighing");
            Until(() => Field<Button>(f, "btnQuery").Enabled);
            Assert.Equal("U16-BC1", grid.Rows[0].Cells["Barcode"].Value);
            string file = Path.GetTempFileName();
            // The label output is redirected to a temporary file, so its contents can be checked.
            Environment.SetEnvironmentVariable("TSCLIB_OUT", file);
            // A page count that is not a number must print nothing and show no message, leaving
            // the file empty.
            Field<TextBox>(f, "txtPages").Text = "two";
            Click(f, "btnPrint_Click");
            Assert.Equal(0, new FileInfo(file).Length);
            Field<TextBox>(f, "txtPages").Text = "2";
            Click(f, "btnPrint_Click");
            string[] lines = File.ReadAllLines(file);
            File.Delete(file);
            // Two copies give two PRINT commands, and the label carries batch 1's barcode.
            Assert.Equal(2, lines.Count(l => l.StartsWith("PRINT")));
            Assert.Contains(lines, l => l.Contains("U16-BC1"));
            Assert.Empty(boxes);
        }

        [Fact]
        public void FactoryConfigSavesAScrewConveyorAndWritesItToThePlc()
        {
            // Channel U.16's conveyor starts switched off at PLC bit M0516.
            db.ExecuteNonQuery("insert into [t_IO_Config]([id],[MachineCode],[IOGroup],[IOName],[IOAddress],[IOValue]) values(9161,'1','SCREW_USE','U.16','M0516','False')");
            // U.17 has no machine-parameter row (pid null): saving its conveyor must not fail the save.
            db.ExecuteNonQuery("delete from [t_MachineParameter] where [ChannelNo]='U.17'");
            db.ExecuteNonQuery("insert into [t_IO_Config]([id],[MachineCode],[IOGroup],[IOName],[IOAddress],[IOValue]) values(9162,'1','SCREW_USE','U.17','M0517','False')");
            // The scale's port is pointed at the PLC stub for this test and put back in finally,
            // since the device list is shared.
            global::AutoScale.Business.Common.SystemClass.DeviceService ds = LoadDeviceXml.listDeviceServices.First(d => d.Name == "MMicroScale01");
            string port = ds.Port;
            using (FatekPlc plc = new FatekPlc(0))
            {
                ds.Port = plc.Port.ToString();
                try
                {
                    frm_FactoryConfig f = Shown(new frm_FactoryConfig());
                    DataGridView grid = Field<DataGridView>(f, "dgvScrewUse");
                    // The grid is filled in the background, so the test waits for its rows.
                    Until(() => grid.Rows.Count > 0);
                    DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().Single(r => r.Cells["IOName"].Value.ToString() == "U.16");
                    Assert.Equal(false, row.Cells["IOValue"].Value);
                    // Speed2 is shown in grams: 0.05 kg as 50; entering 60 must store 0.06.
                    Assert.Equal(50m, Convert.ToDecimal(row.Cells["Speed2"].Value));
                    row.Cells["IOValue"].Value = true;
                    row.Cells["Speed2"].Value = 60m;
                    ((DataRowView)row.DataBoundItem).EndEdit();
                    DataGridViewRow bare = grid.Rows.Cast<DataGridViewRow>().Single(r => r.Cells["IOName"].Value.ToString() == "U.17");
                    bare.Cells["IOValue"].Value = true;
                    ((DataRowView)bare.DataBoundItem).EndEdit();
                    Click(f, "tsmiSave_Click");
                    // The PLC write happens in the background after the save, so the bit is
                    // polled.
                    Until(() => plc.Get("M0516") == "1");
                    Assert.Equal("1", plc.Get("M0516"));
                    // The switch is stored as the text "True", not as a number.
                    Assert.Equal("True", db.ExecuteScalar("select [IOValue] from [t_IO_Config] where [id]=9161"));
                    Assert.Equal(0.06m, Convert.ToDecimal(db.ExecuteScalar("select [Speed2] from [t_MachineParameter] where [pid]=9161")));
                    Until(() => plc.Get("M0517") == "1");
                    // U.17 has no parameter row, yet its switch must still be saved and written to
                    // M0517.
                    Assert.Equal("True", db.ExecuteScalar("select [IOValue] from [t_IO_Config] where [id]=9162"));

                    db.ExecuteNonQuery("insert into [t_MenuLevel]([id],[MenuName],[MenuHeader],[LevelID]) values(9161,'U16','Formula',1)");
                    frm_FactoryConfigSub sub = Shown(new frm_FactoryConfigSub());
                    DataGridViewRow level = Field<DataGridView>(sub, "dgvMenuLevel").Rows.Cast<DataGridViewRow>().Single(r => Convert.ToString(r.Cells["MenuName"].Value) == "U16");
                    level.Cells["LevelID"].Value = 2;
                    ((DataRowView)level.DataBoundItem).EndEdit();
                    // The menu levels have their own save handler, separate from the conveyor
                    // save.
                    Click(sub, "tsmiSave2_Click");
                    Assert.Equal(2, Convert.ToInt32(db.ExecuteScalar("select [LevelID] from [t_MenuLevel] where [id]=9161")));
                }
                finally
                {
                    ds.Port = port;
                }
            }
        }

        [Fact]
        public void HostComputerOrderIsReadFromTheMesStoreAndImportedAsAWorkOrder()
        {
            string store = MEGAMESAPI.MES.StorePath;
            // With no store file, opening the form must show exactly one message.
            File.Delete(store);
            Shown(new frm_HostComputerWorkOrder());
            Assert.Equal(new[] { "获取上位机工单异常" }, boxes);

            DataSet ds = new DataSet("MES");
            DataTable sch = ds.Tables.Add("Sch");
            foreach (string c in new[] { "ID", "BOM", "PN", "Number", "AutoStatus", "UpdateTime", "MachinePro", "Customer" }) sch.Columns.Add(c);
            // Order 7 asks for two batches of formula U16-F9 for customer U16-C1; every value is
            // text, as the store holds it.
            sch.Rows.Add("7", "U16-H1", "U16-F9", "2", "新建", "2026-03-10 14:30", "P1", "U16-C1");
            DataTable list = ds.Tables.Add("List");
            foreach (string c in new[] { "SchID", "ID", "PN", "Qty" }) list.Columns.Add(c);
            list.Rows.Add("7", "1", "U16-M1", "1.5");
            list.Rows.Add("7", "2", "U16-M2", "0.5");
            // The schema is written with the data so the reader gets the same tables and columns
            // back.
            ds.WriteXml(store, XmlWriteMode.WriteSchema);
            try
            {
                frm_HostComputerWorkOrder f = Shown(new frm_HostComputerWorkOrder());
                Assert.Equal(2, Field<DataGridView>(f, "dgvFormulaEntry").Rows.Count);
                // Invoked directly because the handler needs cell arguments: row 0, column 0
                // imports the first order.
                f.GetType().GetMethod("dgvWorkOrder_CellContentDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { null, new DataGridViewCellEventArgs(0, 0) });
                DataRow wo = db.ExecuteDataTable("select [OrderWeight],[OrderBatchNum],[CUSID],[FormDate] from [t_WorkOrder] where [WorkOrderNo]='U16-H1'").Rows[0];
                // The order weight is the per-batch sum times the batch count: (1.5 + 0.5) × 2 =
                // 4.
                Assert.Equal(4m, Convert.ToDecimal(wo["OrderWeight"]));
                Assert.Equal(7, Convert.ToInt32(wo["CUSID"]));
                Assert.Equal(new DateTime(2026, 3, 10), Convert.ToDateTime(wo["FormDate"]));
                // Only U16-M1 has a bucket, so only its line is imported, with channel U.16 stored
                // as 16.
                Assert.Equal(new[] { "16:U16-M1:1.5" }, db.ExecuteDataTable("select [ChannelNo],[MaterialNo],[MaterialWeight] from [t_WorkOrderParameter] where [WorkOrderNo]='U16-H1'")
                    .Rows.Cast<DataRow>().Select(r => r[0] + ":" + r[1] + ":" + Convert.ToDecimal(r[2]).ToString("0.#")));
                // Still just the earlier missing-store message, so the import raised none.
                Assert.Single(boxes);

                // a finished batch is reported to the MES (in the background)
                WeighedOrder();
                // Finishing batch 1 of U16-WO1 should upload its two weighing rows to the store.
                new BatchCompleteReporter().MicroScale_BatchComplete("U16-WO1", 1);
                // The store is reread on every poll; before any upload the Upload table may be
                // absent, which counts as zero.
                Func<int> uploaded = () => { DataSet up = new DataSet(); up.ReadXml(store, XmlReadMode.ReadSchema); return up.Tables.Contains("Upload") ? up.Tables["Upload"].Rows.Count : 0; };
                Until(() => uploaded() == 2);
                Assert.Equal(2, uploaded());
            }
            finally
            {
                // Deleted even on failure, so the next run starts from a missing store.
                File.Delete(store);
            }
        }
    }
}
