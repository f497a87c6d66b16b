using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using AutoScale.BLL.Forms;
using AutoScale.Model;
using ElmeRen.MicroScale.Business.Common.SystemManage.SystemClass;
using ElmeRen.MicroScale.Business.Common.SystemManage.SystemEnum;
using ElmeRen.MicroScale.Business.CustomModel;
using ElmeRen.MicroScale.Business.CustomScale;
using ElmeRen.MicroScale.Business.PropertyUI.DProperty;
using Melvirix.MicroScale.Business.PropertyUI.DProperty;
using Stubs.Fatek;
using UserAuthority.dbHelper;
using Xunit;

namespace AutoScale.Tests
{
    /// <summary>
    /// The ElmeRen line (CommType 0): its PLC driver Scale over the Fatek stand-in, set up from the shipped
    /// ElmeRenDeviceSettings.xml as SwitchScale/ASFAB set it up. SwitchScale itself is a WPF Control, which
    /// Mono cannot create, so its steps are taken through the same Scale and BLL calls it makes.
    /// </summary>
    public class ElmeRenLineTests
    {
        /// <summary>
        /// Polls every 100 ms for up to 80 tries, about 8 s, then checks once more.
        /// </summary>
        static bool Until(Func<bool> done)
        {
            for (int i = 0; i < 80 && !done(); i++) Thread.Sleep(100);
            return done();
        }

        /// <summary>The line's counts from the shipped App.config, as the start window copies them (DSFAB's line 2 sized as line 1).</summary>
        static SystemSetting Counts(bool twoLines)
        {
            // int.Parse throws if the App.config key is missing or not a number.
            int scaleNum = int.Parse(ConfigurationManager.AppSettings["ScaleNum"]);
            return new SystemSetting { ScaleNum = scaleNum, Scale2Num = twoLines ? scaleNum : int.Parse(ConfigurationManager.AppSettings["Scale2Num"]), EachScaleBucketNum = int.Parse(ConfigurationManager.AppSettings["EachScaleBucketNum"]) };
        }

        /// <summary>Line 1 of the shipped device XML over the stand-in, as ASFAB creates it.</summary>
        static Scale LineOne(FatekPlc plc)
        {
            // The first device service with LineNo "1"; First throws if the XML has none, and only
            // its port is replaced.
            DeviceService.Device.DeviceService line = LoadDeviceXml.listDeviceServices.First(d => d.LineNo == "1");
            line.Port = plc.Port;
            return new Scale(Counts(false), line, 1);
        }

