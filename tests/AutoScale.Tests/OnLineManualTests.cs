using System.Collections.Generic;
using System.Data;
using System.Linq;
using AutoScale.BLL.Forms;
using AutoScale.Business.Common.SystemClass;
using AutoScale.Model;
using DeviceService;
using Stubs.Fatek;
using UserAuthority.dbHelper;
using Xunit;

namespace AutoScale.Tests
{
    /// <summary>
    /// The online manual scale beside the line (ManualScalePCMS with MicroScalePCMS, as AotoManualScale wires
    /// them; both are WPF controls): the business layer and PLC points they use, in the order they use them.
    /// </summary>
    public class OnLineManualTests
    {
        readonly DB db = new DB();
        readonly B_WeighingRecord bwr = new B_WeighingRecord();

        void Clean()
        {
            db.ExecuteNonQuery("delete from [t_WorkOrder] where [WorkOrderNo] like 'H13-%'");
            db.ExecuteNonQuery("delete from [t_WeighingRecord] where [WorkOrderNo] like 'H13-%'");
            db.ExecuteNonQuery("delete from [t_RealTimeWeighingRecord] where [WorkOrderNo] like 'H13-%'");
        }

        void Record(string workOrderNo, int batch, string materialNo, decimal weight)
        {
            Assert.True(bwr.WriteWeighingRecord(new WeighingRecordModel() { WorkOrderNo = workOrderNo, Batch = batch, ChannelNo = "NO.01", MaterialNo = materialNo, WeighingValue = weight, BarcodeNo = workOrderNo + "-000" + batch }));
        }

        /// <summary>
        /// The micro scale records its batch (AddWeighingRecordMS); the manual station shows it waiting for its
        /// label (BarcodePrintInfo); the PLC's print request is read from the station's RealTimeValue points
        /// (DeviceSettings.xml MSScale, read as ReadRealTimeValue does); the manual material's weight is recorded
        /// (WeightUpLoad with a bucket) and the label printed with the batch total (PrintCompleteBarcode).
        /// </summary>
        [Fact]
        public void BatchWaitsAtTheManualScaleUntilThePlcAsksForItsLabelAndThenTheManualWeightAndLabelAreRecorded()
        {
            Clean();
            db.ExecuteNonQuery("insert into [t_WorkOrder]([WorkOrderNo],[ProductNo],[TargetBatchNum],[FinishBatchNum]) values('H13-1','H13-P',2,1)");
            Record("H13-1", 1, "H13-M1", 1.2m);

            DataRow pending = bwr.GetPrintBarcodeWO("H13-1").Rows[0];
            Assert.Equal("H13-1 H13-P 2 1 1 1.2000 H13-1-0001", string.Join(" ", pending.ItemArray));

            global::DeviceService.Device.Group points = LoadDeviceXmlMS.listDeviceServicesMS.Single(d => d.Name == "MSScale").listGroups.Single(g => g.Name == "RealTimeValue");
            Dictionary<string, string> read = null;
            using (FatekPlc plc = new FatekPlc(0))
            using (FatekProtocol fp = new FatekProtocol())
            {
                fp.ReadMixedDataComplete += (s, v) => read = v;
                plc.Set(points.listDevices.Single(d => d.Title == "BarcodePrint").IO_Address, "1");
                fp.ReadMixedData("127.0.0.1", plc.Port, "01", CommandCode.Housekeeping_Addremove, points.listDevices.Select(d => d.IO_Address).ToArray());
            }
            Assert.Equal(new[] { "WeightConfirm=0", "BarcodePrint=1" }, points.listDevices.Select(d => d.Title + "=" + read[d.IO_Address]));

            bwr.AddOnlineManualRealTimeWeighingRecord(new WeighingRecordModel() { WorkOrderNo = "H13-1", Batch = 1, ChannelNo = "0", MaterialNo = "H13-M2", WeighingValue = 0.3m });
            bwr.UpdateCompletionBarcode("H13-1", 1, 1.5m, "H13-1-0001");

            Assert.Empty(bwr.GetPrintBarcodeWO("H13-1").Rows);
            Assert.Equal("1 1.5000 H13-1-0001", string.Join(" ", db.ExecuteDataTable("select [PrintState],[BatchWeight],[Barcode] from [t_WeighingRecord] where [WorkOrderNo]='H13-1'").Rows[0].ItemArray));
            Assert.Equal("1 0 H13-M2 0.3000", string.Join(" ", db.ExecuteDataTable("select [Batch],[ChannelNo],[MaterialNo],[WeighingValue] from [t_RealTimeWeighingRecord] where [WorkOrderNo]='H13-1'").Rows[0].ItemArray));
            Clean();
        }

        /// <summary>
        /// Which batch the station prints next: the earliest recorded batch still waiting, over all orders or within
        /// the one the station shows; a batch's weight is the sum of its records; an order without a target counts 0.
        /// </summary>
        [Fact]
        public void NextLabelIsTheEarliestWaitingBatchWithinTheShownOrderAndPrintedBatchesDropOut()
        {
            Clean();
            db.ExecuteNonQuery("insert into [t_WorkOrder]([WorkOrderNo],[ProductNo],[TargetBatchNum],[FinishBatchNum]) values('H13-2','H13-P',3,2),('H13-3','H13-P',null,1)");
            Record("H13-3", 1, "H13-M1", 1m);
            System.Threading.Thread.Sleep(1100);
            Record("H13-2", 1, "H13-M1", 1m);
            Record("H13-2", 1, "H13-M2", 0.25m);
            System.Threading.Thread.Sleep(1100);
            Record("H13-2", 2, "H13-M1", 2m);

            Assert.Equal(new[] { "H13-3/1", "H13-2/1", "H13-2/2" }, bwr.GetPrintBarcodeWO("").Rows.Cast<DataRow>()
                .Where(r => r["WorkOrderNo"].ToString().StartsWith("H13-")).Select(r => r["WorkOrderNo"] + "/" + r["PrintBatch"]));
            Assert.Equal(new[] { "1 1.2500 3", "2 2.0000 3" }, bwr.GetPrintBarcodeWO("H13-2").Rows.Cast<DataRow>().Select(r => r["PrintBatch"] + " " + r["BatchWeight"] + " " + r["TargetBatchNum"]));
            Assert.Equal("0", bwr.GetPrintBarcodeWO("H13-3").Rows[0]["TargetBatchNum"].ToString());

            bwr.UpdateCompletionBarcode("H13-2", 1, 1.25m, "H13-2-0001");
            Assert.Equal(new[] { "2" }, bwr.GetPrintBarcodeWO("H13-2").Rows.Cast<DataRow>().Select(r => r["PrintBatch"].ToString()));
            Assert.Equal(1, bwr.GetPrintBarcodeWO("H13-3").Rows.Count);
            Clean();
        }
    }
}
