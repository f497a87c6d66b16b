/*
 * Sets up PLC communication over OPC when the object is built, then runs two handshake-driven
 * exchanges with the PLC: recipe download and bucket-weight upload. The constructor stores the
 * settings and raises the busy guards to true, which means ready. It takes the server from
 * OPCSystemSetting, picks the device channel by name and runs a fixed series of InitLoad steps.
 * Recipe and weight objects are built on background workers, so FormulaWrite and
 * BucketWeighingRead need those workers to have finished. Each exchange is guarded by a flag that
 * is lowered while a request is in flight. The flag is raised again by the completion handler, the
 * countdown timeout or an error, and those paths either raise an event, hand off the results or
 * retry.
 */
using CustomScale.Business.Common.SystemManage.SystemClass;
using CustomScale.Business.CustomModel;
using Common;
using DeviceServiceEx;
using DeviceServiceEx.Device;
using DeviceServiceEx.Handshake;
using DeviceServiceEx.NetWork;
using DeviceServiceEx.NetWork.ReceiveEvent;
using ReceiveEvent = DeviceServiceEx.NetWork.ReceiveEvent;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Threading.Tasks;

namespace CustomScale.Business.CustomScale
{
    /// <summary>
    /// OPC 实体类
    /// </summary>
    public partial class OPCScale
    {
        #region 配方交握OPC

        /// <summary>
        /// Explicit add and remove accessors keep handlers in the private scanWriteComplete field,
        /// so subscribing here and raising that field refer to the same delegate list.
        /// </summary>
        public event DeviceActionEventArgs ScanWriteComplete
        {
            add
            {
                this.scanWriteComplete += value;
            }
            remove
            {
                this.scanWriteComplete -= value;
            }
        }

        /// <summary>
        /// Handlers are stored in scanResetBucketNoComplete in the same way.
        /// </summary>
        public event DeviceActionEventArgs ScanResetBucketNoComplete
        {
            add
            {
                this.scanResetBucketNoComplete += value;
            }
            remove
            {
                this.scanResetBucketNoComplete -= value;
            }
        }

        /// <summary>
        /// Handlers are stored in scanResetFlagComplete in the same way.
        /// </summary>
        public event DeviceActionEventArgs ScanResetFlagComplete
        {
            add
            {
                this.scanResetFlagComplete += value;
            }
            remove
            {
                this.scanResetFlagComplete -= value;
            }
        }

        #endregion 配方交握OPC

        #region 取得各个桶的计量重量

        /// <summary>
        /// Handlers are stored in getBoolenParameterComplete, which is the field that carries
        /// boolean-parameter results to listeners.
        /// </summary>
        public event GetBoolenValueEventArgs GetBoolenParameterComplete
        {
            add
            {
                this.getBoolenParameterComplete += value;
            }
            remove
            {
                this.getBoolenParameterComplete -= value;
            }
        }

        #endregion 取得各个桶的计量重量

        #region 获取PLC控制点信息

        /// <summary>
        /// Handlers are stored in connectionComplete, so listeners of the PLC connection result
        /// subscribe through this event.
        /// </summary>
        public event ConnectionEventArgs ConnectionComplete
        {
            add
            {
                this.connectionComplete += value;
            }
            remove
            {
                this.connectionComplete -= value;
            }
        }

        /// <summary>
        /// Handlers are stored in systemResetInitLoadComplete in the same way.
        /// </summary>
        public event DeviceActionEventArgs SystemResetInitLoadComplete
        {
            add
            {
                this.systemResetInitLoadComplete += value;
            }
            remove
            {
                this.systemResetInitLoadComplete -= value;
            }
        }

        #endregion 获取PLC控制点信息

        #region 构造方法