        [Fact]
        public void TwoBatchOrderRunsToItsEndWithRecordsRealTimeWeighingsStockAndAlarm()
        {
            DB db = new DB();
            // Removes this order's rows from every table it touches, so each run starts from the
            // seeds below.
            foreach (string table in new[] { "t_WorkOrderParameter", "t_WorkOrder", "t_WeighingRecord", "t_RealTimeWeighingRecord", "t_WorkOrderPercent", "t_AlarmLog" })
                db.ExecuteNonQuery("delete from [" + table + "] where [WorkOrderNo]='ERL-1'");
            db.ExecuteNonQuery("delete from [t_Bucket] where [BucketNo] in ('NO.01','NO.02')");
            db.ExecuteNonQuery("delete from [t_MachineVATParameters] where [ChannelNo]='NO.01'");
            // Both buckets start at Qty 10, which is the base of the stock check at the end.
            db.ExecuteNonQuery("insert into [t_Bucket]([BucketNo],[Qty],[PartNo],[MachineID]) values('NO.01',10,'ERL-M1','1'),('NO.02',10,'ERL-M2','1')");
            db.ExecuteNonQuery("insert into [t_MachineVATParameters]([ChannelNo],[FirstInertia]) values('NO.01',300)");
            // The order targets 2 batches and starts in state 0.
            db.ExecuteNonQuery("insert into [t_WorkOrder]([WorkOrderNo],[FormulaCode],[TargetBatchNum],[ProductNo],[OrderState],[CreateTime]) values('ERL-1','F1',2,'P1',0,'2000-01-01')");
            db.ExecuteNonQuery("insert into [t_WorkOrderParameter]([WorkOrderNo],[ChannelNo],[MaterialNo],[MaterialWeight],[Tolerance]) values('ERL-1',1,'ERL-M1',0.3,0.005),('ERL-1',2,'ERL-M2',0.5,0.005)");
            // the tanks' default angles the start window hands the line (the shipped Inertia.ini), then the tank parameters SwitchScale.GetMaterialTank reads
            Assert.Equal(new[] { 90m, 60m, 30m }, new[] { AutoScale.Business.Common.SystemClass.InertiaSetting.FirstAngle, AutoScale.Business.Common.SystemClass.InertiaSetting.SecondAngle, AutoScale.Business.Common.SystemClass.InertiaSetting.ThirdAngle });
            DataRow tank1 = new B_MaterialAndBucket().GetMaterialBuckets(1).Tables[0].Rows.Cast<DataRow>().First(r => r["BucketNo"].ToString() == "NO.01");
            Assert.Equal(300m, decimal.Parse(tank1["FirstInertia"].ToString()));
            Assert.False(bool.Parse(tank1["IntelligentFlag"].ToString()));

            using (FatekPlc plc = new FatekPlc(0))
            {
                plc.Set("M0635", "1");   // the PLC runs in auto (Handshake 35)
                plc.Set("M0502", "1");   // bucket 1 over its tolerance (Alarm 101), on before the Scale loads and left on
                Scale scale = LineOne(plc);
                Dictionary<int, bool> control = new Dictionary<int, bool>();
                Dictionary<int, double> weights = null;
                int batch = 0, asked = 0;
                TanksNotify tanks = new TanksNotify(new MachineNotify());
                // ASFAB's handlers, taken through the calls they make
                scale.EControlRealValue += (flag, values) => control = values;
                BucketAlarm bucket1 = new BucketAlarm(1);   // ASFAB's Alarm.BucketAlarm_NO_01: it raises only when its flag flips
                scale.EAlarmRealTime += (flag, values) => bucket1.MeteringOverproof = values[101];
                bucket1.AlarmChange += (type, no, on) =>
                {
                    if (on) new B_Alarm().AddAlarm(new AlarmModel { AlarmCode = ((int)type).ToString(), AlarmMsg = "101", WorkOrderNo = "ERL-1" });
                };
                scale.EMeasuringSignalsRealTime += (flag, values) =>
                {
                    // Maps each bucket number to the TankNotify_NO_0<n> property by reflection, so
                    // only buckets 1–9 resolve.
                    foreach (KeyValuePair<int, bool> v in values) ((TankNotify)tanks.GetType().GetProperty("TankNotify_NO_0" + v.Key).GetValue(tanks, null)).MeasuringFlag = v.Value;
                };
                // A falling measuring flag asks for that bucket's weight; the four real-time rows
                // checked below come from these reads.
                tanks.MeasuringFlagChangeEvent += (measuring, bucket, obj) => { if (!measuring) scale.MMeasuringBucketWeighingRead(bucket); };
                scale.ETankMeasuringComplete += (flag, values) =>
                {
                    foreach (KeyValuePair<int, double> v in values)
                        new B_WeighingRecord().AddRealTimeWeighingRecord(new WeighingRecordModel { WorkOrderNo = "ERL-1", Batch = batch, ChannelNo = "NO.0" + v.Key, MaterialNo = "ERL-M" + v.Key, WeighingValue = (decimal)v.Value });
                };
                // Answers the formula handshake with the order's two set values.
                scale.EPCFormulaHandShakeOnComplete += () => scale.MFormulaWrite(new List<FormulaDetailModel>
                {
                    new FormulaDetailModel { ConduitSerialNo = 1, SetValue = 0.3m }, new FormulaDetailModel { ConduitSerialNo = 2, SetValue = 0.5m }
                }, 3, 0);
                // Releases the formula request only while the PLC is in auto (Handshake 35).
                scale.EPCFormulaWriteComplete += inFlag => { if (control[35]) scale.MGetPLCRepuestHandshakeFormulaRequestOFF(); };
                // Counts upload handshakes; MGetWeighing starts the read whose result arrives in
                // EPCDataUploadComplete.
                scale.EPCDataUploadHandShakeOnComplete += () => { asked++; scale.MGetWeighing(); };
                scale.EPCDataUploadComplete += (kind, values) => weights = values;
                scale.InitLoad();
                // Waits for a control poll that shows auto.
                Assert.True(Until(() => control.ContainsKey(35) && control[35]));

                // the formula handshake closes under auto
                plc.Set("M0310", "1");
                plc.Set("M0311", "1");
                // 0x00000BB8 is 3000, the same encoding the batch loop uses for 0.300 kg in
                // DD00300, so the 0.3 set value reached the PLC.
                Assert.True(Until(() => plc.Get("DD00210") == "00000BB8"));
                plc.Set("M0311", "0");
                plc.Set("M0310", "0");
                // The Scale clears its answer flags once the PLC releases its own.
                Assert.True(Until(() => plc.Get("M0312") == "0" && plc.Get("M0313") == "0"));

                // LogicALay: the first batch takes the order's CurrentBatch, the next ones count up to Batch
                DataRow order = new B_WorkOrder().GetWorkOrder(0).Tables[0].Rows.Cast<DataRow>().First(r => r["WorkOrderNo"].ToString() == "ERL-1");
                int target = Convert.ToInt32(order["Batch"]);
                // With CurrentBatch 1 this runs batches 1 and 2; batch is shared with the handlers
                // above, so the real-time rows carry it.
                for (batch = Convert.ToInt32(order["CurrentBatch"]); batch <= target; batch++)
                {
                    plc.Set("DD00300", batch == 1 ? "00000D7A" : "00000BB8");   // 0.345 kg, then 0.300 kg
                    plc.Set("DD00302", "00001388");                              // 0.500 kg
                    // Each flag's pulse turns a tank's measuring on and then off, and waiting for
                    // both edges ensures every fall triggers a weight read.
                    foreach (string flag in new[] { "M0610", "M0611" })
                    {
                        plc.Set(flag, "1");
                        Assert.True(Until(() => tanks.TankNotify_NO_01.MeasuringFlag || tanks.TankNotify_NO_02.MeasuringFlag));
                        plc.Set(flag, "0");
                        Assert.True(Until(() => !tanks.TankNotify_NO_01.MeasuringFlag && !tanks.TankNotify_NO_02.MeasuringFlag));
                    }
                    // Cleared so the wait below sees only this batch's upload.
                    weights = null;
                    // The upload handshake, which the handler answers by reading the weights.
                    plc.Set("M0320", "1");
                    plc.Set("M0321", "1");
                    Assert.True(Until(() => weights != null));
                    plc.Set("M0321", "0");
                    plc.Set("M0320", "0");
                    // Records the batch with the uploaded weights, as the completion step does.
                    new B_WeighingRecord().AddWeighingRecord(new WorkOrderCompletionBarcodeModel
                    {
                        WorkOrderNo = "ERL-1", Batch = batch, Barcode = "ERL-1-" + batch,
                        listWeighingRecordModels = weights.Select(w => new WeighingRecordModel { ChannelNo = "NO.0" + w.Key, ChannelNo_Sort = w.Key, MaterialNo = "ERL-M" + w.Key, WeighingValue = (decimal)w.Value }).ToList()
                    });
                    new B_WeighingRecord().AddWorkOrderPercent(new WorkOrderPercentModel { WorkOrderNo = "ERL-1", Batch = batch, IsValid = true, IsStatistics = true });
                }
                // One upload handshake per batch.
                Assert.Equal(2, asked);
                Assert.Equal("1,2", string.Join(",", db.ExecuteDataTable("select distinct [Batch] from [t_WeighingRecord] where [WorkOrderNo]='ERL-1' order by [Batch]").Rows.Cast<DataRow>().Select(r => r[0])));
                Assert.Equal(2, Convert.ToInt32(db.ExecuteScalar("select [FinishBatchNum] from [t_WorkOrder] where [WorkOrderNo]='ERL-1'")));
                // Two tanks times two batches; polled because the rows are written from event
                // handlers.
                Assert.True(Until(() => Convert.ToInt32(db.ExecuteScalar("select count(*) from [t_RealTimeWeighingRecord] where [WorkOrderNo]='ERL-1'")) == 4));
                Assert.Equal(9.355m, Convert.ToDecimal(db.ExecuteScalar("select [Qty] from [t_Bucket] where [BucketNo]='NO.01'")));   // 10 - 0.345 - 0.300
                // One row with AlarmCode 2 over both batches, although M0502 stayed on for every
                // alarm poll.
                Assert.Equal(1, Convert.ToInt32(db.ExecuteScalar("select count(*) from [t_AlarmLog] where [WorkOrderNo]='ERL-1' and [AlarmCode]='2'")));

                // the completion label of the last batch, on the shipped label (ElmeRenPrintSettings.xml, Scale01)
                string printed = Path.GetTempFileName();
                // The printout is expected in the file that this variable names.
                Environment.SetEnvironmentVariable("TSCLIB_OUT", printed);
                // Every code on the label is set to the last batch's barcode.
                LoadDeviceXml.printBarcode.printCodes.ForEach(c => c.Code = "ERL-1-2");
                LoadDeviceXml.printBarcode.TSCBarcodePrint();
                Assert.Contains("\"ERL-1-2\"", File.ReadAllText(printed));
                File.Delete(printed);
            }
        }

