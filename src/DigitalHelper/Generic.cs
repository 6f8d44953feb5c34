/*
 * Copies property values between objects of unrelated types by reflection, matching properties by
 * name.
 */
using System.Reflection;

namespace Solredex.CC.DigitalHelper
{
    public static class Generic
    {
        /// <summary>
        ///     把源对象的每个属性复制到目标对象同名且类型可赋值的属性
        /// </summary>
        public static void copyObject2Vo(object source, object target)
        {
            // GetProperties returns only public instance properties.
            foreach (PropertyInfo sourceProperty in source.GetType().GetProperties())
            {
                PropertyInfo targetProperty = target.GetType().GetProperty(sourceProperty.Name);
                // A property is skipped when the target has no property of that name, the target
                // property cannot be written, or the types are not assignable. A null source value
                // is copied like any other value and overwrites the target.
                if (sourceProperty.CanRead && targetProperty != null && targetProperty.CanWrite
                    && targetProperty.PropertyType.IsAssignableFrom(sourceProperty.PropertyType))
                {
                    targetProperty.SetValue(target, sourceProperty.GetValue(source));
                }
            }
        }
    }
}
