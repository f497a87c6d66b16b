using System;
using SystemEnum = CustomScale.Business.Common.SystemManage.SystemEnum;

namespace CustomScale.Business.CustomModel
{
    /// <summary>
    /// PLC读取得配方明细
    /// </summary>
    public class FormulaDetailModel : IDisposable
    {
        /// <summary>
        /// 表ID
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Dense_Rank()值
        /// </summary>
        public long DenseRank { get; set; }

        /// <summary>
        /// BU代码
        /// </summary>
        public string BU_Code { get; set; }

        /// <summary>
        /// 线号
        /// </summary>
        public string LineNo { get; set; }

        /// <summary>
        /// 工单号
        /// </summary>
        public string WorkOrderNo { get; set; }

        /// <summary>
        /// 大配方号
        /// </summary>
        public string FormulaNo { get; set; }

        /// <summary>
        /// 成品号
        /// </summary>
        public string ProductNo { get; set; }

        /// <summary>
        /// 一次配置称量次数
        /// </summary>
        public int Batch { get; set; }

        /// <summary>
        /// 当前称量配置次数
        /// </summary>
        public int CurrentBatch { get; set; }
        /// <summary>
        /// 起始称量次数
        /// </summary>
        public int StartBatch { get; set; }

        /// <summary>
        ///是否跳过称重
        /// </summary>
        public bool IsJump { get; set; }

        /// <summary>
        /// 导管号
        /// </summary>
        public string ConduitNo { get; set; }

        /// <summary>
        /// 配方导管序号
        /// </summary>
        public int ConduitSerialNo { get; set; }

        /// <summary>
        /// 配方系统桶号
        /// </summary>
        public string BucketNo { get; set; }

        /// <summary>
        /// 物料号
        /// </summary>
        public string MaterialNo { get; set; }

        /// <summary>
        /// 物料名
        /// </summary>
        public string MaterialName { get; set; }

        /// <summary>
        /// 设定值
        /// </summary>
        public decimal SetValue { get; set; }

        /// <summary>
        /// 快加速
        /// </summary>
        public decimal Speed1 { get; set; }

        /// <summary>
        /// 慢加速
        /// </summary>
        public decimal Speed2 { get; set; }

        /// <summary>
        /// 慢1加速
        /// </summary>
        public decimal Speed3 { get; set; }

        /// <summary>
        /// 落差
        /// </summary>
        public decimal Drop { get; set; }

        /// <summary>
        /// Pit/2
        /// </summary>
        public decimal Inch { get; set; }

        /// <summary>
        /// 公差限 %
        /// </summary>
        public decimal Tolerance { get; set; }

        /// <summary>
        /// 上限值
        /// </summary>
        public decimal UpperLimit { get; set; }

        /// <summary>
        /// 实际值
        /// </summary>
        public decimal ActualValue { get; set; }

        /// <summary>
        /// 线号0-4
        /// </summary>
        public int LineNO { get; set; }

        /// <summary>
        /// 秤号
        /// </summary>
        public int ScaleNO { get; set; }

        /// <summary>
        /// 秤进料导管号
        /// </summary>
        public string ScaleConduitNo { get; set; }

        /// <summary>
        /// 秤进料导管序号
        /// </summary>
        public int ScaleConduitSerialNo { get; set; }

        /// <summary>
        /// 报警类型
        /// </summary>
        public SystemEnum.AlarmEnum AlarmType { get; set; }

        /// <summary>
        /// 子系统配方参数(VanScale 按同名点位写入PLC)
        /// </summary>
        public decimal DischVelo { get; set; }
        public decimal DischOpenWeigh { get; set; }
        public decimal AddOpenLeft { get; set; }
        public decimal AddOpenIn1 { get; set; }
        public decimal AddOpenIn2 { get; set; }
        public decimal DischComeBack { get; set; }
        public decimal AddGClose { get; set; }
        public decimal DrictGClose { get; set; }
        public decimal LightAddTime { get; set; }

        /// <summary>
        /// 资源释放
        /// </summary>
        public void Dispose()
        {
            //公共属性
            this.ActualValue = 0;
            // Dispose only resets values and holds no unmanaged resources, so a disposed instance
            // can still be read and reused. Strings become "" rather than null, so callers reading
            // them after Dispose get an empty string.
            this.Batch = 0;
            this.BU_Code = "";
            this.BucketNo = "";
            this.ConduitNo = "";
            // LineNO, ScaleNO, ScaleConduitNo, ScaleConduitSerialNo and MaterialName are not reset
            // here and keep their last values after Dispose.
            this.ConduitSerialNo = 0;
            this.CurrentBatch = 0;
            this.DenseRank = 0;
            this.Drop = 0;
            this.FormulaNo = "";
            this.Inch = 0;
            this.IsJump = false;
            this.LineNo = "";
            this.MaterialNo = "";
            this.ProductNo = "";
            this.SetValue = 0;
            this.Speed1 = 0;
            this.Speed2 = 0;
            this.Speed3 = 0;
            this.StartBatch = 0;
            this.Tolerance = 0;
            this.UpperLimit = 0;
            this.WorkOrderNo = "";
            // AlarmType goes back to AlarmEnum.None, so a reset row shows no alarm.
            this.AlarmType = SystemEnum.AlarmEnum.None;
        }

    }
}