        [Fact]
        public void StateAndAlarmThePlcSetsAfterLoadReachTheMachineAndTheAlarmLogOnce()
        {
            DB db = new DB();
            // Removes earlier rows with this message so that the count below covers this run only.
            db.ExecuteNonQuery("delete from [t_AlarmLog] where [AlarmMsg]='AB002'");
            using (FatekPlc plc = new FatekPlc(0))
            {
                Scale scale = LineOne(plc);
                MachineNotify machine = new MachineNotify();
                BucketAlarm bucket2 = new BucketAlarm(2);
                int reads = 0;
                // ASFAB's handlers: Handshake 31/34 to MachineRealTime.Pause/Measurement, Alarm 102 to Alarm.BucketAlarm_NO_02,
                // whose raise AlarmNotify hands (as AB002) to the AddAlarm of OnS_Alarm_ScaleAlarmEvent
                scale.EControlRealValue += (flag, values) => { machine.Pause = values[31]; machine.Measurement = values[34]; };
                scale.EAlarmRealTime += (flag, values) => { bucket2.MeteringOverproof = values[102]; reads++; };
                bucket2.AlarmChange += (type, no, on) =>
                {
                    if (on) new B_Alarm().AddAlarm(new AlarmModel { AlarmCode = ((int)type).ToString(), AlarmMsg = "AB00" + no, WorkOrderNo = "" });
                };
                scale.InitLoad();
                // The first alarm read comes before any flag is set, so the flags below arrive as
                // changes.
                Assert.True(Until(() => reads > 0));
                plc.Set("M0634", "1");   // measuring
                plc.Set("M0631", "1");   // paused
                plc.Set("M0503", "1");   // bucket 2 over its tolerance, left on
                Assert.True(Until(() => machine.Measurement && machine.Pause));
                int seen = reads;
                // Five more alarm reads with M0503 still on must not add a second row.
                Assert.True(Until(() => reads > seen + 5));
                Assert.Equal(1, Convert.ToInt32(db.ExecuteScalar("select count(*) from [t_AlarmLog] where [AlarmMsg]='AB002'")));
            }
        }

