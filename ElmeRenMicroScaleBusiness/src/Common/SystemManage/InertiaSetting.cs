/*
 * Holds five inertia values as plain mutable fields: four decimal coefficients for the first,
 * second and third angle and for the belt valve, plus a free-form manual string. Each property
 * reads or writes its backing field directly, with no validation, rounding or change notification,
 * so whatever a caller stores is what later readers see.
 */
namespace ElmeRen.MicroScale.Business.Common.SystemManage
{
    /// <summary>
    /// 惯量配置
    /// </summary>
    public class InertiaSetting
    {
        /// <summary>
        /// 系数
        /// </summary>
        private decimal firstAngle;

        /// <summary>
        /// 系数
        /// </summary>
        private decimal secondAngle;

        /// <summary>
        /// 系数
        /// </summary>
        private decimal thirdAngle;

        /// <summary>
        /// 系数
        /// </summary>
        private decimal beltValve;

        /// <summary>
        /// 手动数据
        /// </summary>
        private string manual;

        /// <summary>
        /// 第一象限系数
        /// </summary>
        public decimal FirstAngle
        {
            get
            {
                return this.firstAngle;
            }

            // Any decimal is accepted here, including zero or negative values, and a coefficient
            // that is never assigned reads back as 0, so callers cannot tell an unset value from
            // an explicit zero.
            set
            {
                this.firstAngle = value;
            }
        }

        /// <summary>
        /// 第二象限系数
        /// </summary>
        public decimal SecondAngle
        {
            get
            {
                return this.secondAngle;
            }

            set
            {
                this.secondAngle = value;
            }
        }

        /// <summary>
        /// 第三象限系数
        /// </summary>
        public decimal ThirdAngle
        {
            get
            {
                return this.thirdAngle;
            }

            set
            {
                this.thirdAngle = value;
            }
        }

        /// <summary>
        /// 皮带阀门系数
        /// </summary>
        public decimal BeltValve
        {
            get
            {
                return this.beltValve;
            }

            set
            {
                this.beltValve = value;
            }
        }

        /// <summary>
        /// 手动数据
        /// </summary>
        public string Manual
        {
            get
            {
                return this.manual;
            }

            // Manual stays null until assigned, and an empty or null string is stored as given, so
            // readers must handle both.
            set
            {
                this.manual = value;
            }
        }
    }
}
