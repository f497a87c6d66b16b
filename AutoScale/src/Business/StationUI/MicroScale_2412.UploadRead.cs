/*
 * Runs two steps of a PLC exchange for one station over FatekProtocolYH objects: WriteFpUpLoadOFF
 * writes one register and clears two interaction bits, and GetWeighingData reads the weighing
 * addresses. Each method clears a shared flag, sends its request, then blocks while polling that
 * flag every 100 ms for about three seconds. FpUpLoadOFF_WriteMixedDataComplete sets the flag that
 * the write waits on. If a flag is still false after the wait, the method starts itself again on a
 * BackgroundWorker thread, so the request is resent until a reply arrives. Exceptions are logged
 * and not rethrown.
 */
using DeviceService;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using AutoScale.Business.Common.SystemClass;
using System.Threading;
using System.Threading.Tasks;
using AutoScale.Model;
using Common;
using AutoScale.BLL;
using CustomControl;

namespace AutoScale.Business.StationUI
{
    /// <summary>
    /// MicroScale_2412.xaml 的交互逻辑
    /// </summary>
    public partial class MicroScale_2412 : UserControl
    {
        #region 顺控程序炉外
        /// <summary>
        /// 获取上传资料确认信号(或复归) OFF
        /// </summary>
        void WriteFpUpLoadOFF()
        {
            try
            {
                // Cleared before sending, so only a later reply reported by
                // FpUpLoadOFF_WriteMixedDataComplete can end the wait below.
                isFpUpLoadOFF = false;
                #region 写OFF
                // If a group or device title is missing, FirstOrDefault yields null and the
                // dereference throws; the catch logs it and the method ends without a retry.
                Device NextMeasurementFlag = deviceService.listGroups.Where(g => g.Name == "OtherParametersSetting").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "NextMeasurementFlag").FirstOrDefault();
                Device INUpLoad = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "INUpLoad").FirstOrDefault();
                // All three addresses go in one WW write: NextMeasurementFlag gets meteringControl
                // passed through Convert10To16 with width 4, while INUpLoad and UpLoadComplete are
                // set to "0".
                Device UpLoadComplete = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "UpLoadComplete").FirstOrDefault();
                ((FatekProtocolYH)FpUpLoadOFF).WriteMixedData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.WW, new string[,] { 
					{ NextMeasurementFlag.IO_Address, Function.GetIns().Convert10To16(Convert.ToInt32(MicroScale_2412.meteringControl), 4) }, 
					{ INUpLoad.IO_Address, "0" },
					{ UpLoadComplete.IO_Address, "0"} 
				});
                
                #endregion
                #region 等待
                using (Task t = new Task(() =>
                    {
                        // The loop runs for i = 0 to 29, so the flag is checked 30 times, 100 ms
                        // apart, for a timeout of about 3000 ms.
                        for (int i = 0; i * 100 < int.Parse("3000"); i++)
                        {
                            if (isFpUpLoadOFF)
                                return;
                            Thread.Sleep(100);
                        }
                    }))
                {
                    t.Start();
                    // Wait blocks the calling thread for the whole poll, up to about three
                    // seconds.
                    t.Wait();
                }
                #endregion
                #region 超时重发
                // On timeout the whole method runs again on a worker thread, which clears the flag
                // and rewrites the same values. Each retry waits again, so resends repeat about
                // every three seconds until the flag turns true.
                if (!isFpUpLoadOFF)
                {
                    using (BackgroundWorker b = new BackgroundWorker())
                    {
                        b.DoWork += delegate
                        {
                            WriteFpUpLoadOFF();
                        };
                        b.RunWorkerCompleted += (o, ea) =>
                        {
                            b.Dispose();
                        };
                        b.RunWorkerAsync();
                    }
                }
                else
                {
                    return;
                }
                #endregion
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
        /// <summary>
        /// Setting isFpUpLoadOFF here ends the polling loop in WriteFpUpLoadOFF and stops its
        /// retries. Each returned point is then logged with its value passed through Convert16To10.
        /// </summary>
        void FpUpLoadOFF_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                isFpUpLoadOFF = true;
                // arrLog is a shared field and is replaced on each call.
                arrLog = new ArrayList();
                foreach (string key in pointValue.Keys)
                {
                    arrLog.Add(StationName + "  " + key + "  OFF 返回值   " + Function.GetIns().Convert16To10(pointValue[key]));
                }
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.SiXianLog);
                // This line is added after the SiXianLog write, so the FlowLog entry holds the
                // per-point lines followed by this closing line.
                arrLog.Add("获取上传资料确认信号(或复归) OFF ");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.FlowLog);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        } 
        /// <summary>
        /// 获取工作指示
        /// </summary>
        void GetWeighingData()
        {
            try
            {
                // Cleared before the read, so only a reply that arrives after this request can end
                // the wait.
                isWeighingData = false;
                #region 读数据
                // A missing "GetWeighing" group leaves g null, so the loop throws; the catch logs
                // it and no retry happens.
                Group g = deviceService.listGroups.Where(n => n.Name == "GetWeighing").FirstOrDefault();
                string str1 = "";
                // Only devices titled "01" through "24" are used, joined in list order. For
                // example, titles 01 and 02 with addresses A and B give "A,B". With no match, str1
                // stays empty and Split returns one empty entry.
                foreach (var item in g.listDevices)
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
                        case "09":
                        case "10":
                        case "11":
                        case "12":
                        case "13":
                        case "14":
                        case "15":
                        case "16":
                        case "17":
                        case "18":
                        case "19":
                        case "20":
                        case "21":
                        case "22":
                        case "23":
                        case "24":
                            // The comma is added only once str1 already holds an address, so the
                            // string has no leading comma.
                            str1 += (str1 == "" ? "" : ",") + item.IO_Address;
                            break;
                        default:
                            continue;
                    }
                }
                ((FatekProtocolYH)FpUpLoad).ReadMixedData(deviceService.IP, int.Parse(deviceService.Port),
                    deviceService.StationNo, CommandCode.WR, str1.Split(','));
                #endregion
                #region 等待
                using (Task t = new Task(() =>
                {
                    // Same timing as the write: 30 checks, 100 ms apart, about three seconds in
                    // all.
                    for (int i = 0; i * 100 < int.Parse("3000"); i++)
                    {
                        if (isWeighingData)
                            return;
                        Thread.Sleep(100);
                    }
                }))
                {
                    t.Start();
                    t.Wait();
                }
                #endregion
                #region 超时重发
                // If isWeighingData is still false, the read is reissued on a worker thread and
                // repeats until a reply sets the flag.
                if (!isWeighingData)
                {
                    using (BackgroundWorker b = new BackgroundWorker())
                    {
                        b.DoWork += delegate
                        {
                            GetWeighingData();
                        };
                        b.RunWorkerCompleted += (o, ea) =>
                        {
                            b.Dispose();
                        };
                        b.RunWorkerAsync();
                    }
                }
                else
                {
                    return;
                }
                #endregion
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }                   //获取工作指示 调用方法
        #endregion
    }
}
