/*
 * Base for servers that carry out read and write jobs on lists of items. LoadTimer starts a
 * background worker that only sleeps 30 ms; when the worker completes, it is disposed and the
 * derived OperationAddress runs. LoadTimer also builds a 5-second timeout timer and leaves it
 * disabled; when it elapses, the timer is closed and the derived OperationAddressTimeout runs.
 * Operation_Complete has the same parameters as NetUDPClient's NetComplete handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Timers;
using Operation.NetWork;
using DriverObject;


namespace Operation
{    
    public abstract class SubServer
    {
        /// <summary>
        /// Nothing in this class enables it, so it fires only after a derived class starts it.
        /// </summary>
        protected System.Timers.Timer OperationTimerTimeout;
        protected BackgroundWorker bWork;
        /// <summary>
        /// 初始化统计执行的数量
        /// </summary>
        protected abstract void InitLoadItems();
        protected abstract void OperationAddress();
        /// <summary>
        /// Called from the timer's Elapsed handler after the timer has been closed.
        /// </summary>
        protected abstract void OperationAddressTimeout();
        protected abstract void CancelTimeout();
        /// <summary>
        /// 执行读取任务
        /// </summary>
        /// <param name="ItemValues"></param>
        public abstract void ReadRun(List<SubItem> ItemValues);
        /// <summary>
        /// 执行写任务
        /// </summary>
        /// <param name="ItemValues"></param>
        public abstract void WriteRun(List<SubItem> ItemValues);
        /// <summary>
        /// 执行完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="netCallback"></param>
        /// <param name="data"></param>
        protected abstract void Operation_Complete(Object sender, NetCallback netCallback, Byte[] data);
        /// <summary>
        /// 是否说读还是写
        /// </summary>
        protected Boolean isReadOrWrite = true;
        protected Object lockOperation = new Object();
        /// <summary>
        /// 是否正在执行定时器
        /// </summary>
        protected Int32 inTimer = 0;
        public SubServer()
        {

        }
        #region 定时器
        /// <summary>
        /// 超时检测
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OperationTimerTimeout_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                // The timer is closed before the timeout handler runs. It therefore fires at most
                // once and must be rebuilt, as LoadTimer does, before it can time out again.
                OperationTimerTimeout.Close();
                OperationTimerTimeout.Stop();
                OperationAddressTimeout();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
        /// <summary>
        /// 操作超时计时器
        /// </summary>
        protected virtual void LoadTimer()
        {      
            bWork = new BackgroundWorker();
            bWork.DoWork += new DoWorkEventHandler(bWork_DoWork);
            bWork.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bWork_RunWorkerCompleted);
            // The worker starts before the timer below is built, and OperationAddress runs when
            // the worker completes about 30 ms later.
            bWork.RunWorkerAsync();
            //4.初始化执行超时检查定时器。
            //初始化并使用一个定时器处理需要轮询的项目
            OperationTimerTimeout = new System.Timers.Timer();
            OperationTimerTimeout.Enabled = false;
            OperationTimerTimeout.Interval = 5000; //不处理重发，只处理超时报警问题                                                    
            OperationTimerTimeout.Elapsed += new ElapsedEventHandler(OperationTimerTimeout_Elapsed);
        }
        void bWork_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                bWork.Dispose();
                // Errors from the derived OperationAddress are logged here and not passed on.
                OperationAddress();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
        void bWork_DoWork(object sender, DoWorkEventArgs e)
        {
            Thread.Sleep(30);
        }
        #endregion
    }
}
