// Stand-in for Microsoft.Practices.Unity.Configuration 2.x: turns the type names of a <unity>
// section into types: aliases (the section's and the built-in ones), names qualified by the
// section's <namespace>/<assembly> lists, assembly-qualified names, or full names of loaded assemblies.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Reflection;
using Unity.Lifetime;

namespace Microsoft.Practices.Unity.Configuration
{
    internal class TypeResolver
    {
        private static readonly Dictionary<string, Type> BuiltIn = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase)
        {
            { "sbyte", typeof(sbyte) }, { "short", typeof(short) }, { "int", typeof(int) }, { "integer", typeof(int) },
            { "long", typeof(long) }, { "byte", typeof(byte) }, { "ushort", typeof(ushort) }, { "uint", typeof(uint) },
            { "ulong", typeof(ulong) }, { "float", typeof(float) }, { "single", typeof(float) }, { "double", typeof(double) },
            { "decimal", typeof(decimal) }, { "char", typeof(char) }, { "bool", typeof(bool) }, { "object", typeof(object) },
            { "string", typeof(string) }, { "datetime", typeof(DateTime) }, { "guid", typeof(Guid) }, { "timespan", typeof(TimeSpan) },
            { "uri", typeof(Uri) },
            { "singleton", typeof(ContainerControlledLifetimeManager) },
            { "transient", typeof(TransientLifetimeManager) },
            { "perthread", typeof(PerThreadLifetimeManager) },
            { "external", typeof(ExternallyControlledLifetimeManager) },
            { "hierarchical", typeof(HierarchicalLifetimeManager) },
            { "perresolve", typeof(PerResolveLifetimeManager) },
        };

        private readonly Dictionary<string, string> aliases = new Dictionary<string, string>();
        private readonly List<string> namespaces = new List<string>();
        private readonly List<string> assemblies = new List<string>();

        public void AddAlias(string alias, string typeName)
        {
            aliases[alias] = typeName;
        }

        public void AddNamespace(string name)
        {
            namespaces.Add(name);
        }

        public void AddAssembly(string name)
        {
            assemblies.Add(name);
        }

        /// <summary>The type the name stands for; a ConfigurationErrorsException when none.</summary>
        public Type Resolve(string name)
        {
            Type type = TryResolve(name);
            if (type == null)
                throw new ConfigurationErrorsException("The type name or alias " + name + " could not be resolved.");
            return type;
        }

        private Type TryResolve(string name)
        {
            string aliased;
            if (aliases.TryGetValue(name, out aliased))
                name = aliased;
            Type type;
            if (BuiltIn.TryGetValue(name, out type))
                return type;
            type = Type.GetType(name, false);
            if (type != null)
                return type;
            foreach (string assembly in assemblies)
            {
                foreach (string ns in namespaces)
                {
                    type = Type.GetType(ns + "." + name + ", " + assembly, false);
                    if (type != null)
                        return type;
                }
                type = Type.GetType(name + ", " + assembly, false);
                if (type != null)
                    return type;
            }
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                type = assembly.GetType(name, false);
                if (type != null)
                    return type;
                foreach (string ns in namespaces)
                {
                    type = assembly.GetType(ns + "." + name, false);
                    if (type != null)
                        return type;
                }
            }
            return null;
        }
    }
}
