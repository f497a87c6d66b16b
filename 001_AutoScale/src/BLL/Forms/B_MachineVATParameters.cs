using AutoScale.Model;
using UserAuthority.dbHelper;

namespace AutoScale.BLL.Forms
{
    /// <summary>
    /// 料仓下料(变频/角度)参数(表 t_MachineVATParameters, 一机台一通道一笔)
    /// </summary>
    public class B_MachineVATParameters
    {
        /// <summary>
        /// 保存一通道的参数; FrequencyOnly 为 true 时只改大电机高/低频率(变频参数画面)
        /// </summary>
        public void UpdateMachineVATParameters(MachineVATParametersModel m, bool FrequencyOnly = false)
        {
            DB db = new DB();
            if (FrequencyOnly)
            {
                db.ExecuteNonQuery("update [t_MachineVATParameters] set [BigMotorHighFreouency]=@High,[BigMotorLowFreouency]=@Low where [MachineID]=@MachineID and [ChannelNo]=@ChannelNo",
                    db.CreateParameter("@High", m.BigMotorHighFreouency), db.CreateParameter("@Low", m.BigMotorLowFreouency),
                    db.CreateParameter("@MachineID", m.MachineID), db.CreateParameter("@ChannelNo", m.ChannelNo));
                return;
            }
            db.ExecuteNonQuery("update [t_MachineVATParameters] set [Corp]=@Corp,[MachineCode]=@MachineCode,[BigMotorRPM]=@BigMotorRPM,[BigMotorHighFreouency]=@BigMotorHighFreouency,"
                + "[BigMotorLowFreouency]=@BigMotorLowFreouency,[BigMotorReductionRatio]=@BigMotorReductionRatio,[BigMotorAngle]=@BigMotorAngle,[SmallMotorRPM]=@SmallMotorRPM,"
                + "[SmallMotorFreouency]=@SmallMotorFreouency,[SmallMotorReductionRatio]=@SmallMotorReductionRatio,[FirstSpeed]=@FirstSpeed,[SecondSpeed]=@SecondSpeed,[ThirdSpeed]=@ThirdSpeed,"
                + "[InchingSpeed]=@InchingSpeed,[FirstAngle]=@FirstAngle,[SecondAngle]=@SecondAngle,[ThirdAngle]=@ThirdAngle,[SecondTime]=@SecondTime,[ThirdTime]=@ThirdTime,"
                + "[InchingTime]=@InchingTime,[FirstInertia]=@FirstInertia,[SecondInertia]=@SecondInertia,[ThirdInertia]=@ThirdInertia,[InchingInertia]=@InchingInertia "
                + "where [MachineID]=@MachineID and [ChannelNo]=@ChannelNo",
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
    }
}
