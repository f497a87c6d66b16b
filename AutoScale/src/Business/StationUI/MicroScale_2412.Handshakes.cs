/*
 * Drives the PLC handshakes of a weighing station: downloading a formula's six parameter groups,
 * then switching the download and upload handshake points. Each step writes addresses through its
 * own FatekProtocolYH instance and blocks for up to three seconds polling a shared flag
 * (isFormula, isDownLoadOFF or isFpUpLoadON); the matching completion handler sets that flag, and
 * if it stays false the whole step starts again on a BackgroundWorker. On the download side,
 * WriteFormulaDetail sends the formula, the acknowledgment handler updates the work order once all
 * six groups are confirmed and calls DownloadDeviceRun, and that device action's completion leads
 * to WriteFpDownLoadOFF, which resets two download points to 0. On the upload side, an all-zero
 * change of the watched upload points outside manual mode writes 1 to two upload points, and
 * confirmation of that write triggers GetWeighingData. arrLog is a shared field that each step
 * replaces before logging.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using AutoScale.BLL;
using AutoScale.Business.Common.Device;
using AutoScale.Business.PropertyUI;
using AutoScale.Business.Common.SystemClass;

using AutoScale.Model;
using Common;
using DeviceService;
using AutoScale.BLL.Forms;
using System.Collections.Concurrent;


namespace AutoScale.Business.StationUI
{
    public partial class MicroScale_2412 : UserControl
    {
        /// <summary>
        /// 写入配方详细
        /// </summary>
        private void WriteFormulaDetail()
        {

            try
            {
                // Cleared first so that the wait loop below only sees an acknowledgment for this
                // attempt; the acknowledgment handler sets it back to true.
                isFormula = false;

                ScaleSchedulingNotify scaleSchedulingModel;

                // The newest scheduling entry is the last one enqueued, read with ElementAt(Count
                // - 1). When the queue is empty, an entry with empty formula lists is created and
                // enqueued, so the value helpers below receive empty lists.
                if (qScaleSchedulingModels.Count > 0)
                {
                    scaleSchedulingModel = qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1);
                }
                else
                {
                    scaleSchedulingModel = new ScaleSchedulingNotify();
                    scaleSchedulingModel.listFormulaModels = new List<FormulaModel>();
                    scaleSchedulingModel.listOutsideFormulaModels = new List<FormulaModel>();
                    qScaleSchedulingModels.Enqueue(scaleSchedulingModel);
                }

                // listFormulas gets one pending entry per group written below, six in all. The
                // acknowledgment handler treats the download as done only when every entry is
                // marked, so clearing it here drops entries left from an earlier attempt.
                listFormulas.Clear();

                // Each group's address/value array has one row per configured device.
                int i = scaleSchedulingModel.listFormulaModels.Count;

                string[,] sets;

                Group group;
                // FirstOrDefault yields null if the group is not configured. The exception that
                // follows is caught at the end and logged, and no retry is scheduled.
                group = deviceService.listGroups.Where(n => n.Name == GroupEnumModel.Formula_SetValue.ToString()).FirstOrDefault();
                sets = new string[group.listDevices.Count, 2];

                int ii = 0;
                // For each device, the value is looked up in the formula list by the device's
                // Title, and the address and value go into the row that the Title selects.
                foreach (Device device in group.listDevices)
                {
                    string setValue = GetSetValue(scaleSchedulingModel.listFormulaModels, device.Title);

                    // A device Title is a 1-based slot number. For example, Title "3" fills row 2,
                    // so titles must run from 1 to the device count.
                    sets[int.Parse(device.Title) - 1, 0] = device.IO_Address;
                    // Duplicate Titles overwrite the same row and leave another row of sets null.
                    sets[int.Parse(device.Title) - 1, 1] = setValue;
                    // Only the first device of each group in iteration order is tracked. A group
                    // therefore counts as acknowledged when that one address comes back with "1".
                    if (ii == 0)
                    {

                        listFormulas.Add(new WeighingModel() { IO_Address = device.IO_Address, ISWeighing = false });
                    }
                    ii++;
                    arrLog = new ArrayList();
                    arrLog.Add(StationName + " 下载配方【设定值】 " + device.IO_Address + "  值" + setValue + "   Send");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.WRITE);
                }
                ((FatekProtocolYH)FpDownLoadSetValue).WriteMixedData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.Write, sets);

                // The same pattern repeats for second speed, third speed, inch, drop and
                // overproof. Each of these groups has its own group name, value helper, log label
                // and protocol instance.
                group = deviceService.listGroups.Where(n => n.Name == GroupEnumModel.Formula_Speed2.ToString()).FirstOrDefault();
                sets = new string[group.listDevices.Count, 2];
                ii = 0;
                foreach (Device device in group.listDevices)
                {
                    string setValue = GetSpeed2(scaleSchedulingModel.listFormulaModels, device.Title);

                    sets[int.Parse(device.Title) - 1, 0] = device.IO_Address;
                    sets[int.Parse(device.Title) - 1, 1] = setValue;
                    if (ii == 0)
                    {

                        listFormulas.Add(new WeighingModel() { IO_Address = device.IO_Address, ISWeighing = false });
                    }
                    ii++;

                    arrLog = new ArrayList();
                    arrLog.Add(StationName + " 下载配方【二段速】 " + device.IO_Address + "  值" + setValue + "   Send");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.WRITE);
                }
                ((FatekProtocolYH)FpDownLoadSpeed2).WriteMixedData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.Write, sets);


                group = deviceService.listGroups.Where(n => n.Name == GroupEnumModel.Formula_Speed3.ToString()).FirstOrDefault();
                sets = new string[group.listDevices.Count, 2];
                ii = 0;
                foreach (Device device in group.listDevices)
                {
                    string setValue = GetSpeed3(scaleSchedulingModel.listFormulaModels, device.Title);

                    sets[int.Parse(device.Title) - 1, 0] = device.IO_Address;
                    sets[int.Parse(device.Title) - 1, 1] = setValue;
                    if (ii == 0)
                    {

                        listFormulas.Add(new WeighingModel() { IO_Address = device.IO_Address, ISWeighing = false });
                    }
                    ii++;

                    arrLog = new ArrayList();
                    arrLog.Add(StationName + " 下载配方【三段速】 " + device.IO_Address + "  值" + setValue + "   Send");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.WRITE);
                }
                ((FatekProtocolYH)FpDownLoadSpeed3).WriteMixedData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.Write, sets);

                group = deviceService.listGroups.Where(n => n.Name == GroupEnumModel.Formula_Inch.ToString()).FirstOrDefault();
                sets = new string[group.listDevices.Count, 2];
                ii = 0;
                foreach (Device device in group.listDevices)
                {
                    string setValue = GetInch(scaleSchedulingModel.listFormulaModels, device.Title);

                    sets[int.Parse(device.Title) - 1, 0] = device.IO_Address;
                    sets[int.Parse(device.Title) - 1, 1] = setValue;
                    if (ii == 0)
                    {

                        listFormulas.Add(new WeighingModel() { IO_Address = device.IO_Address, ISWeighing = false });
                    }
                    ii++;

                    arrLog = new ArrayList();
                    arrLog.Add(StationName + " 下载配方【寸动】 " + device.IO_Address + "  值" + setValue + "   Send");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.WRITE);
                }
                ((FatekProtocolYH)FpDownLoadInch).WriteMixedData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.Write, sets);


                group = deviceService.listGroups.Where(n => n.Name == GroupEnumModel.Formula_Drop.ToString()).FirstOrDefault();
                sets = new string[group.listDevices.Count, 2];
                ii = 0;
                foreach (Device device in group.listDevices)
                {
                    string setValue = GetDrop(scaleSchedulingModel.listFormulaModels, device.Title);

                    sets[int.Parse(device.Title) - 1, 0] = device.IO_Address;
                    sets[int.Parse(device.Title) - 1, 1] = setValue;
                    if (ii == 0)
                    {

                        listFormulas.Add(new WeighingModel() { IO_Address = device.IO_Address, ISWeighing = false });
                    }
                    ii++;
                    arrLog = new ArrayList();
                    arrLog.Add(StationName + " 下载配方【落差】 " + device.IO_Address + "  值" + setValue + "   Send");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.WRITE);
                }
                ((FatekProtocolYH)FpDownLoadDrop).WriteMixedData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.Write, sets);


                group = deviceService.listGroups.Where(n => n.Name == GroupEnumModel.Formula_Overproof.ToString()).FirstOrDefault();
                sets = new string[group.listDevices.Count, 2];
                ii = 0;
                foreach (Device device in group.listDevices)
                {
                    string setValue = GetOverproof(scaleSchedulingModel.listFormulaModels, device.Title);

                    sets[int.Parse(device.Title) - 1, 0] = device.IO_Address;
                    sets[int.Parse(device.Title) - 1, 1] = setValue;
                    if (ii == 0)
                    {

                        listFormulas.Add(new WeighingModel() { IO_Address = device.IO_Address, ISWeighing = false });
                    }
                    ii++;
                    arrLog = new ArrayList();
                    arrLog.Add(StationName + " 下载配方【超差】 " + device.IO_Address + "  值" + setValue + "   Send");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.WRITE);
                }
                ((FatekProtocolYH)FpDownLoadOverproof).WriteMixedData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.Write, sets);


                // Checks isFormula every 100 ms while run * 100 < 3000, which is 30 checks. Wait
                // blocks the calling thread, so this step holds it for at most about 3 seconds.
                using (Task t = new Task(() =>
                {
                    int run = 0;
                    while (run * 100 < 3000)
                    {
                        if (isFormula)
                        {
                            break;
                        }
                        Thread.Sleep(100);
                        run++;
                    }
                }))
                {
                    t.Start();
                    t.Wait();
                }

                // Without full acknowledgment in the window, the whole method runs again on a
                // BackgroundWorker thread, and all six groups are rewritten. This repeats each
                // time a window expires. runw is null, so nothing runs on completion, and
                // disposing the worker after RunWorkerAsync does not stop the work already
                // started.
                if (!isFormula)
                {

                    RunWorkerCompletedEventHandler runw = null;
                    using (BackgroundWorker bgworker = new BackgroundWorker())
                    {
                        bgworker.DoWork += (object send, DoWorkEventArgs args) =>
                        {
                            WriteFormulaDetail();
                        };
                        bgworker.RunWorkerCompleted += runw;
                        bgworker.RunWorkerAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                // Parse failures, missing groups and write exceptions end here. They are logged
                // but, unlike a timeout, start no retry.
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// 配方下载完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        private void FpDownLoad_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {

            try
            {
                // Every returned address/value pair is logged before any matching is done.
                arrLog = new ArrayList();
                foreach (string keyValue in pointValue.Keys)
                {
                    arrLog.Add(StationName + "  " + keyValue + " " + pointValue[keyValue]);
                }
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.WRITE);

                //返回值说明OK已经下载
                WeighingModel weighingModel = listFormulas.Where(n => n.IO_Address == pointValue.FirstOrDefault().Key && pointValue.FirstOrDefault().Value == "1").FirstOrDefault();
                //查看返回来的IOAddress是否存在
                if (weighingModel != null)
                {
                    weighingModel.ISWeighing = true;
                }


                //检查是否完成所有下载
                if (listFormulas.Where(iw => iw.ISWeighing == false).Count() == 0)
                {
                    // Setting this ends the polling loop in WriteFormulaDetail, so no retry is
                    // started.
                    isFormula = true;


                    try
                    {
                        // Work order updates use the newest scheduling entry and are skipped when
                        // its WorkOrderNo is empty. Their failures are caught separately, so the
                        // handshake reset and the queue update below still run.
                        if (qScaleSchedulingModels.Count > 0)
                        {
                            if (qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).WorkOrderNo != "")
                            {
                                bool bl = b_WorkOrder.UpdateWorkOrderState(qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).WorkOrderNo, (int)WorkOrderState.进料称量中);
                                //第一次批次下载完成就把工单（下料称量）
                                if (qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).CurrentBatch == 1)
                                {
                                    b_WorkOrder.BucketStockWorkOrder(qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).WorkOrderNo, (int)WorkOrderState.下料称量中);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex);
                    }



                    // The completion line is appended to the same arrLog that already holds the
                    // reply pairs, so the WRITE2 log repeats them.
                    arrLog.Add("配方下载完成 ");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.WRITE2);

                    //配方下载OFF
                    DownloadDeviceRun();

                    UpdateQueue();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 配方下载信号OFF
        /// </summary>
        private void DownloadDeviceRun()
        {
            try
            {
                // When RNDownloadDevice is null, nothing happens and this path never reaches
                // WriteFpDownLoadOFF.
                if (this.RNDownloadDevice != null)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("配方下载PLC 交握OFF");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.WRITE2);

                    this.RNDownloadDevice.DeviceAction();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// Second half of the download reset. Once the device action reports completion, it logs
        /// and starts WriteFpDownLoadOFF; the string argument is not used.
        /// </summary>
        private void RNDownloadDevice_DeviceActionComplete(string ActionEventArgs)
        {
            try
            {


                arrLog = new ArrayList();
                arrLog.Add("配方下载 PLC 交握OFF Complete");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.WRITE2);

                WriteFpDownLoadOFF();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// 写入配方下载关闭
        /// </summary>
        private void WriteFpDownLoadOFF()
        {
            try
            {
                // Cleared before the write so that only the confirmation of this write, handled in
                // FpDownLoadOFF_WriteMixedDataComplete, ends the wait below.
                isDownLoadOFF = false;

                // Both points are found in the Interaction group by Title, "INDownLoad" and
                // "DownLoadComplete", and both get "0" in a single two-row write. A missing group
                // or device throws; the exception is logged at the end and no retry follows.
                Device device1 = deviceService.listGroups.Where(g => g.Name == GroupEnumModel.Interaction.ToString()).ToList().FirstOrDefault().listDevices.Where(t => t.Title == "INDownLoad").FirstOrDefault();
                Device device2 = deviceService.listGroups.Where(g => g.Name == GroupEnumModel.Interaction.ToString()).ToList().FirstOrDefault().listDevices.Where(t => t.Title == "DownLoadComplete").FirstOrDefault();

                ((FatekProtocolYH)FpDownLoadOFF).WriteMixedData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.Write, new string[2, 2]{{device1.IO_Address, "0"}, 
                                         {device2.IO_Address, "0"}});

                // Same bounded wait as in WriteFormulaDetail: 30 checks at 100 ms, about 3 seconds
                // at most.
                using (Task t = new Task(() =>
                {
                    int run = 0;
                    while (run * 100 < 3000)
                    {
                        if (isDownLoadOFF)
                        {
                            break;
                        }
                        Thread.Sleep(100);
                        run++;
                    }
                }))
                {
                    t.Start();
                    t.Wait();
                }

                // On timeout the lookup and the write are repeated on a BackgroundWorker thread,
                // with no completion handler.
                if (!isDownLoadOFF)
                {
                    RunWorkerCompletedEventHandler runw = null;
                    using (BackgroundWorker bgworker = new BackgroundWorker())
                    {
                        bgworker.DoWork += (object send, DoWorkEventArgs args) =>
                        {
                            WriteFpDownLoadOFF();
                        };
                        bgworker.RunWorkerCompleted += runw;
                        bgworker.RunWorkerAsync();
                    }
                }
            }

            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 配方下载关闭完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        private void FpDownLoadOFF_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {

            try
            {
                // Set before anything else, so an exception in the logging below cannot leave
                // WriteFpDownLoadOFF retrying.
                isDownLoadOFF = true;

                arrLog = new ArrayList();
                foreach (string keyValue in pointValue.Keys)
                {

                    // The returned values are only logged after Convert16To10; nothing here checks
                    // them, and the flag is already set regardless.
                    arrLog.Add(StationName + "  " + keyValue + " OFF 返回值 " + Function.GetIns().Convert16To10(pointValue[keyValue])); ;
                }
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.WRITE);

                // The WRITE2 entry reuses arrLog, so it also contains the per-address lines just
                // written to WRITE.
                arrLog.Add("配方下载确认信号(或复归) OFF ");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.WRITE2);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }




        /// <summary>
        /// 数据上传PLC交握OFF ON
        /// </summary>
        /// <param name="DeviceValue"></param>
        private void RMMUploadSignal_Handshake_DeviceChange(Dictionary<string, string> DeviceValue)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PLC上传资料有改变");
                foreach (string keyValue in DeviceValue.Keys)
                {
                    arrLog.Add(StationName + "  " + keyValue + " " + DeviceValue[keyValue]);
                }
                // The upload handshake starts only when every reported value is "0"; a change
                // where any point is non-zero is only logged. An empty dictionary also passes,
                // because zero matches equal a count of zero.
                var x = DeviceValue.Where(n => n.Value == "0");
                if (x.Count() == DeviceValue.Count)
                {

                    // In manual mode the method returns here, so for an all-zero change even the
                    // WRITE log at the end is skipped.
                    if (runningType == RunningType.Manual)
                        return;

                    arrLog.Add("上传信号 ON ");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.WRITE2);

                    // WriteFpUpLoadON blocks this handler for up to about 3 seconds while it waits
                    // for confirmation.
                    WriteFpUpLoadON();
                }
                // Written for every change except the manual all-zero case. In the automatic
                // all-zero case, the same lines also went to WRITE2 above.
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.WRITE);

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 写入数据上传开启
        /// </summary>
        private void WriteFpUpLoadON()
        {
            try
            {
                // Cleared so that only the confirmation of this write, handled in
                // FpUpLoadON_WriteMixedDataComplete, ends the wait.
                isFpUpLoadON = false;

                // Looks up the Interaction devices "INUpLoad" and "UpLoadComplete" and writes "1"
                // to both in one two-row write. A missing entry throws, and the exception is
                // logged without a retry.
                Device device1 = deviceService.listGroups.Where(g => g.Name == GroupEnumModel.Interaction.ToString()).ToList().FirstOrDefault().listDevices.Where(t => t.Title == "INUpLoad").FirstOrDefault();
                Device device2 = deviceService.listGroups.Where(g => g.Name == GroupEnumModel.Interaction.ToString()).ToList().FirstOrDefault().listDevices.Where(t => t.Title == "UpLoadComplete").FirstOrDefault();


                ((FatekProtocolYH)FpUpLoadON).WriteMixedData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.Write, new string[2, 2]{{device1.IO_Address, "1"}, 
                                         {device2.IO_Address, "1"}});

                // Bounded wait of 30 checks at 100 ms each.
                using (Task t = new Task(() =>
                {
                    int run = 0;
                    while (run * 100 < 3000)
                    {
                        if (isFpUpLoadON)
                        {
                            break;
                        }
                        Thread.Sleep(100);
                        run++;
                    }
                }))
                {
                    t.Start();
                    t.Wait();
                }

                // If the write is not confirmed within about 3 seconds, the lookup and the write
                // run again on a BackgroundWorker, again with a null completion handler.
                if (!isFpUpLoadON)
                {
                    RunWorkerCompletedEventHandler runw = null;
                    using (BackgroundWorker bgworker = new BackgroundWorker())
                    {
                        bgworker.DoWork += (object send, DoWorkEventArgs args) =>
                        {
                            WriteFpUpLoadON();
                        };
                        bgworker.RunWorkerCompleted += runw;
                        bgworker.RunWorkerAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// 写入数据上传开启 完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        private void FpUpLoadON_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {

            try
            {
                // Setting the flag ends the wait in WriteFpUpLoadON and prevents another retry.
                isFpUpLoadON = true;

                // Weighing data is requested as soon as the confirmation arrives, so the
                // "开始获取上传资料" line below is logged only after GetWeighingData has returned.
                GetWeighingData();

                arrLog = new ArrayList();
                foreach (string keyValue in pointValue.Keys)
                {
                    arrLog.Add(StationName + "  " + keyValue + "  ON 返回值   " + Function.GetIns().Convert16To10(pointValue[keyValue]));
                }
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.WRITE);
                // Appended to the same arrLog, so WRITE2 also receives the reply lines.
                arrLog.Add("开始获取上传资料");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.WRITE2);


            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }


        /// <summary>
        /// 数据上传信号OFF
        /// </summary>
        private void UploadDeviceRun()
        {
            try
            {
                // Works like DownloadDeviceRun, but for the upload handshake; when RNUploadDevice
                // is null, nothing happens.
                if (this.RNUploadDevice != null)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("数据上传PLC 交握OFF");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.WRITE2);

                    this.RNUploadDevice.DeviceAction();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// Runs once the upload device action reports completion, logs, and continues with
        /// WriteFpUpLoadOFF; the string argument is unused.
        /// </summary>
        private void RNUploadDevice_DeviceActionComplete(string ActionEventArgs)
        {
            try
            {


                arrLog = new ArrayList();
                arrLog.Add("数据上传 PLC 交握OFF Complete");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.WRITE2);

                WriteFpUpLoadOFF();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

    }
}
