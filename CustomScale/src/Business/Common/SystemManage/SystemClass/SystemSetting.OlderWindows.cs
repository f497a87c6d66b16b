using System.Linq;

namespace CustomScale.Business.Common.SystemManage.SystemClass
{
    /// <summary>
    /// The settings the older OPC line window (AutoMachine) hands to its machine beside the ones above.
    /// </summary>
    public partial class SystemSetting
    {
        /// <summary>工厂代码</summary>
        public string FactoryCode { get; set; }

        /// <summary>完成条码有效期天数</summary>
        public int CompletedBarcodeExDateAddDays { get; set; }

        /// <summary>机型</summary>
        public string MachineType { get; set; }
    }

    /// <summary>
    /// The label set the OPC line prints with: the window names the print station (PrintStationName,
    /// "Scale01" or "Scale012DBarcode"); its labels are that station's of the device XML, the error
    /// labels the station's "...Error" set, as the single machine window picks MMicroScale01/MMicroScale01Error.
    /// </summary>
    public partial class OPCSystemSetting
    {
        public static string PrintStationName;

        public static global::Common.PrintBarcode printBarcode
        {
            get { return AutoScale.Business.Common.SystemClass.LoadDeviceXml.newPrintBarcodes.Where(sn => sn.StationName == PrintStationName).FirstOrDefault(); }
        }

        public static global::Common.PrintBarcode printErrorBarcode
        {
            get { return AutoScale.Business.Common.SystemClass.LoadDeviceXml.newPrintBarcodes.Where(sn => sn.StationName == PrintStationName + "Error").FirstOrDefault(); }
        }
    }
}
