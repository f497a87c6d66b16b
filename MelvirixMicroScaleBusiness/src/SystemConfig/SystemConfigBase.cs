/*
 * Wraps the Custom system settings dialog base so callers work in the ElmeRen setting types. The
 * constructor copies the ElmeRen groups and scale counts into Custom models, subscribes to the
 * base's save and tag events, and re-raises them with the setting type converted by member name.
 * Calls going into the base, such as RefreshDoubleValue, convert in the other direction. Every
 * save of double or boolean values then raises ModifySystemConfig, which tag selection never does.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CustomSettingGroup = CustomScale.Business.CustomModel.SystemSettingGroup;
using CustomSettingItem = CustomScale.Business.CustomModel.SystemSettingItem;
using CustomSettingType = CustomScale.Business.Common.SystemManage.SystemEnum.SystemSettingTypeEnum;
using CustomSystemConfigBase = CustomScale.Business.SystemConfig.SystemConfigBase;
using CustomSystemSetting = CustomScale.Business.Common.SystemManage.SystemClass.SystemSetting;
using SystemEnum = ElmeRen.MicroScale.Business.Common.SystemManage.SystemEnum;
using SystemClass = ElmeRen.MicroScale.Business.Common.SystemManage.SystemClass;
using SystemSettingGroup = ElmeRen.MicroScale.Business.CustomModel.SystemSettingGroup;

namespace Melvirix.MicroScale.Business.SystemConfig
{
    /// <summary>
    /// 系统配置界面 (SwitchScale / ASFAB ONS_ShowSystemConfig): 006's system settings dialog (line 1's
    /// VibrationOpen, VibrationClose, MeasuringTimeout and OtherSystemParameter tabs) taking the ElmeRen setting
    /// groups and raising and taking the ElmeRen setting types; after every save it tells the machine that the
    /// system settings changed (ModifySystemConfig), so the online manual scale's parameters are sent again.
    /// </summary>
    public class SystemConfigBase : CustomSystemConfigBase
    {
        /// <summary>
        /// These delegates take the ElmeRen setting type, and the events declared with new below
        /// hide the base events of the same name. A handler attached through a base-typed reference
        /// therefore receives the Custom type.
        /// </summary>
        public delegate void SaveDoubleValueEventArgs(int LineNo, SystemEnum.SystemSettingTypeEnum SystemSettingType, Dictionary<int, double> dicValue);
        public delegate void SaveBoolenValueEventArgs(int LineNo, SystemEnum.SystemSettingTypeEnum SystemSettingType, Dictionary<int, bool> dicValue);
        public delegate void TagSelectedEventArgs(int LineNo, SystemEnum.SystemSettingTypeEnum SystemSettingType);
        public delegate void delModifyFactoryConfig();

        public new event SaveDoubleValueEventArgs SaveDoubleValue;

        public new event SaveBoolenValueEventArgs SaveBoolenValue;

        public new event TagSelectedEventArgs TagSelected;

        public event delModifyFactoryConfig ModifySystemConfig;

        /// <summary>
        /// Groups and items are copied into new objects and lists, carrying only Name, LineNo and
        /// each item's ClientHandle, Name, WordCode and DecimalDigit, plus the three scale counts
        /// of systemSetting. A null listGroups or a null ListItems makes Select throw.
        /// </summary>
        public SystemConfigBase(List<SystemSettingGroup> listGroups, string Lanaguage, SystemClass.SystemSetting systemSetting, List<AutoScale.Model.XML.WordCodeGroupModel> listWordCodeGroupModels)
            : base(listGroups.Select(g => new CustomSettingGroup
            {
                Name = g.Name,
                LineNo = g.LineNo,
                ListItems = g.ListItems.Select(i => new CustomSettingItem { ClientHandle = i.ClientHandle, Name = i.Name, WordCode = i.WordCode, DecimalDigit = i.DecimalDigit }).ToList()
            }).ToList(), Lanaguage, new CustomSystemSetting { ScaleNum = systemSetting.ScaleNum, Scale2Num = systemSetting.Scale2Num, EachScaleBucketNum = systemSetting.EachScaleBucketNum })
        {
            // Forwarding happens before OnModifySystemConfig, so ModifySystemConfig still fires
            // when no SaveDoubleValue handler is attached.
            base.SaveDoubleValue += (LineNo, SystemSettingType, dicValue) =>
            {
                if (SaveDoubleValue != null)
                {
                    SaveDoubleValue(LineNo, To<SystemEnum.SystemSettingTypeEnum>(SystemSettingType), dicValue);
                }
                OnModifySystemConfig();
            };
            base.SaveBoolenValue += (LineNo, SystemSettingType, dicValue) =>
            {
                if (SaveBoolenValue != null)
                {
                    SaveBoolenValue(LineNo, To<SystemEnum.SystemSettingTypeEnum>(SystemSettingType), dicValue);
                }
                OnModifySystemConfig();
            };
            base.TagSelected += (LineNo, SystemSettingType) =>
            {
                if (TagSelected != null)
                {
                    TagSelected(LineNo, To<SystemEnum.SystemSettingTypeEnum>(SystemSettingType));
                }
            };
        }

        /// <summary>
        /// The values read from the PLC for a tab of line LineNo.
        /// </summary>
        public virtual void RefreshDoubleValue(int LineNo, SystemEnum.SystemSettingTypeEnum SystemSettingType, Dictionary<int, double> dicValue)
        {
            // The ElmeRen type is converted to the Custom type by name before the base refreshes
            // the tab.
            base.RefreshDoubleValue(LineNo, To<CustomSettingType>(SystemSettingType), dicValue);
        }

        protected void OnSaveDoubleValue(int LineNo, SystemEnum.SystemSettingTypeEnum SystemSettingType, Dictionary<int, double> dicValue)
        {
            base.OnSaveDoubleValue(LineNo, To<CustomSettingType>(SystemSettingType), dicValue);
        }

        /// <summary>
        /// The two enums name the same setting types with other numbers.
        /// </summary>
        private static T To<T>(Enum value)
        {
            // Conversion goes by member name, not number, so MeasuringTimeout maps to whatever
            // value the target gives MeasuringTimeout. An unnamed value such as 9 prints as
            // digits, which Enum.Parse turns into that same number of T. A name that T lacks
            // throws ArgumentException.
            return (T)Enum.Parse(typeof(T), value.ToString());
        }

        private void OnModifySystemConfig()
        {
            if (ModifySystemConfig != null)
            {
                ModifySystemConfig();
            }
        }
    }
}
