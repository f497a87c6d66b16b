using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

using AutoScale.Business.Common.SystemClass;
using Common;
using AutoScale.Model.Manual;
using AutoScale.BLL.Manual;
using AutoScale.BLL.Forms;
using System.Data;
using FatekProtocol = DeviceService.FatekProtocol;
using AutoScale.Model;
using AutoScale.Business.PropertyUI;
using B_WorkOrder = AutoScale.BLL.Manual.B_WorkOrder;
using PrintBarcode = AutoScale.Business.Common.SystemClass.PrintBarcode;

namespace AutoScale.Business.StationUI.Manual
{
    /// <summary>
    /// 手动称重
    /// </summary>
    public partial class ManualScale : UserControl
    {
        /// <summary>
        /// Replaced by the constructor argument. It is the key for finding this station's device
        /// service and print settings, the prefix of every log line, and the station passed to the
        /// work-order query.
        /// </summary>
        string MachineID = "-1";
        /// <summary>
        /// The connection and register map for this station, looked up by Name equal to MachineID.
        /// Every PLC method reads its IP, Port, StationNo and listGroups, so a station with no
        /// matching entry fails as soon as the constructor dereferences it.
        /// </summary>
        Common.SystemClass.DeviceService deviceService;
        /// <summary>
        /// May be null when no print configuration has a matching StationName. PrintBarcode checks
        /// for that and then prints nothing.
        /// </summary>
        PrintBarcode printService;
        /// <summary>
        /// 日志
        /// </summary>
        ArrayList arrLog;
        /// <summary>
        /// 物料通道新
        /// </summary>
        string[] strChannelNo = new string[8];
        /// <summary>
        /// 读取方式监测
        /// </summary>
        Common.Device.MasterMonitor MMReadPLC;

        #region PLC 下载配方变量

        /// <summary>
        /// Each recipe field has its own protocol object, but all seven share one reply handler.
        /// That handler tells the replies apart by the address they carry, not by which object sent
        /// them.
        /// </summary>
        FatekProtocol FpDownLoadSetValue;
        FatekProtocol FpDownLoadTolerance;
        FatekProtocol FpDownLoadMaterialNo;
        FatekProtocol FpDownLoadBucketNo;
        FatekProtocol FpDownLoadFormula;
        FatekProtocol FpDownLoadBatch;
        FatekProtocol FpDownLoadStartBatch;
        /// <summary>
        /// ON and OFF have their own reply handlers. Each only sets its matching flag, so their
        /// acknowledgements never count toward the recipe list.
        /// </summary>
        FatekProtocol FpDownLoadON;
        FatekProtocol FpDownLoadOFF;
        /// <summary>
        /// Each flag is cleared by the method that sends a write and set by that write's reply
        /// handler. The sending method's polling task reads it from another thread to decide
        /// whether to resend.
        /// </summary>
        bool isDownLoad = true;
        bool isDownLoadON = true;
        bool isDownLoadOFF = true;
        /// <summary>
        /// One entry per recipe address written in the current DownLoad pass. ISWeighing is reused
        /// here to mean the PLC has acknowledged that address.
        /// </summary>
        List<WeighingModel> listFormulas = new List<WeighingModel>();
        /// <summary>
        /// 批次切换通知
        /// </summary>
        /// <param name="WorkOrderNo"></param>
        /// <param name="Batch"></param>
        public delegate void BatchCompleteEventArgs(string WorkOrderNo, int Batch);
        /// <summary>
        /// 批次切换事件
        /// </summary>
        public event BatchCompleteEventArgs BatchComplete = null;

        #endregion

        #region PLC 数据读取变量

        /// <summary>
        /// Watches the UploadSignal and UploadHandshake points and raises DeviceChange with their
        /// current values. This is what starts the result upload for a finished batch.
        /// </summary>
        Common.Device.ReadMoreMonitor RMMUploadSignal_Handshake;
        /// <summary>
        /// Reads the batch counter and channel weights. Its reply goes to
        /// FpUpLoad_ReadMixedDataComplete.
        /// </summary>
        FatekProtocol FpUpLoad;
        FatekProtocol FpUpLoadON;
        FatekProtocol FpUpLoadOFF;
        /// <summary>
        /// The UploadHandshake device from the Interaction group. It is handed to RNUploadDevice
        /// when the control is built.
        /// </summary>
        Device UploadDevice;
        Common.Device.ReceiveNotify RNUploadDevice;
        bool isUpLoadON = true;
        /// <summary>
        /// Cleared by GetWeighing and set when the results reply arrives. It stops GetWeighing's
        /// polling and resend.
        /// </summary>
        bool isWeighingComplete = true;
        bool isUpLoadOFF = true;

        #endregion

        #region 实时值、通讯、强制计量结束 PLC变量

        /// <summary>
        /// Used only by the endless RealTimeValue loop. Its replies update meterFlag and
        /// workOrderFormula.RealScaleValue.
        /// </summary>
        FatekProtocol FpRealTimeValue;
        FatekProtocol FpGoodCommunication;
        FatekProtocol FpMeteringStopON;
        FatekProtocol FpMeteringStopOFF;
        bool isMeteringStopON = true;
        bool isMeteringStopOFF = true;
        #endregion

        #region 批次切换 PLC变量

        /// <summary>
        /// Writes only the Batch register for ChangeBatch. Its reply handler does nothing, so that
        /// write is neither waited on nor retried.
        /// </summary>
        FatekProtocol FpChangeBatch;

        #endregion

        /// <summary>
        /// Public, so other code can read the live PLC flags. RealTimeValue replies set its
        /// properties, and its three events are handled further down.
        /// </summary>
        public MeterFlag meterFlag = new MeterFlag();
        /// <summary>
        /// The header of the loaded order: number, product, batch total, start and current batch.
        /// RealTimeValue and meterFlag_MeterChange also write the live scale value and active
        /// setpoint into it.
        /// </summary>
        public WorkOrderFormula workOrderFormula = new WorkOrderFormula();
        /// <summary>
        /// Always eight entries after a successful GetWorkOrder, in channel order. DownLoad sends
        /// them in list order, so element i lands at the i-th word of each recipe address block.
        /// </summary>
        List<WorkOrderFormula> listWorkOrderFormulas = new List<WorkOrderFormula>();
        /// <summary>
        /// Maps rows of the work-order table to WorkOrderFormula objects in GetWorkOrder.
        /// </summary>
        ConvertHelper<WorkOrderFormula> chWorkOrderFOrmula = new ConvertHelper<WorkOrderFormula>();
        B_WorkOrder b_workOrder = new B_WorkOrder();
        /// <summary>
        /// The Manual record class stores the real-time and weighing records of each batch.
        /// </summary>
        BLL.Manual.B_WeighingRecord bWeighingRecord = new BLL.Manual.B_WeighingRecord();
        /// <summary>
        /// The Forms record class is used only to fetch an MES barcode in
        /// FpUpLoad_ReadMixedDataComplete.
        /// </summary>
        BLL.Forms.B_WeighingRecord b_WeighingRecord = new BLL.Forms.B_WeighingRecord();

