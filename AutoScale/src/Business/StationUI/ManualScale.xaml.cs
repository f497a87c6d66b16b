/*
 * Runs a manual weighing station's formula exchange with a PLC through FatekProtocol calls, using
 * device addresses looked up by group name and title in the station's device configuration. The
 * constructor fills eight test work commands, finds the configuration for MManualScale01, wires
 * the protocol and monitor events, and starts a loop that writes 1 to the GoodCommunication
 * address every second. When both download signals read 1, the download handler raises the
 * download bits, writes the weights, tolerances and material numbers, and records each written
 * address in listFormulas. Write-completion callbacks tick those entries off and clear the bits
 * once none is left pending. When both upload signals read 1, the upload handler raises the upload
 * bits and reads the weighing registers, and the read-completion callback logs the values and
 * clears the bits.
 */
using Common;
using DeviceService.NetWork.ReceiveEvent;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AutoScale.Business.Common.Device;
using AutoScale.Business.Common.SystemClass;
using DeviceService;

namespace AutoScale.Business.StationUI
{
    /// <summary>
    /// ManualScale.xaml 的交互逻辑
    /// 手动称重站
    /// 过程1：请求
    ///      1.1 参数(配方，产品）
    ///      1.2 配料结果（累计重量，累计差值）
    /// 过程2：执行过程
    ///      2.1 配料过程（1称重斗重量+差异，2称重斗重量+差异）
    ///      2.2 配料称重包的编号和对应的重量值
    /// 过程3：结果
    ///      3.1 本次配料完成或配料失败
    ///      3.2 配料称重包的编号和对应的重量值
    /// </summary>
    public partial class ManualScale : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Key used to pick this station's entry from LoadDeviceXml.listDeviceServices and to build
        /// both ReadMoreMonitor instances; it also prefixes every log line the handlers write.
        /// </summary>
        private string StationName = "";
        /// <summary>
        /// 监控工具
        /// </summary>
        private MasterMonitor MMReadPLC;
        /// <summary>
        /// 配方下载
        /// </summary>
        private FatekProtocol FpDownLoad;
        /// <summary>
        /// 配方上传
        /// </summary>
        private FatekProtocol FpUpLoad;
        /// <summary>
        /// 配方下载监听通讯握手双信号
        /// </summary>
        private ReadMoreMonitor RMMDownloadSignal_Handshake;
        /// <summary>
        /// 配方上传监听通讯握手双信号
        /// </summary>
        private ReadMoreMonitor RMMUploadSignal_Handshake;

        /// <summary>
        /// 通讯成功信号
        /// </summary>
        private FatekProtocol FpGoodCommunication;

        /// <summary>
        /// Shared log buffer: each handler assigns a new ArrayList, fills it with "station address
        /// value" lines and passes it to WriteReadmeLog, so it holds the lines of the most recent
        /// batch.
        /// </summary>
        private ArrayList arrLog = new ArrayList();

        /// <summary>
        /// device.xml类
        /// </summary>
        AutoScale.Business.Common.SystemClass.DeviceService deviceService;

        /// <summary>
        /// 上下料列表：用于界面显示
        /// </summary>
        List<FormulaWorkCommand> listFormulaWorkCommands = new List<FormulaWorkCommand>();

        /// <summary>
        /// 配方单位
        /// </summary>
        int m = 1;

        /// <summary>
        /// 配方重量和配方材料号:防止两个对象极差监控
        /// </summary>
        List<WeighingModel> listFormulas = new List<WeighingModel>();

