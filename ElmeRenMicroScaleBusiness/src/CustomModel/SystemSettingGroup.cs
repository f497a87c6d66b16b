/*
 * Groups settings items under a name and line number; ListItems stays null until it is assigned.
 */
using System.Collections.Generic;

namespace ElmeRen.MicroScale.Business.CustomModel
{
    public class SystemSettingGroup
    {
        public string Name { get; set; }
        public int LineNo { get; set; }

        public List<SystemSettingItem> ListItems { get; set; }
    }
}
