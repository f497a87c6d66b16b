/*
 * Holds five process-wide flow settings: three angles, a belt valve value and a manual string. The
 * static constructor loads them once from the Flow section of Inertia.ini in the application base
 * directory, and it runs before the first use of any member. All five entries are read before any
 * parsing, so Manual is set even when an angle fails to parse. Any read or parse failure is logged
 * and swallowed, and decimals not yet assigned at that point stay 0.
 */
using Common;
using System;

namespace AutoScale.Business.Common.SystemClass
{
    public class InertiaSetting
    {
        private static decimal _FirstAngle;
        private static decimal _SecondAngle;
        private static decimal _ThirdAngle;
        private static decimal _BeltValve;
        private static string __Manual;
        public static decimal FirstAngle
        {
            get
            {
                return _FirstAngle;
            }
            set
            {
                _FirstAngle = value;
            }
        }

        public static decimal SecondAngle
        {
            get
            {
                return _SecondAngle;

            }
            set
            {
                _SecondAngle = value;
            }
        }
        public static decimal ThirdAngle
        {
            get
            {
                return _ThirdAngle;
            }
            set
            {
                _ThirdAngle = value;
            }
        }

        public static decimal BeltValve
        {
            get
            {
                return _BeltValve;
            }
            set
            {
                _BeltValve = value;
            }
        }

        public static string Manual
        {
            get
            {
                return __Manual;
            }
            set
            {
                __Manual = value;
            }
        }
        /// <summary>
        /// A null, empty or non-numeric value makes decimal.Parse throw under the current culture.
        /// The catch logs it and type initialization still succeeds, so callers see 0 instead of an
        /// exception.
        /// </summary>
        static InertiaSetting()
        {
            try
            {
                string firstAngle = global::Common.INIHelper.Read("Flow", "FirstAngle", AppDomain.CurrentDomain.BaseDirectory + "Inertia.ini");
                string secondAngle = global::Common.INIHelper.Read("Flow", "SecondAngle", AppDomain.CurrentDomain.BaseDirectory + "Inertia.ini");
                string thirdAngle = global::Common.INIHelper.Read("Flow", "ThirdAngle", AppDomain.CurrentDomain.BaseDirectory + "Inertia.ini");
                string beltValve = global::Common.INIHelper.Read("Flow", "BeltValve", AppDomain.CurrentDomain.BaseDirectory + "Inertia.ini");
                Manual = global::Common.INIHelper.Read("Flow", "Manual", AppDomain.CurrentDomain.BaseDirectory + "Inertia.ini");
                // Assignments run in this order, so if SecondAngle fails to parse, FirstAngle
                // keeps its value while SecondAngle, ThirdAngle and BeltValve stay 0.
                FirstAngle = decimal.Parse(firstAngle);
                SecondAngle = decimal.Parse(secondAngle);
                ThirdAngle = decimal.Parse(thirdAngle);
                BeltValve = decimal.Parse(beltValve);
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, Log.LogType.Other);
            }
        }
    }
}
