using System;

namespace ElmeRen.MicroScale.Business.PropertyUI.DProperty
{
    /// <summary>
    /// The tank's scale reading and the manual-feed record the Melvirix Scale writes to the PLC with a manual flow
    /// (016 Scale.Manual MManualMeasuringWrite): tank type, completion time and date, scale and its weight.
    /// </summary>
    public partial class TankNotify
    {
        private decimal _ScaleRealValue;
        /// <summary>
        /// 料桶所在秤的实时重量 (ASFAB, from the scale real-time values)
        /// </summary>
        public decimal ScaleRealValue { get { return _ScaleRealValue; } set { Change(ref _ScaleRealValue, value, "ScaleRealValue"); } }

        private readonly TankRecord _TankModel = new TankRecord();

        /// <summary>
        /// The manual-feed record; its scale weight is the tank's scale reading (ScaleRealValue) when it is read.
        /// Nothing sets the tank type or the scale number (0), and its times are those of the tank's creation.
        /// </summary>
        public TankRecord TankModel
        {
            get
            {
                _TankModel.UnitModel.Unit_ADModel.Scale_Weighing = (double)ScaleRealValue;
                return _TankModel;
            }
        }

        public class TankRecord
        {
            public TankTB Tank_TBModel = new TankTB();
            public Accomplish AccomplishState = new Accomplish();
            public Unit UnitModel = new Unit();
        }

        public class TankTB
        {
            public TankEntityModel TankEntity = new TankEntityModel();
        }

        public class TankEntityModel
        {
            public int TankType;
        }

        public class Accomplish
        {
            public AccomplishTime AccomplishTimehControl = new AccomplishTime();
            public AccomplishDay AccomplishDateControl = new AccomplishDay();
        }

        public class AccomplishTime
        {
            public DateTime AccomplishTimeh = DateTime.Now;
        }

        public class AccomplishDay
        {
            public DateTime AccomplishDate = DateTime.Now;
        }

        public class Unit
        {
            public int ScaleNO;
            public UnitAD Unit_ADModel = new UnitAD();
        }

        public class UnitAD
        {
            public double Scale_Weighing;
        }
    }
}