        [Fact]
        public void ResetTwicePauseAutoManualAndTheManualSignalReachThePlc()
        {
            using (FatekPlc plc = new FatekPlc(0))
            {
                Scale scale = LineOne(plc);
                int resets = 0;
                // Counts completed resets so that each MControlReset can be awaited separately.
                scale.EControlResetCompete += () => resets++;
                scale.InitLoad();
                scale.MControlReset();   // ASFAB's start-up reset
                Assert.True(Until(() => resets == 1));
                scale.MControlReset();   // the operator's
                Assert.True(Until(() => resets == 2));
                // Pause, auto and manual measurement are switched on; the relays checked for them
                // are M0631, M0635 and M0900.
                scale.MPause(true);
                scale.MAuto_Maunal(true);
                scale.MManualMeasuringSignalWrite(true, ManualMeasuringSignal.StartTheManualMeasurement);
                Assert.True(Until(() => plc.Get("M0631") == "1" && plc.Get("M0635") == "1" && plc.Get("M0900") == "1"));
                // a manual flow of tank 1 (ASFAB.ONS_ManualFlowWrite: flow 250, key 4 the tank, its InchOn 0.5) with the formula's InchOn/InchOff
                scale.MManualMeasuringWrite(new Dictionary<int, int> { { 1, 250 }, { 4, 1 } }, new TankNotify(1) { InchOn = 0.5m, InchOff = 1.2m });
                // Flow 250 is 0x00FA; InchOn 0.5 and InchOff 1.2 are written in tenths, 5 and 12,
                // as 0x0005 and 0x000C.
                Assert.True(Until(() => plc.Get("D00910") == "00FA" && plc.Get("D00270") == "0005" && plc.Get("D00272") == "000C"));
            }
        }

