/*
 * Stores and reads feed history. Each inching event goes to t_InchFlowHistory and each measured
 * parameter set goes to t_SpeedElmeRenHistory; that history is read back per channel. Inverter
 * parameter updates are passed straight to B_MachineVATParameters. The inserts stamp the local
 * time and return true whatever the row count.
 */
using System.Collections.Generic;
using System.Data;
using AutoScale.Model;
using UserAuthority.dbHelper;

namespace AutoScale.BLL.Forms
{
    /// <summary>
    /// The ElmeRen/Melvirix machines' feed history: each inch (t_InchFlowHistory) and the measured feed parameters
    /// per bin (t_SpeedElmeRenHistory, averaged by ASFAB), and the bin inverter parameters.
    /// </summary>
    public partial class B_Flow
    {
        public bool AddInchFlowHistory(InchFlowHistoryModel m)
        {
            DB db = new DB();
            // CreateTime is set here from the local clock, not taken from the model.
            db.ExecuteNonQuery("insert into [t_InchFlowHistory]([ChannelNo],[InchOn],[InchOff],[BeforeInching],[AfterInching],[InchTimes],[EachInching],[CreateTime]) values(@ChannelNo,@InchOn,@InchOff,@BeforeInching,@AfterInching,@InchTimes,@EachInching,@CreateTime)",
                db.CreateParameter("@ChannelNo", m.ChannelNo), db.CreateParameter("@InchOn", m.InchOn), db.CreateParameter("@InchOff", m.InchOff),
                db.CreateParameter("@BeforeInching", m.BeforeInching), db.CreateParameter("@AfterInching", m.AfterInching), db.CreateParameter("@InchTimes", m.InchTimes),
                db.CreateParameter("@EachInching", m.EachInching), db.CreateParameter("@CreateTime", System.DateTime.Now));
            return true;
        }

        public bool AddSpeedElmeRenHistory(List<SpeedElmeRenHistoryModel> list)
        {
            DB db = new DB();
            foreach (SpeedElmeRenHistoryModel m in list)
            {
                // Each model gets its own DateTime.Now, so the rows of one list can differ
                // slightly in CreateTime.
                db.ExecuteNonQuery("insert into [t_SpeedElmeRenHistory]([ChannelNo],[ParameterType],[Speed],[ParameterData],[ValidFlag],[CreateTime]) values(@ChannelNo,@ParameterType,@Speed,@ParameterData,@ValidFlag,@CreateTime)",
                    db.CreateParameter("@ChannelNo", m.ChannelNo), db.CreateParameter("@ParameterType", m.ParameterType), db.CreateParameter("@Speed", m.Speed),
                    db.CreateParameter("@ParameterData", m.ParameterData), db.CreateParameter("@ValidFlag", m.ValidFlag), db.CreateParameter("@CreateTime", System.DateTime.Now));
            }
            // An empty list inserts nothing and still returns true.
            return true;
        }

        /// <summary>
        /// 料仓的历史量测值, newest first
        /// </summary>
        public DataSet GetSpeedElmeRenHistory(string ChannelNo)
        {
            DB db = new DB();
            DataSet ds = new DataSet();
            // The DataSet holds a single table, newest rows first, covering every parameter type
            // of the channel.
            ds.Tables.Add(db.ExecuteDataTable("select [ChannelNo],[ParameterType],[Speed],[ParameterData],[ValidFlag],[CreateTime] from [t_SpeedElmeRenHistory] where [ChannelNo]=@ChannelNo order by [CreateTime] desc",
                db.CreateParameter("@ChannelNo", ChannelNo)));
            return ds;
        }

        public void UpdateMachineVATParameters(MachineVATParametersModel m, bool FrequencyOnly)
        {
            new B_MachineVATParameters().UpdateMachineVATParameters(m, FrequencyOnly);
        }
    }
}
