namespace AutoScale.Business.StationUI
{
    public class AlarmInformationModel
    {

        /// <summary>
        /// AlarmType:1 超差报警;2:关键超差报警,3:设备故障报警 
        /// </summary>
        public int AlarmType { get; set; }

        /// <summary>
        /// 报警位置  如果报警是跟物料相关的 就写物料号 
        /// 如果报警是跟设备相关的 就填写设备号 
        /// </summary>
        public string ChannelNo { get; set; }


        /// <summary>
        /// Uses the same channel selection order as FormulaModel.ChannelNo_Sort, so an alarm can be
        /// matched to its channel.
        /// </summary>
        public int ChannelNo_Sort { get; set; }

    }


}
