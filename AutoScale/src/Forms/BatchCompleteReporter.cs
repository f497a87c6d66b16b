/*
 * Reports a finished batch of a work order to MES without blocking the caller. A BackgroundWorker
 * logs the trigger, stops if the work order number is empty, uploads the weighing records through
 * the business layer, and logs completion.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;//必须加入PresentationFramework.dll，在E:\Windows\Microsoft.NET\Framework\v4.0.30319(c:\windows\Microsoft.NET\Framework\v4.0.30319)

using System.Windows.Forms;//引用了System.Windows.Forms

namespace AutoScale.Forms
{
    public class BatchCompleteReporter
    {
        // 批次完成,工单上报
        public void MicroScale_BatchComplete(string WorkOrderNo, int Batch)
        {
            BackgroundWorker bk = new BackgroundWorker();
            bk.DoWork += (send, args) => 
            {
                try 
                {
                    System.Collections.ArrayList ArrLog = new System.Collections.ArrayList();
                    ArrLog.Add("机台触发批次完工事件,工单号:" + WorkOrderNo);
                    Common.Log.GetIns().WriteReadmeLog(ArrLog, Common.Log.LogType.设备逻辑线程);
                    // The trigger is logged before this check, so a null or empty work order
                    // number still leaves a log entry but nothing is uploaded.
                    if (string.IsNullOrEmpty(WorkOrderNo))
                        return;

                    AutoScale.BLL.Forms.B_WeighingRecord bll = new BLL.Forms.B_WeighingRecord();
                    bll.UploadWeighingRecordToMES(WorkOrderNo, Batch);
                    // Clearing the reused list stops the first message from being written a second
                    // time.
                    ArrLog.Clear();
                    ArrLog.Add("批次完工事件上报至MES完成. 工单:" + WorkOrderNo + ",批次:" + Batch.ToString());
                    Common.Log.GetIns().WriteReadmeLog(ArrLog, Common.Log.LogType.设备逻辑线程);
                }
                catch (Exception ex)
                {
                    // Errors are handled inside DoWork and never reach RunWorkerCompleted; the
                    // error log is their only trace.
                    Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.Abnormal);
                } 

            };
            bk.RunWorkerCompleted += (send, args) => 
            {
                // The method keeps no reference to the worker, so it is disposed here once the
                // work ends.
                bk.Dispose();
            };
            bk.RunWorkerAsync();
        }
    }
}
