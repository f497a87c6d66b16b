/*
 * Holds three decimal angles as a mutable settings object; each property reads and writes its own
 * field with no range check.
 */
namespace Melvirix.MicroScale.Business.Common.SystemManage
{
	public class InertiaSetting
	{
		/// <summary>
		/// Each angle reads as zero until it is assigned.
		/// </summary>
		private decimal firstAngle;

		private decimal secondAngle;

		private decimal thirdAngle;

		public decimal FirstAngle
		{
			get
			{
				return firstAngle;
			}
			set
			{
				firstAngle = value;
			}
		}

		public decimal SecondAngle
		{
			get
			{
				return secondAngle;
			}
			set
			{
				secondAngle = value;
			}
		}

		public decimal ThirdAngle
		{
			get
			{
				return thirdAngle;
			}
			set
			{
				thirdAngle = value;
			}
		}
	}
}
