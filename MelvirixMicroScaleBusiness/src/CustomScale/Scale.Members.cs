using DriverServiceEx;
using DriverServiceEx.Device;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SystemEnum = ElmeRen.MicroScale.Business.Common.SystemManage.SystemEnum;

namespace Melvirix.MicroScale.Business.CustomScale
{
    /// <summary>
    /// Members the Scale pieces use and no piece declares. The pieces raise a few of their events through
    /// other names (mAlarmEvent…, RealTimeFlagChange,
    /// ESystemRunComplete, ESetFormulaOn/OFFComplete); each one is the event declared in Scale.cs
    /// or Scale.StartupFormula.cs that the handler's step names (the subscribers are ASFAB's).
    /// </summary>
    internal partial class Scale
    {
        #region 事件别名
        private RealTimeValueEventArgs RealTimeFlagChange { get { return EConnectionRealTime; } }
        private DeviceActionEventArgs ESystemRunComplete { get { return ESystemRunCompete; } }
        private DeviceActionEventArgs ESetFormulaOnComplete { get { return EPCFormulaHandShakeOnComplete; } }
        private DeviceActionEventArgs ESetFormulaOFFComplete { get { return EPCFormulaHandShakeOffComplete; } }
        /// <summary>实时值</summary>
        private RealTimeValueEventArgs mAlarmEvent { get { return EAlarmRealTime; } }
        private RealTimeValueEventArgs mControlEvent { get { return EControlRealValue; } }
        private RealTimeValueEventArgs mMeasuringFlagEvent { get { return EMeasuringSignalsRealTime; } }
        private DicDoubleEventArgs mScaleRealValueEvent { get { return EScaleRealValue; } }
        private DicDoubleEventArgs mSpeedEvent { get { return ESpeedRealValue; } }
        private DicBucketDoubleEventArgs mInchWeighingEvent { get { return ETankInchComplete; } }
        #endregion

        /// <summary>
        /// 配方日志: MFormulaWrite reports through it when a formula has more rows than registers.
        /// </summary>
        private readonly PrintLog EPrintLog = new PrintLog();

        internal class PrintLog
        {
            public void SendStringMessage(object sender, string message)
            {
                Scale scale = sender as Scale;
                global::Common.Log.GetIns().WriteReadmeLog(new ArrayList { message }, global::Common.Log.LogType.ForQb, scale == null ? null : scale.LogTypeName);
            }
        }

        /// <summary>
        /// 写入配方: once MFormulaWrite's rows are turned into values, every listSetFormula entry is
        /// written to the "Formula" group (its IO_Address handles paired in order with its
        /// DeviceValue values) under the handle TransactionID + InFlag, which the write-complete
        /// handler takes apart to retry with the same InFlag; DountdownFormula retries after 10 s.
        /// </summary>
        private void MFormulaGroupWrite(int InFlag, int ManualMeasuringFlag)
        {
            List<Item> items = new List<Item>();
            foreach (var set in listSetFormula)
            {
                string[] handles = set.IO_Address.Split(',');
                string[] values = (set.DeviceValue ?? "").Split(',');
                for (int i = 0; i < handles.Length && i < values.Length; i++)
                {
                    if (values[i] != "")
                    {
                        int handle = int.Parse(handles[i]);
                        items.Add(new Item(handle, handle, values[i]));
                    }
                }
            }
            DountdownFormula.Start(new object[] { listBucketFormulas, InFlag, ManualMeasuringFlag });
            ISubGroupFormula.AsyncWrite(items.ToArray(), ISubGroupFormula.DeviceGroup.TransactionID + InFlag);
        }

        #region 寸动重量分发 (Scale.PCIO MInchWeighingRead)
        /// <summary>
        /// PLC 背包计量数据, one per bucket, that MInchWeighingRead hands to pCIO (sized by
        /// SystemSettingModel.PLC_NumberOfBuckets). No piece fills them, so pCIO passes nothing on; the inch
        /// weight itself comes from the GetInchPEWeighing read MInchWeighingRead starts for the bucket.
        /// </summary>
        private double[] mfR8WeighResult = new double[SystemManage.BucketCount];
        private double[] R8mfWeighErr = new double[SystemManage.BucketCount];
        private double[] R8mfTolWeighPosition = new double[SystemManage.BucketCount];
        private int[] ArrDataAAB = new int[SystemManage.BucketCount];
        private double[] mfActiveWeigh = new double[SystemManage.BucketCount];
        private int[] R8WContWeigFailCount = new int[SystemManage.BucketCount];
        private double[] wContWeig = new double[SystemManage.BucketCount];
        private double[] mfConfirmedWeigh = new double[SystemManage.BucketCount];
        private double[] R8mfAccumulatedQuantity = new double[SystemManage.BucketCount];
        private double[] mfR8CurrentQuantity = new double[SystemManage.BucketCount];

        private PCIO _pCIO;
        private PCIO pCIO { get { return _pCIO ?? (_pCIO = new PCIO(this)); } }

        /// <summary>
        /// PC IO: hands each bucket's confirmed weight to the inch-weighing event, as the
        /// GetInchPEWeighing read does (bucket number = index + 1).
        /// </summary>
        internal class PCIO
        {
            private readonly Scale scale;

            public PCIO(Scale scale)
            {
                this.scale = scale;
            }

            public void MDistributeWeightData(WeightData[] weightDatas)
            {
                for (int i = 0; i < weightDatas.Length; i++)
                {
                    if (weightDatas[i].Valid_Weight_Data_Flag != 0 && scale.mInchWeighingEvent != null)
                    {
                        scale.mInchWeighingEvent(i + 1, new Dictionary<int, double> { { i + 1, weightDatas[i].mfOk_Weight } });
                    }
                }
            }
        }

        /// <summary>
        /// 系统管理: the PLC's bucket count (the 24 buckets a Melvirix line has, as TBibrate).
        /// </summary>
        internal class SystemManage
        {
            public const int BucketCount = 24;
            private static readonly SystemManage ins = new SystemManage();

            public static SystemManage GetIns()
            {
                return ins;
            }

            public SettingModel SystemSettingModel = new SettingModel();

            internal class SettingModel
            {
                public int PLC_NumberOfBuckets = BucketCount;
            }
        }
        #endregion
    }

    /// <summary>
    /// 桶计量数据 (Scale.PCIO MInchWeighingRead).
    /// </summary>
    internal class WeightData
    {
        public double Valid_Weight_Data_Flag { get; set; }
        public double R8WeighResult { get; set; }
        public int WlWeighErr { get; set; }
        public double TolWeighPosition { get; set; }
        public int AAB { get; set; }
        public double WlWeight { get; set; }
        public int wContWeigFailCount { get; set; }
        public double wProv_Weight { get; set; }
        public double mfOk_Weight { get; set; }
        public double taliy_weigh { get; set; }
        public double cup_number_real { get; set; }
    }

    /// <summary>
    /// A value written to the item named by its address (Scale.PCIO scan flag and bucket number).
    /// </summary>
    internal class ValueItem : Item
    {
        public ValueItem(string Address, object Value)
        {
            this.Address = Address;
            this.Name = Address;
            this.Value = Value;
        }
    }

    internal static class SubGroupExtensions
    {
        /// <summary>
        /// Reads every item of the group under the given request handle (Scale.Weighing names it
        /// transactionID).
        /// </summary>
        public static void AsyncRead(this ISubGroup group, object transactionID)
        {
            group.AsyncRead(null, transactionID);
        }
    }
}
