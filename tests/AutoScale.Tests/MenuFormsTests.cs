/*
 * Drives four dialogs of the main menu against the test database. Each test seeds its rows, opens
 * the form through FormHost.Shown, reaches its private controls with FormHost.Field and clicks
 * buttons with PerformClick. It then checks the stored rows and the texts collected in boxes.
 * xUnit builds a new instance for every test, so each test gets its own host, its own empty boxes
 * list and its own DB helper, and Dispose releases the host after the test.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AutoScale.Forms;
using UserAuthority.dbHelper;
using Xunit;
using static AutoScale.Tests.FormHost;

namespace AutoScale.Tests
{
    /// <summary>
    /// The forms the main menu opens under Mono + Xvfb: an entry form, a report, the data clear
    /// dialog and the backup dialog. Rows carry the prefix T17.
    /// </summary>
    public class MenuFormsTests : IDisposable
    {
        // the text of each message box the code under test shows (host answers it)
        readonly List<string> boxes = new List<string>();
        /// <summary>
        /// Built in the constructor over the boxes list with DialogResult.Yes as its answer, so the
        /// clear dialog's confirmation goes ahead.
        /// </summary>
        readonly FormHost host;
        readonly DB db = new DB();

        public MenuFormsTests()
        {
            host = new FormHost(boxes, DialogResult.Yes);
            // The Chinese box texts and the item name checked below are written for this language,
            // so it is set before any form is created.
            UserAuthority.Common.Mtd.Language = "zh-CN";
        }

        public void Dispose()
        {
            host.Dispose();
        }

        [Fact]
        public void TankStockInRefusesAnEmptyWeightThenAddsTheGramsToTheBucketAndRecordsTheAdjustment()
        {
            // The adjustment rows are deleted as well, so the Single() below sees only the row
            // this test adds.
            db.ExecuteNonQuery("delete from [t_Bucket] where [BucketNo]='T17.01'");
            db.ExecuteNonQuery("delete from [t_BucketStockAdjust] where [BucketNo]='T17.01'");
            db.ExecuteNonQuery("insert into [t_Bucket]([BucketNo],[Qty],[PartNo]) values('T17.01',1,'T17-P')");
            // refreshed counts doDelegCommon calls, so the test can tell whether a save reported
            // success to its caller.
            frm_TankStorageAdd f = Shown(new frm_TankStorageAdd());
            int refreshed = 0;
            f.doDelegCommon += p => refreshed++;
            ComboBox cb = Field<ComboBox>(f, "cbBucketNo");
            // The combo's items are DataRowView rows, so the index is found by the BucketNo column
            // rather than by display text.
            cb.SelectedIndex = cb.Items.Cast<DataRowView>().ToList().FindIndex(r => r["BucketNo"].ToString() == "T17.01");

            // With the weight box empty, the only result is the prompt box: nothing is stored and
            // no refresh is raised.
            Field<Button>(f, "btnSave").PerformClick();
            Assert.Equal(new[] { "请输入入库重量(g)" }, boxes);
            Assert.Equal(0, refreshed);

            // 500 g is added to a Qty of 1 as 1 + 500/1000 = 1.5, so the bucket's quantity is kept
            // in kilograms.
            Field<TextBox>(f, "txtQty").Text = "500";
            Field<Button>(f, "btnSave").PerformClick();
            Assert.Equal(1.5m, Convert.ToDecimal(db.ExecuteScalar("select [Qty] from [t_Bucket] where [BucketNo]='T17.01'")));
            // The adjustment keeps the part, 0.5 kg and AdjustFlag 1; "0.#" makes a stored 0.50
            // compare as 0.5.
            Assert.Equal("T17-P:0.5:1", db.ExecuteDataTable("select [PartNo],[Qty],[AdjustFlag] from [t_BucketStockAdjust] where [BucketNo]='T17.01'")
                .Rows.Cast<DataRow>().Select(r => r[0] + ":" + Convert.ToDecimal(r[1]).ToString("0.#") + ":" + r[2]).Single());
            Assert.Equal(1, refreshed);
        }

        [Fact]
        public void MaterialConsumptionTotalsEachMaterialOverTheChosenDaysOnly()
        {
            db.ExecuteNonQuery("delete from [t_WeighingRecord] where [WorkOrderNo] like 'T17%'");
            // Four weighings: T17-A 1.5 on the 1st, T17-A 2 at 23:59 on the 2nd, T17-B 4 on the
            // 2nd, and T17-A 9 at midnight on the 3rd.
            foreach (string[] r in new[] { new[] { "T17-A", "1.5", "2001-03-01 08:00" }, new[] { "T17-A", "2", "2001-03-02 23:59" }, new[] { "T17-B", "4", "2001-03-02 10:00" }, new[] { "T17-A", "9", "2001-03-03 00:00" } })
                db.ExecuteNonQuery("insert into [t_WeighingRecord]([WorkOrderNo],[Batch],[MaterialNo],[MaterialName],[WeighingValue],[WeighingTime]) values('T17WO',1,@m,'n',@v,@t)",
                    db.CreateParameter("@m", r[0]), db.CreateParameter("@v", decimal.Parse(r[1])), db.CreateParameter("@t", DateTime.Parse(r[2])));
            frm_Rpt_MaterialConsumption f = Shown(new frm_Rpt_MaterialConsumption());
            Field<DateTimePicker>(f, "dtpFrom").Value = new DateTime(2001, 3, 1);
            // From the 1st to the 2nd, T17-A totals 1.5 + 2 = 3.5 over 2 weighings and the 9 on
            // the 3rd is left out, while the 23:59 row shows the last day counts in full.
            Field<DateTimePicker>(f, "dtpTo").Value = new DateTime(2001, 3, 2);
            Field<Button>(f, "btnQuery").PerformClick();

            DataTable dt = (DataTable)Field<DataGridView>(f, "dgvReport").DataSource;
            // Only T17 materials are compared, because the report also totals whatever other
            // weighings the shared database holds.
            Assert.Equal(new[] { "T17-A:2:3.5", "T17-B:1:4" }, dt.Rows.Cast<DataRow>().Where(r => r["MaterialNo"].ToString().StartsWith("T17"))
                .Select(r => r["MaterialNo"] + ":" + r["Times"] + ":" + Convert.ToDecimal(r["WeighingValue"]).ToString("0.#")));
            Assert.Empty(boxes);
        }

        [Fact]
        public void DataClearDeletesTheRowsOfTheCheckedTableOnly()
        {
            // One row goes into each table, but only the interface log is checked below, so the
            // other row shows that unchecked tables are kept.
            db.ExecuteNonQuery("insert into [t_MFG_InterfaceLog]([InterfaceName],[LogTime]) values('T17',@t)", db.CreateParameter("@t", DateTime.Now));
            db.ExecuteNonQuery("insert into [t_AutoCheckScaleRecord]([ScaleNo],[CheckTime]) values('T17',@t)", db.CreateParameter("@t", DateTime.Now));
            DBDataClear.DBDataClear f = Shown(new DBDataClear.DBDataClear("zh-CN"));
            CheckedListBox clb = Field<CheckedListBox>(f, "clbTables");
            clb.SetItemChecked(clb.Items.IndexOf("MES接口记录"), true);
            Field<Button>(f, "btnClear").PerformClick();

            // The whole interface log table is emptied, not just the T17 row.
            Assert.Equal(0, Convert.ToInt32(db.ExecuteScalar("select count(*) from [t_MFG_InterfaceLog]")));
            Assert.Equal(1, Convert.ToInt32(db.ExecuteScalar("select count(*) from [t_AutoCheckScaleRecord] where [ScaleNo]='T17'")));
            // First the confirmation, which the host answers Yes, then the completion box.
            Assert.Equal(new[] { "所选数据将全部删除且无法恢复,确定清除?", "清除完成" }, boxes);
            // The kept row is removed here because the dialog was told to leave it.
            db.ExecuteNonQuery("delete from [t_AutoCheckScaleRecord] where [ScaleNo]='T17'");
        }

        [Fact]
        public void BackupKeepsItsSettingsAndSendsTheBackupToTheServer()
        {
            // With the config table empty, the click has to create the row read back with id 1.
            db.ExecuteNonQuery("delete from [t_DBAutoBackupConfig]");
            DataBackupRestore.PCDataBackRestore f = Shown(new DataBackupRestore.PCDataBackRestore("zh-CN"));
            Field<TextBox>(f, "txtBackupPath").Text = "/tmp/T17";
            Field<NumericUpDown>(f, "nudDeleteFileWeeks").Value = 4;
            // The click stores the path and weeks before the backup itself runs, so they are kept
            // even though the backup fails.
            Field<Button>(f, "btnBackup").PerformClick();

            Assert.Equal("/tmp/T17:4", db.ExecuteDataTable("select [BackupPath],[DeleteFileWeeks] from [t_DBAutoBackupConfig] where [id]=1").Rows.Cast<DataRow>().Select(r => r[0] + ":" + r[1]).Single());
            // The MariaDB stand-in has no BACKUP DATABASE: the server's refusal is shown, not a success.
            Assert.DoesNotContain("备份成功", boxes.Single());
            // A fresh dialog reads the stored path back into its text box.
            Assert.Equal("/tmp/T17", Field<TextBox>(Shown(new DataBackupRestore.PCDataBackRestore("zh-CN")), "txtBackupPath").Text);
        }
    }
}