        /// <summary>
        /// The dialogs' groups as ASFAB/DSFAB ONS_GetSystemSettingGroups/ONS_GetFactorySettingGroups build them from a
        /// line's DeviceService (DSFAB's line 2 from its own DeviceService, which holds the same groups).
        /// </summary>
        static List<SystemSettingGroup> Groups(int lineNo, params string[] names)
        {
            return LoadDeviceXml.listDeviceServices.First(d => d.LineNo == "1").listGroups.Where(g => names.Contains(g.Name)).Select(g => new SystemSettingGroup
            {
                Name = g.Name, LineNo = lineNo,
                ListItems = g.listDevices.Select(d => new SystemSettingItem { WordCode = d.Title, Name = d.Title, DecimalDigit = d.DecimalDigit, ClientHandle = d.ClientHandle }).ToList()
            }).ToList();
        }

        /// <summary>
        /// Line 1's Scale over the PLC stand-in, as ASFAB creates it. Started off the test thread: its poll's
        /// BackgroundWorker posts each completion to the context it starts in, and a form test's thread pumps
        /// no messages once the test has ended.
        /// </summary>
        static Scale LineOneScale(FatekPlc plc)
        {
            Scale scale = LineOne(plc);
            // Blocks until InitLoad returns on the pool thread, so the Scale is loaded before it
            // is used.
            System.Threading.Tasks.Task.Run(() => scale.InitLoad()).Wait();
            return scale;
        }

        static T Field<T>(System.Type type, object form, string name)
        {
            // GetField with NonPublic finds private fields only on the class that declares them,
            // so type must be that declaring class, not the dialog's own type.
            return (T)type.GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(form);
        }

        class LineOneSystemDialog : Melvirix.MicroScale.Business.SystemConfig.SystemConfigBase
        {
            public LineOneSystemDialog(List<SystemSettingGroup> groups) : base(groups, "zh-CN", Counts(false), null) { }
            /// <summary>
            /// Exposes the protected save of one tab, named as in tabControl1.
            /// </summary>
            public void Save(string tab) { SaveParameter(tab); }
            public string[] Tabs { get { return tabControl1.TabPages.Cast<System.Windows.Forms.TabPage>().Select(p => p.Name).ToArray(); } }
        }

