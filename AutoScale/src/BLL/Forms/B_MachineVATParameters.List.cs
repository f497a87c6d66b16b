/*
 * Reads the per-channel parameter rows and maps one row onto MachineVATParametersModel by
 * reflection.
 */
using System;
using System.Data;
using AutoScale.Model;
using UserAuthority.dbHelper;

namespace AutoScale.BLL.Forms
{
    public partial class B_MachineVATParameters
    {
        /// <summary>
        /// 各通道的参数(按通道号)
        /// </summary>
        public DataTable GetMachineVATParameters()
        {
            return new DB().ExecuteDataTable("select * from [t_MachineVATParameters] order by [ChannelNo]");
        }

        /// <summary>
        /// 一笔参数转为模型(同名字段; 空值保留默认)
        /// </summary>
        public MachineVATParametersModel ToModel(DataRow dr)
        {
            MachineVATParametersModel m = new MachineVATParametersModel();
            foreach (System.Reflection.PropertyInfo p in typeof(MachineVATParametersModel).GetProperties())
            {
                // A property is set only when a same-named column exists and is not DBNull.
                // Convert.ChangeType turns the cell into the property type, e.g. a decimal 50 into
                // int 50. Columns with no matching property are ignored.
                if (dr.Table.Columns.Contains(p.Name) && dr[p.Name] != DBNull.Value)
                    p.SetValue(m, Convert.ChangeType(dr[p.Name], p.PropertyType));
            }
            return m;
        }
    }
}
