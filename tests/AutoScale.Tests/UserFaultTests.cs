using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AutoScale.Business.Common.SystemClass;
using AutoScale.Forms;
using Stubs.Fatek;
using UserAuthority.dbHelper;
using Xunit;
using static AutoScale.Tests.FormHost;

namespace AutoScale.Tests
{
    /// <summary>
    /// Saves through the forms as the menu opens them, on the shipped word bank (no word rows of
    /// the test's own) and the Fatek PLC stand-in. Rows are keyed "UF".
    /// </summary>
    public class UserFaultTests : IDisposable
    {
        readonly List<string> boxes = new List<string>();
        readonly FormHost host;
        readonly DB db = new DB();

        public UserFaultTests()
        {
            host = new FormHost(boxes, DialogResult.OK);
            UserAuthority.Common.Mtd.Language = "zh-CN";
            global::Common.Mtd.FunctionType = 0;
            global::Common.Mtd.MachineType = 0;
            global::Common.Mtd.OnLineManualScaleType = 0;
            global::Common.Mtd.MachineID = "UF";
        }

        public void Dispose()
        {
            host.Dispose();
        }

        static DataGridViewRow Row(DataGridView grid, string column, string value)
        {
            // Single throws when the value matches no row or several, so a missing or duplicated
            // seed row fails the test here.
            return grid.Rows.Cast<DataGridViewRow>().Single(r => r.Cells[column].Value.ToString() == value);
        }

        [Fact]
        public void BucketMaterialAndStockSavesEndWithTheirEventsOnTheShippedWordBank()
        {
            // Clears and reseeds the UF rows on every run so the grids start from known parts and
            // empty buckets.
            db.ExecuteNonQuery("delete from [t_Bucket] where [BucketNo] like 'UF%'");
            db.ExecuteNonQuery("delete from [t_Parts] where [PartNo] like 'UF%'");
            db.ExecuteNonQuery("delete from [t_BucketStockAdjust] where [BucketNo] like 'UF%'");
            db.ExecuteNonQuery("delete from [t_OperationLog] where [OperatingObject] like 'UF%'");
            db.ExecuteNonQuery("insert into [t_Parts]([PartNo],[PartName],[Units]) values('UF-A','Salt','kg'),('UF-B','Sugar','kg')");
            db.ExecuteNonQuery("insert into [t_Bucket]([BucketNo],[Qty],[MachineID]) values('UF.01',0,'UF'),('UF.02',0,'UF')");

            // M003
            frm_MaterialAndBucket ma = new frm_MaterialAndBucket();
            // Both flags must be set by the save: one through ModifyBucketConfig, the other
            // through doDelegCommon.
            bool changed = false, refreshed = false;
            ma.ModifyBucketConfig += () => changed = true;
            ma.doDelegCommon += p => refreshed = true;
            ma.Show();
            // Pumps messages so the form's load runs and fills its grids before they are read.
            Application.DoEvents();
            DataGridView grid = Field<DataGridView>(ma, "dgvBucket");
            foreach (string[] set in new[] { new[] { "UF.01", "UF-A" }, new[] { "UF.02", "UF-B" } })
            {
                DataGridViewRow row = Row(grid, "BucketNo", set[0]);
                // Sets the part of each bucket through its combo cell.
                row.Cells["cbPartNo"].Value = set[1];
                ((DataRowView)row.DataBoundItem).EndEdit();
            }
            // Saves the edited bucket rows through the form's menu item.
            Field<ToolStripMenuItem>(ma, "tsmSaveBucket").PerformClick();
            Assert.Empty(boxes);
            Assert.True(changed && refreshed);
            // the log's key entry carries the key column's caption
            Assert.NotEmpty(db.ExecuteScalar("select [Field] from [t_OperationLog] where [OperatingObject]='UF.01' and [NewValue]='UF.01' and [OldValue] is null").ToString());

            // M008: NO.01 from 5 kg down to 4200 g
            db.ExecuteNonQuery("update [t_Bucket] set [Qty]=5 where [BucketNo]='UF.01'");
            frm_BucketStockAdjust sa = new frm_BucketStockAdjust();
            bool stock = false;
            sa.doDelegCommon += p => stock = true;
            sa.Show();
            Application.DoEvents();
            // Qty2 takes grams; the asserted Qty is then 4200 / 1000 = 4.2.
            Row(Field<DataGridView>(sa, "dgvStock"), "BucketNo", "UF.01").Cells["Qty2"].Value = "4200";
            Field<ToolStripMenuItem>(sa, "tsmiSave").PerformClick();
            Assert.Empty(boxes);
            Assert.True(stock);
            // A successful save also closes the dialog with OK.
            Assert.Equal(DialogResult.OK, sa.DialogResult);
            Assert.Equal(4.2m, Convert.ToDecimal(db.ExecuteScalar("select [Qty] from [t_Bucket] where [BucketNo]='UF.01'")));
        }

        [Fact]
        public void SystemConfigSavedToThePlcReportsSuccessAndShowsWhatThePlcHolds()
        {
            db.ExecuteNonQuery("delete from [t_IO_Config] where [IOName] like 'UF%'");
            // Seeds one INCH_ON_T row, UF1 at D00110, which the form lists in its inch-on grid.
            db.ExecuteNonQuery("insert into [t_IO_Config]([id],[MachineCode],[IOGroup],[IOName],[IOAddress]) values(9101,'1','INCH_ON_T','UF1','D00110')");
            global::AutoScale.Business.Common.SystemClass.DeviceService ds = LoadDeviceXml.listDeviceServices.First(d => d.Name == "MMicroScale01");
            // listDeviceServices is shared static state, so the port is kept here and put back in
            // the finally block.
            string port = ds.Port;
            using (FatekPlc plc = new FatekPlc(0))
            {
                ds.Port = plc.Port.ToString();
                try
                {
                    frm_SystemConfig f = new frm_SystemConfig();
                    f.Show();
                    Application.DoEvents();
                    // Edits the bound DataTable directly rather than the grid cell.
                    DataTable inchOn = (DataTable)Field<DataGridView>(f, "dgvInchOn").DataSource;
                    DataRow row = inchOn.Rows.Cast<DataRow>().Single(r => r["IOName"].ToString() == "UF1");
                    row["IOValue"] = "12.54";
                    // The save runs with cms1's Tag set to InchOn, the grid whose row was edited.
                    Field<ContextMenuStrip>(f, "cms1").Tag = "InchOn";
                    Field<ToolStripMenuItem>(f, "tsmiSave").PerformClick();
                    // The save finishes later than the click, so this waits up to 5 s for its box
                    // while pumping messages.
                    DateTime until = DateTime.Now.AddSeconds(5);
                    while (DateTime.Now < until && boxes.Count == 0)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(50);
                    }
                    // The value is stored in tenths: 12.54 becomes 125, which is 007D in hex.
                    Assert.Equal("007D", plc.Get("D00110"));
                    Assert.Equal(new[] { "执行成功" }, boxes);
                    // read back: the register holds tenths
                    Assert.Equal("12.5", row["IOValue"].ToString());
                }
                finally
                {
                    // Restores the real port even when an assert above fails.
                    ds.Port = port;
                }
            }
        }
    }
}
