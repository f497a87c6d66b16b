using System;
using System.Collections.Generic;

namespace CustomScale.Business.CustomModel
{
    /// <summary>
    /// Serializable so a group and its item list can be serialized together; SystemSettingItem is
    /// also marked Serializable, which this relies on.
    /// </summary>
    [Serializable]
    public class SystemSettingGroup
    {
        /// <summary>
        /// 名称
        /// </summary>
        string _Name;

        /// <summary>
        /// 行号
        /// </summary>
        int _LineNo;

        /// <summary>
        /// 列表
        /// </summary>
        List<SystemSettingItem> _ListItems;

        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }


        /// <summary>
        /// 行号
        /// </summary>
        public int LineNo
        {
            get { return _LineNo; }
            set { _LineNo = value; }
        }

        /// <summary>
        /// 列表
        /// </summary>
        public List<SystemSettingItem> ListItems
        {
            // ListItems starts null and is not created by this class, so callers must assign a
            // list before adding to it.
            get { return _ListItems; }
            set { _ListItems = value; }
        }
    }
}
