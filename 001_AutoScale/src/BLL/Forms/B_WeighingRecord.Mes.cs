using System.Data;
using UserAuthority.dbHelper;

namespace AutoScale.BLL.Forms
{
    public partial class B_WeighingRecord
    {
        /// <summary>
        /// 批次完工上报: 一工单一批次的称量记录送往 MES (Forms.Class1.MicroScale_BatchComplete)
        /// </summary>
        public void UploadWeighingRecordToMES(string WorkOrderNo, int Batch)
        {
            DB db = new DB();
            DataTable dt = db.ExecuteDataTable("select [WorkOrderNo],[Batch],[ChannelNo],[MaterialNo],[MaterialName],[SetValue],[WeighingValue],[IsError],[IsOutside],[Barcode],[WeighingTime] from [t_WeighingRecord] "
                + "where [WorkOrderNo]=@WorkOrderNo and [Batch]=@Batch order by [IsOutside],[ChannelNo_Sort]", db.CreateParameter("@WorkOrderNo", WorkOrderNo), db.CreateParameter("@Batch", Batch));
            MEGAMESAPI.MES.uploadRecord(dt);
        }
    }
}
