/*
 * Method-level attribute, repeatable and inherited, that names an inspection type such as
 * SessionInspect to run before the method.
 */
using System;

namespace Furious.Authentication
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true, Inherited = true)]
    public class SafetyInspectAttribute : Attribute
    {
        private readonly Type inspectType;
        public Type InspectType
        {
            get
            {
                return this.inspectType;
            }
        }

        public SafetyInspectAttribute(Type inspectType)
        {
            this.inspectType = inspectType;
        }

        public SafetyInspectAttribute(string typeName)
        {
            // Type.GetType with true throws when typeName does not resolve, so a wrong name fails
            // when the attribute is constructed.
            this.inspectType = Type.GetType(typeName, true);
        }

        /// <summary>
        /// Leaves InspectType null.
        /// </summary>
        public SafetyInspectAttribute()
        {
        }
    }
}
