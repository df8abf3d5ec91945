// Stand-in for Microsoft.Practices.Unity.Configuration 1.x: turns the type names of a <unity>
// section into types: an alias of the section's <typeAliases>, else a name Type.GetType knows
// (assembly-qualified, or a type of mscorlib).
using System;
using System.Collections.Generic;
using System.Configuration;

namespace Microsoft.Practices.Unity.Configuration
{
    internal class TypeResolver
    {
        private readonly Dictionary<string, string> aliases = new Dictionary<string, string>();

        public void AddAlias(string alias, string typeName)
        {
            aliases[alias] = typeName;
        }

        /// <summary>The type the name stands for; a ConfigurationErrorsException when none.</summary>
        public Type Resolve(string name)
        {
            string aliased;
            Type type = Type.GetType(aliases.TryGetValue(name, out aliased) ? aliased : name, false);
            if (type == null)
                throw new ConfigurationErrorsException("The type name or alias " + name + " could not be resolved.");
            return type;
        }
    }
}
