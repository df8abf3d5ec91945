/*
 * Converts a SqlScript into an InstanceDescriptor, so design-time serialization can write it as a
 * constructor call that takes its Script, WhereBase and OrderBase strings in that order. Any other
 * target type goes to the base TypeConverter.
 */
using System;

namespace Furious.Design
{
    using Furious.Data;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Reflection;
    using System.Globalization;

    /// <summary>
    /// Lets the designer write a SqlScript as a call of its three-argument constructor.
    /// </summary>
    public class SqlScriptConverter : TypeConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Reporting InstanceDescriptor as a supported target is what lets the serializer call
            // ConvertTo for one.
            return destinationType == typeof(InstanceDescriptor) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == null)
            {
                throw new ArgumentNullException("destinationType");
            }
            if (destinationType == typeof(InstanceDescriptor))
            {
                SqlScript script = (SqlScript)value;
                // The three values are passed by position, so they must match the order of the
                // (string, string, string) constructor found here.
                MemberInfo mi = typeof(SqlScript).GetConstructor(new Type[] { typeof(string), typeof(string), typeof(string) });
                object[] arguments = new object[] { script.Script, script.WhereBase, script.OrderBase };

                // The true flag marks the constructor call as a complete description, so no
                // property assignments have to follow it.
                return new InstanceDescriptor(mi, arguments, true);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