        /// <summary>
        /// 构造方法,实例化IOPCServer
        /// </summary>
        public OPCScale(SystemSetting systemSetting)
        {
            // All init steps share one try block, so an exception in any step is logged and every
            // later step is skipped, leaving a partly set-up object instead of a failed
            // construction.
            try
            {
                // The settings are saved first because later init steps may read them.
                this.systemSetting = systemSetting;
                // For isFormulaWrite and isBucketWeighingRead, true means no request is in flight.
                // Starting them true lets the first FormulaWrite and BucketWeighingRead pass their
                // guards.
                isFormulaWrite = isBucketWeighingRead = isPCControlReset = isPause = isAuto_Manual = isPCAlarm = isNextMeasuringFlag = isManualMeasuringSignal = isBarcodeCodeScanning = true;
                //创建并获取OPC Server Connect对象
                IOPCServer = OPCSystemSetting.IOPCServer;

                // The first channel whose Name matches the constant is used. If none matches,
                // IDeviceChannel is null, and every handler that reads IDeviceChannel.Name for log
                // tagging throws inside its own try block, where the exception is logged.
                IDeviceChannel = OPCSystemSetting.IDeviceService.ListItems.Where(t => t.Name == ParameterHelper.IDeviceChannelConst).FirstOrDefault();

                //5.2 初始化PLC连接状态
                InitLoadPLCConnectionState();

                //2.3 配方DeviceGrouop，执行初始化默认参数 --->修改系统参数：数据库和PLC
                InitLoadOPCFormula();

                //2.4 桶号计量重量DeviceGroup，执行初始化默认参数 --->修改桶号计量重量：数据库和PLC
                InitLoadOPCBucketWeighing();

                //2.5 初始化手动标识：=PL0000修改计量控制界面的手动计量按钮
                InitLoadOPCMeasuringFlag();

                //2.6 初始化下一个计时启动标识：PL0001
                InitLoadOPCNextMeasuringFlag();

                //2.7 初始化系统报警标识：PL0003 = 0,3修改计量控制界面
                InitLoadOPCAlarm();

                //2.8 初始化DeviceGrouop控制信号连接成功DeviceGrouop，修改计量控制界面运行状态
                InitLoadOPCControlPoint();

                //2.9 初始化系统是系统灯状态 PL0004
                InitLoadSystemRun();

                //2.10 初始化 使用DeviceOPCControlPoint获取下 各个桶的实际计量重量
                InitLoadOPCScaleRealValue();

                //2.11 初始化数据上传交握 点位，写入TRUE Item
                InitLoadOPCMeasuringBucketWeighing();

                //2.12 初始化计暂停标识
                InitLoadPause();

                //2.13 初始化手自动标识
                InitLoadAuto_Maual();

                //2.14 初始化PC控制复位标识
                InitLoadPCControlReset();

                //2.15 初始化手动计量标识
                InitLoadManualMeasuringSignal();

                //2.16 获取PC 报警标识，对报警进行，点灭，不点灭，进行修改
                InitLoadPCAlarm();

                //2.17 初始化振动器打开时间 PLI000b
                InitLoadVibrationOpen();

                //2.18 初始化振动器关闭时间
                InitLoadVibrationClose();

                //2.19 获取其他系统设定参数：是否空包阀动作，称量槽空状态，最大料位，低位超时关闭，投料方式，扫描枪，降噪声，是否为无人（机器人投料）
                InitLoadOtherSystemParameter();

                //2.20 获取计量超时时间
                InitLoadMeasuringTimeout();

                //2.21获取机械类型
                InitLoadMachineType();

                //2.22获取空机构是否操作1
                InitLoadEmptyMachine();

                //2.23获取投空方式是回还是取
                InitLoadBlankingWay();

                //2.24获取扫描枪扫码是否完成
                InitLoadBarcodeCodeScanning();

            }
            catch (Exception ex)
            {
                // The exception is only logged and not rethrown, so the caller still receives the
                // object.
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        #region 配方下发操作

        /// <summary>
        /// 初始化配方设定值
        /// </summary>
        private void InitLoadOPCFormula()
        {
            // The outer catch only covers creating and starting the worker. Errors while building
            // the handshake, group and countdown are caught inside DoWork.
            try
            {
                // Disposing the worker at the end of the using block does not cancel the work
                // already started by RunWorkerAsync. The block only bounds the worker's lifetime
                // from this method's side.
                using (BackgroundWorker w = new BackgroundWorker())
                {
                    // DoWork runs off the constructor's thread, so construction continues before
                    // these fields exist. FormulaWrite and the handshake methods need
                    // IPLCRepuestHandshakeFormula, IOPCGroupFormula and DountdownFormula to be set
                    // first.
                    w.DoWork += delegate (object send, DoWorkEventArgs args)
                    {
                        try  //可能出现的异常代码块
                        {
                            //配方
                            this.IPLCRepuestHandshakeFormula = this.IOPCServer.CreatePLCRepuestHandshake(this.IDeviceChannel, "PCHandShakeFormula");
                            // These handlers form the recipe handshake. PLC points ON lead to a PC
                            // write of TRUE, the PC ON confirmation, the PLC request OFF and
                            // finally the PC write of OFF. Each handler mostly logs and forwards
                            // to an event.
                            this.IPLCRepuestHandshakeFormula.DeviceActionComplete += new ReceiveEvent.DeviceActionEventArgs(IPLCRepuestHandshakeFormula_DeviceActionComplete);
                            this.IPLCRepuestHandshakeFormula.ReceiveOFFComplete += new ReceiveEvent.DeviceActionEventArgs(IPLCRepuestHandshakeFormula_ReceiveOFFComplete);
                            this.IPLCRepuestHandshakeFormula.ReceiveONComplete += new ReceiveEvent.DeviceActionEventArgs(IPLCRepuestHandshakeFormula_ReceiveONComplete);
                            this.IPLCRepuestHandshakeFormula.RequestOFFComplete += new ReceiveEvent.DeviceActionEventArgs(IPLCRepuestHandshakeFormula_RequestOFFComplete);
                            this.IPLCRepuestHandshakeFormula.StartOFFComplete += new ReceiveEvent.DeviceActionEventArgs(IPLCRepuestHandshakeFormula_StartOFFComplete);

                            //创建一个IOPCGroup 包含配方下发 修改，使用配方的TransactionID 次方就是修改配方，其余方式使用保留寄存器
                            this.IOPCGroupFormula = this.IOPCServer.CreateGroup(this.IDeviceChannel, "Formula", null);
                            // Completion of the recipe AsyncWrite stops the timeout, reopens the
                            // guard and then either raises FormulaAutoWriteComplete or rewrites
                            // the recipe.
                            this.IOPCGroupFormula.AsyncWriteComplete += new AsyncWriteCompleteEventHandler(IOPCGroupFormula_AsyncWriteComplete);

                            //创建超时对象
                            this.DountdownFormula = new Dountdown(90);
                            // The countdown is built with 90. When it elapses, its handler
                            // receives the arguments given to Start and rewrites the recipe with
                            // them.
                            this.DountdownFormula.TimeElapsedComplete += new DountdownEventArgs(DountdownFormula_TimeElapsedComplete);
                        }
                        catch (Exception ex)  //异常处理块捕获到异常
                        {
                            Log.GetIns().WriteErrorLog(ex);
                        }
                    };
                    w.RunWorkerCompleted += delegate (object send, RunWorkerCompletedEventArgs args)
                    {

                    };
                    w.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);

            }
        }

        /// <summary>
        /// 配方下载成功的后，对应的修改PC配方交握TRUE 成功的触发的方法
        /// </summary>
        /// <param name="ActionEventArgs">客户端可以回传的数据</param>
        void IPLCRepuestHandshakeFormula_DeviceActionComplete(object ActionEventArgs)
        {
            // The handler reacts when the PLC side of the recipe handshake has its points ON. It
            // answers by writing the PC handshake TRUE, and the result comes back through
            // ReceiveONComplete.
            try
            {
                // arrLog is a field shared by all handlers, and these run on different threads. A
                // new list is made for each message so that one message is not appended to another
                // handler's list.
                arrLog = new ArrayList();
                arrLog.Add("PLC 配方下载点位同时ON");
                // Log entries are tagged with channel name plus LineNo, so output from different
                // scale lines can be told apart.
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Main, IDeviceChannel.Name + IDeviceChannel.LineNo);

                arrLog = new ArrayList();
                arrLog.Add("开始写入PC 配方交握 TRUE");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Main, IDeviceChannel.Name + IDeviceChannel.LineNo);

                this.FormulaPCHandShake(true);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 配方下发交握点位PC 写入TRUE (异步)
        /// </summary>
        public void FormulaPCHandShake(bool value)
        {
            // True calls ReceiveON and false calls ReceiveOFF. Both return before the PLC
            // confirms, and the outcome arrives later in ReceiveONComplete or ReceiveOFFComplete.
            try
            {
                if (value)
                {
                    this.IPLCRepuestHandshakeFormula.ReceiveON();

                }
                else
                {
                    this.IPLCRepuestHandshakeFormula.ReceiveOFF();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 修改PC配方下发交握 标识成功的触发的方法
        /// </summary>
        /// <param name="ActionEventArgs">客户端可以回传的数据</param>
        void IPLCRepuestHandshakeFormula_ReceiveONComplete(object ActionEventArgs)
        {

            // The handler only logs and forwards. If no one subscribes to
            // FormulaReceiveONComplete, the recipe flow goes no further after the log entry.
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 配方下载信号开始写入 True 成功");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Main, IDeviceChannel.Name + IDeviceChannel.LineNo);

                // Subscribers of FormulaReceiveONComplete are told that the PC handshake ON write
                // finished.
                if (this.FormulaReceiveONComplete!=null)
                {
                    
                    FormulaReceiveONComplete();
                }


            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 获取PLC 配方下发 Request ->OFF 表示PLC 成功接受配方下发信号
        /// 1.FormulaPLCRepuest,TRUE在取得配方下发点位时TRUE(调用),
        /// 2.PC修改配方交握点位TRUE成功之后,
        /// </summary>
        public void GetFormulaPLCRepuest()
        {
            // Per its summary, this is called after the PC handshake TRUE has been written. It
            // asks the handshake object to report the PLC request going OFF, and that report
            // arrives in IPLCRepuestHandshakeFormula_RequestOFFComplete.
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("获取PLC 配方下载 Requst OFF");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Main, IDeviceChannel.Name + IDeviceChannel.LineNo);

                this.IPLCRepuestHandshakeFormula.GetRequestOFF();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 配方下载成功的后，关闭配方PC配方交握成功的触发的方法
        /// </summary>
        /// <param name="ActionEventArgs">客户端可以回传的数据</param>
        void IPLCRepuestHandshakeFormula_RequestOFFComplete(object ActionEventArgs)
        {
            // The handler runs when the PLC drops its recipe request. Writing the PC point OFF is
            // left to whoever handles FormulaRequestComplete, for example through
            // FormulaPCHandShake(false).
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("获取PLC 配方下载 Requst OFF Complete,开始写入PC 配方交握OFF");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Main, IDeviceChannel.Name + IDeviceChannel.LineNo);

                // Raising FormulaRequestComplete lets the listener continue the handshake, for example by writing the
                // PC point OFF.
                if (this.FormulaRequestComplete != null)
                {
                    this.FormulaRequestComplete();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 关闭PC配方交握成功的触发的方法
        /// </summary>
        /// <param name="ActionEventArgs">客户端可以回传的数据</param>
        void IPLCRepuestHandshakeFormula_ReceiveOFFComplete(object ActionEventArgs)
        {
            // This is the last step of the recipe handshake. It only logs and raises no event, so
            // listeners learn nothing more after the OFF write.
            try
            {

                arrLog = new ArrayList();
                arrLog.Add("PC 配方下载信号开始写入 False 成功");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Main, IDeviceChannel.Name + IDeviceChannel.LineNo);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 不走
        /// </summary>
        /// <param name="ActionEventArgs">客户端可以回传的数据</param>
        void IPLCRepuestHandshakeFormula_StartOFFComplete(object ActionEventArgs)
        {

        }

        /// <summary>
        /// This field holds the manual flag from the latest accepted FormulaWrite call. The
        /// write-failure retry in IOPCGroupFormula_AsyncWriteComplete resends it, while the timeout
        /// retry uses the countdown's arguments instead.
        /// </summary>
        private int formulaManualMeasuringFlag;

        /// <summary>
        /// 配方下发的方法
        /// </summary>
        /// <param name="listBucketFormulas">配方信息</param>
        public void FormulaWrite(List<FormulaDetailModel> listBucketFormulas, int ManualMeasuringFlag)
        {
            // Only one recipe write may be in flight. The guard is lowered inside the task and
            // raised by completion, by timeout or by the outer catch.
            try
            {
                //一次时写不完的
                if (this.isFormulaWrite == false)
                {
                    // A call made while a write is in flight is logged and dropped, not queued.
                    // The caller must call again later.
                    arrLog = new ArrayList();
                    arrLog.Add("写入配方信息过程中........");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Main, IDeviceChannel.Name + IDeviceChannel.LineNo);
                    return;
                }
                // The list and flag are stored before the null check, so a later failure retry
                // resends exactly what was last accepted.
                this.listBucketFormulas = listBucketFormulas;
                this.formulaManualMeasuringFlag = ManualMeasuringFlag;

                if (this.listBucketFormulas == null)
                {
                    // A null list writes nothing and leaves the writer ready for the next call.
                    this.isFormulaWrite = true;
                    return;
                }


                //配方下发开始，开启写入标识


                Task tsk = new Task(() =>
                {
                    // Two control points are written before the recipe data. The manual measuring
                    // signal gets ManualMeasuringFlag, and the manual confirm finish point is
                    // reset to FALSE.
                    Item[] Items = new Item[2];
                    // Items are found by name in the Formula group's item list, so these names
                    // must exist in that group's configuration.
                    Items[0] = this.IOPCGroupFormula.DeviceGroup.listItems.Where(t => t.Name == DebugValue.PC_ManualMeasuringSignal).FirstOrDefault();
                    Items[0].Value = ManualMeasuringFlag;
                    Items[1] = this.IOPCGroupFormula.DeviceGroup.listItems.Where(t => t.Name == DebugValue.PC_ManualConfirmFinish).FirstOrDefault();
                    Items[1].Value = (int)ValueEnum.FALSE;

                    // A plain Write is used for the two control points. The recipe values go
                    // through AsyncWrite so that their result reaches
                    // IOPCGroupFormula_AsyncWriteComplete.
                    this.IOPCGroupFormula.Write(Items, null);

                    // From here until the completion or timeout handler runs, further FormulaWrite
                    // calls are rejected by the guard.
                    this.isFormulaWrite = false;
                    // The countdown starts before AsyncWrite so that it times the whole write. The
                    // list and the flag it receives come back as a two-element array, list first
                    // and int second, in DountdownFormula_TimeElapsedComplete.
                    this.DountdownFormula.Start(this.listBucketFormulas, ManualMeasuringFlag);
                    // FormulaOPCItems turns the recipe list into OPC items. The group's
                    // TransactionID is passed as the request handle and returns as requestHandle
                    // in the completion handler.
                    this.IOPCGroupFormula.AsyncWrite(FormulaOPCItems(listBucketFormulas), this.IOPCGroupFormula.DeviceGroup.TransactionID);
                });
                // The work runs on a task, so FormulaWrite returns before any point is written.
                // Errors inside the task are not caught by the outer catch.
                tsk.Start();


            }
            catch (Exception ex)
            {
                // This path only covers failures before the task starts, and it reopens the guard
                // so that the next call is accepted.
                this.isFormulaWrite = true;
                Log.GetIns().WriteErrorLog(ex);
            }
        }


        #region 配方设置

        /// <summary>
        /// 写入配方设定完成之后，开始给下秤写配方的事件
        /// </summary>
        private void IOPCGroupFormula_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                // The countdown is stopped first so that the timeout handler does not also retry a
                // write that has already completed.
                this.DountdownFormula.Stop();
                // The guard is reopened before any retry, because the FormulaWrite call in the
                // failure branch would otherwise be dropped.
                this.isFormulaWrite = true;

                int transactionID;
                int.TryParse(requestHandle.ToString(), out transactionID);

                // Success requires a non-null array with no item whose ResultID is false. For
                // example, ten items with one false ResultID lead to a retry, and an empty array
                // counts as success.
                if (ItemValues != null && ItemValues.Where(v => !v.ResultID).Count() == 0)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("配方写入成功,开始获取配方下载 PLC Request OFF");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Main, IDeviceChannel.Name + IDeviceChannel.LineNo);

                    // According to the log, the next step after a successful write is to get the
                    // PLC request OFF. FormulaAutoWriteComplete is the hook for that step.
                    if (this.FormulaAutoWriteComplete != null)
                    {
                        this.FormulaAutoWriteComplete();
                    }
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("配方写入失败");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Main, IDeviceChannel.Name + IDeviceChannel.LineNo);

                    // A failed write is retried at once with the stored recipe list and the
                    // manual flag that was passed in originally.
                    FormulaWrite(this.listBucketFormulas, this.formulaManualMeasuringFlag);

                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 配方下发超时执行的方法
        /// </summary>
        private void DountdownFormula_TimeElapsedComplete(object[] ActionEventArgs)
        {
            // The countdown calls this when no write completion arrived in time.
            try
            {
                // The guard is reopened first so that the retry below passes it.
                this.isFormulaWrite = true;
                // The array must hold exactly the two values given to DountdownFormula.Start. With
                // any other count, only the guard is reset and no rewrite happens.
                if (ActionEventArgs != null && ActionEventArgs.Count() == 2) //应该传递2 个参数
                {
                    arrLog = new ArrayList();
                    arrLog.Add("配方写入失败,超时");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Main, IDeviceChannel.Name + IDeviceChannel.LineNo);

                    //获取桶号集合
                    List<FormulaDetailModel> listBucketFormulas = (List<FormulaDetailModel>)ActionEventArgs[0];
                    //获取手动标识寄存器集合
                    int ManualMeasuringFlag = (int)ActionEventArgs[1];

                    //重新写入设定值
                    this.FormulaWrite(listBucketFormulas, ManualMeasuringFlag);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        #endregion 配方设置

        #endregion 配方下发操作

        #region 数据上传操作 计量操作

        #region 数据上传操作

        /// <summary>
        /// 初始化桶号计量重量和数据上传交握
        /// </summary>
        private void InitLoadOPCBucketWeighing()
        {
            // The weight-upload objects are built in the same way as the recipe objects, on a
            // background worker with errors logged inside DoWork. BucketWeighingRead and the
            // data-upload handshake methods need this work to have finished.
            try
            {
                using (BackgroundWorker w = new BackgroundWorker())
                {
                    w.DoWork += delegate (object send, DoWorkEventArgs args)
                    {
                        try  //可能出现的异常代码块
                        {
                            //创建一个IOPCGroup 包含各个桶的计量重量信息--->BucketWeighing
                            this.IOPCGroupBucketWeighing = this.IOPCServer.CreateGroup(this.IDeviceChannel, "BucketWeighing", null);
                            // The read completion handler turns raw item values into weights and
                            // passes them on, or starts a new read.
                            this.IOPCGroupBucketWeighing.AsyncReadComplete += new AsyncReadCompleteEventHandler(IOPCGroupBucketWeighing_AsyncReadComplete);

                            //创建超时对象
                            this.DountdownBucketWeighing = new Dountdown(90);
                            // The countdown is built with 90 and started by every
                            // BucketWeighingRead call. It is stopped when the read completes.
                            this.DountdownBucketWeighing.TimeElapsedComplete += new DountdownEventArgs(DountdownBucketWeighing_TimeElapsedComplete);


                            //建立取得桶号重量和 PC 数据上传交握信号的握手组
                            this.IPLCRepuestHandshakeDataUpload = this.IOPCServer.CreatePLCRepuestHandshake(this.IDeviceChannel, "PCHandShakeDataUpload");
                            // These handlers mirror the recipe handshake for data upload: PLC
                            // points ON lead to a PC TRUE write and confirmation, then the PLC
                            // request OFF, which signals that the weights can be read.
                            this.IPLCRepuestHandshakeDataUpload.DeviceActionComplete += new ReceiveEvent.DeviceActionEventArgs(IPLCRepuestHandshakeDataUpload_DeviceActionComplete);
                            this.IPLCRepuestHandshakeDataUpload.ReceiveOFFComplete += new ReceiveEvent.DeviceActionEventArgs(IPLCRepuestHandshakeDataUpload_ReceiveOFFComplete);
                            this.IPLCRepuestHandshakeDataUpload.ReceiveONComplete += new ReceiveEvent.DeviceActionEventArgs(IPLCRepuestHandshakeDataUpload_ReceiveONComplete);
                            this.IPLCRepuestHandshakeDataUpload.RequestOFFComplete += new ReceiveEvent.DeviceActionEventArgs(IPLCRepuestHandshakeDataUpload_RequestOFFComplete);
                            this.IPLCRepuestHandshakeDataUpload.StartOFFComplete += new ReceiveEvent.DeviceActionEventArgs(IPLCRepuestHandshakeDataUpload_StartOFFComplete);
                        }
                        catch (Exception ex)  //异常处理块捕获到异常
                        {
                            Log.GetIns().WriteErrorLog(ex);
                        }
                    };
                    w.RunWorkerCompleted += delegate (object send, RunWorkerCompletedEventArgs args)
                    {

                    };
                    w.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);

            }
        }

        #region PC数据上传交握信号

        /// <summary>
        /// PLC 数据上传点位同时ON后，开始修改PC数据上传交握TRUE的方法
        /// </summary>
        /// <param name="ActionEventArgs">客户端可以回传的数据</param>
        void IPLCRepuestHandshakeDataUpload_DeviceActionComplete(object ActionEventArgs)
        {
            // The handler runs when the PLC's data-upload points are both ON, and it starts the PC
            // side of the handshake.
            try
            {

                arrLog = new ArrayList();
                arrLog.Add("PLC 数据上传点位同时ON");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Main, IDeviceChannel.Name + IDeviceChannel.LineNo);

                arrLog = new ArrayList();
                arrLog.Add("开始写入PC 数据上传 TRUE");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Main, IDeviceChannel.Name + IDeviceChannel.LineNo);

                this.DataUploadPCHandShake(true);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 数据上传交握点位PC 写入TRUE
        /// </summary>
        public void DataUploadPCHandShake(bool value)
        {
            // The work is handed to a task, so the caller returns at once.
            try
            {
                Task tsk = new Task(() =>
                {
                    this.OPCGroupPCHandShakeDataUploadONComplete();

                });
                tsk.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 数据上传交握点位PC 写入True 成功执行的方法
        /// </summary>
        void IPLCRepuestHandshakeDataUpload_ReceiveONComplete(object ActionEventArgs)
        {

            // The handler runs after the PC data-upload point has been written TRUE.
            // DataUpLoadReceiveONComplete is raised only if someone has subscribed.
            try
            {

                arrLog = new ArrayList();
                arrLog.Add("PC 数据上传信号开始写入 True 成功");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Main, IDeviceChannel.Name + IDeviceChannel.LineNo);

                //清楚PLC ->PC 故障代码寄存器
                if (this.DataUpLoadReceiveONComplete != null)
                {
                    this.DataUpLoadReceiveONComplete();
                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 数据上传交握点位PC 写入False 成功执行的方法
        /// </summary>
        void IPLCRepuestHandshakeDataUpload_ReceiveOFFComplete(object ActionEventArgs)
        {
            // The handler only logs. No event follows the OFF confirmation for data upload.
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 数据上传信号开始写入 False 成功");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Main, IDeviceChannel.Name + IDeviceChannel.LineNo);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        #region 异步点位修改

        /// <summary>
        /// 数据上传交握点位PC 写入TRUE
        /// </summary>
        private void OPCGroupPCHandShakeDataUploadONComplete()
        {
            try
            {
                using (BackgroundWorker w = new BackgroundWorker())
                {
                    w.DoWork += delegate (object send, DoWorkEventArgs args)
                    {
                        try  //可能出现的异常代码块
                        {


                        }
                        catch (Exception ex)  //异常处理块捕获到异常
                        {
                            Log.GetIns().WriteErrorLog(ex);
                        }
                    };
                    w.RunWorkerCompleted += delegate (object send, RunWorkerCompletedEventArgs args)
                    {

                    };
                    w.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        #endregion 异步点位修改

        #endregion PC数据上传交握信号

        #region 取得各个桶的计量重量 （）AsyncRead OPC协议返回 各个桶的计量重量集

        /// <summary>
        /// 取得PLC数据上传交握信号 ->OFF成功后执行的方法 单步调试
        /// 1、是数据上传标识OFF方法，点击之后，调用取得各个计量重量的方法（IPLCRepuestHandshakeDataUpload_RequestOFFComplete）
        /// </summary>
        public void GetDataUploadPLCRepuest()
        {
            // The handshake object is asked to report the PLC request going OFF. That report
            // arrives in IPLCRepuestHandshakeDataUpload_RequestOFFComplete.
            try
            {
                this.IPLCRepuestHandshakeDataUpload.GetRequestOFF();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 取得PLC数据上传交握信号 ->OFF成功后执行的方法
        /// 数据上传交握点位， PLC 已完成各个桶的计量重量数据的写入 OFF
        /// </summary>
        void IPLCRepuestHandshakeDataUpload_RequestOFFComplete(object ActionEventArgs)
        {
            // The PLC drops its data-upload request after it has written the bucket weights. This
            // is the point at which reading them is valid.
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("获取PLC 数据上传 Requst OFF Complete,开始写入PC 配方交握OFF");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Main, IDeviceChannel.Name + IDeviceChannel.LineNo);

                // The PLC dropping its request means the bucket weights are in place;
                // DataUpLoadRequestComplete is where the reading is started.
                if (this.DataUpLoadRequestComplete != null)
                {
                    this.DataUpLoadRequestComplete();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        void IPLCRepuestHandshakeDataUpload_StartOFFComplete(object ActionEventArgs)
        {

        }

        #endregion 取得各个桶的计量重量 （）AsyncRead OPC协议返回 各个桶的计量重量集

        #region 计量重量的方法

        /// <summary>
        /// PC 获取各个重量的方法
        /// 重量获取完成后，执行的事件
        /// 进行UPDE 各个桶的计量重量 先读 1-7 各个桶号的计量重量
        /// </summary>
        public void BucketWeighingRead()
        {
            // Only one weight read may be in flight. The guard is lowered inside the task and
            // raised by read completion or by either catch.
            try
            {
                //一次时取不完的
                if (this.isBucketWeighingRead == false)
                {
                    // A read already in progress makes this call a no-op apart from the log entry.
                    // Unlike the other entries, this one carries no channel tag.
                    arrLog = new ArrayList();
                    arrLog.Add("读取桶号计量重量过程中........");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Main);
                    return;
                }

                // The read runs on a task, so BucketWeighingRead returns before the request is
                // sent.
                Task tsk = new Task(() =>
                {
                    try  //可能出现的异常代码块
                    {
                        this.isBucketWeighingRead = false;
                        // The countdown starts before AsyncRead so that it covers the whole round
                        // trip.
                        this.DountdownBucketWeighing.Start();
                        // The group's TransactionID is passed as the request handle for the
                        // asynchronous read.
                        this.IOPCGroupBucketWeighing.AsyncRead(null, this.IOPCGroupBucketWeighing.DeviceGroup.TransactionID);
                    }
                    catch (Exception ex)  //异常处理块捕获到异常
                    {
                        // The guard is reopened when starting the read throws, so a later call can
                        // try again.
                        this.isBucketWeighingRead = true;
                        Log.GetIns().WriteErrorLog(ex);
                    }

                });
                tsk.Start();
            }
            catch (Exception ex)
            {
                // This path only covers failures before the task starts.
                this.isBucketWeighingRead = true;
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 取得自动修改各个桶的计量重量事件
        /// </summary>
        private void IOPCGroupBucketWeighing_AsyncReadComplete(Item[] ItemValues, object requestHandle)
        {
            try
            {
                // The countdown is stopped and the guard reopened before the result is checked.
                // That order lets the failure branch below start a new read without being
                // rejected.
                this.DountdownBucketWeighing.Stop();
                this.isBucketWeighingRead = true;

                // The read counts as successful only if the array is non-null and no item has a
                // false ResultID or a Quality of "bad" in any letter case. A single bad item
                // rejects the whole batch.
                if (ItemValues != null && ItemValues.Where(v => (!v.ResultID) || v.Quality.ToLower() == "bad").Count() == 0) //重量读取成功
                {
                    arrLog = new ArrayList();
                    arrLog.Add("获取重量成功，更新队列中相对应的桶的计量重量");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Main, IDeviceChannel.Name + IDeviceChannel.LineNo);

                    // Weights are keyed by each item's ClientHandle. If two items share a handle,
                    // the first one is kept and later ones are ignored.
                    Dictionary<int, double> WeightDic = new Dictionary<int, double>();
                    foreach (Item item in ItemValues)
                    {
                        if (!WeightDic.ContainsKey(item.ClientHandle))
                        {
                            // The raw integer is scaled by its decimal digits. For example, a
                            // DecimalValue of 12345 with DecimalDigit 2 gives 12345 / 10^2 =
                            // 123.45, and with DecimalDigit 0 it stays 12345.
                            WeightDic.Add(item.ClientHandle, item.DecimalValue / (Math.Pow(10, item.DecimalDigit)));
                        }

                    }

                    //修改
                    OPCGroupBucketWeighingComplete(WeightDic);
                }
                else //重量读取失败 手动再执行 Read读取
                {
                    arrLog = new ArrayList();
                    arrLog.Add("获取重量失败");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Main, IDeviceChannel.Name + IDeviceChannel.LineNo);
                    // A failed read starts another read at once. Because the guard was reopened
                    // above, this call is accepted.
                    this.BucketWeighingRead();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        #endregion 计量重量的方法
        #endregion 数据上传操作
        #endregion 数据上传操作 计量操作
        #endregion 构造方法

    }
}
