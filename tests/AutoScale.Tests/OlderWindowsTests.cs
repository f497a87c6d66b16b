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

        /// <summary>The program's files sit at BaseDirectory + name (see DeviceServiceTests).</summary>
        static OlderWindowsTests()
        {
            PropertyInfo setup = typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.Instance | BindingFlags.NonPublic);
            if (!AppDomain.CurrentDomain.BaseDirectory.EndsWith(Path.DirectorySeparatorChar.ToString()) && setup != null)
            {
                AppDomainSetup info = (AppDomainSetup)setup.GetValue(AppDomain.CurrentDomain);
                info.ApplicationBase = info.ApplicationBase + Path.DirectorySeparatorChar;
            }
        }

        /// <summary>
        /// ManualMode.RecordData: every scale but the last is saved with IsUpdateEndTime false, the
        /// last with true; the check reads back one row per scale, all ending at the last one's time.
        /// </summary>
        [Fact]
        public void ScaleCheckKeepsEveryScaleAndEndsTheRunAtTheLastScale()
        {
            db.ExecuteNonQuery("delete from [t_ScaleCheck] where [ScaleNo] like 'T-OW-%'");
            B_WeighingRecord bWeighingRecord = new B_WeighingRecord();
            DateTime start = new DateTime(2020, 1, 2, 3, 4, 5), end = start.AddMinutes(2);
            bWeighingRecord.SaveScaleCheckDataToDB(new ScaleCheckModel() { ScaleNo = "T-OW-1", Tolerance = "2", StandardValue = "500", RealValue = "499.5", StartTime = start, EndTime = start.AddMinutes(1) }, false);
            bWeighingRecord.SaveScaleCheckDataToDB(new ScaleCheckModel() { ScaleNo = "T-OW-2", Tolerance = "2", StandardValue = "500", RealValue = "503", StartTime = start, EndTime = end }, true);

            DataTable rows = db.ExecuteDataTable("select [ScaleNo],[StandardValue],[RealValue],[StartTime],[EndTime] from [t_ScaleCheck] where [ScaleNo] like 'T-OW-%' order by [ScaleNo]");
            Assert.Equal(new[] { "T-OW-1 500 499.5", "T-OW-2 500 503" }, rows.Rows.Cast<DataRow>().Select(r => r[0] + " " + r[1] + " " + r[2]));
            Assert.All(rows.Rows.Cast<DataRow>(), r => { Assert.Equal(start, (DateTime)r[3]); Assert.Equal(end, (DateTime)r[4]); });
            db.ExecuteNonQuery("delete from [t_ScaleCheck] where [ScaleNo] like 'T-OW-%'");
        }

        static Group NewGroup(string name, params string[] titleAddress)
        {
            Group g = new Group() { Name = name, listDevices = new List<PlcDevice>() };
            for (int i = 0; i < titleAddress.Length; i += 2)
                g.listDevices.Add(new PlcDevice() { Title = titleAddress[i], IO_Address = titleAddress[i + 1], Length = 8, Step = 1 });
            return g;
        }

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

                new ManualStation(station);

                plc.Set("M0300", "1");
                Assert.True(WaitFor(() => plc.Get("DD00200") == "00000002"));
                Assert.Equal("1", plc.Get("M0310"));
                Assert.Equal("1", plc.Get("M0311"));
                Assert.Equal("00000008", plc.Get("DD00100"));
                Assert.Equal("00000000", plc.Get("DD00102"));

                plc.Set("M0300", "0");
                plc.Set("M0301", "1");
                Assert.True(WaitFor(() => plc.Get("M0310") == "0" && plc.Get("M0311") == "0"));

                plc.Set("M0302", "1");
                Assert.True(WaitFor(() => plc.Get("M0313") == "1"));
                Assert.Equal("1", plc.Get("M0312"));
                Assert.Equal("1", plc.Get("M0314"));

                plc.Set("M0303", "1");
                Assert.True(WaitFor(() => plc.Get("M0312") == "0" && plc.Get("M0313") == "0"));
                Assert.Equal("1", plc.Get("M0314"));
            }
        }
    }
}
