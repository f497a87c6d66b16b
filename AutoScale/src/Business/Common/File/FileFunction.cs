/*
 * Exports the weighing records of a completed work order to a CSV file on a background worker, so
 * SaveWorkOrderDetail returns at once. bwr supplies the records as a DataSet and csvFh writes its
 * first table; any error is only logged.
 */
using System;
using AutoScale.Model;
using Common;
using AutoScale.BLL.Forms;
using AutoScale.Business.Common.SystemClass;
using System.ComponentModel;
using System.Data;

namespace AutoScale.Business.Common.File
{
    public class FileFunction
    {
        CSVFileHelper csvFh = new CSVFileHelper();
        B_WeighingRecord bwr = new B_WeighingRecord();

        public void SaveWorkOrderDetail(WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel)
        {
            BackgroundWorker mBackGroundWorker = new BackgroundWorker();
            mBackGroundWorker.DoWork += delegate(object send, DoWorkEventArgs args)
            {
                try
                {
                    DataSet ds = bwr.GetWorkOrderWeighingRecord(workOrderCompletionBarcodeModel);
                    if (ds != null)
                    {
                        if (ds.Tables.Count > 0)
                        {
                            // The file name is the current time as yyyyMMddHHmmssffff (fourteen
                            // date-time digits plus four digits of fractional seconds), an
                            // underscore and the work order number, under WorkOrderCompletionPath.
                            // A null DataSet, or one with no tables, writes nothing.
                            DateTime nowDateTime = DateTime.Now;
                            csvFh.SaveCSV(ds.Tables[0],
                                          SysteSetting.WorkOrderCompletionPath + string.Format("\\{0}_{1}.csv",string.Format("{0:yyyyMMddHHmmssffff}",nowDateTime), workOrderCompletionBarcodeModel.WorkOrderNo));
                        }
                    }
                }
                catch (Exception ex)
                {
                    global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.Error);
                }
            };
            mBackGroundWorker.RunWorkerCompleted += delegate(object send, RunWorkerCompletedEventArgs args)
            {

            };
            mBackGroundWorker.RunWorkerAsync();
        }
    }
}
