/*
 * Gives the display text of an enum value from its Description attribute and falls back to the
 * value's name; one shared instance serves all callers.
 */
using System.ComponentModel;

namespace Common
{
    /// <summary>
    /// 枚举的描述(Description特性),没有描述时返回名称
    /// </summary>
    public class TypeHelper
    {
        private static TypeHelper _instance = new TypeHelper();

        public static TypeHelper GetIns()
        {
            return _instance;
        }

        public string GetDescription<T>(T value)
        {
            string name = value.ToString();
            System.Reflection.FieldInfo field = value.GetType().GetField(name);
            // Combined flags text or an undefined number matches no field, so the name itself is
            // returned.
            if (field == null)
                return name;
            object[] attrs = field.GetCustomAttributes(typeof(DescriptionAttribute), false);
            return attrs.Length > 0 ? ((DescriptionAttribute)attrs[0]).Description : name;
        }
    }
}
