/*
 * Reports one batch of a work order to MES and logs every attempt. It reads the batch's
 * t_WeighingRecord rows, sorted with scale rows first and then by ChannelNo_Sort. It builds a
 * short text summary of material=weight pairs and passes the table to MEGAMESAPI.MES.uploadRecord.
 * A finally block writes the t_MFG_InterfaceLog row whether the upload returns or throws.
 */
using System;
using System.Data;
using System.Linq;
using UserAuthority.dbHelper;

namespace AutoScale.BLL.Forms
{
    public partial class B_WeighingRecord
    {
        /// <summary>
        /// 批次完工上报: 一工单一批次的称量记录送往 MES (Forms.BatchCompleteReporter.MicroScale_BatchComplete); 每次上报记一笔
        /// t_MFG_InterfaceLog(请求: 工单/批次: 各料号=重量 kg; 失败时应答为错误信息, 错误照样抛出)
        /// </summary>
        public void UploadWeighingRecordToMES(string WorkOrderNo, int Batch)
        {
            DB db = new DB();
            // This table is sent to MES, and it also feeds the request summary below.
            DataTable dt = db.ExecuteDataTable("select [WorkOrderNo],[Batch],[ChannelNo],[MaterialNo],[MaterialName],[SetValue],[WeighingValue],[IsError],[IsOutside],[Barcode],[WeighingTime] from [t_WeighingRecord] "
                + "where [WorkOrderNo]=@WorkOrderNo and [Batch]=@Batch order by [IsOutside],[ChannelNo_Sort]", db.CreateParameter("@WorkOrderNo", WorkOrderNo), db.CreateParameter("@Batch", Batch));
            // Example: work order W1, batch 3, rows M1 1.5 and M2 0.25 give "W1/3:
            // M1=1.5;M2=0.25". With no rows the text is "W1/3: ".
            string request = WorkOrderNo + "/" + Batch + ": " + string.Join(";", dt.Rows.Cast<DataRow>().Select(r => r["MaterialNo"] + "=" + r["WeighingValue"]));
            // These keep their defaults (false, empty) unless the upload returns or throws.
            bool ok = false;
            string answer = "";
            try
            {
                MEGAMESAPI.MES.uploadRecord(dt);
                ok = true;
            }
            catch (Exception ex)
            {
                // The message is kept for the log, then the original exception goes on to the
                // caller unchanged.
                answer = ex.Message;
                throw;
            }
            finally
            {
                // The log row is written on success and on failure. IsSuccess is true only when
                // uploadRecord returned.
                db.ExecuteNonQuery("insert into [t_MFG_InterfaceLog]([InterfaceName],[WorkOrderNo],[RequestData],[ResponseData],[IsSuccess],[LogTime]) values(@InterfaceName,@WorkOrderNo,@RequestData,@ResponseData,@IsSuccess,@LogTime)",
                    db.CreateParameter("@InterfaceName", "uploadRecord"), db.CreateParameter("@WorkOrderNo", WorkOrderNo), db.CreateParameter("@RequestData", request),
                    db.CreateParameter("@ResponseData", answer), db.CreateParameter("@IsSuccess", ok), db.CreateParameter("@LogTime", DateTime.Now));
            }
        }
    }
}
