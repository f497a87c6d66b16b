using AutoScale.Business.Common.SystemClass;

namespace CustomScale.Business.Common.SystemManage.SystemClass
{
    /// <summary>
    /// The local machine's settings as the line control takes them (CustomTemplateCopy starts with
    /// them): the station settings read from appSettings (SysteSetting), copied as the line windows
    /// copy them, with the logged-in user as operator.
    /// </summary>
    public class SystemSettingBLL
    {
        private static SystemSettingBLL instance = new SystemSettingBLL();

        public static SystemSettingBLL GetInstance()
        {
            return instance;
        }

        public SystemSetting GetLocalSystemSetting()
        {
            return new SystemSetting()
            {
                ScaleNum = SysteSetting.ScaleNum,
                Scale2Num = SysteSetting.Scale2Num,
                EachScaleBucketNum = SysteSetting.EachScaleBucketNum,
                MachineID = SysteSetting.MachineID,
                MESExist = SysteSetting.MESExist,
                BU_Code = SysteSetting.BU_Code,
                ContinuousProduction = SysteSetting.ContinuousProduction,
                PrintBarcode = SysteSetting.PrintBarcode,
                FoolProofing = SysteSetting.FoolProofing,
                CreateBarcode = SysteSetting.CreateBarcode,
                ScanBarcodeCOM = SysteSetting.ScanBarcodeCOM,
                BucketLowGaugeValue = SysteSetting.BucketLowGaugeValue,
                CommType = SysteSetting.CommType,
                FactoryCode = SysteSetting.FactoryCode,
                CompletedBarcodeExDateAddDays = SysteSetting.CompletedBarcodeExDateAddDays,
                MachineType = SysteSetting.MachineType,
                OperatorID = UserAuthority.Common.Mtd.UserName
            };
        }
    }
}
