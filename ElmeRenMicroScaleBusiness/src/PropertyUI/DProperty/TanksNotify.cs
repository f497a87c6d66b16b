/*
 * Owns one TankNotify for each of 48 buckets, plus the single MachineNotify it was given, and
 * relays each tank's measuring-flag change outward. The constructor creates every tank with its
 * one-based bucket number and subscribes it to Tank_MeasuringFlagChange. That handler re-raises
 * the change as MeasuringFlagChangeEvent and, when the flag turned on while the machine is in
 * Auto, also raises MeasuringVibrate. The tanks are exposed only through the fixed properties
 * TankNotify_NO_01 to TankNotify_NO_48.
 */
using ElmeRen.MicroScale.Business.Common.SystemManage;
using ElmeRen.MicroScale.Business.Common.SystemManage.SystemClass;

namespace ElmeRen.MicroScale.Business.PropertyUI.DProperty
{
    /// <summary>
    /// 全部料桶(48个)的实时映射;属性名TankNotify_NO_xx供反射与绑定查找
    /// </summary>
    public class TanksNotify
    {
        /// <summary>
        /// The third parameter is typed object, but Tank_MeasuringFlagChange always passes the
        /// TankNotify that changed.
        /// </summary>
        public delegate void MeasuringFlagChangeEventArgs(bool MeasuringFlag, int BucketNo, object obj);
        public delegate void MeasuringVibrateEventArgs(int BucketNo, object obj);

        /// <summary>
        /// 任一料桶计量旗标改变
        /// </summary>
        public event MeasuringFlagChangeEventArgs MeasuringFlagChangeEvent;

        /// <summary>
        /// 自动运行中料桶开始计量,需振动
        /// </summary>
        public event MeasuringVibrateEventArgs MeasuringVibrate;

        /// <summary>
        /// Fixed at 48 and filled completely in the constructor, so no slot is ever null; bucket n
        /// lives at index n minus 1.
        /// </summary>
        private readonly TankNotify[] tanks = new TankNotify[48];
        private readonly MachineNotify machineNotify;

        /// <summary>
        /// Created once per instance and only replaceable inside this class.
        /// </summary>
        public LevelNotify TanksLevelNotify { get; private set; }

        public TanksNotify(MachineNotify machineNotify)
        {
            // Stored as given. A null MachineNotify is allowed, and then MeasuringVibrate is never
            // raised.
            this.machineNotify = machineNotify;
            TanksLevelNotify = new LevelNotify();
            for (int i = 0; i < tanks.Length; i++)
            {
                // Index 0 becomes bucket 1, so ChannelNo runs from NO.01 to NO.48.
                tanks[i] = new TankNotify(i + 1);
                // Subscribed once here and never removed.
                tanks[i].MeasuringFlagChange += Tank_MeasuringFlagChange;
            }
        }

        /// <summary>
        /// 料桶角度先取惯量配置,读到料桶参数后再被覆盖
        /// </summary>
        public TanksNotify(MachineNotify machineNotify, InertiaSetting inertiaSetting, SystemSetting systemSetting)
            : this(machineNotify)
        {
            // Runs after the chained constructor, so the tanks already exist; every tank gets the
            // same three angles from the inertia settings.
            foreach (TankNotify tank in tanks)
            {
                tank.FirstAngle = inertiaSetting.FirstAngle;
                tank.SecondAngle = inertiaSetting.SecondAngle;
                tank.ThirdAngle = inertiaSetting.ThirdAngle;
            }
        }

        private void Tank_MeasuringFlagChange(bool MeasuringFlag, int BucketNo, TankNotify tank)
        {
            // The relay goes out on both edges of the flag, before the vibrate check.
            if (MeasuringFlagChangeEvent != null)
            {
                MeasuringFlagChangeEvent(MeasuringFlag, BucketNo, tank);
            }
            // Vibrate is requested only on the rising edge, only when a MachineNotify is present
            // whose Auto is true at that moment, and only when someone listens. For example,
            // bucket 5 turning on in manual raises only MeasuringFlagChangeEvent.
            if (MeasuringFlag && machineNotify != null && machineNotify.Auto && MeasuringVibrate != null)
            {
                MeasuringVibrate(BucketNo, tank);
            }
        }

