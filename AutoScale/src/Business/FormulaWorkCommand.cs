/*
 * Plain data holder for one formula step: conduit number, material number, target weight and
 * tolerance, with no validation or behaviour.
 */
namespace AutoScale.Business
{
    public class FormulaWorkCommand
    {
        /// <summary>
        /// 段管编号
        /// </summary>
        public string ConduitNo
        {
            get;
            set;
        }

        /// <summary>
        /// 料号
        /// </summary>
        public string MaterialNo
        {
            get;
            set;
        }

        /// <summary>
        /// 重量(Kg)
        /// </summary>
        public decimal Weight
        {
            get;
            set;
        }

        /// <summary>
        /// 公差(g)
        /// </summary>
        public decimal Tolerance
        {
            // The two values use different units, so convert before comparing: a Weight of 2.5 is
            // 2500 in the unit Tolerance uses.
            get;
            set;
        }
    }
}
