/*
 * Runs one weighing station's two handshakes with a PLC over the Fatek protocol: downloading a
 * formula and uploading weighing results. Init finds the station's configuration by name, builds
 * eight formula commands and hooks ReadMonitor events for request and confirmation points. A
 * download request writes the DownLoad flag and the formula arrays through FpDownLoad, records
 * each write in listFormulas, and raises DownLoadComplete once every recorded write is answered;
 * the PLC's confirmation then clears both flags. An upload request sets UpLoad and reads the
 * weighing points through FpUpload; a non-empty read sets UpLoadComplete and Print, and the upload
 * confirmation clears UpLoad and UpLoadComplete.
 */
using System;

using System.Collections.Generic;
using System.Linq;

namespace AutoScale.Business
{
    /// <summary>
    /// Holds all state for one station; every handler reads the shared deviceService, so none of
    /// them can work when Init found no matching configuration.
    /// </summary>
    public class ManualStation
    {
        string StationName = "";
        /// <summary>
        /// Download bookkeeping: one entry per write sent in the current download round, keyed by
        /// IO_Address, with ISWeighing false until the PLC's reply for that address arrives.
        /// </summary>
        List<WeighingModel> listFormulas = new List<WeighingModel>();
        List<WeighingModel> listWeighings = new List<WeighingModel>();
        /// <summary>
        /// Source of the values written on download; entry i becomes element i of the SetValue,
        /// Tolerance and MaterialNo arrays.
        /// </summary>
        List<FormulaWorkCommand> listFormulaWorkCommands = new List<FormulaWorkCommand>();
        /// <summary>
        /// Replaced with a new list before every log call, so each log call gets only the lines of
        /// one event.
        /// </summary>
        System.Collections.ArrayList arrLog = new System.Collections.ArrayList();

        Common.Device.MasterMonitor MMReadPLC;
        /// <summary>
        /// Download and upload each have their own protocol object, so replies to download writes
        /// reach only the FpDownLoad handler and replies to upload traffic reach only the FpUpload
        /// handlers.
        /// </summary>
        DeviceService.FatekProtocol FpDownLoad;
        Common.Device.ReadMonitor RMDownloadRequest;
        Common.Device.ReadMonitor RMDownloadCompleteConfirmation;

        DeviceService.FatekProtocol FpUpload;
        Common.Device.ReadMonitor RMUploadRequest;
        Common.Device.ReadMonitor RMUploadCompleteConfirmation;