        /// <summary>
        /// 手动配料站构造函数
        /// </summary>
        public ManualScale()
        {
            InitializeComponent();

            // An exception thrown during setup is logged by the catch below, and every protocol
            // and monitor field not yet created stays unset.
            try
            {
                // Must be set before the configuration lookup and the monitor constructors below,
                // because all of them read it.
                StationName = "MManualScale01";

                //测试数据
                // 创建用于界面显示的对象，共8组数据
                for (int i = 1; i < 9; i++)
                {
                    // 创建新的 FormulaWorkCommand 对象（上/下料工作指令）
                    FormulaWorkCommand cmd = new FormulaWorkCommand();
                    // Odd i (1, 3, 5, 7) get material number, weight 10000 and tolerance 20000 on
                    // a freshly created object that replaces the one made above. Even i keep that
                    // first object with only MaterialNo cleared, so their Weight and Tolerance
                    // stay at the type's defaults. The list order here is the order in which the
                    // download handler sends the values.
                    if (i % 2 != 0)
                    {
                        // 第1、3、5、7组数据初始化
                        cmd = new FormulaWorkCommand();
                        cmd.MaterialNo = "No8BABABAB";      // 物料编号
                        cmd.Weight = 10000;                 // 目标重量
                        cmd.Tolerance = 20000;              // 容差值
                    }
                    else
                    {
                        // 第2、4、6、8组数据物料编号置空
                        cmd.MaterialNo = "";                // 物料编号清空
                    }
                    // 将生成的指令对象添加到列表中
                    listFormulaWorkCommands.Add(cmd);
                }

                // 从全局设备服务配置中根据当前站点名称查找对应的设备服务配置
                // StationName: 手动配料站编号， 
                //deviceService: 手动配料站点通讯信息
                deviceService = LoadDeviceXml.listDeviceServices
                    .Where(N => N.Name == StationName)
                    .FirstOrDefault();
                // Without a matching configuration the constructor stops here: no protocol object,
                // monitor or keep-alive loop is created and no handler is subscribed, so the
                // station does nothing further.
                if (deviceService == null)
                {
                    return;
                }

                FpDownLoad = new FatekProtocol();
                // Completion of each series write drives the bookkeeping in
                // FpDownLoad_WriteSeriesDataComplete; only this event is subscribed, so
                // WriteMixedData calls on this object have no handler in this class.
                this.FpDownLoad.WriteSeriesDataComplete += FpDownLoad_WriteSeriesDataComplete;

                FpUpLoad = new FatekProtocol();
                // Register reads issued by the upload handler come back through
                // FpUpLoad_ReadMixedDataComplete.
                this.FpUpLoad.ReadMixedDataComplete += FpUpLoad_ReadMixedDataComplete;

                MMReadPLC = new MasterMonitor(StationName);

                //根据配置IP：站号监控握手地址变化
                RMMDownloadSignal_Handshake = new ReadMoreMonitor(StationName, new string[] { "DownloadSignal", "DownloadHandshake" });
                // Raised with a dictionary mapping each watched address to its value; the handler
                // acts only when every value is "1".
                RMMDownloadSignal_Handshake.DeviceChange += RMMDownloadSignal_Handshake_DeviceChange;

                //根据配置IP：站号监控握手地址变化
                RMMUploadSignal_Handshake = new ReadMoreMonitor(StationName, new string[] { "UploadSignal", "UploadHandshake" });
                RMMUploadSignal_Handshake.DeviceChange += RMMUploadSignal_Handshake_DeviceChange;

                //通讯检测
                FpGoodCommunication = new FatekProtocol();
                this.FpGoodCommunication.WriteSeriesDataComplete += FpGoodCommunication_WriteSeriesDataComplete;
                // Keep-alive loop with no exit condition, looking up the GoodCommunication device
                // of the Interaction group again on every pass. It runs on its own task, so the
                // surrounding catch does not see exceptions thrown inside it.
                Task task = new Task(() =>
                {
                    while (true)
                    {
                        AutoScale.Business.Common.SystemClass.Device GoodCommunication = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "GoodCommunication").FirstOrDefault();
                        // Port is parsed from configuration text on each call, so a non-numeric
                        // Port throws a FormatException here.
                        FpGoodCommunication.WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.WriteSingle, GoodCommunication.IO_Address, new string[] { "1" });
                        Thread.Sleep(1000);
                    }
                });
                task.Start();
            }
            catch (Exception ex)
            {
                // Only errors raised on the thread running the constructor arrive here.
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.ErrorLog);
            }
        }

        /// <summary>
        /// 通讯保持检测
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        private void FpGoodCommunication_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            // Logs the address and value pairs reported back for each keep-alive write.
            arrLog = new ArrayList();
            foreach (string PointAddress in pointValue.Keys)
            {
                arrLog.Add(StationName + "  " + PointAddress + " " + pointValue[PointAddress]);
            }

            global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.TheLog);
        }

        /// <summary>
        /// 监控配方下载信号和握手双信号
        /// </summary>
        /// <param name="DeviceValue"></param>
        private void RMMDownloadSignal_Handshake_DeviceChange(Dictionary<string, string> DeviceValue)
        {
            try
            {
                arrLog = new ArrayList();
                foreach (string PointAddress in DeviceValue.Keys)
                {
                    arrLog.Add(StationName + "  " + PointAddress + " " + DeviceValue[PointAddress]);
                }
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.TheLog);

                //验证监控多个地址是否达到预期值 例如1和0
                IEnumerable<KeyValuePair<string, string>> CompareValue = DeviceValue.Where(pair => DeviceValue[pair.Key] == "1");
                // Both watched signals must read "1". A pair such as "1" and "0" gives 1 match
                // against a count of 2, and nothing is sent; an empty dictionary passes, since 0
                // equals 0.
                if (CompareValue.Count() == DeviceValue.Count)
                {
                    //写请求下载数据中
                    AutoScale.Business.Common.SystemClass.Device DownLoadWriting = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "DownLoad").FirstOrDefault();
                    //写请求下载完成
                    AutoScale.Business.Common.SystemClass.Device DownLoadComplete = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "DownLoadComplete").FirstOrDefault();
                    // First step of the download: the DownLoad and DownLoadComplete bits of the
                    // Interaction group go to 1. FpDownLoad_WriteSeriesDataComplete sets both back
                    // to 0 once every formula write is confirmed.
                    FpDownLoad.WriteMixedData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.WriteBit,
                        new string[,]{{ DownLoadWriting.IO_Address,"1"},
                        { DownLoadComplete.IO_Address,"1"}});

                    // The Formula group lists the target addresses; if it is missing, the loop
                    // below throws and the catch logs it without sending any formula data.
                    Group FormulaGroup = deviceService.listGroups.Where(n => n.Name == "Formula").FirstOrDefault();
                    //TitleIO_Address:写请求下载中
                    AutoScale.Business.Common.SystemClass.Device TitleIO_Address = deviceService.listGroups.Where(g => g.Name == "FormulaTitle").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "03").FirstOrDefault();
                    // Writes "2" to the FormulaTitle device titled "03" with the bit-write command
                    // before any formula block is sent.
                    FpDownLoad.WriteMixedData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.WriteBit,
                                          new string[,] {
                        { TitleIO_Address.IO_Address,"2" } });
                    // Reset before the loop so the pending set holds only addresses written in
                    // this download; each case adds its address right after issuing its write.
                    listFormulas.Clear();
                    foreach (AutoScale.Business.Common.SystemClass.Device d in FormulaGroup.listDevices)
                    {
                        // Titles other than SetValue, Tolerance and MaterialNo are skipped and get
                        // no pending entry.
                        switch (d.Title)
                        {
                            case "SetValue":
                                // One string per work command in list order, eight with the test
                                // data. Each is parsed back to int and passed to Convert10To16
                                // with width 8, and the results go out as one series starting at
                                // d.IO_Address.
                                string[] pw = listFormulaWorkCommands.Select(sv => sv.Weight.ToString()).ToArray();
                                //wwwwwwww为设定值 与PLC 约定好为0.1g;500g为5000个0.1g;Send 发送值;
                                this.FpDownLoad.WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.WriteControlWord, d.IO_Address, pw.Select(v => global::Common.Function.GetIns().Convert10To16(int.Parse(v), 8)).ToArray());
                                arrLog = new ArrayList();
                                // The log records the decimal values as entered, such as 10000,
                                // not the converted strings actually sent.
                                arrLog.Add(StationName + "  " + d.IO_Address + " 长度" + d.Length + "  值" + string.Join(",", pw) + "   Send");
                                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.TheLog);
                                //wwwwwwwwwwww为配方重量
                                listFormulas.Add(new WeighingModel() { IO_Address = d.IO_Address, ISWeighing = false });
                                break;
                            case "Tolerance":
                                //wwwwwwww为容差值
                                string[] cj = listFormulaWorkCommands.Select(sv => sv.Tolerance.ToString()).ToArray();
                                // Same layout as SetValue, using each command's Tolerance, for
                                // example 20000 for the odd test entries.
                                FpDownLoad.WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.WriteControlWord, d.IO_Address, cj.Select(v => global::Common.Function.GetIns().Convert10To16(int.Parse(v), 8)).ToArray());
                                arrLog = new ArrayList();
                                arrLog.Add(StationName + "  " + d.IO_Address + " 长度" + d.Length + "  值" + string.Join(",", cj) + "   Send");
                                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.TheLog);
                                listFormulas.Add(new WeighingModel() { IO_Address = d.IO_Address, ISWeighing = false });
                                break;
                            case "MaterialNo":
                                //wwwwwwww为材料号
                                string[] materialNos = listFormulaWorkCommands.Select(sv => sv.MaterialNo.ToString()).ToArray();
                                // Material numbers go through ConvertStringToASCII with 4 and the
                                // device's Step instead of Convert10To16; the even test entries
                                // pass empty strings.
                                FpDownLoad.WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.WriteControlWord, d.IO_Address, global::Common.Function.GetIns().ConvertStringToASCII(materialNos, 4, d.Step));
                                arrLog = new ArrayList();
                                arrLog.Add(StationName + "  " + d.IO_Address + " 长度" + d.Length + "  值" + string.Join(",", materialNos) + "   Send");
                                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.TheLog);
                                listFormulas.Add(new WeighingModel() { IO_Address = d.IO_Address, ISWeighing = false });
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure such as a missing group or device title abandons the rest of this
                // download after logging; bits already written to 1 keep that value.
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.ErrorLog);
            }
        }

        /// <summary>
        /// PLC接收配方下载完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        private void FpDownLoad_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            arrLog = new ArrayList();
            foreach (string PointAddress in pointValue.Keys)
            {
                arrLog.Add(StationName + "  " + PointAddress + " " + pointValue[PointAddress]);
            }
            global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.TheLog);

            //qqqqqq为称料编号
            WeighingModel weighing = listFormulas.Where(ia => ia.IO_Address == pointValue.Keys.First()).FirstOrDefault();
            if (weighing != null)
            {
                weighing.ISWeighing = true;
            }
            // Once no entry is pending, the download bits are cleared. Example: with SetValue,
            // Tolerance and MaterialNo devices there are three entries, and only the third
            // confirmed write clears the bits. If listFormulas is empty, any callback clears them
            // at once.
            if (listFormulas.Where(iw => !iw.ISWeighing).Count() == 0)
            {
                AutoScale.Business.Common.SystemClass.Device DownLoad = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "DownLoad").FirstOrDefault();
                AutoScale.Business.Common.SystemClass.Device DownLoadComplete = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "DownLoadComplete").FirstOrDefault();
                // Both bits are reset together in one WriteMixedData call with the bit-write
                // command.
                this.FpDownLoad.WriteMixedData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.WriteBit, new string[,] { { DownLoad.IO_Address, "0" }, { DownLoadComplete.IO_Address, "0" } });
            }
        }

        /// <summary>
        /// 监控配方上传信号和握手双信号
        /// </summary>
        /// <param name="DeviceValue"></param>
        private void RMMUploadSignal_Handshake_DeviceChange(Dictionary<string, string> DeviceValue)
        {
            try
            {
                arrLog = new ArrayList();
                foreach (string PointAddress in DeviceValue.Keys)
                {
                    arrLog.Add(StationName + "  " + PointAddress + " " + DeviceValue[PointAddress]);
                }
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.TheLog);

                //验证监控多个地址是否达到预期值 例如1和0
                IEnumerable<KeyValuePair<string, string>> CompareValue = DeviceValue.Where(pair => DeviceValue[pair.Key] == "1");
                // The same all-"1" test as in the download handler, applied to UploadSignal and
                // UploadHandshake.
                if (CompareValue.Count() == DeviceValue.Count)
                {
                    //写请求上传中
                    AutoScale.Business.Common.SystemClass.Device UpLoad = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "UpLoad").FirstOrDefault();
                    AutoScale.Business.Common.SystemClass.Device UpLoadComplete = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "UpLoadComplete").FirstOrDefault();
                    // Raises UpLoad and UpLoadComplete to 1 before reading;
                    // FpUpLoad_ReadMixedDataComplete drops them to 0 after the read returns.
                    FpUpLoad.WriteMixedData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.WriteBit, new string[,] { { UpLoad.IO_Address, "1" }, { UpLoadComplete.IO_Address, "1" } });

                    // GetWeighing supplies the addresses to read; if the group is missing, the
                    // loop throws and the catch logs it.
                    Group ReadSet = deviceService.listGroups.Where(n => n.Name == "GetWeighing").FirstOrDefault();
                    string weighingValue = "";
                    // Collects addresses in the group's device order, keeping only titles 01 to
                    // 08, PlanBatch and CurrentBatch. If no title matches, weighingValue stays
                    // empty and the Split below yields a single empty address.
                    foreach (AutoScale.Business.Common.SystemClass.Device d in ReadSet.listDevices)
                    {
                        switch (d.Title)
                        {
                            case "01":
                            case "02":
                            case "03":
                            case "04":
                            case "05":
                            case "06":
                            case "07":
                            case "08":
                                // Builds a comma-separated list with no leading comma: with
                                // addresses A and B the value goes from "" to "A" to "A,B".
                                weighingValue = (weighingValue == "" ? "" : weighingValue + ",") + d.IO_Address;
                                break;
                            case "PlanBatch":
                                weighingValue = (weighingValue == "" ? "" : weighingValue + ",") + d.IO_Address;
                                break;
                            case "CurrentBatch":
                                weighingValue = (weighingValue == "" ? "" : weighingValue + ",") + d.IO_Address;
                                break;
                            default:
                                break;
                        }
                    }

                    //称量值/总称值
                    FpUpLoad.ReadMixedData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.ReadRegister, weighingValue.Split(','));
                }
            }
            catch (Exception ex)
            {
                // Logged the same way as in the download handler; upload bits already set to 1 are
                // not reset here.
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.ErrorLog);
            }
        }

        /// <summary>
        /// PLC接收配方上传完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        private void FpUpLoad_ReadMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            arrLog = new ArrayList();
            foreach (string PointAddress in pointValue.Keys)
            {
                // Reply values are logged after Convert16To10, so the log shows the converted
                // numbers rather than the raw strings.
                arrLog.Add(StationName + "  " + PointAddress + " " + global::Common.Function.GetIns().Convert16To10(pointValue[PointAddress]));
            }
            global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.TheLog);

            //写请求上传完成
            AutoScale.Business.Common.SystemClass.Device UpLoad = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "UpLoad").FirstOrDefault();
            AutoScale.Business.Common.SystemClass.Device UpLoadComplete = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "UpLoadComplete").FirstOrDefault();
            // Clearing both upload bits to 0 closes the upload handshake; this runs on every read
            // reply, whatever values it carried.
            this.FpUpLoad.WriteMixedData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.WriteBit, new string[,] { { UpLoad.IO_Address,"0" }, { UpLoadComplete.IO_Address,"0"} });
        }
    }
}
