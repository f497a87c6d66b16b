/*
 * Supporting types for SMicroScale and for periodic PLC reads. ModbusInterface keeps one shared
 * pair of PointReaders, and OPCInterface always reports OPC reading as off while handing out those
 * same readers. PointReader loops, finds the station that owns the first point, issues a Fatek
 * mixed read and passes each result on through ReadSeriesDataComplete. Batch-completion data
 * travels in PickCompleteModel and WorkOrderCommandsAndFormulaModel. Weighing records become a
 * DataTable through WeighingRecordTable before CsvExport writes them as CSV.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Controls;
using AutoScale.Business.Common.SystemClass;
using AutoScale.Model;
using DeviceService;
using DeviceService.NetWork.ReceiveEvent;

namespace AutoScale.Business.StationUI
{
    /// <summary>
    /// Members of SMicroScale that its pieces use and none of them holds.
    /// </summary>
    public partial class SMicroScale : UserControl
    {
        /// <summary>
        /// 工单状态写入结果, 换单时的队列更新结果
        /// </summary>
        private bool isCompleteBool;
        private bool bSuccess;

        /// <summary>
        /// 拣料完成的结果(为 null 时批次完成不更新称重单)
        /// </summary>
        private PickCompleteModel pickComplete;

        /// <summary>
        /// 称重单与其配方, 及完成信息显示
        /// </summary>
        private List<WorkOrderCommandsAndFormulaModel> listWorkOrderCommandsAndFormulaModels = new List<WorkOrderCommandsAndFormulaModel>();
        private CompleteInfo completeInfo = new CompleteInfo();

        /// <summary>
        /// 实时值读取周期(毫秒)
        /// </summary>
        enum UpdateRate
        {
            OneSecond = 1000,
            TenSeconds = 10000
        }

        /// <summary>
        /// 实时称量与计量标志的读取器
        /// </summary>
        public class ModbusInterface
        {
            /// <summary>
            /// A static readonly field is initialized once by the type initializer, so every GetIns
            /// caller shares these two readers and their subscribers.
            /// </summary>
            static readonly ModbusInterface ins = new ModbusInterface();

            public static ModbusInterface GetIns()
            {
                return ins;
            }

            public readonly PointReader FpRealTimeWeighing = new PointReader();
            public readonly PointReader FpRealTimeMeasurement = new PointReader();
        }

        /// <summary>
        /// OPC 读取: 本程序不带 OPC DA 客户端(外部程序), EnableRealTimeWeighing 为 false, 实时值由 ModbusInterface 的读取器读
        /// </summary>
        public class OPCInterface
        {
            static readonly OPCInterface ins = new OPCInterface();

            public static OPCInterface GetIns()
            {
                return ins;
            }

            public bool EnableRealTimeWeighing
            {
                get { return false; }
            }

            public bool EnableRealTimeMeasurement
            {
                get { return false; }
            }

            /// <summary>
            /// Returns the Modbus readers themselves, so a handler attached through either class
            /// receives the same events.
            /// </summary>
            public PointReader FpRealTimeWeighing
            {
                get { return ModbusInterface.GetIns().FpRealTimeWeighing; }
            }

            public PointReader FpRealTimeMeasurement
            {
                get { return ModbusInterface.GetIns().FpRealTimeMeasurement; }
            }
        }

        /// <summary>
        /// 批次完成信息(最近一条)
        /// </summary>
        public class CompleteInfo
        {
            public string Text { get; private set; }

            public void SetTxt(string text)
            {
                Text = text;
            }
        }

        /// <summary>
        /// 拣料完成: 拣料结果, 实际总量, 容差, 本批的称重明细
        /// </summary>
        public class PickCompleteModel
        {
            public List<string> returnPickResult = new List<string>();
            public decimal RealTotal { get; set; }
            public decimal FaultToleranceValue { get; set; }
            public List<WeighingRecordModel> anatomyWeighingRecordModels = new List<WeighingRecordModel>();
        }

        /// <summary>
        /// 称重单及其配量信息(批次完成时的汇总各栏)
        /// </summary>
        public class WorkOrderCommandsAndFormulaModel
        {
            public string b_WorkOrderListSort { get; set; }
            public string strNET { get; set; }
            public string strREALTOTAL { get; set; }
            public string DiscrepancyRate { get; set; }
            public string WorkUnitNo { get; set; }
            public string strSTUFFINGNO { get; set; }
            public string strSTUFFINGDATE { get; set; }
            public string strHANDOVERTIME { get; set; }
            public string BARCODEPRINT { get; set; }
            public string MIXTURETIME { get; set; }
            public WorkOrderListModel WorkOrderListModel { get; set; }
            public CsvExport DetailExportPoint = new CsvExport();
        }

        /// <summary>
        /// 明细导出: 表写成 dir 下的 CSV 文件(CSVFileHelper.SaveCSV)
        /// </summary>
        public class CsvExport
        {
            public void SaveDir(string dir, DataTable dt, string fileName)
            {
                // Path.Combine ignores dir when fileName is itself a rooted path.
                new global::Common.CSVFileHelper().SaveCSV(dt, Path.Combine(dir, fileName));
            }
        }

        /// <summary>
        /// 导出文件名的前缀
        /// </summary>
        static class PrintingDocumentType
        {
            public const string printBarcode_zh = "打印条码";
        }
    }

    /// <summary>
    /// 按周期读一组点位: 点位所属工站(LoadDeviceXml 的点位组)的 PLC 经 Fatek 混合读取, 读到的值由 ReadSeriesDataComplete 交出
    /// </summary>
    public class PointReader
    {
        public event PLCRespondHandler ReadSeriesDataComplete;

        /// <summary>
        /// 在调用的线程上每 rate 毫秒读一次, 点位每次由 points 取得
        /// </summary>
        public void Read(int rate, Func<List<string>> points)
        {
            // One FatekProtocol serves every cycle. The loop has no exit, so it is disposed only
            // when an exception leaves Read.
            using (FatekProtocol fp = new FatekProtocol())
            {
                fp.ReadMixedDataComplete += (sender, values) =>
                {
                    // The handler is copied to a local before the null check, so an unsubscribe on
                    // another thread between the check and the call cannot cause a call on null.
                    PLCRespondHandler handler = ReadSeriesDataComplete;
                    if (handler != null) handler(this, values);
                };
                while (true)
                {
                    // points is called every cycle, so the point set may change between reads. A
                    // null or empty list skips the read and only sleeps.
                    List<string> p = points();
                    // Only p[0] chooses the station: the first device service whose devices list
                    // it supplies IP, port and station number for the whole batch. If no service
                    // matches, the cycle only sleeps. int.Parse throws on a non-numeric port,
                    // which ends Read.
                    var ds = p == null || p.Count == 0 ? null : LoadDeviceXml.listDeviceServices.FirstOrDefault(s => s.listGroups != null
                        && s.listGroups.Any(g => g.listDevices != null && g.listDevices.Any(d => d.listPoints.Contains(p[0]))));
                    if (ds != null)
                    {
                        fp.ReadMixedData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.MixedReading, p.ToArray());
                    }
                    // The sleep follows the read. With rate 1000 and ReadMixedData returning after
                    // 50 ms, reads start about every 1050 ms.
                    Thread.Sleep(rate);
                }
            }
        }

        public void ReadAsync(int rate, List<string> points)
        {
            // Runs Read on a thread-pool task, so the caller is not blocked. The lambda always
            // returns the same list object, so later changes to points are picked up on the next
            // cycle. An exception in Read faults the task without reaching the caller.
            Task.Run(() => Read(rate, () => points));
        }
    }

    /// <summary>
    /// 称重明细转成表(每个公开属性一栏)
    /// </summary>
    public static class WeighingRecordTable
    {
        public static DataTable ToDataTable(this List<WeighingRecordModel> list)
        {
            DataTable dt = new DataTable();
            // The same property array orders both the columns and each row's values, which keeps
            // them aligned.
            var props = typeof(WeighingRecordModel).GetProperties();
            foreach (var p in props)
            {
                // DataTable columns cannot be Nullable types, so a decimal? property becomes a
                // decimal column. Its nulls are stored as DBNull.Value below.
                dt.Columns.Add(p.Name, Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType);
            }
            // An empty list gives a table with columns and no rows. A null list throws when
            // enumerated.
            foreach (WeighingRecordModel m in list)
            {
                dt.Rows.Add(props.Select(p => p.GetValue(m, null) ?? DBNull.Value).ToArray());
            }
            return dt;
        }
    }
}
