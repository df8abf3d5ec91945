/*
 * Attribute naming the IContextInfoFactory type that builds the context object for a method or
 * interface, for example SessionContextFactory through SessionContextFactoryAttribute.
 */
using System;


namespace Furious.Authentication
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Interface, AllowMultiple = false)]
    public class ContextInfoFactoryAttribute : Attribute
    {
        private readonly Type contextInfoFactoryType;
        public Type ContextInfoFactoryType 
        { 
            get 
            {
                return this.contextInfoFactoryType;
            }
        }

        public ContextInfoFactoryAttribute(Type contextInfoFactoryType)
        {
            this.contextInfoFactoryType = contextInfoFactoryType;
        }

        public ContextInfoFactoryAttribute(string typeName)
        {
            // The true argument makes Type.GetType throw when the name cannot be resolved, so a
            // bad type name fails when the attribute is constructed.
            this.contextInfoFactoryType = Type.GetType(typeName, true);
        }

        /// <summary>
        /// Leaves ContextInfoFactoryType null.
        /// </summary>
        public ContextInfoFactoryAttribute()
        {
        }
    }
}
