using System.Collections.Generic;
using System.Linq;
using System.Threading;
using AutoScale.BLL.Forms;
using AutoScale.Model;
using ElmeRen.MicroScale.Business.Common.SystemManage.SystemClass;
using ElmeRen.MicroScale.Business.Common.SystemManage.SystemEnum;
using ElmeRen.MicroScale.Business.CustomModel;
using ElmeRen.MicroScale.Business.CustomScale;
using Stubs.Fatek;
using UserAuthority.dbHelper;
using Xunit;

namespace AutoScale.Tests
{
    /// <summary>
    /// The ElmeRen line (CommType 0): its PLC driver Scale over the Fatek stand-in, set up from the shipped
    /// ElmeRenDeviceSettings.xml as SwitchScale/ASFAB set it up. SwitchScale itself is a WPF Control, which
    /// Mono cannot create, so its record step is taken through the same BLL call it makes.
    /// </summary>
    public class ElmeRenLineTests
    {
        static bool Wait(ManualResetEvent done)
        {
            return done.WaitOne(8000);
        }

        [Fact]
        public void BatchFormulaGoesToThePlcItsWeightsComeBackAndAreRecorded()
        {
            using (FatekPlc plc = new FatekPlc(0))
            {
                DeviceService.Device.DeviceService line = LoadDeviceXml.listDeviceServices.First(d => d.LineNo == "1");
                line.Port = plc.Port;
                Scale scale = new Scale(new SystemSetting { ScaleNum = 1, EachScaleBucketNum = 2 }, line, 1);
                ManualResetEvent written = new ManualResetEvent(false), asked = new ManualResetEvent(false), uploaded = new ManualResetEvent(false);
                int inFlag = 0;
                Dictionary<int, double> weights = null;
                scale.EPCFormulaWriteComplete += flag => { inFlag = flag; written.Set(); };
                scale.EPCDataUploadHandShakeOnComplete += () => asked.Set();
                scale.EPCDataUploadComplete += (kind, values) => { weights = values; uploaded.Set(); };
                scale.InitLoad();

                // bucket 2 listed first: the PLC points follow the conduit order
                scale.MFormulaWrite(new List<FormulaDetailModel>
                {
                    new FormulaDetailModel { ConduitSerialNo = 2, SetValue = 0.5m, Speed2 = 0.01m },
                    new FormulaDetailModel { ConduitSerialNo = 1, SetValue = 12.34567m, Speed2 = 0.02m, Drop = 0.003m }
                }, 3, 0);
                Assert.True(Wait(written));
                Assert.Equal(3, inFlag);
                Assert.Equal("0003", plc.Get("D00201"));
                Assert.Equal("0001E240", plc.Get("DD00210"));   // 12.34567 kg x 10^4, floored
                Assert.Equal("00001388", plc.Get("DD00212"));
                Assert.Equal("000000C8", plc.Get("DD00220"));
                Assert.Equal("0000001E", plc.Get("DD00250"));

                plc.Set("DD00300", "0001E208");   // 12.34 kg
                plc.Set("DD00302", "00001356");   // 0.495 kg
                plc.Set("M0320", "1");            // the PLC asks for the upload (Start + Request)
                plc.Set("M0321", "1");
                Assert.True(Wait(asked));          // the PC answered Receive/Complete; the machine then reads
                Assert.Equal("1", plc.Get("M0322"));
                scale.MGetWeighing();
                Assert.True(Wait(uploaded));
                Assert.Equal(12.34, weights[1], 6);
                Assert.Equal(0.495, weights[2], 6);

                scale.MNextMeasuringFlagWrite(NextMeasuringEnum.DifferentFormulaIntoBarrel);
                for (int i = 0; i < 50 && plc.Get("D00330") == "0000"; i++) Thread.Sleep(100);
                Assert.Equal(((int)NextMeasuringEnum.DifferentFormulaIntoBarrel).ToString("X4"), plc.Get("D00330"));

                DB db = new DB();
                db.ExecuteNonQuery("delete from [t_WeighingRecord] where [WorkOrderNo] like 'ERL-%'");
                new B_WeighingRecord().AddWeighingRecord(new WorkOrderCompletionBarcodeModel
                {
                    WorkOrderNo = "ERL-1", Batch = 1, Barcode = "B1",
                    listWeighingRecordModels = weights.Select(w => new WeighingRecordModel { ChannelNo = "NO.0" + w.Key, ChannelNo_Sort = w.Key, WeighingValue = (decimal)w.Value }).ToList()
                });
                Assert.Equal(12.835m, System.Convert.ToDecimal(db.ExecuteScalar("select sum([WeighingValue]) from [t_WeighingRecord] where [WorkOrderNo]='ERL-1' and [Batch]=1")));
                db.ExecuteNonQuery("delete from [t_WeighingRecord] where [WorkOrderNo] like 'ERL-%'");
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
            DeviceService.Device.DeviceService line = LoadDeviceXml.listDeviceServices.First(d => d.LineNo == "1");
            line.Port = plc.Port;
            Scale scale = new Scale(new SystemSetting { ScaleNum = 1, EachScaleBucketNum = 2 }, line, 1);
            System.Threading.Tasks.Task.Run(() => scale.InitLoad()).Wait();
            return scale;
        }

        static T Field<T>(System.Type type, object form, string name)
        {
            return (T)type.GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(form);
        }

        class LineOneSystemDialog : Melvirix.MicroScale.Business.SystemConfig.SystemConfigBase
        {
            public LineOneSystemDialog(List<SystemSettingGroup> groups) : base(groups, "zh-CN", new SystemSetting { ScaleNum = 1, EachScaleBucketNum = 2 }, null) { }
            public void Save(string tab) { SaveParameter(tab); }
            public string[] Tabs { get { return tabControl1.TabPages.Cast<System.Windows.Forms.TabPage>().Select(p => p.Name).ToArray(); } }
        }

        [Fact]
        public void SystemDialogShowsTheSystemTabsReadsTheRegisterAndSavesIt()
        {
            using (FatekPlc plc = new FatekPlc(0))
            {
                Scale scale = LineOneScale(plc);
                plc.Set("D00800", "0019");
                using (LineOneSystemDialog dialog = new LineOneSystemDialog(Groups(1, "VibrationOpen", "VibrationClose", "MeasuringTimeout", "OtherSystemParameter")))
                {
                    // wired as ASFAB.ONS_ShowSystemConfig wires the dialog to its Scale
                    dialog.TagSelected += (l, t) => scale.MGetParameter(t);
                    scale.EGetDoubleParameterComplete += (t, v) => dialog.RefreshDoubleValue(1, t, v);
                    dialog.SaveDoubleValue += (l, t, v) => scale.MSaveDoubleParameter(t, v);
                    dialog.Show();   // opening reads line 1's VibrationOpen
                    Assert.Equal(new[] { "tabVibrationOpen", "tabVibrationClose", "tabMeasuringTimeout", "tabOtherSystemParameter" }, dialog.Tabs);
                    System.Windows.Forms.DataGridView grid = Field<System.Windows.Forms.DataGridView>(typeof(CustomScale.Business.SystemConfig.SystemConfigBase), dialog, "dgvVibrationOpen");
                    Assert.Equal("25", grid.Rows[0].Cells["IOValue"].Value.ToString());
                    grid.Rows[0].Cells["IOValue"].Value = "30";
                    dialog.Save("tabVibrationOpen");
                    Assert.Equal("001E", plc.Get("D00800"));
                }
            }
        }

        class LineTwoSystemDialog : ElmeRen.MicroScale.Business.SystemConfig.TwoSystemConfig
        {
            public LineTwoSystemDialog(List<SystemSettingGroup> groups) : base(groups, "zh-CN", new SystemSetting { ScaleNum = 1, Scale2Num = 1, EachScaleBucketNum = 2 }, null) { }
            public void Save(string tab) { SaveParameter(tab); }
        }

        [Fact]
        public void TwoLineSystemDialogSavesBothLines()
        {
            using (LineTwoSystemDialog dialog = new LineTwoSystemDialog(Groups(1, "VibrationOpen").Concat(Groups(2, "VibrationOpen")).ToList()))
            {
                dialog.Show();
                Field<System.Windows.Forms.DataGridView>(typeof(CustomScale.Business.SystemConfig.SystemConfigBase), dialog, "dgvVibrationOpen").Rows[1].Cells["IOValue"].Value = "1.5";
                Field<System.Windows.Forms.DataGridView>(typeof(ElmeRen.MicroScale.Business.SystemConfig.TwoSystemConfig), dialog, "dgvVibrationOpen2").Rows[1].Cells["IOValue"].Value = "2.5";
                List<string> saved = new List<string>();
                dialog.SaveDoubleValue += (l, t, v) => saved.Add(l + " " + t + " " + v[2]);
                dialog.Save("tabVibrationOpen");
                dialog.Save("tabVibrationOpen2");
                Assert.Equal(new[] { "1 VibrationOpen 1.5", "2 VibrationOpen 2.5" }, saved);
            }
        }

        class LineTwoFactoryDialog : ElmeRen.MicroScale.Business.SystemConfig.TwoFactoryConfig
        {
            public LineTwoFactoryDialog(List<SystemSettingGroup> groups) : base(groups, "zh-CN", new SystemSetting { ScaleNum = 1, Scale2Num = 1, EachScaleBucketNum = 2 }, new List<AutoScale.Model.XML.WordCodeGroupModel>()) { }
            public void Save(string tab) { SaveParameter(tab); }
        }

        [Fact]
        public void TwoLineFactoryDialogReadsTheMachineTypeAndSavesBothLines()
        {
            using (FatekPlc plc = new FatekPlc(0))
            {
                Scale scale = LineOneScale(plc);
                plc.Set("M0841", "1");
                using (LineTwoFactoryDialog dialog = new LineTwoFactoryDialog(Groups(1, "MachineType").Concat(Groups(2, "MachineType")).ToList()))
                {
                    // line 1 wired as DSFAB.ONS_ShowFactoryConfig wires it (line 2 goes to the second line's Scale)
                    List<string> saved = new List<string>();
                    dialog.TagSelected += (l, t) => scale.MGetParameter(t);
                    scale.EGetBoolenParameterComplete += (t, v) => dialog.RefreshBoolenValue(1, t, v);
                    dialog.SaveBoolenValue += (l, t, v) =>
                    {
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
                DeviceService.Device.DeviceService line = LoadDeviceXml.listDeviceServices.First(d => d.LineNo == "1");
                line.Port = plc.Port;
                Scale scale = new Scale(new SystemSetting { ScaleNum = 1, EachScaleBucketNum = 2 }, line, 1);
                scale.InitLoad();
                scale.MPCAlarmWrite(true);
                for (int i = 0; i < 50 && plc.Get("M1201") == "0"; i++) Thread.Sleep(100);
                Assert.Equal("1", plc.Get("M1201"));
                Assert.Equal("0", plc.Get("M1202"));
                scale.MPCAlarmWrite(false);
                for (int i = 0; i < 50 && plc.Get("M1202") == "0"; i++) Thread.Sleep(100);
                Assert.Equal("1", plc.Get("M1202"));
            }
        }
    }
}