        [Fact]
        public void SystemDialogShowsTheSystemTabsReadsTheRegisterAndSavesIt()
        {
            using (FatekPlc plc = new FatekPlc(0))
            {
                Scale scale = LineOneScale(plc);
                // 0x0019 is 25, the value the grid must show once the dialog opens.
                plc.Set("D00800", "0019");
                using (LineOneSystemDialog dialog = new LineOneSystemDialog(Groups(1, "VibrationOpen", "VibrationClose", "MeasuringTimeout", "OtherSystemParameter")))
                {
                    // wired as ASFAB.ONS_ShowSystemConfig wires the dialog to its Scale
                    dialog.TagSelected += (l, t) => scale.MGetParameter(t);
                    scale.EGetDoubleParameterComplete += (t, v) => dialog.RefreshDoubleValue(1, t, v);
                    dialog.SaveDoubleValue += (l, t, v) => scale.MSaveDoubleParameter(t, v);
                    dialog.Show();   // opening reads line 1's VibrationOpen
                    Assert.Equal(new[] { "tabVibrationOpen", "tabVibrationClose", "tabMeasuringTimeout", "tabOtherSystemParameter" }, dialog.Tabs);
                    // The grid is declared on SystemConfigBase, hence that type for the field
                    // lookup.
                    System.Windows.Forms.DataGridView grid = Field<System.Windows.Forms.DataGridView>(typeof(CustomScale.Business.SystemConfig.SystemConfigBase), dialog, "dgvVibrationOpen");
                    Assert.Equal("25", grid.Rows[0].Cells["IOValue"].Value.ToString());
                    Assert.Equal("气锤振动开时间", grid.Rows[0].Cells["IOName"].Value);   // the row's name from the word bank
                    grid.Rows[0].Cells["IOValue"].Value = "30";
                    dialog.Save("tabVibrationOpen");
                    // The edited 30 is written back as 0x001E.
                    Assert.Equal("001E", plc.Get("D00800"));
                }
            }
        }

        class LineTwoSystemDialog : ElmeRen.MicroScale.Business.SystemConfig.TwoSystemConfig
        {
            public LineTwoSystemDialog(List<SystemSettingGroup> groups) : base(groups, "zh-CN", Counts(true), null) { }
            public void Save(string tab) { SaveParameter(tab); }
        }

        [Fact]
        public void TwoLineSystemDialogSavesBothLines()
        {
            using (LineTwoSystemDialog dialog = new LineTwoSystemDialog(Groups(1, "VibrationOpen").Concat(Groups(2, "VibrationOpen")).ToList()))
            {
                dialog.Show();
                // Row 1 of each line's grid; the second line's grid is declared on
                // TwoSystemConfig.
                Field<System.Windows.Forms.DataGridView>(typeof(CustomScale.Business.SystemConfig.SystemConfigBase), dialog, "dgvVibrationOpen").Rows[1].Cells["IOValue"].Value = "1.5";
                Field<System.Windows.Forms.DataGridView>(typeof(ElmeRen.MicroScale.Business.SystemConfig.TwoSystemConfig), dialog, "dgvVibrationOpen2").Rows[1].Cells["IOValue"].Value = "2.5";
                List<string> saved = new List<string>();
                // Only records the save events; no Scale is attached, so nothing is sent to a PLC.
                dialog.SaveDoubleValue += (l, t, v) => saved.Add(l + " " + t + " " + v[2]);
                dialog.Save("tabVibrationOpen");
                dialog.Save("tabVibrationOpen2");
                Assert.Equal(new[] { "1 VibrationOpen 1.5", "2 VibrationOpen 2.5" }, saved);
            }
        }

        class LineTwoFactoryDialog : ElmeRen.MicroScale.Business.SystemConfig.TwoFactoryConfig
        {
            public LineTwoFactoryDialog(List<SystemSettingGroup> groups) : base(groups, "zh-CN", Counts(true), new List<AutoScale.Model.XML.WordCodeGroupModel>()) { }
            public void Save(string tab) { SaveParameter(tab); }
        }

