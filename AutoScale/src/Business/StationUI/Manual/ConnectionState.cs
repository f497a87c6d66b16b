/*
 * Polls one station's PLC in a loop on a background thread and publishes whether a loop-back
 * request got an answer. The constructor finds the device service by name in
 * LoadDeviceXml.listDeviceServices. If no service matches, MachineNO is still set but no thread
 * starts, so PLCState keeps its default. The reply callback writes isReply, and the loop reads it
 * right after LoopBack returns, so only a reply reported by then counts for that pass.
 * ConnectionComplete is raised from the polling thread, on the first pass and then only when the
 * state flips.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using AutoScale.Business.Common.SystemClass;
using AutoScale.Business.PropertyUI;
using Common;
using DeviceService;

namespace AutoScale.Business.StationUI.Manual
{
    /// <summary>
    /// 一个站(设备服务名)的 PLC 连线状态: 每 5 秒向其 PLC 送回路测试(永宏 4E), 有回覆即连线;
    /// plcConnectionState.PLCState 随之更新(画面的状态灯绑定它), 状态变化时触发 ConnectionComplete
    /// </summary>
    public class ConnectionState
    {
        public delegate void StateCompleteEventArgs(bool state);
        public event StateCompleteEventArgs ConnectionComplete;

        public ManualParametersNotify plcConnectionState = new ManualParametersNotify();

        /// <summary>
        /// 两次检测的间隔(毫秒)
        /// </summary>
        public static int Interval = 5000;

        Common.SystemClass.DeviceService deviceService;
        FatekProtocol fpLoopBack = new FatekProtocol();
        bool isReply;

        public ConnectionState(string DeviceServiceName)
        {
            plcConnectionState.MachineNO = DeviceServiceName;
            deviceService = LoadDeviceXml.listDeviceServices.Where(d => d.Name == DeviceServiceName).FirstOrDefault();
            if (deviceService == null)
                return;
            // A reply counts as connected only when it carries at least one value. An empty reply
            // reads as disconnected.
            fpLoopBack.LoopBackComplete += (sender, pointValue) => { isReply = pointValue.Count > 0; };
            Thread t = new Thread(() =>
            {
                bool first = true;
                while (true)
                {
                    try
                    {
                        isReply = false;
                        fpLoopBack.LoopBack(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.LoopBack, "ABC");
                        // The first flag forces one update and event on the first pass, even when
                        // the result equals PLCState's initial value.
                        if (first || isReply != plcConnectionState.PLCState)
                        {
                            first = false;
                            plcConnectionState.PLCState = isReply;
                            // Handlers run on the polling thread, not on the UI thread.
                            if (ConnectionComplete != null)
                                ConnectionComplete(isReply);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.Device);
                    }
                    // The sleep also follows a failure, such as a non-numeric Port in int.Parse,
                    // so errors are retried once per interval rather than in a tight loop.
                    Thread.Sleep(Interval);
                }
            });
            // A background thread does not keep the process alive. The loop never exits, so the
            // thread ends with the process.
            t.IsBackground = true;
            t.Start();
        }
    }
}
