/*
 * Drives handshakes with a PLC for switching between auto and manual, resetting the station and
 * starting a recipe download. Each write method clears a confirmation flag, finds its IO address
 * by device title in the "Interaction" group, and sends the write through a Fatek protocol object.
 * It then blocks for up to about 3 seconds, polling the flag every 100 ms; the matching completion
 * handler sets the flag. If the flag stays false, the method runs itself again on a
 * BackgroundWorker, so the write repeats until it is confirmed. A PC reset is a chain: the reset
 * point is forced to 1, the reset runs, the point is forced back to 0 two seconds later, and the
 * state then returns to IDLE.
 */
namespace AutoScale.Business.StationUI.OnLineManual
{
    #region

    using AutoScale.Business.Common;
    using AutoScale.Business.Common.SystemClass;
    using DeviceService;
    using System;
    using System.Collections;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;

    #endregion


    /// <summary>
    /// PC_MS.xaml 的交互逻辑
    /// </summary>
    public partial class MicroScalePCMS : UserControl
    {

        #region 自动手动切换
        /// <summary>
        /// 自动手动切换
        /// </summary>
        /// <param name="strValue"></param>
        private void AutoManualWrite(string[] strValue)
        {
            try
            {
                // The flag is cleared before writing so that a confirmation left over from an
                // earlier write is not counted as confirming this one;
                // FpAutoManual_WriteSeriesDataComplete sets it back to true.
                isAutoManual = false; //设定每次按钮状态监测控制  

                // The "Auto" point is taken from the first group named "Interaction". Its
                // IO_Address is the start of the forcing write, and strValue supplies the values
                // forced there.
                Device deviceAuto = deviceService.listGroups
                  .Where(g => g.Name == "Interaction").ToList()
                 .FirstOrDefault().listDevices
                 .Where(t => t.Title == "Auto").FirstOrDefault();
                ((FatekProtocolYH)FpAutoManual).WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.Forcing_ON_OFF, deviceAuto.IO_Address, strValue);


                //读取确认 
                //实例化Task
                using (Task checkAutoManual = new Task(() =>
                {
                    // 3000 / 100 gives 30 rounds of 100 ms, so the wait lasts at most about 3
                    // seconds. The counter is advanced inside the body, after each sleep.
                    for (int i = 0; i < 3000 / 100;)
                    {
                        // The loop returns as soon as the completion handler has set the flag, so
                        // a quick confirmation ends the wait after a single 100 ms step or less.
                        if (isAutoManual) { return; }
                        System.Threading.Thread.Sleep(100);
                        i++;
                    }
                }))
                {
                    //执行
                    checkAutoManual.Start();
                    //等待任务确认执行完毕
                    checkAutoManual.Wait();
                }
                // When no confirmation arrived within the wait, the whole write is issued again in
                // the background. This call returns without waiting for that retry, and the cycle
                // repeats each time the wait runs out.
                if (!isAutoManual)
                {
                    ////循环监测确认
                    using (BackgroundWorker bgw = new BackgroundWorker())
                    {
                        // The retry passes the same strValue, so the same values are forced again.
                        bgw.DoWork += (object send, DoWorkEventArgs args) => { AutoManualWrite(strValue); };
                        bgw.RunWorkerCompleted += (object send, RunWorkerCompletedEventArgs args) => { };
                        bgw.RunWorkerAsync();
                    }
                }
                else
                { return; }
            }
            catch (Exception e)
            {
                 // Any exception, for example from int.Parse on a non-numeric port, is logged here
                 // and ends this attempt without scheduling a retry.
                 global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.Error);
            }
        }

        /// <summary>
        /// IO设置值变更，响应函数
        /// </summary>
        /// <param name="pointValue"></param>
        private void FpAutoManual_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            // The returned pointValue is not inspected, so any completed write counts as
            // confirmation for AutoManualWrite's polling loop.
            isAutoManual = true;
        }


        /// <summary>
        /// IO变化事件
        /// </summary>
        /// <param name="PointAddress"></param>
        /// <param name="PointValue"></param>
        private void RMPLCRest_DeviceChange(string PointAddress, string PointValue)
        {
        }

        /// <summary>
        /// PLC 复归
        /// </summary>
        private void PLCRestFunction()
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PLC 启动复归");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.StateMachine);

                // The writes that turn the download and upload signals off and set system ready to
                // "0" run as separate tasks that are not awaited. The configuration reload below
                // therefore runs alongside them and can finish first.
                Task FpDownLoadOFF = new Task(() => { WriteFpDownLoadOFF(); });
                FpDownLoadOFF.Start();
                Task FpUpLoadOFF = new Task(() => { WriteFpUpLoadOFF(); });
                FpUpLoadOFF.Start();

                Task SysteReady = new Task(() => { WriteSysteReady("0"); });
                SysteReady.Start();

                //重载配置文件
                LoadDeviceXml.InitDevice();
                UpdateRestWorkOrderNo();
                InitScaleQueue_ChannelNO();

                // Pending work commands are emptied and metering control is returned to its
                // default before UpdateQueue runs, so the queue is refreshed from the cleared
                // state.
                listWorkCommandModels.Clear();
                meteringControl = MeteringControl.MeteringDefault;
                UpdateQueue();
                // Dispatcher.Invoke runs the MState change on the thread that owns btnStart and
                // blocks until it is done. Unlike RestFunction, this reset sets IDLE itself.
                btnStart.Dispatcher.Invoke(new Action(() => { this.MState = StateMachine.IDLE; }));
            }
            catch (Exception e)
            {
                 global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.Error);
            }
        }


        /// <summary>
        /// 复归
        /// </summary>
        private void RestFunction()
        {
            try
            {
                // The steps match PLCRestFunction except that MState is left unchanged here. In
                // the PC reset chain, FpPCUnRest_WriteSeriesDataComplete sets IDLE later, once the
                // reset signal is back off.
                arrLog = new ArrayList();
                arrLog.Add("PC  启动复归");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.StateMachine);

                Task FpDownLoadOFF = new Task(() => { WriteFpDownLoadOFF(); });
                FpDownLoadOFF.Start();
                Task FpUpLoadOFF = new Task(() => { WriteFpUpLoadOFF(); });
                FpUpLoadOFF.Start();

                Task SysteReady = new Task(() => { WriteSysteReady("0"); });
                SysteReady.Start();


                //重载配置文件
                LoadDeviceXml.InitDevice();
                UpdateRestWorkOrderNo();
                InitScaleQueue_ChannelNO();

                listWorkCommandModels.Clear();
                meteringControl = MeteringControl.MeteringDefault;
               UpdateQueue();
             }
            catch (Exception e)
            {
                 global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.Error);

            }
        }

        #region 启动复归ON and OFF
        /// <summary>
        ///  启动复归ON
        /// </summary>
        private void FpPCRestON()
        {
            try
            {
                // RestON is cleared before the write so that only a completion arriving after this
                // write ends the wait below; FpPCRest_WriteSeriesDataComplete sets it.
                RestON = false;//设定每次按钮状态监测控制  

                // The "PCRest" point is forced to "1" here, and PCUnRest later forces the same
                // point to "0".
                Device devPCRest = deviceService.listGroups
                 .Where(g => g.Name == "Interaction").ToList()
                .FirstOrDefault().listDevices
                .Where(t => t.Title == "PCRest").FirstOrDefault();

                ((FatekProtocolYH)FpPCRest).WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.Forcing_ON_OFF, devPCRest.IO_Address, new string[] { "1" });


                //读取确认 
                //实例化Task
                using (Task CommandRest = new Task(() =>
                {
                    // At most 30 polls of 100 ms, so about 3 seconds, before the write is retried.
                    for (int i = 0; i < 3000 / 100;)
                    {
                        if (RestON) { return; }
                        System.Threading.Thread.Sleep(100);
                        i++;
                    }
                }))
                {
                    //执行
                    CommandRest.Start();
                    //等待任务确认执行完毕
                    CommandRest.Wait();
                }

                // An unconfirmed write reruns FpPCRestON in the background, and this repeats on
                // every 3-second timeout until RestON is set.
                if (!RestON)
                {

                    ////循环监测确认
                    using (BackgroundWorker bgw = new BackgroundWorker())
                    {
                        bgw.DoWork += (object send, DoWorkEventArgs args) => { FpPCRestON(); };
                        bgw.RunWorkerCompleted += (object send, RunWorkerCompletedEventArgs args) => { };
                        bgw.RunWorkerAsync();
                    }
                }
                else
                { return; }
            }
            catch (Exception e)
            {
                 global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.Error);
            }


        }
        /// <summary>
        ///  启动复归ON
        /// </summary>
        /// <param name="pointValue"></param>
        private void FpPCRest_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // Setting RestON ends FpPCRestON's polling loop, which stops further retries of
                // the "1" write.
                RestON = true;
                arrLog = new ArrayList();
                arrLog.Add("PC 复归信号 ON");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.StateMachine);

                // Inside this block, the local worker named FpPCRestON hides the method of the
                // same name. The worker carries the rest of the reset chain so that this handler
                // returns at once.
                using (BackgroundWorker FpPCRestON = new BackgroundWorker())
                {
                    FpPCRestON.DoWork += (object send, DoWorkEventArgs args) =>
                    {
                        // The reset runs first, then a 2000 ms pause, and only then is the signal
                        // released. The PCRest point therefore stays at 1 for the length of the
                        // reset plus 2 seconds.
                        RestFunction(); System.Threading.Thread.Sleep(2000);
                        PCUnRest();
                    };
                    FpPCRestON.RunWorkerCompleted += (object send, RunWorkerCompletedEventArgs args) => { };
                    FpPCRestON.RunWorkerAsync();
                }
            }
            catch (Exception e)
            {
                 global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.Error);


            }

        }


        /// <summary>
        /// 启动复归Off
        /// </summary>
        private void PCUnRest()
        {
            try
            {
                // RestOFF is cleared first so that only the completion of this "0" write ends the
                // wait; FpPCUnRest_WriteSeriesDataComplete sets it.
                RestOFF = false;//设定每次按钮状态监测控制  
                // The same PCRest point that FpPCRestON set to 1 is written here, but through
                // FpPCUnRest rather than FpPCRest.
                Device devPCRest = deviceService.listGroups
                .Where(g => g.Name == "Interaction").ToList()
               .FirstOrDefault().listDevices
               .Where(t => t.Title == "PCRest").FirstOrDefault();

                ((FatekProtocolYH)FpPCUnRest).WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.Forcing_ON_OFF, devPCRest.IO_Address, new string[] { "0" });

                //读取确认 
                //实例化Task
                using (Task CommandRest = new Task(() =>
                {
                    // At most 30 polls of 100 ms, so about 3 seconds, before PCUnRest is retried.
                    for (int i = 0; i < 3000 / 100;)
                    {
                        if (RestOFF) { return; }
                        System.Threading.Thread.Sleep(100);
                        i++;
                    }
                }))
                {
                    //执行
                    CommandRest.Start();
                    //等待任务确认执行完毕
                    CommandRest.Wait();
                }
                // An unconfirmed release is written again in the background until RestOFF becomes
                // true.
                if (!RestOFF)
                {
                    ////循环监测确认
                    using (BackgroundWorker bgw = new BackgroundWorker())
                    {
                        bgw.DoWork += (object send, DoWorkEventArgs args) => { PCUnRest(); };
                        bgw.RunWorkerCompleted += (object send, RunWorkerCompletedEventArgs args) => { };
                        bgw.RunWorkerAsync();
                    }
                }
                else
                { return; }
            }
            catch (Exception e)
            {
                 global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.Error);
            }

        }

        /// <summary>
        /// 启动复归OFF
        /// </summary>
        /// <param name="pointValue"></param>
        private void FpPCUnRest_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 复归信号 OFF");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.StateMachine);

                // Setting RestOFF ends PCUnRest's wait. MState returns to IDLE only at this final
                // step of the PC reset chain.
                RestOFF = true;
                this.btnStart.Dispatcher.Invoke(new Action(() => { this.MState = StateMachine.IDLE; }));
            }
            catch (Exception e)
            {
                 global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.Error);

            }

        }



        #endregion
        #endregion

        #region 下载配方
        /// <summary>
        /// Every changed point is logged, and a download starts only when all values equal "0". For
        /// example, {A:"0", B:"0"} gives 2 matches out of 2, so it starts; {A:"0", B:"5"} gives 1
        /// out of 2, so nothing happens. An empty dictionary gives 0 out of 0, which also counts as
        /// all zero.
        /// </summary>
        private void RMMDownloadSignal_Handshake_DeviceChange(Dictionary<string, string> DeviceValue)
        {

            try
            {
                arrLog = new ArrayList();
                foreach (string item in DeviceValue.Keys)
                {
                    arrLog.Add(StationName + "  " + item + " " + DeviceValue[item]);
                }
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Business);

                var  strDeviceValue = DeviceValue.Where(a => a.Value == "0");
                //如果重量为0
                if (strDeviceValue.Count() == DeviceValue.Count)
                {
                    // In manual running mode, an all-zero handshake is logged but no download is
                    // started and MState is not changed.
                    if(runningType == RunningType.Manual){return;}
                    arrLog = new ArrayList();
                    arrLog.Add("开始下载配方");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.StateMachine);
                    WriteFpDownLoadON();
                    // WriteFpDownLoadON blocks for up to about 3 seconds, so RUNNING is set only
                    // after the write is confirmed or a retry has been scheduled.
                    this.btnStart.Dispatcher.Invoke(new Action(() => { this.MState = StateMachine.RUNNING; }));
                }
            }
            catch (Exception e)
            {
                 global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.Error);
            }
        }
        /// <summary>
        /// 写入 下载配方-CodeControl
        /// </summary>
        private void WriteFpDownLoadON()
        {
            try
            {
                isDownLoadON = false;//设定每次按钮状态监测控制
                // Two points are looked up, INDownLoad and DownLoadComplete, and both are set to
                // "1" in a single mixed write. Each row of the two-dimensional array is an address
                // and value pair.
                Device CodeControl = deviceService.listGroups
                 .Where(g => g.Name == "Interaction").ToList()
                .FirstOrDefault().listDevices
                .Where(t => t.Title == "INDownLoad").FirstOrDefault();

                Device DownLoadComplete = deviceService.listGroups
                 .Where(g => g.Name == "Interaction").ToList()
                .FirstOrDefault().listDevices
                .Where(t => t.Title == "DownLoadComplete").FirstOrDefault();

                ((FatekProtocolYH)FpDownLoadON).WriteMixedData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.Mixed_Write, new string[,] { { CodeControl.IO_Address, "1" }, { DownLoadComplete.IO_Address, "1" } });

                //读取确认 
                //实例化Task
                using (Task DownLoadON = new Task(() =>
                {
                    // At most 30 polls of 100 ms, so about 3 seconds, before the mixed write is
                    // sent again.
                    for (int i = 0; i < 3000 / 100;)
                    {
                        if (isDownLoadON) { return; }
                        System.Threading.Thread.Sleep(100);
                        i++;
                    }
                }))
                {
                    //执行
                    DownLoadON.Start();
                    //等待任务确认执行完毕
                    DownLoadON.Wait();
                }

                // A retry writes both points again, because it reruns the whole method.
                if (!isDownLoadON)
                {
                    ////循环监测确认
                    using (BackgroundWorker bgw = new BackgroundWorker())
                    {
                        bgw.DoWork += (object send, DoWorkEventArgs args) => { WriteFpDownLoadON(); };
                        bgw.RunWorkerCompleted += (object send, RunWorkerCompletedEventArgs args) => { };
                        bgw.RunWorkerAsync();
                    }
                }
                else
                { return; }

            }
            catch (Exception e)
            {
                 global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.Error);
            }
        }

        /// <summary>
        /// 开始下载
        /// </summary>
        /// <param name="pointValue"></param>
        private void FpDownLoadON_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // The flag is set before WriteFormulaDetail runs, so WriteFpDownLoadON stops
                // waiting without depending on how long the formula table write takes.
                isDownLoadON = true;
                WriteFormulaDetail();//写入配方表

                arrLog = new ArrayList();
                foreach (string item in pointValue.Keys)
                {
                    // Each returned value is passed through Convert16To10 before it goes into the
                    // log line, together with the station name and point key.
                    arrLog.Add(StationName + "  " + item + "  ON 返回值   " + global::Common.Function.GetIns().Convert16To10(pointValue[item]));
                }

                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Business);

                // arrLog is not recreated here, so it still holds the per-point lines. This
                // message is appended to them, and the StateMachine entry contains both.
                arrLog.Add("开始下载配方信号 ON ");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.StateMachine);
            }
            catch (Exception e)
            {
                 global::Common.Log.GetIns().WriteErrorLog(e, global::Common.Log.LogType.Error);

            }
        }

        #endregion
    }
}