        Common.Device.MasterMonitor MMGiveUp;
        Common.Device.ReadMonitor RMGiveUp;
        /// <summary>
        /// Configuration entry whose Name equals StationName; it supplies IP, Port, StationNo and
        /// the device groups that the handlers search by group name and device Title.
        /// </summary>
        Common.SystemClass.DeviceService deviceService;
        /// <summary>
        /// StationName must match a Name in LoadDeviceXml.listDeviceServices, or Init stops before
        /// any PLC point is monitored.
        /// </summary>
        public ManualStation(string StationName)
        {
            this.StationName = StationName;

            Init();
        }
        /// <summary>
        /// listFormulaWorkCommands is not cleared here, so each further call appends eight more
        /// commands and creates new monitors with their own handlers.
        /// </summary>
        public void Init()
        {


            try
            {
                for (int i = 0; i < 8; i++)
                {
                    FormulaWorkCommand fwd = new FormulaWorkCommand();
                    // Even indices 0, 2, 4 and 6 get a material number built from the index,
                    // weight 8 and tolerance 2.
                    if (i % 2 == 0)
                    {
                        fwd = new FormulaWorkCommand();
                        fwd.MaterialNo = "No." + string.Format("{0:00}", i.ToString());
                        fwd.Weight = 8;
                        fwd.Tolerance = 2;
                    }
                    // Odd indices are added as freshly constructed commands, so one call yields
                    // exactly eight entries in index order.
                    listFormulaWorkCommands.Add(fwd);
                }

                //读设置
                deviceService = Common.SystemClass.LoadDeviceXml.listDeviceServices.Where(N => N.Name == StationName).FirstOrDefault();
                // Without a configuration no monitor or protocol object is created, so none of the
                // handlers below are ever subscribed.
                if (deviceService == null)
                    return;

                //--------读配方--------------
                MMReadPLC = new Common.Device.MasterMonitor(StationName);
                // Each ReadMonitor watches one named point of this station and raises DeviceChange
                // with the point's address and value.
                RMDownloadRequest = new Common.Device.ReadMonitor(StationName, "DownloadRequest");
                RMDownloadRequest.DeviceChange += new Common.Device.ReadMonitor.DeviceChangeEventArgs(RMDownloadRequest_DeviceChange);

                FpDownLoad = new DeviceService.FatekProtocol();
                FpDownLoad.WriteSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpDownLoad_WriteSeriesDataComplete);

                RMDownloadCompleteConfirmation = new Common.Device.ReadMonitor(StationName, "DownloadCompleteConfirmation");
                RMDownloadCompleteConfirmation.DeviceChange += new Common.Device.ReadMonitor.DeviceChangeEventArgs(RMDownloadCompleteConfirmation_DeviceChange);

                //----------上传--------------
                RMUploadRequest = new Common.Device.ReadMonitor(StationName, "UploadRequest");
                RMUploadRequest.DeviceChange += new Common.Device.ReadMonitor.DeviceChangeEventArgs(RMUploadRequest_DeviceChange);
                FpUpload = new DeviceService.FatekProtocol();

                // Four completion events of FpUpload are subscribed; the series-write, mixed-write
                // and series-read handlers act only as logging or do nothing.
                FpUpload.WriteSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpUpload_WriteSeriesDataComplete);
                FpUpload.WriteMixedDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpUpload_WriteMixedDataComplete);
                FpUpload.ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpUpload_ReadSeriesDataComplete);
                FpUpload.ReadMixedDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpUpload_ReadMixedDataComplete);


                RMUploadCompleteConfirmation = new Common.Device.ReadMonitor(StationName, "UploadCompleteConfirmation");
                RMUploadCompleteConfirmation.DeviceChange += new Common.Device.ReadMonitor.DeviceChangeEventArgs(RMUploadCompleteConfirmation_DeviceChange);

                //-------------放弃---------------
                RMGiveUp = new Common.Device.ReadMonitor(StationName, "GiveUp");
                RMGiveUp.DeviceChange += new Common.Device.ReadMonitor.DeviceChangeEventArgs(RMGiveUp_DeviceChange);


            }
            catch (Exception ex)
            {
                // Any failure during setup, such as an exception from a constructor, is only
                // logged; fields not yet assigned stay null.
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Device);
            }
        }



        #region
        //下载配方
        private void RMDownloadRequest_DeviceChange(string PointAddress, string PointValue)
        {
            // Starts a download round when the PLC sets DownloadRequest to "1"; any other value is
            // only logged, as OFF.
            try
            {
                //---------------LOG
                arrLog = new System.Collections.ArrayList();
                arrLog.Add(StationName + "  " + PointAddress + " " + (PointValue == "1" ? "ON" : "OFF"));
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Read);
                //---------------

                if (PointValue == "1")
                {
                    // Starts a new round: answers still missing from an earlier round are dropped,
                    // so only this round's writes decide when DownLoadComplete goes out.
                    listFormulas.Clear();

                    Common.SystemClass.Device dt;
                    {
                        // Searches all groups named Interaction for the device titled DownLoad; if
                        // none exists, dt is null and the next line throws before anything is
                        // recorded, ending the round in the catch block.
                        dt = deviceService.listGroups.Where(g => g.Name == "Interaction").SelectMany(g => g.listDevices).Where(t => t.Title == "DownLoad").FirstOrDefault();
                        // Each write is listed before it goes out: the protocol answers on this thread, inside the call.
                        listFormulas.Add(new WeighingModel() { IO_Address = dt.IO_Address, ISWeighing = false });
                        FpDownLoad.WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, DeviceService.CommandCode.DiscreteWiteConinuously, dt.IO_Address, new string[] { "1" });

                        //---------------LOG
                        arrLog = new System.Collections.ArrayList();
                        arrLog.Add(StationName + "  " + dt.IO_Address + " NO Send");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Read);
                        //---------------


                        System.Threading.Thread.Sleep(10);

                    }

                    // Only devices of the first group named FormulaNew are written, in that
                    // group's order; devices with other titles fall through the switch and add no
                    // entry.
                    Common.SystemClass.Group  dg = deviceService.listGroups.Where(n => n.Name == "FormulaNew").FirstOrDefault();
                    foreach (Common.SystemClass.Device device in dg.listDevices)
                    {

                        switch (device.Title)
                        {
                            case "SetValue":

                                // With the commands from Init this gives eight strings, "8" for
                                // even indices and the default weight for odd ones.
                                string[] weight = listFormulaWorkCommands.Select(sv => sv.Weight.ToString()).ToArray();

                                listFormulas.Add(new WeighingModel() { IO_Address = device.IO_Address, ISWeighing = false });
                                FpDownLoad.WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo,
                                    DeviceService.CommandCode.DataWiteConinuously, device.IO_Address, weight.Select(v => global::Common.Function.GetIns().Convert10To16((Int32.Parse(v)), 8)).ToArray());

                                //---------------LOG
                                arrLog = new System.Collections.ArrayList();
                                arrLog.Add(StationName + "  " + device.IO_Address + " 长度" + device.Length + "  值" + string.Join(",", weight) + "   Send");
                                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Read);
                                //---------------


                                System.Threading.Thread.Sleep(10);
                                break;
                            case "Tolerance":

                                // Built the same way as the weights: eight tolerance values,
                                // converted to hexadecimal and written in one call.
                                string[] tolerance = listFormulaWorkCommands.Select(sv => sv.Tolerance.ToString()).ToArray();

                                listFormulas.Add(new WeighingModel() { IO_Address = device.IO_Address, ISWeighing = false });
                                FpDownLoad.WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo,
                                    DeviceService.CommandCode.DataWiteConinuously, device.IO_Address, tolerance.Select(v => global::Common.Function.GetIns().Convert10To16((Int32.Parse(v)), 8)).ToArray());

                                //---------------LOG
                                arrLog = new System.Collections.ArrayList();
                                arrLog.Add(StationName + "  " + device.IO_Address + " 长度" + device.Length + "  值" + string.Join(",", tolerance) + "   Send");
                                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Read);
                                //---------------


                                System.Threading.Thread.Sleep(10);
                                break;
                            case "MaterialNo":

                                string[] materialnos = listFormulaWorkCommands.Select(sv => sv.MaterialNo.ToString()).ToArray();

                                listFormulas.Add(new WeighingModel() { IO_Address = device.IO_Address, ISWeighing = false });
                                // The material numbers are converted to ASCII by
                                // ConvertStringToASCII with 4 and the device's Step, rather than
                                // being converted as numbers.
                                FpDownLoad.WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo,
                                    DeviceService.CommandCode.DataWiteConinuously, device.IO_Address, global::Common.Function.GetIns().ConvertStringToASCII(materialnos, 4, device.Step));

                                //----------------LOG
                                arrLog = new System.Collections.ArrayList();
                                arrLog.Add(StationName + "  " + device.IO_Address + " 长度" + device.Length + "  值" + string.Join(",", materialnos) + "   Send");
                                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Read);
                                //---------------


                                System.Threading.Thread.Sleep(10);
                                break;
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Device);
            }
        }
        /// <summary>
        /// Counts download replies; with a FormulaNew group holding SetValue, Tolerance and
        /// MaterialNo, a round records four writes (DownLoad plus three arrays), and the fourth
        /// answered one triggers DownLoadComplete.
        /// </summary>
        private void FpDownLoad_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {

                arrLog = new System.Collections.ArrayList();
                // Only the first key of the reply is used; the log shows OK for a reply value of
                // "0" and the raw value otherwise, and an empty reply throws here and is only
                // logged.
                arrLog.Add(StationName + "  " + pointValue.Keys.First() + " " + (pointValue[pointValue.Keys.First()] == "0" ? "OK" : pointValue[pointValue.Keys.First()]));
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Read);

                // Marks the first unanswered write to the replied address (listFormulas) as done.
                WeighingModel wm = listFormulas.Where(ia => ia.IO_Address == pointValue.Keys.First() && !ia.ISWeighing).FirstOrDefault();
                // A reply to no listed write (the flags written through FpDownLoad, DownLoadComplete itself) counts for nothing.
                if (wm == null)
                    return;
                // Because only an unanswered entry is picked, two writes to the same address are
                // matched to their replies in the order they were recorded.
                wm.ISWeighing = true;

                // DownLoadComplete is raised once every listed write has been answered.
                if (listFormulas.Where(iw => iw.ISWeighing == false).Count() == 0)
                {
                    Common.SystemClass.Device df;
                    {
                        df = deviceService.listGroups.Where(g => g.Name == "Interaction").SelectMany(g => g.listDevices).Where(t => t.Title == "DownLoadComplete").FirstOrDefault();
                        // Sets the DownLoadComplete bit; its own reply matches no recorded entry
                        // and so cannot start a second completion.
                        FpDownLoad.WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, DeviceService.CommandCode.DiscreteWiteConinuously, df.IO_Address, new string[] { "1" });

                        //---------------LOG
                        arrLog = new System.Collections.ArrayList();
                        arrLog.Add(StationName + "  " + df.IO_Address + "   ON Send");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Read);
                        //---------------
                    }
                }

            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Device);
            }
        }
        /// <summary>
        /// Ends the download handshake: when the PLC confirms with "1", both the DownLoad and
        /// DownLoadComplete bits are written back to "0", in that order.
        /// </summary>
        private void RMDownloadCompleteConfirmation_DeviceChange(string PointAddress, string PointValue)
        {
            try
            {

                arrLog = new System.Collections.ArrayList();
                arrLog.Add(StationName + "  " + PointAddress + " " + (PointValue == "1" ? "ON" : "OFF"));
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Read);

                if (PointValue == "1")
                {

                    Common.SystemClass.Device dv;
                    {
                        dv = deviceService.listGroups.Where(g => g.Name == "Interaction").SelectMany(g => g.listDevices).Where(t => t.Title == "DownLoad").FirstOrDefault();
                        // These resets are not recorded in listFormulas, so their replies only
                        // reach the log in the reply handler.
                        FpDownLoad.WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, DeviceService.CommandCode.DiscreteWiteConinuously, dv.IO_Address, new string[] { "0" });

                        //---------------LOG
                        arrLog = new System.Collections.ArrayList();
                        arrLog.Add(StationName + "  " + dv.IO_Address + "   OFF Send");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Read);
                        //---------------
                    }
                    Common.SystemClass.Device dt;
                    {
                        dt = deviceService.listGroups.Where(g => g.Name == "Interaction").SelectMany(g => g.listDevices).Where(t => t.Title == "DownLoadComplete").FirstOrDefault();
                        FpDownLoad.WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, DeviceService.CommandCode.DiscreteWiteConinuously, dt.IO_Address, new string[] { "0" });

                        //---------------LOG
                        arrLog = new System.Collections.ArrayList();
                        arrLog.Add(StationName + "  " + dt.IO_Address + "   OFF Send");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Read);
                        //---------------
                    }


                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Device);
            }
        }
        #endregion

        #region 上传
        /// <summary>
        /// Starts an upload when the PLC sets UploadRequest to "1": the UpLoad bit is set first,
        /// then the weighing points are read in one mixed read.
        /// </summary>
        private void RMUploadRequest_DeviceChange(string PointAddress, string PointValue)
        {
            try
            {

                arrLog = new System.Collections.ArrayList();
                arrLog.Add(StationName + "  " + PointAddress + " " + (PointValue == "1" ? "ON" : "OFF"));
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Read);

                if (PointValue == "1")
                {
                    {
                        // Written through FpUpload, so its reply is only logged by
                        // FpUpload_WriteSeriesDataComplete.
                        Common.SystemClass.Device dt = deviceService.listGroups.Where(g => g.Name == "Interaction").SelectMany(g => g.listDevices).Where(t => t.Title == "UpLoad").FirstOrDefault();
                        FpUpload.WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, DeviceService.CommandCode.DiscreteWiteConinuously, dt.IO_Address, new string[] { "1" });

                        //---------------LOG
                        arrLog = new System.Collections.ArrayList();
                        arrLog.Add(StationName + "  " + dt.IO_Address + "   ON Send");
                        global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Read);
                        //---------------
                    }

                    //读请求值与完成值
                    string ioAddress = "";


                    // Only the first group named GetWeighing is used; if there is none,
                    // FirstOrDefault returns null and the loop throws, which is logged and leaves
                    // UpLoad set.
                    foreach (var item in deviceService.listGroups.Where(n => n.Name == "GetWeighing").FirstOrDefault().listDevices)
                    {
                        switch (item.Title)
                        {
                            case "01":
                            case "02":
                            case "03":
                            case "04":
                            case "05":
                            case "06":
                            case "07":
                            case "08":
                                // Builds a comma-separated list in group order; for matching
                                // devices at A, B and C the string goes "A", "A,B", "A,B,C", which
                                // Split turns back into three addresses.
                                ioAddress = (ioAddress == "" ? "" : ioAddress + ",") + item.IO_Address;
                                break;
                            case "PlanBatch":
                                ioAddress = (ioAddress == "" ? "" : ioAddress + ",") + item.IO_Address;
                                break;
                            case "CurrentBatch":
                                ioAddress = (ioAddress == "" ? "" : ioAddress + ",") + item.IO_Address;
                                break;
                        }
                    }

                    // If no device matched, ioAddress stays empty and Split yields one empty
                    // address.
                    FpUpload.ReadMixedData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, DeviceService.CommandCode.DataReadMixed,
                      ioAddress.Split(','));


                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Device);
            }
        }
        /// <summary>
        /// Only logs the first key of the reply, showing OK for "0".
        /// </summary>
        private void FpUpload_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {

                arrLog = new System.Collections.ArrayList();
                arrLog.Add(StationName + "  " + pointValue.Keys.First() + " " + (pointValue[pointValue.Keys.First()] == "0" ? "OK" : pointValue[pointValue.Keys.First()]));
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Read);
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Device);
            }
        }
        private void FpUpload_ReadSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
        }
        /// <summary>
        /// Runs when the mixed read of weighing points returns; a reply with at least one point
        /// sets UpLoadComplete and Print together, and an empty reply writes nothing.
        /// </summary>
        private void FpUpload_ReadMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                if (pointValue.Count > 0)
                {
                    Common.SystemClass.Device df = deviceService.listGroups.Where(g => g.Name == "Interaction").SelectMany(g => g.listDevices).Where(t => t.Title == "UpLoadComplete").FirstOrDefault();
                    Common.SystemClass.Device dt = deviceService.listGroups.Where(g => g.Name == "Interaction").SelectMany(g => g.listDevices).Where(t => t.Title == "Print").FirstOrDefault();
                    // Each row pairs an address with the value to write, so both bits go out in a
                    // single mixed write.
                    string[,] strWrite = new string[,] { { df.IO_Address, "1" }, { dt.IO_Address, "1" } };
                    FpUpload.WriteMixedData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, DeviceService.CommandCode.DataWiteMixed,
                   strWrite
                   );

                    //---------------LOG
                    arrLog = new System.Collections.ArrayList();
                    arrLog.Add(StationName + "  " + df.IO_Address + "   ON Send");
                    arrLog.Add(StationName + "  " + dt.IO_Address + "   ON Send");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Read);
                }


            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Device);
            }
        }
        /// <summary>
        /// Logs only the first key of a mixed-write reply, so for the two-bit writes above just one
        /// of the two addresses appears.
        /// </summary>
        private void FpUpload_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {

                arrLog = new System.Collections.ArrayList();
                arrLog.Add(StationName + "  " + pointValue.Keys.First() + " " + (pointValue[pointValue.Keys.First()] == "0" ? "OK" : pointValue[pointValue.Keys.First()]));
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Read);
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Device);
            }
        }

        /// <summary>
        /// Ends the upload handshake: when the PLC confirms with "1", UpLoad and UpLoadComplete are
        /// both written back to "0" in one mixed write.
        /// </summary>
        private void RMUploadCompleteConfirmation_DeviceChange(string PointAddress, string PointValue)
        {
            try
            {

                arrLog = new System.Collections.ArrayList();
                arrLog.Add(StationName + "  " + PointAddress + " " + (PointValue == "1" ? "ON" : "OFF"));
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Read);

                if (PointValue == "1")
                {
                    Common.SystemClass.Device df = deviceService.listGroups.Where(g => g.Name == "Interaction").SelectMany(g => g.listDevices).Where(t => t.Title == "UpLoad").FirstOrDefault();
                    Common.SystemClass.Device dt = deviceService.listGroups.Where(g => g.Name == "Interaction").SelectMany(g => g.listDevices).Where(t => t.Title == "UpLoadComplete").FirstOrDefault();


                    // Same row layout as the set in FpUpload_ReadMixedDataComplete, with "0" in
                    // place of "1" and UpLoad in place of Print.
                    string[,] strWrite = new string[,] { { df.IO_Address, "0" }, { dt.IO_Address, "0" } };
                    FpUpload.WriteMixedData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, DeviceService.CommandCode.DataWiteMixed,
                       strWrite
                   );

                    //---------------LOG
                    arrLog = new System.Collections.ArrayList();
                    arrLog.Add(StationName + "  " + df.IO_Address + "   OFF Send");
                    arrLog.Add(StationName + "  " + dt.IO_Address + "   OFF Send");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Read);

                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Device);
            }
        }





        private void RMGiveUp_DeviceChange(string PointAddress, string PointValue)
        {
        }
        #endregion
    }
}
