/*
 * Feeds PLC values into the Modbus register tables held in RealTimeValueClass and serves them
 * through an mbtServer started by the constructor. Values arrive by two paths. One is a Fatek
 * scan: StartScan0 starts a pass, ReadPLC requests the group at the shared cursor iFlag, and the
 * completion handler writes the results, moves the cursor on and requests the next group. The
 * other is DataChangeEventHandler, which matches pushed items by client handle. SetBucketQty and
 * blWO_ListChanged write input-register entries chosen by title. Dispose clears isRun and releases
 * the server, protocol and thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Data;
using System.ComponentModel;
using System.Threading;

using DeviceService;
using Common;
using DeviceServiceEx;
using DeviceServiceEx.Device;

using ModbusTCP.DTC;

namespace ModbusInterface
{
    /// <summary>
    /// 設備服務驅動
    /// </summary>
    public class ModbusTcpInf:IDisposable
    {
        private DeviceServiceModel dsm;     //連結參數物件
        /// <summary>
        /// Reused by SetBucketQty to hold the entry it last looked up.
        /// </summary>
        private IOModel iom;                //點參數物件
        private FatekProtocol fpScan;       //Fatek UDP/TCP 掃瞄方式
        private Thread ScanThread;          //SampTCP/UDP掃瞄方式   

        private string xmlFilePath = string.Empty;
        private XmlDocument xd = new XmlDocument();

        //Modbus相關物件
        private mbtServer ms;               //Modbus monitor
        
        //DeviceServiceEx
        private IOPCServer IOPCServer;
        private Channel<Group<Item>> IDeviceChannel;
        /// <summary>
        /// DataChangeEventHandler searches this list by ClientHandle to find the point definition
        /// for each pushed item.
        /// </summary>
        private List<DeviceModel> ltDM;
        
        //是否在執行
        private bool isRun = true;

        //目前讀取的群組編號  
        private int iFlag = 0;

        /// <summary>
        /// Raised through CustomFunCodeRefreshWO whenever the mbtServer signals a work-order
        /// refresh.
        /// </summary>
        public delegate void CustomFunCodeRefreshWOArgs();
        public event CustomFunCodeRefreshWOArgs CustomFunCodeRefreshWOEvent;


        /// <summary>
        /// blWO_ListChanged reads entries 0 to 3 as work order, formula code, plan batch and actual
        /// batch, so it needs at least four entries.
        /// </summary>
        public BindingList<string> blWO = new BindingList<string>();

        #region ModbusTcpInf
        /// <summary>
        /// The handler is attached before RunSocketServer, so refresh signals raised once the
        /// server is running are forwarded; any failure reaches the caller unchanged.
        /// </summary>
        public ModbusTcpInf(int CommType, string DeviceServiceName)
        {
            try
            {
                ms = new mbtServer();
                ms.CustomFunCodeRefreshWOEvent += new mbtServer.ParamEventArgs3(CustomFunCodeRefreshWO);
                ms.RunSocketServer();
            }
            catch
            {
                throw;
            }
        }
        #endregion ModbusTcpInf


        /// <summary>
        /// Spreads the work-order and formula-code text over the entries titled WorkOrder and
        /// FormulaCode, two characters per entry in list order. It then parses the plan and actual
        /// batch counts into the entries with those titles, which must exist.
        /// </summary>
        private void blWO_ListChanged(object sender, ListChangedEventArgs e)
        {
            try
            {
                List<IOModel> lt = RealTimeValueClass.blInputReg.Where(o => o.Title == "WorkOrder").ToList();
                string s = blWO[0];
                foreach (IOModel m in lt)
                {
                    // Once the text is used up, the remaining entries keep their old values, and
                    // text beyond the last entry is dropped.
                    if (s.Length == 0) break;
                    // For example, "AB123" gives "AB", "12" and "3"; a single leftover character
                    // is stored alone.
                    if (s.Length > 1)
                    {
                        m.StringValue = s.Substring(0, 2);
                        s = s.Substring(2);
                    }
                    else
                    {
                        m.StringValue = s;
                        s = string.Empty;
                    }
                }
        
                lt = RealTimeValueClass.blInputReg.Where(o => o.Title == "FormulaCode").ToList();
                s = blWO[1];
                foreach (IOModel m in lt)
                {
                    if (s.Length == 0) break;
                    if (s.Length > 1)
                    {
                        m.StringValue = s.Substring(0, 2);
                        s = s.Substring(2);
                    }
                    else
                    {
                        m.StringValue = s;
                        s = string.Empty;
                    }
                }

                IOModel m3 = RealTimeValueClass.blInputReg.Where(o => o.Title == "PlanBatch").FirstOrDefault();
                // Int16.Parse throws on non-numeric text or on values outside -32768..32767, and
                // the catch rethrows that error.
                m3.Int16Value= Int16.Parse(blWO[2]);

                IOModel m4 = RealTimeValueClass.blInputReg.Where(o => o.Title == "ActualBatch").FirstOrDefault();
                m4.Int16Value = Int16.Parse(blWO[3]);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 設定料桶數量
        /// </summary>
        /// <param name="BucketNo">料桶編號</param>
        /// <param name="BucketQty">料桶數量</param>
        public void SetBucketQty(int BucketNo, int BucketQty)
        {
            try
            {
                // Bucket 3 gives "TankStock03"; PadLeft only pads, so bucket 123 gives
                // "TankStock123".
                string s = string.Format("TankStock{0}", BucketNo.ToString().PadLeft(2, '0'));
                iom = RealTimeValueClass.blInputReg.Where(o => o.Title == s).FirstOrDefault();
                // An unknown bucket number is ignored without error.
                if (iom != null) iom.IntValue = BucketQty;
            }
            catch
            {
                throw;
            }
        }
     
        /// <summary>
        /// DeviceServiceEx回傳的即時值事件
        /// </summary>
        /// <param name="subscriptionHandle"></param>
        /// <param name="requestHandle"></param>
        /// <param name="values"></param>
        private void DataChangeEventHandler(object subscriptionHandle, object requestHandle, Item[] values)
        {
            // Each item is looked up in ltDM by client handle. The function code then picks the
            // table, and the entry is found by Title equal to the handle. Errors are logged and
            // not rethrown, so a failure ends processing of the rest of the batch.
            try
            {
                if (values != null)
                {
                    foreach (Item item in values)
                    {
                        DeviceModel d = ltDM.Where(o => o.ClientHandle == item.ClientHandle.ToString()).FirstOrDefault();
                        if (d != null)
                        {
                            switch (d.FunctionCode)
                            {
                                case "01":  // PLC M輸出
                                    IOModel x = RealTimeValueClass.blCoilStatus.Where(o => o.Title == item.ClientHandle.ToString()).FirstOrDefault();
                                    if (x != null) x.BitValue = item.BooleanValue;
                                    break;
                                case "02":  // PLC X
                                    IOModel x1 = RealTimeValueClass.blInputStatus.Where(o => o.Title == item.ClientHandle.ToString()).FirstOrDefault();
                                    if (x1 != null) x1.BitValue = item.BooleanValue;
                                    break;
                                case "03":  // PLC D輸出
                                    IOModel x2 = RealTimeValueClass.blHoldingReg.Where(o => o.Title == item.ClientHandle.ToString()).FirstOrDefault();
                                    if (x2 != null)
                                    {
                                        switch (d.DataType)
                                        {
                                            case "REAL":
                                                // DecimalValue 1234 with DecimalDigit 2 gives 12.34.
                                                x2.FloatValue = (float)((double)item.DecimalValue / Math.Pow(10, item.DecimalDigit));
                                                break;
                                            case "INT":
                                                // In C#'s default unchecked context, the cast keeps
                                                // only the low 16 bits.
                                                x2.Int16Value = (Int16)item.DecimalValue;
                                                break;
                                            case "DINT":
                                                x2.IntValue = item.DecimalValue;
                                                break;
                                        }
                                    }
                                    break;
                                case "04":  // PLC D輸入
                                    IOModel x3 = RealTimeValueClass.blInputReg.Where(o => o.Title == item.ClientHandle.ToString()).FirstOrDefault();
                                    if (x3 != null)
                                    {
                                        switch (d.DataType)
                                        {
                                            case "REAL":
                                                x3.FloatValue = (float)((double)item.DecimalValue / Math.Pow(10, item.DecimalDigit));
                                                break;
                                            case "INT":
                                                x3.Int16Value = (Int16)item.DecimalValue;
                                                break;
                                            case "DINT":
                                                x3.IntValue = item.DecimalValue;
                                                break;
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Message);
            }
        }

        #region PLC即時值讀取掃瞄常式-IOType=M或IOType=D Scan
        /// <summary>
        /// Attaches the completion handler and then polls once a second. A pass starts only when
        /// iFlag is 0; later groups are requested from the completion handler. The loop ends when
        /// isRun is cleared, the group list is empty, or an exception is logged.
        /// </summary>
        private void StartScan0()
        {
            try
            {
                fpScan = new FatekProtocol();
                fpScan.ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(fpScan_ReadSeriesDataComplete);
                while (isRun)
                {
                    // With no groups there is nothing to read, so the loop exits.
                    if (dsm.ListDeviceGroup.Count <= 0) break;
                    // A nonzero cursor means a pass is still chaining through groups, so no new
                    // read is started.
                    if(iFlag==0) ReadPLC();
                        Thread.Sleep(1000);
                    
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Message);
            }
        }

        /// <summary>
        /// Requests the group at iFlag. When the cursor has passed the last group, it is reset to 0
        /// and nothing is read, which ends the pass until StartScan0's next tick.
        /// </summary>
        private void ReadPLC()
        {
            try
            {
                if (iFlag >= dsm.ListDeviceGroup.Count)
                {
                    iFlag = 0;
                    return;
                }

                // IOType "M" selects the M-series command; every other value selects the D-series
                // command.
                if (dsm.ListDeviceGroup[iFlag].IOType == "M")
                {
                    fpScan.ReadSeriesData(dsm.IP, int.Parse(dsm.Port), dsm.StationNo, CommandCode.ReadMSeriesData, dsm.ListDeviceGroup[iFlag].IO_Address, dsm.ListDeviceGroup[iFlag].Length);
                }
                else
                {
                    fpScan.ReadSeriesData(dsm.IP, int.Parse(dsm.Port), dsm.StationNo, CommandCode.ReadDSeriesData, dsm.ListDeviceGroup[iFlag].IO_Address, dsm.ListDeviceGroup[iFlag].Length);
                }
             }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Message);
            }

           
        }

        //讀值結果事件
        void fpScan_ReadSeriesDataComplete(object sender,Dictionary<string,string> pointValue)
        {
            // Keys are PLC IO addresses from the group at iFlag and values are their text
            // readings. Each key is matched to a point in that group, and the table entry whose
            // IOAddress equals the point's ModbusAddress is updated.
            try
            {
                if (pointValue.Count > 0)
                {
                    foreach (var kvp in pointValue)
                    {
                        DeviceModel dm = dsm.ListDeviceGroup[iFlag].ListDevice.Where(o => o.IO_Address == kvp.Key).FirstOrDefault();
                        if (dm != null)
                        {
                            switch (dm.FunctionCode)
                            {
                                case "01":  // PLC M輸出
                                    IOModel m = RealTimeValueClass.blCoilStatus.Where(o => o.IOAddress == dm.ModbusAddress).FirstOrDefault();
                                    if (m != null)
                                        m.BitValue = kvp.Value == "1";
                                    break;
                                case "02":  // PLC X輸入
                                    IOModel m1 = RealTimeValueClass.blInputStatus.Where(o => o.IOAddress == dm.ModbusAddress).FirstOrDefault();
                                    if (m1 != null)
                                        m1.BitValue = kvp.Value == "1";
                                    break;
                                case "03":  // PLC D輸出
                                    IOModel m2 = RealTimeValueClass.blHoldingReg.Where(o => o.IOAddress == dm.ModbusAddress).FirstOrDefault();
                                    if (m2 != null)
                                    {
                                        switch (dm.DataType)
                                        {
                                            case "REAL":
                                                // The converted integer is divided by 10 to the
                                                // power Decimals, so 1234 with Decimals 1 becomes
                                                // 123.4.
                                                m2.FloatValue = (float)((double)FunctionHelper.GetIns().Convert16To10(kvp.Value, true) / Math.Pow(10, dm.Decimals));
                                                break;
                                            case "INT":
                                                m2.Int16Value = (Int16)FunctionHelper.GetIns().Convert16To10(kvp.Value,true);
                                                break;
                                            case "DINT":
                                                m2.IntValue = FunctionHelper.GetIns().Convert16To10(kvp.Value, true);
                                                break;
                                        }
                                    }
                                    break;
                                case "04":  // PLC D輸入
                                    IOModel m3 = RealTimeValueClass.blInputReg.Where(o => o.IOAddress == dm.ModbusAddress).FirstOrDefault();
                                    if (m3 != null)
                                    {
                                        switch (dm.DataType)
                                        {
                                            case "REAL":
                                                m3.FloatValue = (float)((double)FunctionHelper.GetIns().Convert16To10(kvp.Value, true) / Math.Pow(10, dm.Decimals));
                                                break;
                                            case "INT":
                                                m3.Int16Value = (Int16)FunctionHelper.GetIns().Convert16To10(kvp.Value,true);
                                                break;
                                            case "DINT":
                                                m3.IntValue = FunctionHelper.GetIns().Convert16To10(kvp.Value, true);
                                                break;
                                        }
                                    }
                                    break;
                            }
                        }

                    }
                }
                //讀完此組,換下一組掃描
                iFlag++;
                // Chains straight into the next group. After the last one, ReadPLC resets the
                // cursor and control returns to StartScan0's loop.
                ReadPLC();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Message);
                // The cursor is also advanced after an error, so one failing group does not stop
                // the rest of the pass.
                iFlag++;
                ReadPLC();
            }
            
        }

        #endregion PLC即時值讀取常式

        /// <summary>
        /// 讀取料桶數量事件
        /// </summary>
        private void CustomFunCodeRefreshWO()
        {
           // Forwards the server's signal to this class's subscribers; with no subscribers nothing
           // happens.
           if(CustomFunCodeRefreshWOEvent!=null) CustomFunCodeRefreshWOEvent();
        }


        #region 解構
        /// <summary>
        /// Set once cleanup has run, so later calls return at once.
        /// </summary>
        private bool _disposed = false;
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Passes false, so the finalizer touches no other managed objects.
        /// </summary>
        ~ModbusTcpInf()
        {
            Dispose(false);
        }
        /// <summary>
        /// Managed resources are released only when called from Dispose, and any exception during
        /// cleanup is swallowed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                if (_disposed)
                    return;
                if (disposing)
                {
                    // Cleared first, so the scan loop ends at its next check.
                    isRun = false;
                    if (ms != null)
                        ms.Dispose();
                    if (fpScan != null)
                        fpScan.Dispose();
                    if (ScanThread != null)
                        ScanThread.Abort();
                }
                _disposed = true;
            }
            catch
            {
            }
        }
        #endregion 解構
    }        

}