        [Fact]
        public void TwoLineFactoryDialogReadsTheMachineTypeAndSavesBothLines()
        {
            using (FatekPlc plc = new FatekPlc(0))
            {
                Scale scale = LineOneScale(plc);
                // M0841 is set before opening, so the read made on opening selects MT0404.
                plc.Set("M0841", "1");
                using (LineTwoFactoryDialog dialog = new LineTwoFactoryDialog(Groups(1, "MachineType").Concat(Groups(2, "MachineType")).ToList()))
                {
                    // line 1 wired as DSFAB.ONS_ShowFactoryConfig wires it (line 2 goes to the second line's Scale)
                    List<string> saved = new List<string>();
                    dialog.TagSelected += (l, t) => scale.MGetParameter(t);
                    scale.EGetBoolenParameterComplete += (t, v) => dialog.RefreshBoolenValue(1, t, v);
                    dialog.SaveBoolenValue += (l, t, v) =>
                    {
                        // Records the keys of the options set to true.
                        saved.Add(l + " " + t + " " + string.Join(",", v.Where(p => p.Value).Select(p => p.Key)));
                        if (l == 1) scale.MSaveBoolenParameter(t, v);
                    };
                    dialog.Show();   // opening reads line 1's machine type
                    Assert.True(((System.Windows.Forms.RadioButton)dialog.Controls.Find("MT0404", true)[0]).Checked);
                    ((System.Windows.Forms.RadioButton)dialog.Controls.Find("MT0808", true)[0]).Checked = true;
                    ((System.Windows.Forms.RadioButton)dialog.Controls.Find("MMT0606", true)[0]).Checked = true;
                    dialog.Save("tabMachineType");
                    dialog.Save("tabMachineType2");
                    Assert.Equal(new[] { "1 MachineType 7", "2 MachineType 4" }, saved);
                    Assert.Equal("0", plc.Get("M0841"));
                    Assert.Equal("1", plc.Get("M0846"));
                }
            }
        }

        [Fact]
        public void PcAlarmOnAndOffSetTheirOwnRelays()
        {
            // The PLC program resets the relay it reads; ON and OFF are two relays (Interaction PCAlarm_ON/_OFF).
            using (FatekPlc plc = new FatekPlc(0))
            {
                Scale scale = LineOne(plc);
                scale.InitLoad();
                scale.MPCAlarmWrite(true);
                // Up to 50 polls of 100 ms for the ON relay to come up.
                for (int i = 0; i < 50 && plc.Get("M1201") == "0"; i++) Thread.Sleep(100);
                Assert.Equal("1", plc.Get("M1201"));
                Assert.Equal("0", plc.Get("M1202"));
                scale.MPCAlarmWrite(false);
                for (int i = 0; i < 50 && plc.Get("M1202") == "0"; i++) Thread.Sleep(100);
                Assert.Equal("1", plc.Get("M1202"));
            }
        }

        [Fact]
        public void ScanWhileAWriteIsOutIsDroppedUntilTheScanTimeout()
        {
            ThreadPool.SetMinThreads(100, 100);   // the earlier tests' lines hold pool threads in endless polls
            using (FatekPlc plc = new FatekPlc(0))
            {
                // line 1's points on a link of its own, first to an address where no PLC answers
                DeviceService.Device.DeviceService shipped = LoadDeviceXml.listDeviceServices.First(d => d.LineNo == "1");
                DeviceService.Device.DeviceService line = new DeviceService.Device.DeviceService { IP = "127.0.0.2", Port = plc.Port, StationNo = shipped.StationNo, Name = shipped.Name, LineNo = "1", listGroups = shipped.listGroups };
                Scale scale = new Scale(Counts(false), line, 1);
                scale.InitLoad();
                scale.MScanBarcodeComplete(3, false);   // never answered
                Thread.Sleep(1000);
                line.IP = "127.0.0.1";
                scale.MScanBarcodeComplete(5, false);   // bucket 3's write is still out
                Thread.Sleep(1500);   // past the 2 s scan timeout
                // The scan for 5 was dropped, so the register is still zero.
                Assert.Equal("0000", plc.Get("D00025"));
                scale.MScanBarcodeComplete(7, false);
                // With the stuck write timed out, a new scan is written: 7 as 0x0007.
                Assert.True(Until(() => plc.Get("D00025") == "0007"));
            }
        }
    }
}
