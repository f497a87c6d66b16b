/*
 * Sets up and drives the PC side of a formula-download handshake with the PLC. InitLoadOPCFormula
 * looks up the "Formula" and "FormulaReceive" groups from the device service and builds a
 * PLCRepuestHandshake on the receive group. It also creates nine FatekProtocol writers that share
 * one completion handler, a Dountdown and a result list. The handshake then runs as a chain of
 * events. When the PLC request comes ON, the PC point is written ON and
 * ePCFormulaHandShakeOnComplete is raised. After an outside caller asks for the request-OFF read,
 * the PC point is written OFF and ePCFormulaHandShakeOffComplete is raised.
 */
using ElmeRen.MicroScale.Business.CustomModel;
using Common;
using DeviceService;
using DeviceService.Device;
using DeviceService.Handshake;
using DeviceService.NetWork.ReceiveEvent;
using DeviceServiceEx;
using DeviceServiceEx.NetWork.ReceiveEvent;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace ElmeRen.MicroScale.Business.CustomScale
{
    internal partial class Scale
    {
        #region 模组下载配方
        /// <summary>
        /// 初始化模组下载配方读取OPC信号信息
        /// </summary>
        private void InitLoadOPCFormula()
        {
            try
            {
                #region 模组下载配方
                // FirstOrDefault leaves FormulaGroupModel null when no group is named exactly
                // "Formula"; the match is case-sensitive string equality.
                FormulaGroupModel = this.deviceService.listGroups.Where(n => n.Name == "Formula").FirstOrDefault();

                DownLoadFormulaReceiveGroup = this.deviceService.listGroups.Where(g => g.Name == "FormulaReceive").FirstOrDefault();

                // The handshake is bound to the receive group together with the device service's
                // IP, port and station number. If DownLoadFormulaReceiveGroup was not found, it is
                // handed null here.
                this.H_DownLoadFormula = new PLCRepuestHandshake(DownLoadFormulaReceiveGroup, "", deviceService.IP, deviceService.Port, deviceService.StationNo);

                // These four subscriptions form the handshake chain. DeviceActionComplete leads to
                // ReceiveONAction, then ReceiveActionStart. GetRequestOFF leads to
                // RequestActionComplete, then ReceiveOFFAction, then ReceiveActionComplete.
                this.H_DownLoadFormula.DeviceActionComplete += new PLCRepuestHandshake.DeviceActionEventArgs(H_DownLoadFormula_DeviceActionComplete);
                this.H_DownLoadFormula.RequestActionComplete += new PLCRepuestHandshake.DeviceActionEventArgs(H_DownLoadFormula_RequestActionComplete);
                this.H_DownLoadFormula.ReceiveActionStart += new PLCRepuestHandshake.DeviceActionEventArgs(H_DownLoadFormula_ReceiveActionStart);
                this.H_DownLoadFormula.ReceiveActionComplete += new PLCRepuestHandshake.DeviceActionEventArgs(H_DownLoadFormula_ReceiveActionComplete);

                // Each of the nine writers is its own FatekProtocol instance, yet all route their
                // WriteMixedDataComplete to the single FpDownLoad_WriteMixedDataComplete handler.
                // That handler gets no hint here of which write finished.
                this.FpDownLoadSetValue = new FatekProtocol();
                this.FpDownLoadSetValue.WriteMixedDataComplete += new PLCRespondHandler(FpDownLoad_WriteMixedDataComplete);

                this.FpDownLoadSpeed2 = new FatekProtocol();
                this.FpDownLoadSpeed2.WriteMixedDataComplete += new PLCRespondHandler(FpDownLoad_WriteMixedDataComplete);

                this.FpDownLoadSpeed3 = new FatekProtocol();
                this.FpDownLoadSpeed3.WriteMixedDataComplete += new PLCRespondHandler(FpDownLoad_WriteMixedDataComplete);

                this.FpDownLoadInch = new FatekProtocol();
                this.FpDownLoadInch.WriteMixedDataComplete +=new PLCRespondHandler(FpDownLoad_WriteMixedDataComplete);

                this.FpDownLoadDrop = new FatekProtocol();
                this.FpDownLoadDrop.WriteMixedDataComplete += new PLCRespondHandler(FpDownLoad_WriteMixedDataComplete);

                this.FpDownLoadOverproof = new FatekProtocol();
                this.FpDownLoadOverproof.WriteMixedDataComplete += new PLCRespondHandler(FpDownLoad_WriteMixedDataComplete);

                this.FpDownLoadInchOn = new FatekProtocol();
                this.FpDownLoadInchOn.WriteMixedDataComplete += new PLCRespondHandler(FpDownLoad_WriteMixedDataComplete);

                this.FpDownLoadInchOff = new FatekProtocol();
                this.FpDownLoadInchOff.WriteMixedDataComplete += new PLCRespondHandler(FpDownLoad_WriteMixedDataComplete);

                this.FpDownLoadFlag = new FatekProtocol();
                this.FpDownLoadFlag.WriteMixedDataComplete += new PLCRespondHandler(FpDownLoad_WriteMixedDataComplete);

                this.FpDownLoadBucketNO = new FatekProtocol();
                this.FpDownLoadBucketNO.WriteMixedDataComplete += new PLCRespondHandler(FpDownLoad_WriteMixedDataComplete);

                // The countdown is created with 10 and reports through
                // DountdownFormula_TimeElapsedComplete. Nothing in this method starts it.
                this.DountdownFormula = new Dountdown(10);
                this.DountdownFormula.TimeElapsedComplete += new DountdownEventArgs(DountdownFormula_TimeElapsedComplete);

                // listSetFormula starts empty on every call, so calling InitLoadOPCFormula again
                // discards earlier entries.
                this.listSetFormula = new List<FormulaSetCompleteModel>();

                #endregion


            }
            catch (Exception ex)
            {
                // Any exception is only logged. Fields assigned after the failing step keep their
                // previous values, which is why the handlers below check H_DownLoadFormula for
                // null.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);

            }
        }

        #region 下载配方

        /// <summary>
        /// 交握下载配方请求点位ON
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        private void H_DownLoadFormula_DeviceActionComplete(object ActionEventArgs)
        {
            try
            {
                // arrLog is a shared field, and every handler replaces it with a new list before
                // logging. Each log entry therefore holds only that handler's messages.
                arrLog = new ArrayList();
                arrLog.Add("PLC 配方下载点位同时ON=========================================================");
                arrLog.Add("开始写入PC 配方交握 TRUE");

                Log.GetIns().WriteReadmeLog
                 (arrLog, Log.LogType.ALL, LogTypeName);

                // Writing the PC point ON is the step that later raises ReceiveActionStart, so
                // skipping it would stall the handshake at this stage.
                if (H_DownLoadFormula != null)
                {
                    H_DownLoadFormula.ReceiveONAction();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);

            }
        }

        /// <summary>
        /// PC 配方下载信号 True 写入成功，写入配方
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        private void H_DownLoadFormula_ReceiveActionStart(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 配方下载信号写入 True 成功");
                Log.GetIns().WriteReadmeLog
                 (arrLog, Log.LogType.ALL, LogTypeName);

                // The null check means the ON stage simply ends with logging when no listener is
                // attached to ePCFormulaHandShakeOnComplete.
                if (ePCFormulaHandShakeOnComplete != null)
                {
                    ePCFormulaHandShakeOnComplete();
                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);

            }
        }

        /// <summary>
        /// 获取PLC下载配方交握号
        /// </summary>
        public void MGetPLCRepuestHandshakeFormulaRequestOFF()
        {
            // Public entry for the second half of the handshake. It must be called by outside
            // code, since none of the handlers here calls it, and it only starts the request-OFF
            // read that RequestActionComplete reacts to.
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("开始获取PLC 配方下载 Requst OFF");
                Log.GetIns().WriteReadmeLog
                 (arrLog, Log.LogType.ALL, LogTypeName);

                if (H_DownLoadFormula != null)
                {
                    H_DownLoadFormula.GetRequestOFF();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);

            }
        }


        /// <summary>
        /// 交握下载配方请求点位OFF
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        private void H_DownLoadFormula_RequestActionComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("获取PLC 配方下载 Requst OFF Complete,开始写入PC 配方交握OFF");
                Log.GetIns().WriteReadmeLog
                 (arrLog, Log.LogType.ALL, LogTypeName);

                if (H_DownLoadFormula != null)
                {
                    // Writing the PC point OFF is what produces ReceiveActionComplete, the last
                    // event in the chain.
                    H_DownLoadFormula.ReceiveOFFAction();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);

            }
        }

        /// <summary>
        /// PC 配方下载信号 False 写入成功，流程结束
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        private void H_DownLoadFormula_ReceiveActionComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 配方下载信号写入 False 成功");
                Log.GetIns().WriteReadmeLog
                 (arrLog, Log.LogType.ALL, LogTypeName);

                // Raising ePCFormulaHandShakeOffComplete is the only signal to outside code that
                // the download handshake has finished; it is skipped when no listener is attached.
                if (ePCFormulaHandShakeOffComplete != null)
                {
                    ePCFormulaHandShakeOffComplete();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);

            }
        }

        #endregion
        #endregion
    }
}
