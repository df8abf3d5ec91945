/*
 * Boolean marker attribute for methods and interfaces whose Disable flag defaults to true; the
 * code that reads it lies outside these files.
 */
using System;


namespace Furious.Authentication
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Interface, AllowMultiple = false)]
    public class DisableProxyAttribute : Attribute
    {
        public bool Disable
        {
            get
            {
                return this.disable;
            }
            set
            {
                this.disable = value;
            }
        }

        public DisableProxyAttribute() : this(true)
        {
        }

        /// <summary>
        /// Starts as true, and the parameterless constructor also passes true.
        /// </summary>
        private bool disable = true;
        public DisableProxyAttribute(bool disable)
        {
            this.disable = disable;
        }
    }
}
