namespace ElmeRen.MicroScale.Business.CustomModel
{
    /// <summary>
    /// The order an SWS station (CustomScale...ManualScaleSWS.CustomTemplate) is weighing.
    /// </summary>
    public partial class SWSWorkOrderModel
    {
        /// <summary>
        /// Set by the station window once the order's parameters were changed; the station reads the order's formula
        /// again before it downloads the next batch, then clears it.
        /// </summary>
        public bool UpdateFormula { get; set; }
    }
}
