/*
 * Lets the Windows Forms designer serialize a LookupMappingProperties value as a call to its
 * two-string constructor, passing the value's CurrentColumnName and LookupColumnName read by
 * reflection.
 */
using System;

namespace Furious.Design
{
    using Furious.Data;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Reflection;
    using System.Linq.Expressions;
    using System.Globalization;

    public class LookupMappingPropertiesConverter : TypeConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(InstanceDescriptor) || base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// Reads a public instance property by name; a missing property makes GetProperty return
        /// null and the next call throw.
        /// </summary>
        static object GetValue(object instance, string propertyName)
        {
            PropertyInfo pi = instance.GetType().GetProperty(propertyName);
            return pi.GetValue(instance, null);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == null)
            {
                throw new ArgumentNullException("destinationType");
            }
            if (destinationType == typeof(InstanceDescriptor))
            {
                // isComplete is true, so the constructor call alone recreates the value and no
                // property assignments follow it; other destinations fall through to the base
                // converter.
                MemberInfo mi = typeof(Furious.Data.LookupMappingProperties).GetConstructor(new Type[] { typeof(string), typeof(string) });
                object[] arguments = new object[] { GetValue(value, "CurrentColumnName"), GetValue(value, "LookupColumnName") };
                
                return new InstanceDescriptor(mi, arguments, true);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

    }
}
