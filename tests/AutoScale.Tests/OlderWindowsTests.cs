/*
 * Calls the business classes behind the older machine and manual-scale windows directly, against
 * the test database and FatekPlc servers on local ports. Database tests seed rows under T-OW
 * prefixes and delete them at the end. PLC tests register a device service in
 * LoadDeviceXml.listDeviceServices on the FatekPlc's port, and ManualStation also gets one in
 * Device.xml on disk. The test then sets points as the PLC would and polls with WaitFor for the
 * program's replies. The auto-confirm test changes a shared weight model while a timed check runs
 * on it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml;
using AutoScale.BLL.Forms;
using AutoScale.Business;
using AutoScale.Business.Common.SystemClass;
using AutoScale.Model;
using Stubs.Fatek;
using UserAuthority.dbHelper;
using Xunit;
using PlcDevice = AutoScale.Business.Common.SystemClass.Device;
using PlcService = AutoScale.Business.Common.SystemClass.DeviceService;

namespace AutoScale.Tests
{
    /// <summary>
    /// The non-WPF jobs of the older machine and manual-scale windows: ManualMode's scale check as it
    /// saves each scale through B_WeighingRecord, and ManualStation's order cycle with its PLC.
    /// </summary>
    public class OlderWindowsTests
    {
        readonly DB db = new DB();

        /// <summary>The program's files sit at BaseDirectory + name.</summary>
        static OlderWindowsTests()
        {
            // A static constructor, so it runs once before the first test of the class uses it.
            FormHost.BaseDirectoryWithSeparator();
        }

        /// <summary>
        /// ManualMode.RecordData: every scale but the last is saved with IsUpdateEndTime false, the
        /// last with true; the check reads back one row per scale, all ending at the last one's time.
        /// </summary>
        [Fact]
        public void ScaleCheckKeepsEveryScaleAndEndsTheRunAtTheLastScale()
        {
            // Rows left by an earlier failed run are removed first.
            db.ExecuteNonQuery("delete from [t_ScaleCheck] where [ScaleNo] like 'T-OW-%'");
            B_WeighingRecord bWeighingRecord = new B_WeighingRecord();
            DateTime start = new DateTime(2020, 1, 2, 3, 4, 5), end = start.AddMinutes(2);
            // T-OW-1 is passed an EndTime one minute after start, yet it reads back with end, two
            // minutes after start. The final save with true moves the earlier row's end time as
            // well.
            bWeighingRecord.SaveScaleCheckDataToDB(new ScaleCheckModel() { ScaleNo = "T-OW-1", Tolerance = "2", StandardValue = "500", RealValue = "499.5", StartTime = start, EndTime = start.AddMinutes(1) }, false);
            bWeighingRecord.SaveScaleCheckDataToDB(new ScaleCheckModel() { ScaleNo = "T-OW-2", Tolerance = "2", StandardValue = "500", RealValue = "503", StartTime = start, EndTime = end }, true);

            DataTable rows = db.ExecuteDataTable("select [ScaleNo],[StandardValue],[RealValue],[StartTime],[EndTime] from [t_ScaleCheck] where [ScaleNo] like 'T-OW-%' order by [ScaleNo]");
            // Concatenating the values compares them as text, so 499.5 and 503 must come back as
            // written.
            Assert.Equal(new[] { "T-OW-1 500 499.5", "T-OW-2 500 503" }, rows.Rows.Cast<DataRow>().Select(r => r[0] + " " + r[1] + " " + r[2]));
            Assert.All(rows.Rows.Cast<DataRow>(), r => { Assert.Equal(start, (DateTime)r[3]); Assert.Equal(end, (DateTime)r[4]); });
            db.ExecuteNonQuery("delete from [t_ScaleCheck] where [ScaleNo] like 'T-OW-%'");
        }

        /// <summary>
        /// Builds a group from name and address pairs taken two at a time, each device with Length
        /// 8 and Step 1.
        /// </summary>
        static Group NewGroup(string name, params string[] titleAddress)
        {
            Group g = new Group() { Name = name, listDevices = new List<PlcDevice>() };
            for (int i = 0; i < titleAddress.Length; i += 2)
                g.listDevices.Add(new PlcDevice() { Title = titleAddress[i], IO_Address = titleAddress[i + 1], Length = 8, Step = 1 });
            return g;
        }

        /// <summary>
        /// Polls up to 100 times at 100 ms, about 10 s. It checks once more after the loop, so a
        /// condition reached during the last sleep still counts.
        /// </summary>
        static bool WaitFor(Func<bool> done)
        {
            for (int i = 0; i < 100 && !done(); i++)
                Thread.Sleep(100);
            return done();
        }

        /// <summary>
        /// ManualStation: a download request raises DownLoad, sends the eight set values and
        /// tolerances and DownLoadComplete; the confirmation clears both. An upload request raises
        /// UpLoad, reads the weighings and answers UpLoadComplete with Print; its confirmation
        /// clears UpLoad and UpLoadComplete and leaves Print.
        /// </summary>
        [Fact]
        public void ManualStationAnswersTheDownloadAndUploadHandshakes()
        {
            using (FatekPlc plc = new FatekPlc(0))
            {
                const string station = "T-OW-Station";
                // Devices are loaded first. The station is then appended to Device.xml under
                // lockClass.lockres, with five request points M0300 to M0304, each starting at 0.
                LoadDeviceXml.InitDevice();
                string file = AppDomain.CurrentDomain.BaseDirectory + "Device.xml";
                lock (lockClass.lockres)
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(file);
                    XmlElement ds = doc.CreateElement("DeviceService");
                    ds.SetAttribute("Name", station); ds.SetAttribute("IP", "127.0.0.1"); ds.SetAttribute("Port", plc.Port.ToString()); ds.SetAttribute("StationNo", "01");
                    string[] requests = { "DownloadRequest", "M0300", "DownloadCompleteConfirmation", "M0301", "UploadRequest", "M0302", "UploadCompleteConfirmation", "M0303", "GiveUp", "M0304" };
                    for (int i = 0; i < requests.Length; i += 2)
                    {
                        XmlElement d = doc.CreateElement("Device");
                        d.SetAttribute("Name", requests[i]);
                        d.InnerXml = "<IO_Address>" + requests[i + 1] + "</IO_Address><IO_OldValue>0</IO_OldValue><IO_Value>0</IO_Value><IO_NewValue>0</IO_NewValue>";
                        ds.AppendChild(d);
                    }
                    doc.DocumentElement.AppendChild(ds);
                    doc.Save(file);
                }
                // Any entry of the same name is removed first so repeated runs do not leave two.
                // The in-memory groups give the answer points M0310 to M0314, the set value and
                // tolerance double words, and the weighing words.
                LoadDeviceXml.listDeviceServices.RemoveAll(d => d.Name == station);
                LoadDeviceXml.listDeviceServices.Add(new PlcService()
                {
                    Name = station, IP = "127.0.0.1", Port = plc.Port.ToString(), StationNo = "01",
                    listGroups = new List<Group>()
                    {
                        NewGroup("Interaction", "DownLoad", "M0310", "DownLoadComplete", "M0311", "UpLoad", "M0312", "UpLoadComplete", "M0313", "Print", "M0314"),
                        NewGroup("FormulaNew", "SetValue", "DD00100", "Tolerance", "DD00200"),
                        NewGroup("GetWeighing", "01", "D00400", "02", "D00401", "PlanBatch", "D00410", "CurrentBatch", "D00411")
                    }
                });

                // Constructing the station is enough to start answering; no reference is kept.
                new ManualStation(station);

                plc.Set("M0300", "1");
                // The wait ends when the tolerance double word reads 2. Then both answer points
                // are on, the first set value is 8 and the next double word, DD00102, is 0.
                Assert.True(WaitFor(() => plc.Get("DD00200") == "00000002"));
                Assert.Equal("1", plc.Get("M0310"));
                Assert.Equal("1", plc.Get("M0311"));
                Assert.Equal("00000008", plc.Get("DD00100"));
                Assert.Equal("00000000", plc.Get("DD00102"));

                // The request is dropped before the confirmation is raised, and both answer points
                // go back to 0.
                plc.Set("M0300", "0");
                plc.Set("M0301", "1");
                Assert.True(WaitFor(() => plc.Get("M0310") == "0" && plc.Get("M0311") == "0"));

                plc.Set("M0302", "1");
                Assert.True(WaitFor(() => plc.Get("M0313") == "1"));
                Assert.Equal("1", plc.Get("M0312"));
                Assert.Equal("1", plc.Get("M0314"));

                // The upload confirmation clears UpLoad and UpLoadComplete, while Print stays on.
                plc.Set("M0303", "1");
                Assert.True(WaitFor(() => plc.Get("M0312") == "0" && plc.Get("M0313") == "0"));
                Assert.Equal("1", plc.Get("M0314"));
            }
        }

        /// <summary>
        /// ManualAutoScale's insert order (Insert_MouseLeftButtonDown, station not metering): the rush
        /// order waiting for the station is switched in, the running one is set back (state 1), and
        /// the station's next order is the rush order; the schedule lists the running order first.
        /// </summary>
        [Fact]
        public void InsertedRushOrderRunsNextOnItsStation()
        {
            db.ExecuteNonQuery("delete from [t_WorkOrder] where [WorkOrderNo] like 'T-OW-%'");
            db.ExecuteNonQuery("delete from [t_FormulaEntry] where [MFormulaGUID]='T-OW-G'");
            db.ExecuteNonQuery("insert into [t_FormulaEntry]([EntryID],[MFormulaGUID],[BucketNo],[MaterialNo],[MaterialWeight],[Tolerance]) values(9701,'T-OW-G','SS.07','T-OW-M',0.25,0.01)");
            // On machine 97, A is running (state 2, sort 1), B is waiting (sort 2) and C is
            // waiting with IsJump 1 (sort 3). D belongs to machine 96.
            db.ExecuteNonQuery("insert into [t_WorkOrder]([id],[WorkOrderNo],[FormulaGUID],[TargetBatchNum],[OrderState],[MachineID],[IsJump],[Sort]) values"
                + "(9701,'T-OW-A','T-OW-G',3,2,97,0,1),(9702,'T-OW-B','T-OW-G',2,0,97,0,2),(9703,'T-OW-C','T-OW-G',1,0,97,1,3),(9704,'T-OW-D','T-OW-G',1,0,96,1,0)");

            // Machine 97's schedule lists the running A first, then the jump order C ahead of B
            // despite its higher sort; D is not listed.
            Assert.Equal(new[] { "T-OW-A", "T-OW-C", "T-OW-B" }, new B_ManualScale().GetWorkOrderSchedule("97").Tables[0].Rows.Cast<DataRow>().Select(r => r["WorkOrderNo"].ToString()));
            BLL.AWS.B_WorkOrder bu_WorkOrder = new BLL.AWS.B_WorkOrder();
            DataTable dtWorkOrder = bu_WorkOrder.GetSwitchWorkOrder(97);
            // The pending switch is C, id 9703, with sort 3.
            Assert.Equal("9703 3", dtWorkOrder.Rows[0]["id"] + " " + dtWorkOrder.Rows[0]["SortID"]);
            // A swaps places with 9703 at sort 3 and is then set back to state 1.
            bu_WorkOrder.SwitchWorkOrder("T-OW-A", 9703, 3);
            new BLL.Manual.B_WorkOrder().UpdateWorkOrderState("T-OW-A", 1);

            Assert.Equal("T-OW-C", new BLL.Manual.B_WorkOrder().GetWorkOrder("97").Tables[0].Rows[0]["WorkOrderNo"]);
            // Once done, no switch is pending for machine 97.
            Assert.Equal(0, bu_WorkOrder.GetSwitchWorkOrder(97).Rows.Count);
            db.ExecuteNonQuery("delete from [t_WorkOrder] where [WorkOrderNo] like 'T-OW-%'");
            db.ExecuteNonQuery("delete from [t_FormulaEntry] where [MFormulaGUID]='T-OW-G'");
        }

        /// <summary>
        /// ConnectionState (the manual windows' PLC lights): connected while the station's PLC answers
        /// the loop-back, disconnected once it stops, the change raised.
        /// </summary>
        [Fact]
        public void ConnectionStateFollowsThePlc()
        {
            // A 200 ms interval lets the state change show well within WaitFor's 10 s.
            Business.StationUI.Manual.ConnectionState.Interval = 200;
            List<bool> changes = new List<bool>();
            // Not in a using block, because the test disposes it midway so that it stops
            // answering.
            FatekPlc plc = new FatekPlc(0);
            LoadDeviceXml.listDeviceServices.RemoveAll(d => d.Name == "T-OW-Light");
            LoadDeviceXml.listDeviceServices.Add(new PlcService() { Name = "T-OW-Light", IP = "127.0.0.1", Port = plc.Port.ToString(), StationNo = "01", listGroups = new List<Group>() });
            Business.StationUI.Manual.ConnectionState cs = new Business.StationUI.Manual.ConnectionState("T-OW-Light");
            cs.ConnectionComplete += state => { lock (changes) changes.Add(state); };

            Assert.True(WaitFor(() => cs.plcConnectionState.PLCState));
            plc.Dispose();
            Assert.True(WaitFor(() => !cs.plcConnectionState.PLCState));
            // The wait lets the change event for the lost connection arrive before the last raised
            // value is read.
            Thread.Sleep(500);
            lock (changes) Assert.False(changes.Last());
        }

        /// <summary>
        /// The manual scale windows' panels (manualscale, ManualScalePC): buckets by bare number and
        /// station, the schedule per station, and the forced end that takes the station's order off it.
        /// </summary>
        [Fact]
        public void ForcedEndTakesTheStationsOrderOffItsSchedule()
        {
            db.ExecuteNonQuery("delete from [t_WorkOrder] where [WorkOrderNo] like 'T-OW-%'");
            db.ExecuteNonQuery("delete from [t_Bucket] where [BucketNo] like 'T-OW.%'");
            db.ExecuteNonQuery("insert into [t_Bucket]([BucketNo],[Qty],[PartNo],[MachineID]) values('T-OW.07',5,'T-OW-M','97')");
            // E is running with 4 batches and F waits with 2, both on machine 97.
            db.ExecuteNonQuery("insert into [t_WorkOrder]([WorkOrderNo],[TargetBatchNum],[OrderState],[MachineID]) values('T-OW-E',4,2,97),('T-OW-F',2,0,97)");
            B_ManualScale bms = new B_ManualScale();

            // Bucket T-OW.07 is found as BucketNo '7': the panels list the number after the dot
            // without its leading zero, next to the machine.
            DataView buckets = new DataView(bms.GetBucketsInfo()) { RowFilter = "BucketNo='7' and MachineID=97" };
            Assert.Equal("T-OW-M", buckets[0]["PartNo"]);
            DataView schedule = new DataView(bms.GetWOSchedule()) { RowFilter = "MachineID=97" };
            // The target batch count comes back as BatchNum.
            Assert.Equal(new[] { "T-OW-E 4 2", "T-OW-F 2 0" }, schedule.Cast<DataRowView>().Select(r => r["WorkOrderNo"] + " " + r["BatchNum"] + " " + r["OrderState"]));
            // Forcing the end on machine 97 takes the running E off the schedule and leaves the
            // waiting F.
            new BLL.AWS.B_WorkOrder().EndWorkOrderForManualScale(97);
            schedule = new DataView(bms.GetWOSchedule()) { RowFilter = "MachineID=97" };
            Assert.Equal(new[] { "T-OW-F" }, schedule.Cast<DataRowView>().Select(r => r["WorkOrderNo"].ToString()));
            db.ExecuteNonQuery("delete from [t_WorkOrder] where [WorkOrderNo] like 'T-OW-%'");
            db.ExecuteNonQuery("delete from [t_Bucket] where [BucketNo] like 'T-OW.%'");
        }

        /// <summary>
        /// The older manual scales' auto-confirm (ManualScalePCBig_Old/Little_Old: st.Start(ref stm)): the weight is
        /// confirmed once it stays within the limits StableTimes ms; a reading outside them starts the wait again.
        /// </summary>
        [Fact]
        public void OlderManualScaleConfirmsAWeightThatStaysWithinItsLimits()
        {
            // The limits are 4.8 to 5.2 with a 600 ms hold, and the first reading, 5.3, is outside
            // them.
            PCManualScale.StableTimesModel stm = new PCManualScale.StableTimesModel() { WeightLowerLimit = 4.8m, WeightUpperLimit = 5.2m, StableTimes = 600, RealWeight = 5.3m };
            PCManualScale.StableTimesClass st = new PCManualScale.StableTimesClass();
            List<decimal> confirmed = new List<decimal>();
            st.WeightReadCompleted += w => { lock (confirmed) confirmed.Add(w); };
            // The check keeps reading this same model, so the later RealWeight change is what it
            // sees.
            st.Start(ref stm);
            Thread.Sleep(800);
            stm.RealWeight = 5.0m;
            // 300 ms after the weight enters the limits is less than the 600 ms hold, so nothing
            // is confirmed yet, although it stayed outside for 800 ms.
            Thread.Sleep(300);
            lock (confirmed) Assert.Empty(confirmed);
            Assert.True(WaitFor(() => { lock (confirmed) return confirmed.Count > 0; }));
            // The extra wait shows the weight is confirmed once, with 5.0, and not again while it
            // stays steady.
            Thread.Sleep(300);
            lock (confirmed) Assert.Equal(new[] { 5.0m }, confirmed);
        }
    }
}
