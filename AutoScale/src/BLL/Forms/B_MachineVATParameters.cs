/*
 * Writes per-channel discharge parameters in t_MachineVATParameters, one row per ChannelNo.
 * UpdateMachineVATParameters either changes just the two big-motor frequencies or rewrites every
 * editable column from the model, always matched by ChannelNo. ResetVATParameters replaces the
 * channel's live row with its row from t_MachineVATParametersDefault.
 */
using System.Data;
using AutoScale.Model;
using UserAuthority.dbHelper;

namespace AutoScale.BLL.Forms
{
    /// <summary>
    /// 料仓下料(变频/角度)参数(表 t_MachineVATParameters, 一通道一笔; 出厂值在 t_MachineVATParametersDefault)
    /// </summary>
    public partial class B_MachineVATParameters
    {
        /// <summary>
        /// 保存一通道的参数; FrequencyOnly 为 true 时只改大电机高/低频率(变频参数画面)
        /// </summary>
        public void UpdateMachineVATParameters(MachineVATParametersModel m, bool FrequencyOnly = false)
        {
            DB db = new DB();
            // In frequency-only mode just these two columns change and the method returns early,
            // so the other fields of m are not used.
            if (FrequencyOnly)
            {
                db.ExecuteNonQuery("update [t_MachineVATParameters] set [BigMotorHighFreouency]=@High,[BigMotorLowFreouency]=@Low where [ChannelNo]=@ChannelNo",
                    db.CreateParameter("@High", m.BigMotorHighFreouency), db.CreateParameter("@Low", m.BigMotorLowFreouency), db.CreateParameter("@ChannelNo", m.ChannelNo));
                return;
            }
            // Every listed column is overwritten from m, so m must be fully filled, e.g. by
            // ToModel from the current row, or unedited columns take the model's default values. A
            // ChannelNo with no row updates nothing, and ChannelNo itself is never changed.
            db.ExecuteNonQuery("update [t_MachineVATParameters] set [Corp]=@Corp,[MachineID]=@MachineID,[MachineCode]=@MachineCode,[BigMotorRPM]=@BigMotorRPM,[BigMotorHighFreouency]=@BigMotorHighFreouency,"
                + "[BigMotorLowFreouency]=@BigMotorLowFreouency,[BigMotorReductionRatio]=@BigMotorReductionRatio,[BigMotorAngle]=@BigMotorAngle,[SmallMotorRPM]=@SmallMotorRPM,"
                + "[SmallMotorFreouency]=@SmallMotorFreouency,[SmallMotorReductionRatio]=@SmallMotorReductionRatio,[FirstSpeed]=@FirstSpeed,[SecondSpeed]=@SecondSpeed,[ThirdSpeed]=@ThirdSpeed,"
                + "[InchingSpeed]=@InchingSpeed,[FirstAngle]=@FirstAngle,[SecondAngle]=@SecondAngle,[ThirdAngle]=@ThirdAngle,[SecondTime]=@SecondTime,[ThirdTime]=@ThirdTime,"
                + "[InchingTime]=@InchingTime,[FirstInertia]=@FirstInertia,[SecondInertia]=@SecondInertia,[ThirdInertia]=@ThirdInertia,[InchingInertia]=@InchingInertia "
                + "where [ChannelNo]=@ChannelNo",
                db.CreateParameter("@Corp", m.Corp), db.CreateParameter("@MachineCode", m.MachineCode),
                db.CreateParameter("@BigMotorRPM", m.BigMotorRPM), db.CreateParameter("@BigMotorHighFreouency", m.BigMotorHighFreouency),
                db.CreateParameter("@BigMotorLowFreouency", m.BigMotorLowFreouency), db.CreateParameter("@BigMotorReductionRatio", m.BigMotorReductionRatio),
                db.CreateParameter("@BigMotorAngle", m.BigMotorAngle), db.CreateParameter("@SmallMotorRPM", m.SmallMotorRPM),
                db.CreateParameter("@SmallMotorFreouency", m.SmallMotorFreouency), db.CreateParameter("@SmallMotorReductionRatio", m.SmallMotorReductionRatio),
                db.CreateParameter("@FirstSpeed", m.FirstSpeed), db.CreateParameter("@SecondSpeed", m.SecondSpeed),
                db.CreateParameter("@ThirdSpeed", m.ThirdSpeed), db.CreateParameter("@InchingSpeed", m.InchingSpeed),
                db.CreateParameter("@FirstAngle", m.FirstAngle), db.CreateParameter("@SecondAngle", m.SecondAngle),
                db.CreateParameter("@ThirdAngle", m.ThirdAngle), db.CreateParameter("@SecondTime", m.SecondTime),
                db.CreateParameter("@ThirdTime", m.ThirdTime), db.CreateParameter("@InchingTime", m.InchingTime),
                db.CreateParameter("@FirstInertia", m.FirstInertia), db.CreateParameter("@SecondInertia", m.SecondInertia),
                db.CreateParameter("@ThirdInertia", m.ThirdInertia), db.CreateParameter("@InchingInertia", m.InchingInertia),
                db.CreateParameter("@MachineID", m.MachineID), db.CreateParameter("@ChannelNo", m.ChannelNo));
        }

        /// <summary>
        /// 通道参数回到出厂值: 出厂值写回 t_MachineVATParameters 并返回(无出厂值时返回空表, 不改)
        /// </summary>
        public DataTable ResetVATParameters(MachineVATParametersModel m)
        {
            DB db = new DB();
            // The default row is read first; the returned table holds exactly the values that were
            // restored.
            DataTable dt = db.ExecuteDataTable("select * from [t_MachineVATParametersDefault] where [ChannelNo]=@ChannelNo", db.CreateParameter("@ChannelNo", m.ChannelNo));
            if (dt.Rows.Count > 0)
            {
                // The live row is deleted and re-inserted from the default table, so the channel
                // ends with the default values in every column. The "select *" insert requires
                // both tables to have the same columns in the same order.
                db.ExecuteNonQuery("delete from [t_MachineVATParameters] where [ChannelNo]=@ChannelNo", db.CreateParameter("@ChannelNo", m.ChannelNo));
                db.ExecuteNonQuery("insert into [t_MachineVATParameters] select * from [t_MachineVATParametersDefault] where [ChannelNo]=@ChannelNo", db.CreateParameter("@ChannelNo", m.ChannelNo));
            }
            return dt;
        }
    }
}
