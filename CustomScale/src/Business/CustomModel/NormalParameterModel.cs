namespace CustomScale.Business.CustomModel
{
    /// <summary>
    /// The stock keeping's parameters (CustomTemplateCopy.GetMaterialStock hands them to MaterialStock).
    /// </summary>
    public class NormalParameterModel
    {
        /// <summary>局域网IP</summary>
        public string Laninfo { get; set; }

        /// <summary>计算时间间隔(秒)</summary>
        public int CodeCron { get; set; }
    }
}
