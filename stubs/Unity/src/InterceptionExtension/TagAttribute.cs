// Stand-in for Microsoft.Practices.Unity.InterceptionExtension 2.x: a tag a matching rule can pick a
// member by.
using System;

namespace Microsoft.Practices.Unity.InterceptionExtension
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Property, AllowMultiple = true)]
    public sealed class TagAttribute : Attribute
    {
        private readonly string tag;

        public TagAttribute(string tag)
        {
            this.tag = tag;
        }

        public string Tag
        {
            get { return tag; }
        }
    }
}