        /// <summary>
        /// These names are looked up by name, so they must keep the two-digit form.
        /// TankNotify_NO_xx returns index xx minus 1, e.g. TankNotify_NO_12 is tanks[11].
        /// </summary>
        public TankNotify TankNotify_NO_01 { get { return tanks[0]; } }
        public TankNotify TankNotify_NO_02 { get { return tanks[1]; } }
        public TankNotify TankNotify_NO_03 { get { return tanks[2]; } }
        public TankNotify TankNotify_NO_04 { get { return tanks[3]; } }
        public TankNotify TankNotify_NO_05 { get { return tanks[4]; } }
        public TankNotify TankNotify_NO_06 { get { return tanks[5]; } }
        public TankNotify TankNotify_NO_07 { get { return tanks[6]; } }
        public TankNotify TankNotify_NO_08 { get { return tanks[7]; } }
        public TankNotify TankNotify_NO_09 { get { return tanks[8]; } }
        public TankNotify TankNotify_NO_10 { get { return tanks[9]; } }
        public TankNotify TankNotify_NO_11 { get { return tanks[10]; } }
        public TankNotify TankNotify_NO_12 { get { return tanks[11]; } }
        public TankNotify TankNotify_NO_13 { get { return tanks[12]; } }
        public TankNotify TankNotify_NO_14 { get { return tanks[13]; } }
        public TankNotify TankNotify_NO_15 { get { return tanks[14]; } }
        public TankNotify TankNotify_NO_16 { get { return tanks[15]; } }
        public TankNotify TankNotify_NO_17 { get { return tanks[16]; } }
        public TankNotify TankNotify_NO_18 { get { return tanks[17]; } }
        public TankNotify TankNotify_NO_19 { get { return tanks[18]; } }
        public TankNotify TankNotify_NO_20 { get { return tanks[19]; } }
        public TankNotify TankNotify_NO_21 { get { return tanks[20]; } }
        public TankNotify TankNotify_NO_22 { get { return tanks[21]; } }
        public TankNotify TankNotify_NO_23 { get { return tanks[22]; } }
        public TankNotify TankNotify_NO_24 { get { return tanks[23]; } }
        public TankNotify TankNotify_NO_25 { get { return tanks[24]; } }
        public TankNotify TankNotify_NO_26 { get { return tanks[25]; } }
        public TankNotify TankNotify_NO_27 { get { return tanks[26]; } }
        public TankNotify TankNotify_NO_28 { get { return tanks[27]; } }
        public TankNotify TankNotify_NO_29 { get { return tanks[28]; } }
        public TankNotify TankNotify_NO_30 { get { return tanks[29]; } }
        public TankNotify TankNotify_NO_31 { get { return tanks[30]; } }
        public TankNotify TankNotify_NO_32 { get { return tanks[31]; } }
        public TankNotify TankNotify_NO_33 { get { return tanks[32]; } }
        public TankNotify TankNotify_NO_34 { get { return tanks[33]; } }
        public TankNotify TankNotify_NO_35 { get { return tanks[34]; } }
        public TankNotify TankNotify_NO_36 { get { return tanks[35]; } }
        public TankNotify TankNotify_NO_37 { get { return tanks[36]; } }
        public TankNotify TankNotify_NO_38 { get { return tanks[37]; } }
        public TankNotify TankNotify_NO_39 { get { return tanks[38]; } }
        public TankNotify TankNotify_NO_40 { get { return tanks[39]; } }
        public TankNotify TankNotify_NO_41 { get { return tanks[40]; } }
        public TankNotify TankNotify_NO_42 { get { return tanks[41]; } }
        public TankNotify TankNotify_NO_43 { get { return tanks[42]; } }
        public TankNotify TankNotify_NO_44 { get { return tanks[43]; } }
        public TankNotify TankNotify_NO_45 { get { return tanks[44]; } }
        public TankNotify TankNotify_NO_46 { get { return tanks[45]; } }
        public TankNotify TankNotify_NO_47 { get { return tanks[46]; } }
        public TankNotify TankNotify_NO_48 { get { return tanks[47]; } }
    }
}
