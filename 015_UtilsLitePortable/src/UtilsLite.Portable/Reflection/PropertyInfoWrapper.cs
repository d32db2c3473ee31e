using System.Reflection;

using UtilsLite.Diagnostics;

namespace UtilsLite.Reflection
{
    /// <summary>
    /// A property read and written on any instance of its type (see <see cref="ReflectionHelper.Properties(System.Type, System.Func{PropertyInfo, bool})"/>).
    /// </summary>
    public class PropertyInfoWrapper
    {
        private readonly PropertyInfo m_propertyInfo;

        public PropertyInfoWrapper(PropertyInfo propertyInfo)
        {
            Check.That<PreCondition>().WithId("261210174501").IsNotNull(propertyInfo);

            m_propertyInfo = propertyInfo;
        }

        public string Name
        {
            get { return m_propertyInfo.Name; }
        }

        public object Getter(object instance)
        {
            return m_propertyInfo.GetValue(instance);
        }

        /// <summary>Sets the value, also through a non-public setter.</summary>
        public void Setter(object instance, object value)
        {
            m_propertyInfo.SetValue(instance, value);
        }
    }
}
