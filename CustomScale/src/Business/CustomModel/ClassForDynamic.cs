using System;
using System.Dynamic;
using System.Reflection;

namespace CustomScale.Business.CustomModel
{
    /// <summary>
    /// A parameter model named by its type name and reached dynamically: the instance is made from
    /// the name ("Namespace.Type, Assembly"), and setting or reading a member sets or reads the
    /// instance's property of that name. A name whose assembly is not loaded is looked up in this
    /// program, which holds the custom scale classes itself.
    /// </summary>
    public class ClassForDynamic : DynamicObject
    {
        private readonly object instance;

        public ClassForDynamic(string typeName)
        {
            Type type = Type.GetType(typeName) ?? typeof(ClassForDynamic).Assembly.GetType(typeName.Split(',')[0].Trim(), true);
            instance = Activator.CreateInstance(type);
        }

        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            PropertyInfo p = instance.GetType().GetProperty(binder.Name);
            if (p == null)
                return false;
            p.SetValue(instance, value == null ? null : Convert.ChangeType(value, Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType), null);
            return true;
        }

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            PropertyInfo p = instance.GetType().GetProperty(binder.Name);
            result = p == null ? null : p.GetValue(instance, null);
            return p != null;
        }
    }
}