        /// <summary>
        /// 构造函数
        /// </summary>
        public ManualScale(string MachineID)
        {
            InitializeComponent();
            this.MachineID = MachineID;
            // FirstOrDefault yields null when no device service has this name. The later
            // dereferences in this constructor then throw.
            deviceService = LoadDeviceXml.listDeviceServices.Where(N => N.Name == MachineID).FirstOrDefault();
            // A missing print configuration is allowed here. printService simply stays null.
            printService = LoadDeviceXml.printBarcodes.Where(sn => sn.StationName == MachineID).FirstOrDefault();
            // This must run before any GetWorkOrder call. It fills strChannelNo with "MS.01" to
            // "MS.08", which GetWorkOrder uses to build the channel list.
            InitScaleQueue_ChannelNO();

            #region 读取方式监测
            MMReadPLC = new Common.Device.MasterMonitor(MachineID);
            #endregion

            #region  PLC 下载配方变量
            FpDownLoadSetValue = new FatekProtocol();
            // DownLoad writes to several addresses in one pass. One handler lets it tick off each
            // address in listFormulas whichever object answered.
            FpDownLoadSetValue.WriteSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpDownLoad_WriteSeriesDataComplete);
            FpDownLoadTolerance = new FatekProtocol();
            FpDownLoadTolerance.WriteSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpDownLoad_WriteSeriesDataComplete);
            FpDownLoadMaterialNo = new FatekProtocol();
            FpDownLoadMaterialNo.WriteSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpDownLoad_WriteSeriesDataComplete);
            FpDownLoadBucketNo = new FatekProtocol();
            FpDownLoadBucketNo.WriteSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpDownLoad_WriteSeriesDataComplete);
            FpDownLoadFormula = new FatekProtocol();
            FpDownLoadFormula.WriteSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpDownLoad_WriteSeriesDataComplete);
            FpDownLoadBatch = new FatekProtocol();
            FpDownLoadBatch.WriteSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpDownLoad_WriteSeriesDataComplete);
            FpDownLoadStartBatch = new FatekProtocol();
            FpDownLoadStartBatch.WriteSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpDownLoad_WriteSeriesDataComplete);
            FpDownLoadON = new FatekProtocol();
            // The DownLoadComplete bit is set and cleared by separate objects, so an ON reply
            // can't be taken for an OFF reply.
            FpDownLoadON.WriteSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpDownLoadON_WriteSeriesDataComplete);
            FpDownLoadOFF = new FatekProtocol();
            FpDownLoadOFF.WriteSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpDownLoadOFF_WriteSeriesDataComplete);

            #endregion

            #region  PLC 数据读取及上传变量
            // The array lists the point titles to watch together. DeviceChange hands both current
            // values to one handler, which requires both to be "1".
            RMMUploadSignal_Handshake = new Common.Device.ReadMoreMonitor(MachineID, new string[] { "UploadSignal","UploadHandshake" });
            // DeviceChange starts the upload chain: UpLoadON, GetWeighing, the results reply,
            // AddBarcode and finally UpLoadOFF.
            RMMUploadSignal_Handshake.DeviceChange += new Common.Device.ReadMoreMonitor.DeviceChangeEventArgs(RMMUploadSignal_Handshake_DeviceChange);
            FpUpLoad = new FatekProtocol();
            FpUpLoad.ReadMixedDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpUpLoad_ReadMixedDataComplete);
            FpUpLoadON = new FatekProtocol();
            FpUpLoadON.WriteMixedDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpUpLoadON_WriteMixedDataComplete);
            FpUpLoadOFF = new FatekProtocol();
            FpUpLoadOFF.WriteMixedDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpUpLoadOFF_WriteMixedDataComplete);

            // The "Interaction" group must contain an "UploadHandshake" device. Without it the
            // constructor throws a NullReferenceException, since FirstOrDefault returns null.
            UploadDevice = deviceService.listGroups.Where(g => g.Name == "Interaction").FirstOrDefault().listDevices.Where(d => d.Title == "UploadHandshake").FirstOrDefault();
            // The port is passed as the raw string here, while every other call parses it with
            // int.Parse.
            RNUploadDevice = new Common.Device.ReceiveNotify(UploadDevice,deviceService.IP, deviceService.Port, deviceService.StationNo, "0");
            // The DeviceActionComplete callback is what clears the UpLoad and UpLoadComplete pair
            // after a batch's results are stored.
            RNUploadDevice.DeviceActionComplete += RNUploadDevice_DeviceActionComplete;
            #endregion


            #region 读取实时值、通讯检测、强制计量结束

            FpRealTimeValue = new FatekProtocol();
            // This handler turns each polled value into meterFlag properties and the live scale
            // weight.
            FpRealTimeValue.ReadMixedDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpRealTimeValue_ReadMixedDataComplete);
            FpGoodCommunication = new FatekProtocol();
            // The heartbeat's reply handler is empty, so heartbeat failures go unnoticed here.
            FpGoodCommunication.WriteSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpGoodCommunication_WriteSeriesDataComplete);
            FpMeteringStopON = new FatekProtocol();
            // The Stop bit is set and cleared by two objects. The ON reply schedules the OFF
            // write, and the OFF reply clears DownLoadComplete.
            FpMeteringStopON.WriteSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpMeteringStopON_WriteSeriesDataComplete);
            FpMeteringStopOFF = new FatekProtocol();
            FpMeteringStopOFF.WriteSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpMeteringStopOFF_WriteSeriesDataComplete);
            #endregion

            #region 批次切换

            FpChangeBatch = new FatekProtocol();
            // The batch-change reply handler is empty.
            FpChangeBatch.WriteSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpChangeBatch_WriteSeriesDataComplete);

            #endregion

            // These subscriptions take effect before RealTimeValue starts polling on the next
            // line, so the first poll's flag changes already reach the handlers.
            meterFlag.MeterChange += new MeterFlag.MeterChangeEventArgs(meterFlag_MeterChange);
            meterFlag.MeteringChange += new MeterFlag.MeteringChangeEventArgs(meterFlag_MeteringChange);
            meterFlag.DownloadCompleteChange += new MeterFlag.DownloadCompleteChangeEventArgs(meterFlag_DownloadCompleteChange);

            // The background polling and the heartbeat start as soon as the control is built and
            // never stop.
            RealTimeValue();
            // GoodCommunication fails silently, through its own catch, if the Interaction group or
            // GoodCommunication device is missing. In that case no heartbeat task is started.
            GoodCommunication();
        }


        #region 下载配方
        /// <summary>
        /// 下载配方
        /// </summary>
        private void DownLoad()
        {
            // Called by RunMetering and PCUnReadyGetWork, and by itself on retry. It writes every
            // recipe field from listWorkOrderFormulas and workOrderFormula, so GetWorkOrder must
            // have filled both first.
            try
            {
                // listFormulas tracks one entry per written address. The reply handler marks each
                // entry, and isDownLoad turns true only once none is left unmarked.
                isDownLoad = false;
                // Clearing drops acknowledgements from an earlier attempt, so a resend needs a
                // fresh reply for every address before isDownLoad turns true.
                listFormulas.Clear();
                // Only devices in the "Formula" group whose Title matches a case are written and
                // tracked. Other titles are skipped and never hold up completion.
                foreach (Device device in deviceService.listGroups.Where(n => n.Name == "Formula").FirstOrDefault().listDevices)
                {
                    // Device titles must match these case labels exactly. A Formula group with
                    // none of them leaves listFormulas empty, and isDownLoad then stays false.
                    switch (device.Title)
                    {
                        case "SetValue":
                            // Setpoints go to the PLC as integers scaled by 10000 and truncated,
                            // so 1.23456 becomes 12345 and any digit past the fourth decimal is
                            // dropped. Each value is then sent as an 8-digit hexadecimal word.
                            string[] strSetValue = listWorkOrderFormulas.Select(sv => Math.Floor(sv.SetValue * 10000).ToString()).ToArray();
                            // Each setpoint is parsed back to int and sent as an 8-digit hex word.
                            // Setpoints above about 214748 overflow the ×10000 int and throw,
                            // which the catch below logs.
                            FpDownLoadSetValue.WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, DeviceService.CommandCode.十六进位_WR指针, device.IO_Address, strSetValue.Select(v => Function.GetIns().Convert10To16(int.Parse(v), 8)).ToArray());
                            arrLog = new ArrayList();
                            arrLog.Add(MachineID + "  " + device.IO_Address + " 长度" + device.Length + "  值" + String.Join(",", strSetValue) + "   Send");
                            global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.PLC_CONNECT, MachineID);
                            // The entry is added after the write call returns. The handler can
                            // only mark it once it is in the list.
                            listFormulas.Add(new WeighingModel() { IO_Address = device.IO_Address, ISWeighing = false });
                            break;
                        case "Tolerance":
                            // Tolerance uses the same ×10000 scaling and truncation as SetValue,
                            // so both must keep that factor if either changes.
                            string[] strTolerance = listWorkOrderFormulas.Select(sv => Math.Floor(sv.Tolerance * 10000).ToString()).ToArray();
                            FpDownLoadTolerance.WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, DeviceService.CommandCode.十六进位_WR指针, device.IO_Address, strTolerance.Select(v => Function.GetIns().Convert10To16(int.Parse(v), 8)).ToArray());
                            arrLog = new ArrayList();
                            arrLog.Add(MachineID + "  " + device.IO_Address + " 长度" + device.Length + "  值" + String.Join(",", strTolerance) + "   Send");
                            global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.PLC_CONNECT, MachineID);
                            listFormulas.Add(new WeighingModel() { IO_Address = device.IO_Address, ISWeighing = false });
                            break;
                        case "MaterialNo":
                            // Material numbers go as text, converted to ASCII words with the
                            // device's Step. Each of the eight channels contributes one value.
                            string[] strMaterialNo = listWorkOrderFormulas.Select(sv => sv.MaterialNo.ToString()).ToArray();
                            FpDownLoadMaterialNo.WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, DeviceService.CommandCode.十六进位_WR指针, device.IO_Address, Function.GetIns().ConvertStringToASCII(strMaterialNo, 4, device.Step));
                            arrLog = new ArrayList();
                            arrLog.Add(MachineID + "  " + device.IO_Address + " 长度" + device.Length + "  值" + String.Join(",", strMaterialNo) + "   Send");
                            global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.PLC_CONNECT, MachineID);
                            listFormulas.Add(new WeighingModel() { IO_Address = device.IO_Address, ISWeighing = false });
                            break;
                        case "FormulaNo":
                            // The FormulaNo register receives the product number of the order as
                            // one ASCII string, not any per-channel data.
                            FpDownLoadFormula.WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, DeviceService.CommandCode.十六进位_WR指针, device.IO_Address, Function.GetIns().ConvertStringToASCII(new string[] { workOrderFormula.ProductNo }, 4, device.Step));
                            arrLog = new ArrayList();
                            arrLog.Add(MachineID + "  " + device.IO_Address + " 长度" + device.Length + "  值" + workOrderFormula.ProductNo + "   Send");
                            global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.PLC_CONNECT, MachineID);
                            listFormulas.Add(new WeighingModel() { IO_Address = device.IO_Address, ISWeighing = false });
                            break;
                        case "Batch":
                            // The batch total goes as a 4-digit hex word. For example, batch 12 is
                            // sent as the hex form of 12, and values too large for that width
                            // depend on Convert10To16.
                            FpDownLoadBatch.WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, DeviceService.CommandCode.十六进位_WR指针, device.IO_Address, new string[] { Function.GetIns().Convert10To16(int.Parse(workOrderFormula.Batch.ToString()), 4) });
                            arrLog = new ArrayList();
                            arrLog.Add(MachineID + "  " + device.IO_Address + " 长度" + device.Length + "  值" + workOrderFormula.Batch + "   Send");
                            global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.PLC_CONNECT, MachineID);
                            listFormulas.Add(new WeighingModel() { IO_Address = device.IO_Address, ISWeighing = false });
                            break;
                        case "StartBatch":
                            // StartBatch is the stored CurrentBatch from GetWorkOrder. It tells
                            // the PLC where a resumed order continues.
                            FpDownLoadStartBatch.WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, DeviceService.CommandCode.十六进位_WR指针, device.IO_Address, new string[] { Function.GetIns().Convert10To16(int.Parse(workOrderFormula.StartBatch.ToString()), 4) });
                            arrLog = new ArrayList();
                            arrLog.Add(MachineID + "  " + device.IO_Address + " 长度" + device.Length + "  值" + workOrderFormula.StartBatch + "   Send");
                            global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.PLC_CONNECT, MachineID);
                            listFormulas.Add(new WeighingModel() { IO_Address = device.IO_Address, ISWeighing = false });
                            break;
                        // Unknown titles are neither written nor tracked.
                        default: break;
                    }
                }
                // Waits up to 30 polls of 100 ms, about 3 s, for
                // FpDownLoad_WriteSeriesDataComplete to set isDownLoad. The wait blocks the
                // calling thread for that whole time.
                using (Task taskTimeout = new Task(() =>
                {
                    // With i from 0 to 29 the loop ends by itself after 30 sleeps. It leaves early
                    // as soon as the reply handler sets isDownLoad.
                    for (int i = 0; i * 100 < 3000; i++)
                    {
                        if (isDownLoad)
                        {
                            break;
                        }
                        else
                        {
                            System.Threading.Thread.Sleep(100);
                            continue;
                        }
                    }
                }))
                {
                    // Start followed by Wait makes the polling synchronous. The caller of DownLoad
                    // returns only after the reply or the timeout.
                    taskTimeout.Start();
                    taskTimeout.Wait();
                }
                // If the 3 s pass with no full reply, the whole recipe is resent on a background
                // worker. This retry has no limit, so it repeats every ~3 s until every address
                // has answered.
                if (!isDownLoad)
                {
                    // The resend runs on a worker, so this call returns while the retry goes on.
                    // RunMetering can therefore report success before the recipe is acknowledged.
                    using (BackgroundWorker worker = new BackgroundWorker())
                    {
                        worker.DoWork += (object send, DoWorkEventArgs args) =>
                        {
                            // The recursive call starts from the top again, clearing listFormulas
                            // and rewriting every field, not just the unanswered ones.
                            DownLoad();
                        };
                        worker.RunWorkerCompleted += (object send, RunWorkerCompletedEventArgs args) =>
                        {
                            worker.Dispose();
                        };
                        worker.RunWorkerAsync();
                    }
                }
                else
                {
                    // A full acknowledgement ends the method here. The reply handler has already
                    // gone on to DownLoadON.
                    return;
                }
            }
            catch (Exception ex)
            {
                // Exceptions here, such as a missing Formula group or an unparsable port, are
                // logged only, and no resend is scheduled.
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.FAIL);
            }
        }

        /// <summary>
        /// 下载配方返回
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        private void FpDownLoad_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            // Runs once per recipe write reply. It logs every key and value the PLC returned
            // before checking the acknowledgement.
            try
            {
                arrLog = new ArrayList();
                foreach (string key in pointValue.Keys)
                {
                    arrLog.Add(MachineID + "  " + key + " " + pointValue[key]);
                }
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.PLC_CONNECT, MachineID);
                // The reply is matched to its entry by its first key only, so each reply must
                // carry the written start address as its first key.
                WeighingModel wm = listFormulas.Where(ia => ia.IO_Address == pointValue.Keys.First()).FirstOrDefault();
                // A reply whose first key matches no tracked address is logged but changes
                // nothing.
                if (wm != null)
                {
                    wm.ISWeighing = true;
                }
                // Once every recipe address has been acknowledged, the order is marked as metering
                // and the DownLoadComplete bit is raised. This runs once per download, because a
                // later reply finds no unmarked entry only after a new DownLoad clears the list.
                if (listFormulas.Where(iw => iw.ISWeighing == false).Count() == 0)
                {
                    // Setting the flag ends DownLoad's polling loop, so no resend is started.
                    isDownLoad = true;
                    arrLog = new ArrayList();
                    arrLog.Add(MachineID + " 配方写入成功");
                    // The order state update is queued on a worker, so the database change does
                    // not wait for the PLC and a database error does not stop DownLoadON.
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.INFO, MachineID);
                    //计量开启 更新工单状态为计量中
                    UpdateWorkOrderState(workOrderFormula.WorkOrderNo, (int)E_OrderState.计量中);
                    // arrLog is not replaced here, so the next write logs the success line again
                    // with this one. DownLoadON then blocks this reply thread for up to 3 s while
                    // it waits for its own acknowledgement.
                    arrLog.Add("配方下载完成 ");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.INFO, MachineID);
                    //配方下载完成
                    DownLoadON();
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.FAIL);
            }
        }
        #endregion

        #region 上载数据

        /// <summary>
        /// 数据上传
        /// </summary>
        /// <param name="DeviceValue"></param>
        private void RMMUploadSignal_Handshake_DeviceChange(Dictionary<string, string> DeviceValue)
        {
            // Runs whenever either watched point changes. It may fire more than once per batch,
            // since each change that leaves both points at "1" starts UpLoadON again.
            try
            {
                arrLog = new ArrayList();
                foreach (string key in DeviceValue.Keys)
                {
                    arrLog.Add(MachineID + "  " + key + " " + DeviceValue[key]);
                }
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.PLC_CONNECT, MachineID);
                // Upload starts only when every watched point, UploadSignal and UploadHandshake,
                // reads "1". If one is still 0, nothing happens.
                IEnumerable<KeyValuePair<string, string>> pairs = DeviceValue.Where(pair => DeviceValue[pair.Key] == "1");
                // An empty dictionary passes this test as well, because both counts are zero, and
                // starts an upload.
                if (pairs.Count() == DeviceValue.Count())
                {
                    arrLog = new ArrayList();
                    arrLog.Add("开始获取数据");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.INFO, MachineID);
                    // UpLoadON waits synchronously for up to 3 s, so this change handler does not
                    // return before then.
                    UpLoadON();
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.FAIL);
            }
        }

        private void UpLoadON()
        {
            // Sets both UpLoad and UpLoadComplete, and the PLC's answer triggers the results read.
            // The order of steps after a finished batch depends on this write being acknowledged.
            try
            {
                // Cleared before the write so that a reply arriving at once still ends the wait
                // below.
                isUpLoadON = false;
                // A missing Interaction group or UpLoad device throws here. The catch logs it and
                // no resend follows, so the upload stalls until the next DeviceChange.
                Device device1 = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "UpLoad").FirstOrDefault();
                Device device2 = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "UpLoadComplete").FirstOrDefault();
                // UpLoad and UpLoadComplete are set to 1 together in one paired write. UpLoadOFF
                // later clears the same pair.
                FpUpLoadON.WriteMixedData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, DeviceService.CommandCode.十进位_寄存器成对写入, new string[,] { { device1.IO_Address, "1" }, { device2.IO_Address, "1" } });
                // Same 3 s wait-and-retry pattern as DownLoad. Without a reply the write is
                // reissued on a worker with no limit.
                using (Task taskTimeout = new Task(() =>
                {
                    for (int i = 0; i * 100 < 3000; i++)
                    {
                        if (isUpLoadON)
                        {
                            break;
                        }
                        else
                        {
                            System.Threading.Thread.Sleep(100);
                            continue;
                        }
                    }
                }))
                {
                    taskTimeout.Start();
                    taskTimeout.Wait();
                }
                if (!isUpLoadON)
                {
                    using (BackgroundWorker worker = new BackgroundWorker())
                    {
                        worker.DoWork += (object send, DoWorkEventArgs args) =>
                        {
                            // The retry re-resolves both devices and resends the full pair. Any
                            // reply to an earlier attempt also sets isUpLoadON and starts
                            // GetWeighing.
                            UpLoadON();
                        };
                        worker.RunWorkerCompleted += (object send, RunWorkerCompletedEventArgs args) =>
                        {
                            worker.Dispose();
                        };
                        worker.RunWorkerAsync();
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.FAIL);
            }
        }

        private void FpUpLoadON_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            // Each acknowledgement of the ON pair starts one results read.
            try
            {
                // The acknowledgement of the ON write is what starts reading the batch results.
                // The results are not read before the PLC confirms the handshake.
                isUpLoadON = true;
                // GetWeighing waits for its own reply, so the ON log below is written only after
                // the results read has finished or timed out.
                GetWeighing();
                arrLog = new ArrayList();
                foreach (string key in pointValue.Keys)
                {
                    // The returned values are hex strings. They are shown in decimal in the log.
                    arrLog.Add(MachineID + "  " + key + "  ON 返回值   " + Function.GetIns().Convert16To10(pointValue[key]));
                }
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.PLC_CONNECT, MachineID);
                // arrLog still holds the per-key lines, so this second write repeats them with the
                // start message.
                arrLog.Add("开始数据上传 ");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.INFO, MachineID);
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.FAIL);
            }
        }

        private void GetWeighing()
        {
            // The read's reply, FpUpLoad_ReadMixedDataComplete, stores the batch's results. This
            // method only builds the address list, sends the read and handles the timeout.
            try
            {
                // Only CurrentBatch and the eight channel titles "01" to "08" are read. Their
                // addresses are joined into one comma list for a single mixed read.
                isWeighingComplete = false;
                // A missing GetWeighing group makes the foreach below throw. The catch logs it and
                // no read is sent.
                Group group = deviceService.listGroups.Where(n => n.Name == "GetWeighing").FirstOrDefault();
                string strReadTime = "";
                foreach (Device device in group.listDevices)
                {
                    switch (device.Title)
                    {
                        case "CurrentBatch":
                        case "01":
                        case "02":
                        case "03":
                        case "04":
                        case "05":
                        case "06":
                        case "07":
                        case "08":
                            // strReadTime is empty if the group has none of these titles. Split
                            // then yields one empty address.
                            strReadTime += (strReadTime == "" ? "" : ",") + device.IO_Address;
                            break;
                        default: break;
                    }
                }

                // The addresses go out in group order. The reply is matched back by address, so
                // the order of devices does not matter to the handler.
                FpUpLoad.ReadMixedData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, DeviceService.CommandCode.十进位_寄存器成对读出, strReadTime.Split(','));
                // Same 3 s polling as the writes, here waiting on isWeighingComplete.
                using (Task taskTimeout = new Task(() =>
                {
                    for (int i = 0; i * 100 < 3000; i++)
                    {
                        if (isWeighingComplete)
                        {
                            break;
                        }
                        else
                        {
                            System.Threading.Thread.Sleep(100);
                            continue;
                        }
                    }
                }))
                {
                    taskTimeout.Start();
                    taskTimeout.Wait();
                }
                // A resend reads the same addresses again. A late reply to the first read sets the
                // flag too and stores the batch.
                if (!isWeighingComplete)
                {
                    using (BackgroundWorker worker = new BackgroundWorker())
                    {
                        worker.DoWork += (object send, DoWorkEventArgs args) =>
                        {
                            GetWeighing();
                        };
                        worker.RunWorkerCompleted += (object send, RunWorkerCompletedEventArgs args) =>
                        {
                            worker.Dispose();
                        };
                        worker.RunWorkerAsync();
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.FAIL);
            }
        }


        /// <summary>
        /// 获取称重后返回值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        private void FpUpLoad_ReadMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            // Each reply stores exactly one batch. A duplicate reply, for example from a resend,
            // stores the batch twice.
            try
            {
                // Setting the flag first stops the 3 s retry loop in GetWeighing from firing a
                // second read.
                isWeighingComplete = true;
                // The group is looked up again so each returned key can be mapped to its device
                // title.
                Group group = deviceService.listGroups.Where(n => n.Name == "GetWeighing").FirstOrDefault();
                // A fresh model per reply keeps records of different batches apart.
                WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel = new WorkOrderCompletionBarcodeModel();
                foreach (string key in pointValue.Keys)
                {
                    // Keys that match no device in the group are skipped without error.
                    foreach (Device device in group.listDevices)
                    {
                        // Each returned key is matched to the device with the same address. The
                        // inner break stops at the first match, so addresses must be unique within
                        // the group.
                        if (key != device.IO_Address)
                        {
                            continue;
                        }
                        switch (device.Title)
                        {
                            case "CurrentBatch":
                                // CurrentBatch goes into both the model and the shared order
                                // header. AddWeighingRecord later compares it with the total and
                                // may step the header's counter.
                                workOrderCompletionBarcodeModel.CurrentBatch = Function.GetIns().Convert16To10(pointValue[key]);
                                workOrderFormula.CurrentBatch = Function.GetIns().Convert16To10(pointValue[key]);
                                break;
                            case "01":
                            case "02":
                            case "03":
                            case "04":
                            case "05":
                            case "06":
                            case "07":
                            case "08":
                                // The channel name is rebuilt as "MS.xx" so it matches the
                                // ChannelNo values set by InitScaleQueue_ChannelNO.
                                string strChannelNo = "MS." + device.Title;
                                // Each channel weight arrives as a hex string and is converted to
                                // an int before scaling.
                                int WeighingValue = (Function.GetIns().Convert16To10(pointValue[key]));
                                // Raw channel weights are scaled down by 10000, the inverse of the
                                // SetValue scaling. For example, 12345 becomes 1.2345.
                                UpdateWeighingValue(strChannelNo, decimal.Parse(WeighingValue.ToString()) / 10000);
                                break;
                            default: break;
                        }
                        // This break leaves the device loop after the first matching address,
                        // whether or not its title was handled.
                        break;
                    }
                }
                // These header fields are copied after all keys are processed, so Batch here is
                // the order's total batch count, not the batch just read.
                workOrderCompletionBarcodeModel.WorkOrderNo = workOrderFormula.WorkOrderNo;
                workOrderCompletionBarcodeModel.ProductNo = workOrderFormula.ProductNo;
                workOrderCompletionBarcodeModel.Batch = workOrderFormula.Batch;
                // With MES, the barcode comes from GetBarcode, built from the system code, the
                // machine id and the station name.
                if (SysteSetting.MESExist)
                {
                    // The local barcode is the order number plus the batch number padded to 4
                    // digits, for example "WO1" with batch 7 gives "WO10007". With MES this value
                    // stays as the fallback if GetBarcode throws.
                    workOrderCompletionBarcodeModel.Barcode = workOrderFormula.WorkOrderNo + workOrderCompletionBarcodeModel.CurrentBatch.ToString("0000");
                    try
                    {
                        // GetBarcode receives two strings built from the same parts, one led by
                        // BU_Code and one by "AWS_".
                        workOrderCompletionBarcodeModel.Barcode = b_WeighingRecord.GetBarcode(SysteSetting.BU_Code + SysteSetting.MachineID.ToString() + deviceService.Name, "AWS_" + SysteSetting.MachineID.ToString() + deviceService.Name);
                    }
                    catch (Exception ex)
                    {
                        // A failed MES call leaves the locally built barcode set just above.
                        global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.DbFail);
                    }
                }
                else
                {
                    // Without MES, the barcode is always the order number plus the 4-digit batch,
                    // as in the MES fallback.
                    workOrderCompletionBarcodeModel.Barcode = workOrderFormula.WorkOrderNo + workOrderCompletionBarcodeModel.CurrentBatch.ToString("0000");
                }
                // Records are built from listWorkOrderFormulas, whose WeighingValue fields
                // UpdateWeighingValue has just set from this reply.
                workOrderCompletionBarcodeModel.listWeighingRecordModels = new List<WeighingRecordModel>();
                // Only channels with a positive weight become records, so unused channels produce
                // no rows.
                foreach (WorkOrderFormula wof in listWorkOrderFormulas)
                {
                    if (wof.WeighingValue > 0)
                    {
                        // Each record carries the order number of the header and the channel,
                        // material, setpoint and measured weight of its own entry.
                        WeighingRecordModel weighingRecordModel = new WeighingRecordModel();
                        weighingRecordModel.WorkOrderNo = workOrderFormula.WorkOrderNo;
                        // Records take CurrentBatch as just read from the PLC, not the Batch
                        // total.
                        weighingRecordModel.Batch = workOrderFormula.CurrentBatch;
                        // The channel name is "MS.xx", so stored records use the same channel keys
                        // as the order rows.
                        weighingRecordModel.ChannelNo = wof.ChannelNo;
                        weighingRecordModel.MaterialNo = wof.MaterialNo;
                        weighingRecordModel.WeighingValue = wof.WeighingValue;
                        weighingRecordModel.SetValue = wof.SetValue;
                        weighingRecordModel.MaterialName = wof.MaterialName;
                        workOrderCompletionBarcodeModel.listWeighingRecordModels.Add(weighingRecordModel);
                    }
                }

                //新增条码记录
                AddBarcode(workOrderCompletionBarcodeModel);

                // AddBarcode only queues the storage chain, so this log line can come before the
                // records are saved.
                arrLog = new ArrayList();
                arrLog.Add("数据上传成功");
                arrLog.Add("获取成功信号 ON");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.INFO, MachineID);
                // This starts the ReceiveNotify action. Its completion event clears the upload
                // handshake through UpLoadOFF.
                UploadDeviceRun();
            }
            catch (Exception ex)
            {
                // An exception before UploadDeviceRun means the handshake is never cleared by this
                // path.
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.FAIL);
            }
        }

        private void UploadDeviceRun()
        {
            // With no notifier, nothing calls UpLoadOFF, so UpLoad and UpLoadComplete stay set.
            if (RNUploadDevice != null)
            {
                RNUploadDevice.DeviceAction();
            }
        }
        /// <summary>
        /// 自动上传数据记录完成处置
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        void RNUploadDevice_DeviceActionComplete(string ActionEventArgs)
        {
            // The action's result string is ignored. Any completion clears the upload pair.
            UpLoadOFF();
        }

        private void UpLoadOFF()
        {
            try
            {
                // Cleared before writing so that UpLoadOFF's polling waits for this write's reply.
                isUpLoadOFF = false;
                // Resolves the same two Interaction devices as UpLoadON, so both methods always
                // address the same pair.
                Device device1 = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "UpLoad").FirstOrDefault();
                Device device2 = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "UpLoadComplete").FirstOrDefault();
                // Both points are written as "0" in one paired write, ending the handshake for
                // this batch.
                FpUpLoadOFF.WriteMixedData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, DeviceService.CommandCode.十进位_寄存器成对写入, new string[,] { { device1.IO_Address, "0" }, { device2.IO_Address, "0" } });
                using (Task taskTimeout = new Task(() =>
                {
                    for (int i = 0; i * 100 < 3000; i++)
                    {
                        if (isUpLoadOFF)
                        {
                            break;
                        }
                        else
                        {
                            System.Threading.Thread.Sleep(100);
                            continue;
                        }
                    }
                }))
                {
                    taskTimeout.Start();
                    taskTimeout.Wait();
                }
                // The resend repeats the same "0" pair until FpUpLoadOFF_WriteMixedDataComplete
                // confirms it.
                if (!isUpLoadOFF)
                {
                    using (BackgroundWorker worker = new BackgroundWorker())
                    {
                        worker.DoWork += (object send, DoWorkEventArgs args) =>
                        {
                            UpLoadOFF();
                        };
                        worker.RunWorkerCompleted += (object send, RunWorkerCompletedEventArgs args) =>
                        {
                            worker.Dispose();
                        };
                        worker.RunWorkerAsync();
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.FAIL);
            }
        }

        private void FpUpLoadOFF_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            // This is the only effect of the OFF reply. It ends UpLoadOFF's retry loop.
            isUpLoadOFF = true;
        }

        /// <summary>
        /// 获取实时称重数据
        /// </summary>
        private void RealTimeValue()
        {
            // Called once from the constructor. Calling it again would start another endless
            // poller on the same protocol object.
            try
            {
                // The address list is built once. Devices added to the group later are not polled.
                Group group = deviceService.listGroups.Where(g => g.Name == "RealTimeValue").FirstOrDefault();
                string strReadTime = "";
                foreach (Device device in group.listDevices)
                {
                    // Addresses are read in the order of the group's devices, with one comma list
                    // for the whole group.
                    strReadTime += (strReadTime == "" ? "" : ",") + device.IO_Address;
                }

                // Polls the RealTimeValue group once a second for the control's lifetime. The loop
                // has no exit and no cancellation.
                Task task = new Task(() =>
                {
                    while (true)
                    {
                        // Each read's reply is handled by FpRealTimeValue_ReadMixedDataComplete,
                        // which updates meterFlag and the live weight.
                        FpRealTimeValue.ReadMixedData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, DeviceService.CommandCode.十进位_寄存器成对读出, strReadTime.Split(','));
                        System.Threading.Thread.Sleep(1000);
                    }
                });
                // An exception thrown inside the task body ends the polling and does not reach the
                // catch below.
                task.Start();
            }
            catch (Exception ex)
            {
                // Only errors while building the address list, such as a missing RealTimeValue
                // group, are caught here.
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.FAIL);
            }
        }

        /// <summary>
        /// 更新称重板界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        private void FpRealTimeValue_ReadMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            // Runs about once a second, one call per poll reply.
            try
            {
                // The group is looked up on every reply. If it is missing, the reply is ignored.
                var group = deviceService.listGroups.Where(g => g.Name == "RealTimeValue").FirstOrDefault();
                if (group != null)
                {
                    foreach (Device device in group.listDevices)
                    {
                        // For each device, the inner loop finds the key with its address and
                        // handles only that one value.
                        foreach (string key in pointValue.Keys)
                        {
                            if (device.IO_Address != key)
                            {
                                continue;
                            }
                            switch (device.Title)
                            {
                                case "MeteringFlag01":
                                    // The PLC bits arrive as "1" or other values. Only the exact
                                    // string "1" counts as true, and setting meterFlag properties
                                    // may raise the MeterChange, MeteringChange or
                                    // DownloadCompleteChange handlers below.
                                    meterFlag.Metering_NO_01 = (pointValue[key].ToString() == "1") ? true : false;
                                    break;
                                case "MeteringFlag02":
                                    // The eight channel flags follow the same rule. A channel
                                    // counts as metering only while its value is exactly "1".
                                    meterFlag.Metering_NO_02 = (pointValue[key].ToString() == "1") ? true : false;
                                    break;
                                case "MeteringFlag03":
                                    meterFlag.Metering_NO_03 = (pointValue[key].ToString() == "1") ? true : false;
                                    break;
                                case "MeteringFlag04":
                                    meterFlag.Metering_NO_04 = (pointValue[key].ToString() == "1") ? true : false;
                                    break;
                                case "MeteringFlag05":
                                    meterFlag.Metering_NO_05 = (pointValue[key].ToString() == "1") ? true : false;
                                    break;
                                case "MeteringFlag06":
                                    meterFlag.Metering_NO_06 = (pointValue[key].ToString() == "1") ? true : false;
                                    break;
                                case "MeteringFlag07":
                                    meterFlag.Metering_NO_07 = (pointValue[key].ToString() == "1") ? true : false;
                                    break;
                                case "MeteringFlag08":
                                    meterFlag.Metering_NO_08 = (pointValue[key].ToString() == "1") ? true : false;
                                    break;
                                case "Metering":
                                    meterFlag.Metering = (pointValue[key].ToString() == "1") ? true : false;
                                    break;
                                case "DownLoadComplete":
                                    meterFlag.DownloadComplete = (pointValue[key].ToString() == "1") ? true : false;
                                    break;
                                case "RealScaleValue":
                                    // Converted from hex to decimal before scaling.
                                    int RealScaleValue = (Function.GetIns().Convert16To10(pointValue[key]));
                                    // The live scale value is scaled by 10, unlike the ×10000 used
                                    // for recipe and result values. For example, 1234 is shown as
                                    // 123.4.
                                    workOrderFormula.RealScaleValue = decimal.Parse(RealScaleValue.ToString()) / 10;
                                    break;
                                default: break;
                            }
                            // Ends the key search once this device's address is found.
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.FAIL);
            }
        }

        /// <summary>
        /// 通讯检测
        /// </summary>
        private void GoodCommunication()
        {
            // Sends a fixed ON write every 3 s. It does not check the PLC's answer.
            try
            {
                // The device is resolved once. A missing Interaction group or GoodCommunication
                // device throws here, and no heartbeat starts.
                Device communicationDevice = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "GoodCommunication").FirstOrDefault();
                // A heartbeat that sets the GoodCommunication bit to ON every 3 s, forever.
                // Replies are ignored.
                Task task = new Task(() =>
                {
                    while (true)
                    {
                        FpGoodCommunication.WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, DeviceService.CommandCode.绝对ON指令, communicationDevice.IO_Address, new string[] { "1" });
                        System.Threading.Thread.Sleep(3000);
                    }
                });
                // The task runs for the life of the process. Its loop never ends on its own.
                task.Start();
            }
            catch (Exception ex)
            {
                // Only errors from the device lookup reach this catch.
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.FAIL);
            }
        }

        private void FpGoodCommunication_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
        }

        /// <summary>
        /// 强制计量结束
        /// </summary>
        public void MeteringStop()
        {
            // Public entry for ending metering early. The caller is blocked for up to 3 s while
            // waiting for the ON reply.
            try
            {
                // Cleared before the write so that only a reply to this call ends the wait.
                isMeteringStopON = false;
                // Uses the Stop device of the Interaction group. A missing device throws, the
                // error is logged, and nothing is sent.
                Device device = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "Stop").FirstOrDefault();
                // MeteringStop pulses the Stop bit. It writes ON, waits for the reply with the
                // usual 3 s retry, and the reply handler waits 2 s before writing OFF.
                FpMeteringStopON.WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, DeviceService.CommandCode.绝对ON指令, device.IO_Address, new string[] { "1" });
                using (Task taskTimeout = new Task(() =>
                {
                    for (int i = 0; i * 100 < 3000; i++)
                    {
                        if (isMeteringStopON)
                        {
                            break;
                        }
                        else
                        {
                            System.Threading.Thread.Sleep(100);
                            continue;
                        }
                    }
                }))
                {
                    taskTimeout.Start();
                    taskTimeout.Wait();
                }
                // The resend runs the whole method again on a worker, including a new ON write.
                if (!isMeteringStopON)
                {
                    using (BackgroundWorker worker = new BackgroundWorker())
                    {
                        worker.DoWork += (object send, DoWorkEventArgs args) =>
                        {
                            MeteringStop();
                        };
                        worker.RunWorkerCompleted += (object send, RunWorkerCompletedEventArgs args) =>
                        {
                            worker.Dispose();
                        };
                        worker.RunWorkerAsync();
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.FAIL);
            }
        }


        /// <summary>
        /// 强制计量结束返回
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        private void FpMeteringStopON_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // Setting the flag first lets MeteringStop stop waiting before the 2 s hold
                // starts.
                isMeteringStopON = true;
                arrLog = new ArrayList();
                arrLog.Add("PC 计量终止 ON Complete");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.INFO, MachineID);

                // The hold and the OFF write run on a worker, so this reply handler returns at
                // once.
                using (BackgroundWorker worker = new BackgroundWorker())
                {
                    worker.DoWork += (object send, DoWorkEventArgs args) =>
                    {
                        // Holds Stop ON for 2 s before clearing it.
                        Thread.Sleep(2000);
                        arrLog = new ArrayList();
                        arrLog.Add("计量终止 OFF");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.INFO, MachineID);
                        // MeteringStopOFF waits for its own reply, which also clears
                        // DownLoadComplete through DownLoadOFF.
                        MeteringStopOFF();
                    };
                    worker.RunWorkerCompleted += (object send, RunWorkerCompletedEventArgs args) =>
                    {
                        worker.Dispose();
                    };
                    worker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.FAIL);
            }
        }

        private void MeteringStopOFF()
        {
            try
            {
                // Reset before the write. Only FpMeteringStopOFF_WriteSeriesDataComplete sets it
                // again.
                isMeteringStopOFF = false;
                Device device = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "Stop").FirstOrDefault();
                // The OFF write uses the same command code as the ON write, with the value "0".
                FpMeteringStopOFF.WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, DeviceService.CommandCode.绝对ON指令, device.IO_Address, new string[] { "0" });
                using (Task taskTimeout = new Task(() =>
                {
                    for (int i = 0; i * 100 < 3000; i++)
                    {
                        if (isMeteringStopOFF)
                        {
                            break;
                        }
                        else
                        {
                            System.Threading.Thread.Sleep(100);
                            continue;
                        }
                    }
                }))
                {
                    taskTimeout.Start();
                    taskTimeout.Wait();
                }
                // A retry resends the "0" to the Stop bit. Each reply that arrives calls
                // DownLoadOFF again.
                if (!isMeteringStopOFF)
                {
                    using (BackgroundWorker worker = new BackgroundWorker())
                    {
                        worker.DoWork += (object send, DoWorkEventArgs args) =>
                        {
                            MeteringStopOFF();
                        };
                        worker.RunWorkerCompleted += (object send, RunWorkerCompletedEventArgs args) =>
                        {
                            worker.Dispose();
                        };
                        worker.RunWorkerAsync();
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.FAIL);
            }
        }

        private void FpMeteringStopOFF_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // Logged before DownLoadOFF, whose wait of up to 3 s holds this handler.
                arrLog = new ArrayList();
                arrLog.Add("PC 计量终止 OFF Complete");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.INFO, MachineID);
                // After Stop is cleared, DownLoadComplete is cleared too, so the PLC leaves the
                // downloaded recipe. isMeteringStopOFF is set only after that call returns, so
                // MeteringStopOFF keeps waiting while DownLoadOFF runs.
                DownLoadOFF();
                isMeteringStopOFF = true;
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.FAIL);
            }
        }

        #endregion

        #region 批量切换
        /// <summary>
        /// 批量切换
        /// </summary>
        /// <param name="Batch"></param>
        public void ChangeBatch(int Batch)
        {
            try
            {
                // This writes only the Batch register. The other recipe values and the
                // DownLoadComplete bit are left as they are.
                Device device = deviceService.listGroups.Where(g => g.Name == "Formula").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "Batch").FirstOrDefault();
                // The header's Batch is updated before the write. AddWeighingRecord's end-of-order
                // check therefore uses the new total even if the PLC write fails.
                workOrderFormula.Batch = Batch;
                // The new total is sent as a 4-digit hex word, like the Batch field in DownLoad.
                FpChangeBatch.WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, DeviceService.CommandCode.十六进位_WR指针, device.IO_Address, new string[] { Function.GetIns().Convert10To16(Batch, 4) });
            }
            catch (Exception ex)
            {
                // Failures are logged only. No retry is scheduled, because FpChangeBatch's reply
                // is not awaited.
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.FAIL);
            }
        }

        private void FpChangeBatch_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue){}
        #endregion

        #region meterFlag监控事件

        private void meterFlag_MeterChange(bool isMetering,string strChannelNO)
        {
            try
            {
                // Only a change to metering updates the setpoint. A channel leaving metering
                // leaves the last setpoint in place.
                if (isMetering)
                {
                    // strChannelNO must be in the "MS.xx" form used by the list. An unknown
                    // channel is ignored.
                    WorkOrderFormula wof = listWorkOrderFormulas.Where(cn => cn.ChannelNo == strChannelNO).FirstOrDefault();
                    if (wof != null)
                    {
                        // SetValue here is multiplied by 1000, unlike the ×10000 used when
                        // downloading. For example, 1.5 becomes 1500.
                        workOrderFormula.SetValue = wof.SetValue * 1000;
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged as a database failure, although only in-memory objects are touched here.
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.DbFail);
            }
        }

        private void meterFlag_MeteringChange(bool isMetering)
        {
            // When the PLC's overall Metering flag drops, the order data and flags are reset and
            // DownLoadComplete is cleared. A new RunMetering can only start after this, because it
            // refuses while DownloadComplete is true.
            if (!isMetering)
            {
                // Clearing the header and the channel list means a later results reply finds no
                // channels to update until GetWorkOrder runs again.
                workOrderFormula.Dispose();
                listWorkOrderFormulas.Clear();
                // meterFlag is reset from inside one of its own event handlers.
                meterFlag.Dispose();
                // DownLoadOFF waits up to 3 s for its reply, so this handler, and the
                // RealTimeValue reply that raised it, are held until then.
                DownLoadOFF();//关闭下载
            }
        }

        /// <summary>
        /// 监控 计量完成
        /// </summary>
        /// <param name="isDownloadComplete"></param>
        private void meterFlag_DownloadCompleteChange(bool isDownloadComplete)
        {
            if (!isDownloadComplete)
            {
            }
        }
        #endregion

        #region 下载完成、下载、关闭下载 PLC
        /// <summary>
        /// 下载写入完成
        /// </summary>
        private void DownLoadON()
        {
            // Called from the recipe reply handler once every address is acknowledged. It tells
            // the PLC the recipe is ready.
            try
            {
                // Cleared before the write and set by FpDownLoadON_WriteSeriesDataComplete.
                isDownLoadON = false;
                Device device = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "DownLoadComplete").FirstOrDefault();
                // Writes "1" to the DownLoadComplete device of the Interaction group.
                // RealTimeValue later reads the same bit into meterFlag.DownloadComplete.
                FpDownLoadON.WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, DeviceService.CommandCode.绝对ON指令, device.IO_Address, new string[] { "1" });
                using (Task taskTimeout = new Task(() =>
                {
                    for (int i = 0; i * 100 < 3000; i++)
                    {
                        if (isDownLoadON)
                        {
                            break;
                        }
                        else
                        {
                            System.Threading.Thread.Sleep(100);
                            continue;
                        }
                    }
                }))
                {
                    taskTimeout.Start();
                    taskTimeout.Wait();
                }
                // The resend repeats the ON write until it is acknowledged, with no limit.
                if (!isDownLoadON)
                {
                    using (BackgroundWorker worker = new BackgroundWorker())
                    {
                        worker.DoWork += (object send, DoWorkEventArgs args) =>
                        {
                            DownLoadON();
                        };
                        worker.RunWorkerCompleted += (object send, RunWorkerCompletedEventArgs args) =>
                        {
                            worker.Dispose();
                        };
                        worker.RunWorkerAsync();
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.FAIL);
            }
        }

        private void FpDownLoadON_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            // The only effect of the ON reply is to end DownLoadON's wait.
            isDownLoadON = true;//写入完成
        }

        /// <summary>
        /// 关闭下载
        /// </summary>
        private void DownLoadOFF()
        {
            // Called when metering ends or after a forced stop. It clears DownLoadComplete, which
            // is what lets RunMetering load the next order.
            try
            {
                isDownLoadOFF = false;
                Device device = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "DownLoadComplete").FirstOrDefault();
                // Clears the same DownLoadComplete address that DownLoadON set, using "0".
                FpDownLoadOFF.WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, DeviceService.CommandCode.绝对ON指令, device.IO_Address, new string[] { "0" });
                using (Task taskTimeout = new Task(() =>
                {
                    for (int i = 0; i * 100 < 3000; i++)
                    {
                        if (isDownLoadOFF)
                        {
                            break;
                        }
                        else
                        {
                            System.Threading.Thread.Sleep(100);
                            continue;
                        }
                    }
                }))
                {
                    taskTimeout.Start();
                    taskTimeout.Wait();
                }
                if (!isDownLoadOFF)
                {
                    using (BackgroundWorker worker = new BackgroundWorker())
                    {
                        worker.DoWork += (object send, DoWorkEventArgs args) =>
                        {
                            DownLoadOFF();
                        };
                        worker.RunWorkerCompleted += (object send, RunWorkerCompletedEventArgs args) =>
                        {
                            worker.Dispose();
                        };
                        worker.RunWorkerAsync();
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.FAIL);
            }
        }

        private void FpDownLoadOFF_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            isDownLoadOFF = true;//写入完成
        }
        #endregion

        #region 读取工单
        /// <summary>
        /// 读取工单数据
        /// </summary>
        /// <returns></returns>
        private bool GetWorkOrder()
        {
            // Fills workOrderFormula and listWorkOrderFormulas for this station. It returns false
            // when the query fails, yields no table or yields no rows.
            try
            {
                // The query is filtered by MachineID, so each station loads only its own order.
                DataSet ds = b_workOrder.GetWorkOrder(MachineID);
                // No table means the query gave nothing usable, which is treated as no order.
                if (ds.Tables.Count > 0)
                {
                    // An empty table means no order is waiting for this station.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Rows are grouped per order. If more than one group comes back, each one
                        // overwrites the last, so only the final group stays loaded.
                        var listIGroup = chWorkOrderFOrmula.ConvertToList(ds.Tables[0]).GroupBy(w => new { w.WorkOrderNo, w.ProductNo, w.Batch, w.OrderState, w.CurrentBatch }).ToList();
                        // Orders are grouped by number, product, batch total, state and current
                        // batch, so rows that differ in any of these form separate groups.
                        foreach (var group in listIGroup)
                        {
                            // The header fields come from the group key, not from any single row.
                            workOrderFormula.WorkOrderNo = group.Key.WorkOrderNo;
                            workOrderFormula.ProductNo = group.Key.ProductNo;
                            workOrderFormula.Batch = group.Key.Batch;
                            // StartBatch and CurrentBatch both begin at the stored CurrentBatch,
                            // so a resumed order continues from where it stopped.
                            workOrderFormula.StartBatch = group.Key.CurrentBatch;
                            workOrderFormula.CurrentBatch = group.Key.CurrentBatch;
                            // Clearing per group drops the channels of any earlier group, keeping
                            // the header and the channel list from the same order.
                            listWorkOrderFormulas.Clear();
                            // The list always has eight entries, one per channel "MS.01" to
                            // "MS.08", in that order. Channels with no row keep default values,
                            // which the PLC is sent as zeros.
                            for (int i = 0; i < strChannelNo.Length; i++)
                            {
                                WorkOrderFormula wof = new WorkOrderFormula();
                                wof.ChannelNo = strChannelNo[i];
                                // ChannelNoSort runs from 1 for "MS.01" to 8 for "MS.08".
                                wof.ChannelNoSort = i + 1;
                                foreach (WorkOrderFormula item in group.ToList())
                                {
                                    // If several rows share a channel, the last one wins.
                                    if (strChannelNo[i] == item.ChannelNo)
                                    {
                                        wof.WorkOrderNo = group.Key.WorkOrderNo;
                                        wof.ProductNo = group.Key.ProductNo;
                                        wof.Batch = group.Key.Batch;
                                        wof.CurrentBatch = group.Key.CurrentBatch;
                                        wof.MaterialNo = item.MaterialNo;
                                        wof.MaterialName = item.MaterialName;
                                        wof.SetValue = item.SetValue;
                                        wof.Tolerance = item.Tolerance;
                                    }
                                }
                                // Every channel is added, matched or not, so the list always holds
                                // eight entries in channel order.
                                listWorkOrderFormulas.Add(wof);
                            }
                        }
                        // True as soon as rows exist, even if none of their ChannelNo values
                        // matches "MS.01" to "MS.08".
                        return true;

                    }
                    else //不存在工单
                    {
                        return false;
                    }
                }
                else //GetWorkOrder失败
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Query or conversion errors are logged and reported as "no order".
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.DbFail);
                return false;
            }
        }
        #endregion

        #region 运行称重

        /// <summary>
        /// 开始工单
        /// </summary>
        public bool RunMetering()
        {
            try
            {
                // A download still flagged complete on the PLC means an order is running, so no
                // new order is fetched.
                if (meterFlag.DownloadComplete) return false;//下载工单 没有进行
                // Runs only when DownloadComplete is false, so each station has one downloaded
                // order at a time.
                arrLog = new ArrayList();
                arrLog.Add(MachineID + " 开始获取工单");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.INFO, MachineID);
                // A false result covers both "no order" and a failed query. The two are not told
                // apart here.
                bool blnIsSuccess = GetWorkOrder();
                if (blnIsSuccess)
                {
                    arrLog = new ArrayList();
                    arrLog.Add(MachineID + " 工单获取成功");
                    arrLog.Add(MachineID + " 开始写入配方");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.INFO, MachineID);
                    // DownLoad blocks this call for up to 3 s while waiting for the
                    // acknowledgement. On timeout it returns with a resend running in the
                    // background.
                    DownLoad();
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add(MachineID + " 工单获取成功,未获取到工单");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.INFO, MachineID);
                }
                // The result reflects only whether an order was loaded, not whether the PLC
                // accepted the recipe.
                return blnIsSuccess;
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.FAIL);
                return false;
            }
        }

        private void PCUnReadyGetWork()
        {
            // Logged on the calling thread before the polling worker starts.
            arrLog = new ArrayList();
            arrLog.Add(MachineID + " 开始获取工单");
            global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.INFO, MachineID);
            using (BackgroundWorker worker = new BackgroundWorker())
            {
                worker.DoWork += (object send, DoWorkEventArgs args) =>
                {
                    // The worker polls the database until GetWorkOrder reports an order, then
                    // DownLoad runs from the completion handler.
                    bool blnIsSuccess = false;
                    // Retries every 5 s until an order is found, then downloads it on completion.
                    while (!blnIsSuccess)
                    {
                        blnIsSuccess = GetWorkOrder();
                        // The sleep also follows the successful call, so the download starts about
                        // 5 s after the order is found.
                        Thread.Sleep(5000);
                    }
                };
                // The completion handler runs once, after an order has been loaded.
                worker.RunWorkerCompleted += (object send, RunWorkerCompletedEventArgs args) =>
                {
                    arrLog = new ArrayList();
                    arrLog.Add(MachineID + " 工单获取成功");
                    arrLog.Add(MachineID + " 开始写入配方");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.INFO, MachineID);
                    worker.Dispose();
                    // DownLoad blocks for up to 3 s here while it waits for the recipe
                    // acknowledgement.
                    DownLoad();
                };
                worker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// 更新称重数值（单包）
        /// </summary>
        /// <param name="strChannelNo"></param>
        /// <param name="weighingValue"></param>
        private void UpdateWeighingValue(string strChannelNo, decimal weighingValue)
        {
            try
            {
                // Channels are matched by their "MS.xx" name, as built in
                // FpUpLoad_ReadMixedDataComplete.
                WorkOrderFormula wof = listWorkOrderFormulas.Where(cn => cn.ChannelNo == strChannelNo).FirstOrDefault();
                // A channel that is not in the list, for example after the list was cleared, is
                // ignored.
                if (wof != null)
                {
                    wof.WeighingValue = weighingValue;
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.DbFail);
            }
        }
        #endregion

        #region 新增称重记录
        /// <summary>
        /// Order matters here. Real-time records are stored first, then the label is printed and
        /// the weighing record saved, then the order state is updated and the batch event raised.
        /// Each step runs in a worker started from the previous one's completion.
        /// </summary>
        private void AddBarcode(WorkOrderCompletionBarcodeModel wcbm)
        {
            try
            {
                // The first worker stores the real-time records. Its completion starts the next
                // step, so the saves happen in order.
                using (BackgroundWorker worker = new BackgroundWorker())
                {
                    worker.DoWork += (object send, DoWorkEventArgs args) =>
                    {
                        try
                        {
                            // A failure is logged only. The completion handler still runs, so
                            // printing and the weighing record go ahead.
                            bWeighingRecord.AddRealTimeWeighingRecord(wcbm.listWeighingRecordModels);
                        }
                        catch (Exception ex)
                        {
                            global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.DbFail);
                        }
                    };
                    worker.RunWorkerCompleted += (object send, RunWorkerCompletedEventArgs args) =>
                    {
                        // AddWeighingRecord receives the same model, with the barcode and records
                        // built from the results reply.
                        AddWeighingRecord(wcbm);
                        worker.Dispose();
                    };
                    worker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.FAIL);
            }
        }

        private void AddWeighingRecord(WorkOrderCompletionBarcodeModel wcbm)
        {
            try
            {
                // Printing and saving share one worker. Its completion decides whether the order
                // is finished.
                using (BackgroundWorker worker = new BackgroundWorker())
                {
                    worker.DoWork += (object send, DoWorkEventArgs args) =>
                    {
                        try
                        {
                            // PrintBarcode catches its own errors, so a failed print does not stop
                            // the save below.
                            PrintBarcode(wcbm);
                            // A save failure is logged as a database error. The batch counter
                            // still moves on in the completion handler.
                            bWeighingRecord.AddWeighingRecord(wcbm);
                        }
                        catch (Exception ex)
                        {
                            global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.DbFail);
                        }
                    };
                    worker.RunWorkerCompleted += (object send, RunWorkerCompletedEventArgs args) =>
                    {
                        // The order is finished once the batch just read has reached the total,
                        // for example batch 10 of 10. Otherwise the local batch counter moves on
                        // by one.
                        if (wcbm.Batch <= wcbm.CurrentBatch)//工单结束
                        {
                            // The order is marked complete in the database on a worker. The list
                            // refresh follows inside UpdateWorkOrderState.
                            UpdateWorkOrderState(wcbm.WorkOrderNo, (int)E_OrderState.计量完成);
                            // Clears the shared header only when the order is finished.
                            workOrderFormula.Dispose();
                        }
                        else//工单没有结束
                        {
                            // Advances the header's batch counter by one, for example from 3 to 4.
                            // The next results reply overwrites it with the PLC's value.
                            workOrderFormula.CurrentBatch = workOrderFormula.CurrentBatch + 1;
                        }

                        // Subscribers are told about the batch both when the order continues and
                        // when it ends.
                        WorkOrderBatchComplete(wcbm);//批次完成通知
                        worker.Dispose();
                    };
                    worker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.FAIL);
            }
        }
        #endregion

        #region  工单条码设置
        /// <summary>
        /// 工单条码设置
        /// </summary>
        private void PrintBarcode(WorkOrderCompletionBarcodeModel wcbm)
        {
            try
            {
                // Printing is switched off globally by this setting. Then no label fields are
                // filled.
                if (!SysteSetting.PrintBarcode) return;
                // Stations with no print configuration skip labels entirely.
                if (printService != null)
                {
                    if (printService.printWords != null)
                    {
                        // Each configured word is filled by its Key. Keys with no case keep their
                        // earlier Content.
                        foreach (PrintBarcode.PrintWord word in printService.printWords)
                        {
                            // Text is the fixed label prefix, and each field is appended after it.
                            string txt = word.Text;
                            // This takes the first record with a positive setpoint for the
                            // material fields. If there is none, wrmTemp is null and the
                            // MaterialNo and MaterialName keys throw into the catch below, so the
                            // print is skipped.
                            WeighingRecordModel wrmTemp = wcbm.listWeighingRecordModels.Where(sv => sv.SetValue > 0).FirstOrDefault();
                            switch (word.Key)
                            {
                                case "WorkCommand": word.Content = txt + wcbm.WorkOrderNo; break;
                                // The label shows the batch just read from the PLC, not the total.
                                case "Batch": word.Content = txt + wcbm.CurrentBatch; break;
                                case "FormulaName": word.Content = txt + wcbm.ProductNo; break;
                                // Weights are stored in the ×10000-scaled unit and shown ×1000
                                // with a "g" suffix. A total of 1.5 is printed as "1500 g".
                                case "MaterialPackageWeight": word.Content = txt + ((double)wcbm.listWeighingRecordModels.Sum(w => w.WeighingValue) * 1000) + " g"; break;
                                case "MachineName": word.Content = txt + MachineID; break;
                                // The print time uses the local clock and the current culture's
                                // default date format.
                                case "WeighingTime": word.Content = txt + DateTime.Now.ToString(); break;
                                case "MaterialNo": word.Content = txt + wrmTemp.MaterialNo; break;
                                case "MaterialName": word.Content = txt + wrmTemp.MaterialName; break;
                                default: break;
                            }
                        }
                    }
                    // Label barcodes are set only when the configuration defines barcode items.
                    if (printService.printCodes != null)
                    {
                        // Every barcode item on the label gets the same batch barcode.
                        printService.printCodes.ForEach(b => b.Code = wcbm.Barcode);
                    }
                    // The print is sent even if neither list is configured.
                    printService.TSCBarcodePrint();
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.FAIL);
            }
        }
        #endregion 

        #region 工单状态修改
        /// <summary>
        /// 更新工单状态
        /// </summary>
        /// <param name="WorkOrderNo"></param>
        /// <param name="state"></param>
        private void UpdateWorkOrderState(string WorkOrderNo, int state)
        {
            try
            {
                // The state change and list refresh run on a worker, so callers, including PLC
                // reply handlers, are not held up by the database.
                using (BackgroundWorker worker = new BackgroundWorker())
                {
                    worker.DoWork += (object send, DoWorkEventArgs args) =>
                    {
                        try
                        {
                            // The list refresh runs only after the state update succeeds. A
                            // failure there is logged and the refresh is skipped.
                            b_workOrder.UpdateWorkOrderState(WorkOrderNo, state);
                            BLL.B_MainForm.RefreshWorkOrderList();
                        }
                        catch (Exception ex)
                        {
                            global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.DbFail);
                        }
                    };
                    worker.RunWorkerCompleted += (object send, RunWorkerCompletedEventArgs args) =>
                    {
                        worker.Dispose();
                    };
                    worker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.FAIL);
            }
        }
        #endregion

        #region 物料通道
        /// <summary>
        /// 初始化物料通道队列
        /// </summary>
        private bool InitScaleQueue_ChannelNO()
        {
            try
            {
                // With i from 0 to 7 this gives "MS.01" for i = 0 up to "MS.08" for i = 7.
                for (int i = 0; i < strChannelNo.Length; i++)
                {
                    // Channel names are zero-padded, for example "MS.01". They must match both the
                    // database ChannelNo values and the "MS."+title built from PLC results.
                    strChannelNo[i] = "MS." + (i + 1).ToString("00");
                }
                // Always returns true unless the loop throws. The constructor ignores the result.
                return true;
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.FAIL);
                return false;
            }
        }
        #endregion

        #region 批次切换
        /// <summary>
        /// 称重批次完成触发事件
        /// </summary>
        /// <param name="workOrderCompletionBarcodeModel"></param>
        private void WorkOrderBatchComplete(WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel)
        {
            try
            {
                // Without subscribers, nothing is started.
                if (BatchComplete != null)
                {
                    // Subscribers are called on a worker thread, not the UI thread. Their
                    // exceptions are logged and not passed back.
                    using (BackgroundWorker worker = new BackgroundWorker())
                    {
                        worker.DoWork += (object send, DoWorkEventArgs args) =>
                        {
                            try
                            {
                                // The batch number passed is the one read from the PLC for this
                                // batch, not the counter advanced in AddWeighingRecord.
                                BatchComplete(workOrderCompletionBarcodeModel.WorkOrderNo, workOrderCompletionBarcodeModel.CurrentBatch);
                            }
                            catch (Exception ex)
                            {
                                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.FAIL);
                            }
                        };
                        worker.RunWorkerCompleted += (object send, RunWorkerCompletedEventArgs args) =>
                        {
                            worker.Dispose();
                        };
                        worker.RunWorkerAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.FAIL);
            }
        }
        #endregion
    }
}
