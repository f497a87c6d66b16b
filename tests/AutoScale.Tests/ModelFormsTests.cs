/*
 * Drives forms built on AutoScale.Model types through FormHost and checks the stored rows, the
 * operation log and message boxes. Word seeds word codes so a label or message comes from
 * t_SYS_WordCode in the current language. Bin seeds a current and a factory-default inverter row
 * for channel T.01, so the frequency tests can tell which columns Save and Reset write. The system
 * config test points a device service from the loaded device XML at a FatekPlc and pumps messages
 * until the form's grids show the PLC's values. Each instance owns a host answering OK and a DB
 * helper, and Dispose releases the host after every test.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AutoScale.Business.Common.SystemClass;
using AutoScale.Forms;
using Stubs.Fatek;
using AutoScale.Model;
using UserAuthority.dbHelper;
using Xunit;
using static AutoScale.Tests.FormHost;

namespace AutoScale.Tests
{
    /// <summary>
    /// Forms on the AutoScale.Model types under Mono + Xvfb: the FrmTemp base (words of the
    /// language, operation log), the group form and the bin inverter parameter form.
    /// </summary>
    public class ModelFormsTests : IDisposable
    {
        // the text of each message box the code under test shows (host answers it)
        readonly List<string> boxes = new List<string>();
        readonly FormHost host;
        readonly DB db = new DB();

        public ModelFormsTests()
        {
            host = new FormHost(boxes, DialogResult.OK);
            UserAuthority.Common.Mtd.Language = "zh-CN";
        }

        public void Dispose()
        {
            host.Dispose();
        }

        /// <summary>
        /// Links a form's control to a word code and gives that code a zh-CN text and an en-US
        /// text. Deleting first makes reruns start clean. A form that picked the wrong language
        /// would show "other language" and fail the asserts.
        /// </summary>
        void Word(string group, string control, string code, string text)
        {
            db.ExecuteNonQuery("delete from [t_SYS_WordCodeGroup] where [GroupName]=@g and [ControlName]=@c", db.CreateParameter("@g", group), db.CreateParameter("@c", control));
            db.ExecuteNonQuery("delete from [t_SYS_WordCode] where [Code]=@c", db.CreateParameter("@c", code));
            db.ExecuteNonQuery("insert into [t_SYS_WordCodeGroup]([GroupName],[ControlName],[Code]) values(@g,@c,@w)", db.CreateParameter("@g", group), db.CreateParameter("@c", control), db.CreateParameter("@w", code));
            db.ExecuteNonQuery("insert into [t_SYS_WordCode]([Code],[LanguageCode],[LanguageText]) values(@w,'zh-CN',@t)", db.CreateParameter("@w", code), db.CreateParameter("@t", text));
            db.ExecuteNonQuery("insert into [t_SYS_WordCode]([Code],[LanguageCode],[LanguageText]) values(@w,'en-US','other language')", db.CreateParameter("@w", code));
        }

        [Fact]
        public void GroupAddedInTheFormIsStoredAndLoggedAndTheSameNumberIsRefusedInTheWordsOfTheLanguage()
        {
            db.ExecuteNonQuery("delete from [t_Groups] where [GroupNo]='T_GA1'");
            db.ExecuteNonQuery("delete from [t_OperationLog] where [OperatingForm]='W0911'");
            Word("frm_GroupsAdd", "lblGroupNo", "T_W01", "班组号");
            // The message is a format whose {0} takes the group-number label text, which gives the
            // expected box "班组号" + "已有" below.
            Word("frm_GroupsAdd", "W0802", "T_W02", "{0}已有");

            frm_GroupsAdd f = new frm_GroupsAdd();
            f.Show();
            Application.DoEvents();
            Assert.Equal("班组号", Field<Label>(f, "lblGroupNo").Text);
            string added = null;
            f.EndAddGroup += g => added = g;
            // Unchecked so the form stays open for the second save on the same instance.
            Field<CheckBox>(f, "cbClose").Checked = false;
            // The padded " T_GA1 " is stored and raised through EndAddGroup trimmed, as the
            // asserts read it back as "T_GA1".
            Field<TextBox>(f, "txtGroupNo").Text = " T_GA1 ";
            Field<TextBox>(f, "txtNotes").Text = "night";
            Field<Button>(f, "btnSave").PerformClick();

            Assert.Equal("T_GA1", added);
            Assert.Equal("night", db.ExecuteScalar("select [Notes] from [t_Groups] where [GroupNo]='T_GA1'"));
            DataTable log = db.ExecuteDataTable("select [OperatingType],[Field],[NewValue] from [t_OperationLog] where [OperatingForm]='W0911'");
            // A single log row holding the operation type code, the field code and the new group
            // number.
            Assert.Equal(new[] { "W1189", "W0912", "T_GA1" }, log.Rows.Cast<DataRow>().Single().ItemArray.Select(v => v.ToString()));

            Field<TextBox>(f, "txtGroupNo").Text = "T_GA1";
            // Saving the same number again is refused with the formatted message and adds no
            // second row.
            Field<Button>(f, "btnSave").PerformClick();
            Assert.Equal(new[] { "班组号已有" }, boxes);
            Assert.Equal(1, Convert.ToInt32(db.ExecuteScalar("select count(*) from [t_Groups] where [GroupNo]='T_GA1'")));
        }

        /// <summary>
        /// Writes one row for channel T.01 into the given table. Only the two big-motor frequencies
        /// and FirstSpeed vary, so the current and factory tables differ in just those columns.
        /// </summary>
        void Bin(string table, int high, int low, decimal firstSpeed)
        {
            db.ExecuteNonQuery("delete from [" + table + "] where [ChannelNo]='T.01'");
            db.ExecuteNonQuery("insert into [" + table + "]([ChannelNo],[BigMotorRPM],[BigMotorHighFreouency],[BigMotorLowFreouency],[BigMotorReductionRatio],[SmallMotorRPM],[SmallMotorFreouency],[SmallMotorReductionRatio],"
                + "[FirstSpeed],[SecondSpeed],[ThirdSpeed],[InchingSpeed],[FirstAngle],[SecondAngle],[ThirdAngle],[SecondTime],[ThirdTime],[InchingTime]) values('T.01',1400,@h,@l,20,1400,50,10,@s,1,1,1,30,20,10,2,2,1)",
                db.CreateParameter("@h", high), db.CreateParameter("@l", low), db.CreateParameter("@s", firstSpeed));
        }

        [Fact]
        public void FrequencyFormSavesOnlyTheTwoFrequenciesAndTheResetPutsBackTheFactoryValues()
        {
            Bin("t_MachineVATParameters", 50, 10, 3.5m);
            Bin("t_MachineVATParametersDefault", 45, 5, 2m);
            db.ExecuteNonQuery("delete from [t_OperationLog] where [OperatingForm]='W1090'");
            // The model's FirstSpeed of 9 differs from both tables, so a save that wrote it would
            // show 9 instead of 3.5.
            MachineVATParametersModel m = new MachineVATParametersModel() { ChannelNo = "T.01", BigMotorHighFreouency = 50, BigMotorLowFreouency = 10, FirstSpeed = 9m };

            frm_MachineVATFrequencyparametersEdit f = new frm_MachineVATFrequencyparametersEdit(m);
            f.Show();
            Application.DoEvents();
            Field<TextBox>(f, "txtBigMotorHighFreouency").Text = "60";
            // button1 saves: the high frequency becomes 60, the low stays 10, and FirstSpeed keeps
            // the table's 3.5, not the model's 9.
            Field<Button>(f, "button1").PerformClick();
            DataTable row = db.ExecuteDataTable("select [BigMotorHighFreouency],[BigMotorLowFreouency],[FirstSpeed] from [t_MachineVATParameters] where [ChannelNo]='T.01'");
            Assert.Equal(60, Convert.ToInt32(row.Rows[0][0]));
            Assert.Equal(10, Convert.ToInt32(row.Rows[0][1]));
            Assert.Equal(3.5m, Convert.ToDecimal(row.Rows[0][2]));
            // Ordered by Field: the channel entry with no old value, then the changed frequency
            // with 60 new and 50 old. The unchanged low frequency is not logged.
            Assert.Equal(new[] { "W0206:T.01:", "W1091:60:50" }, db.ExecuteDataTable("select [Field],[NewValue],[OldValue] from [t_OperationLog] where [OperatingForm]='W1090' order by [Field]")
                .Rows.Cast<DataRow>().Select(r => r[0] + ":" + r[1] + ":" + r[2]));

            // A second form on the same model instance, so the reset's effect on m can be read
            // afterwards.
            f = new frm_MachineVATFrequencyparametersEdit(m);
            f.Show();
            Application.DoEvents();
            // The reset copies the factory row into the model (45, FirstSpeed 2) and into the
            // table. Unlike the save, it also rewrites FirstSpeed, to 2.
            Field<Button>(f, "btnInit").PerformClick();
            Assert.Equal(45, m.BigMotorHighFreouency);
            Assert.Equal(2m, m.FirstSpeed);
            Assert.Equal(2m, Convert.ToDecimal(db.ExecuteScalar("select [FirstSpeed] from [t_MachineVATParameters] where [ChannelNo]='T.01'")));
            Assert.Empty(boxes);
        }

        [Fact]
        public void FrequenciesSavedRightAfterTheResetAreTheFactoryOnes()
        {
            Bin("t_MachineVATParameters", 50, 10, 3.5m);
            Bin("t_MachineVATParametersDefault", 45, 5, 2m);
            frm_MachineVATFrequencyparametersEdit f = new frm_MachineVATFrequencyparametersEdit(new MachineVATParametersModel() { ChannelNo = "T.01", BigMotorHighFreouency = 50, BigMotorLowFreouency = 10 });
            f.Show();
            Application.DoEvents();
            // Save right after Reset stores the factory 45 and 5, not the 50 and 10 the model was
            // built with, so the reset also refills the text boxes.
            Field<Button>(f, "btnInit").PerformClick();
            Field<Button>(f, "button1").PerformClick();
            DataTable row = db.ExecuteDataTable("select [BigMotorHighFreouency],[BigMotorLowFreouency] from [t_MachineVATParameters] where [ChannelNo]='T.01'");
            Assert.Equal(new[] { 45, 5 }, row.Rows[0].ItemArray.Select(v => Convert.ToInt32(v)));
            Assert.Empty(boxes);
        }

        [Fact]
        public void MaterialAddedInTheFormGetsTheFixedDefaultsAndADuplicateCodeIsRefused()
        {
            db.ExecuteNonQuery("delete from [t_Parts] where [PartNo]='T-P1'");
            frm_Material_Add f = new frm_Material_Add();
            f.Show();
            Application.DoEvents();
            // Unchecked so the form stays open for the duplicate attempt.
            Field<CheckBox>(f, "cbClose").Checked = false;
            Field<TextBox>(f, "txtPartNo").Text = "T-P1";
            Field<TextBox>(f, "txtPartName").Text = "Salt";
            Field<Button>(f, "btnSave").PerformClick();
            DataTable row = db.ExecuteDataTable("select [PartName],[PartClass],[Units],[UsefulLife] from [t_Parts] where [PartNo]='T-P1'");
            // Whatever is typed, a new part gets PartClass 5, Units kg and UsefulLife 0.
            Assert.Equal(new[] { "Salt", "5", "kg", "0" }, row.Rows.Cast<DataRow>().Single().ItemArray.Select(v => v.ToString()));

            Field<TextBox>(f, "txtPartNo").Text = "T-P1";
            Field<TextBox>(f, "txtPartName").Text = "Sugar";
            // The duplicate is refused and the stored name stays Salt rather than being
            // overwritten with Sugar.
            Field<Button>(f, "btnSave").PerformClick();
            Assert.Equal(new[] { "该物料编号已存在,无法重复增加!" }, boxes);
            Assert.Equal("Salt", db.ExecuteScalar("select [PartName] from [t_Parts] where [PartNo]='T-P1'"));
        }

        [Fact]
        public void SystemConfigShowsTheIoSettingsOfTheDatabaseWithTheirPlcValuesInTenths()
        {
            // Ids 9001 to 9004 are kept for this test; addresses are built as "D0010" + i, giving
            // D00100 to D00103 in group order.
            db.ExecuteNonQuery("delete from [t_IO_Config] where [id] between 9001 and 9004");
            string[] groups = { "INCH_ON_T", "INCH_OFF_T", "S_OV_T", "OTHER" };
            for (int i = 0; i < 4; i++)
            {
                db.ExecuteNonQuery("insert into [t_IO_Config]([id],[MachineCode],[IOGroup],[IOName],[IOAddress]) values(@id,'1',@g,@n,@a)",
                    db.CreateParameter("@id", 9001 + i), db.CreateParameter("@g", groups[i]), db.CreateParameter("@n", "T" + i), db.CreateParameter("@a", "D0010" + i));
            }
            global::Common.Mtd.FunctionType = 0;
            global::Common.Mtd.MachineType = 0;
            global::Common.Mtd.OnLineManualScaleType = 0;
            // The device service named MMicroScale01 is pointed at the FatekPlc's port and put
            // back in finally, so later tests see its original port.
            global::AutoScale.Business.Common.SystemClass.DeviceService ds = LoadDeviceXml.listDeviceServices.First(d => d.Name == "MMicroScale01");
            string port = ds.Port;
            using (FatekPlc plc = new FatekPlc(0))
            {
                ds.Port = plc.Port.ToString();
                // 0064 in hex is 100 and 0005 is 5; shown in tenths, the inching-on value reads 10
                // and the inching-off value 0.5.
                plc.Set("D00100", "0064");
                plc.Set("D00101", "0005");
                try
                {
                    frm_SystemConfig f = new frm_SystemConfig();
                    f.Show();
                    DataGridView inchOn = Field<DataGridView>(f, "dgvInchOn");
                    DataGridView inchOff = Field<DataGridView>(f, "dgvInchOff");
                    // The PLC values arrive after the form is shown, so messages are pumped for up
                    // to 10 s until both grids show them.
                    DateTime until = DateTime.Now.AddSeconds(10);
                    while (DateTime.Now < until && (Value(inchOn) != "10" || Value(inchOff) != "0.5"))
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(50);
                    }
                    // The name column shows the first INCH_ON_T row's IOName, T0.
                    Assert.Equal("T0", inchOn.Rows[0].Cells[1].Value.ToString());
                    Assert.Equal("10", Value(inchOn));
                    Assert.Equal("0.5", Value(inchOff));
                    Assert.Empty(boxes);
                }
                finally
                {
                    ds.Port = port;
                }
            }
        }

        /// <summary>
        /// Reads the third cell of the first row as "0.##", so 10.0 gives "10" and 0.50 gives
        /// "0.5". It returns null while the grid is empty or the cell unset, so the wait loop keeps
        /// going.
        /// </summary>
        static string Value(DataGridView grid)
        {
            return grid.Rows.Count == 0 || grid.Rows[0].Cells[2].Value == null ? null : Convert.ToDecimal(grid.Rows[0].Cells[2].Value).ToString("0.##");
        }
    }
}
