// Stand-in for Microsoft.Practices.Unity.Configuration 2.x: one <container> of a <unity> section;
// Configure registers its types and instances into a Unity container.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Unity;
using Unity.Injection;
using Unity.Lifetime;

namespace Microsoft.Practices.Unity.Configuration
{
    public class UnityContainerElement
    {
        private readonly UnityConfigurationSection section;
        private readonly XElement element;

        internal UnityContainerElement(UnityConfigurationSection section, XElement element)
        {
            this.section = section;
            this.element = element;
            Name = Xml.Attribute(element, "name") ?? "";
        }

        public string Name { get; private set; }

        private TypeResolver Types
        {
            get { return section.TypeResolver; }
        }

        /// <summary>Registers every type and instance the element states, in the order written.</summary>
        public void Configure(IUnityContainer container)
        {
            foreach (XElement child in element.Elements())
            {
                switch (child.Name.LocalName)
                {
                    case "register":
                        Register(container, child);
                        break;
                    case "types":
                        foreach (XElement type in Xml.Children(child, "type"))
                            Register(container, type);
                        break;
                    case "instance":
                        Instance(container, child);
                        break;
                    case "instances":
                        foreach (XElement instance in Xml.Children(child, "add"))
                            Instance(container, instance);
                        break;
                    default:
                        throw Xml.Unknown(child);
                }
            }
        }

        // <register type mapTo name> (2.x) or <type type mapTo name> (1.x), holding <lifetime>,
        // <constructor> and <property> directly or inside <typeConfig>.
        private void Register(IUnityContainer container, XElement register)
        {
            Type from = Types.Resolve(Xml.Required(register, "type"));
            string mapTo = Xml.Attribute(register, "mapTo");
            Type to = mapTo == null ? from : Types.Resolve(mapTo);
            string name = Xml.Attribute(register, "name");
            ITypeLifetimeManager lifetime = null;
            var members = new List<InjectionMember>();
            foreach (XElement child in register.Elements())
            {
                switch (child.Name.LocalName)
                {
                    case "lifetime":
                        lifetime = Lifetime(child);
                        break;
                    case "typeConfig":
                        foreach (XElement inner in child.Elements())
                            members.Add(Member(inner, to));
                        break;
                    default:
                        members.Add(Member(child, to));
                        break;
                }
            }
            container.RegisterType(from, to, name, lifetime, members.ToArray());
        }

        private InjectionMember Member(XElement member, Type to)
        {
            switch (member.Name.LocalName)
            {
                case "constructor":
                    return Constructor(member, to);
                case "property":
                    return Property(member, to);
                default:
                    throw Xml.Unknown(member);
            }
        }

        private ITypeLifetimeManager Lifetime(XElement lifetime)
        {
            Type type = Types.Resolve(Xml.Attribute(lifetime, "type") ?? "transient");
            object manager = Activator.CreateInstance(type);
            if (!(manager is ITypeLifetimeManager))
                throw Xml.Error(lifetime, type + " is no lifetime manager for a type");
            return (ITypeLifetimeManager)manager;
        }

        // The constructor whose parameter names are exactly those of the <param> elements (and, where
        // a param gives a type, of that type); with no <param>, the parameterless one.
        private InjectionMember Constructor(XElement constructor, Type to)
        {
            List<XElement> parameters = Xml.Children(constructor, "param").ToList();
            var names = parameters.Select(p => Xml.Required(p, "name")).ToList();
            ConstructorInfo match = null;
            foreach (ConstructorInfo candidate in to.GetConstructors())
            {
                ParameterInfo[] infos = candidate.GetParameters();
                if (infos.Length != names.Count || infos.Any(i => !names.Contains(i.Name)))
                    continue;
                if (parameters.Any(p => !ParameterTypeMatches(p, infos.First(i => i.Name == Xml.Attribute(p, "name")).ParameterType)))
                    continue;
                match = candidate;
                break;
            }
            if (match == null)
                throw Xml.Error(constructor, to + " has no public constructor taking (" + string.Join(", ", names) + ")");
            object[] values = match.GetParameters()
                .Select(info => Value(parameters.First(p => Xml.Attribute(p, "name") == info.Name), info.ParameterType))
                .ToArray();
            return new InjectionConstructor(match, values);
        }

        private bool ParameterTypeMatches(XElement param, Type parameterType)
        {
            string typeName = Xml.Attribute(param, "type") ?? Xml.Attribute(param, "parameterType");
            return typeName == null || Types.Resolve(typeName) == parameterType;
        }

        private InjectionMember Property(XElement property, Type to)
        {
            string name = Xml.Required(property, "name");
            PropertyInfo info = to.GetProperty(name);
            if (info == null)
                throw Xml.Error(property, to + " has no property " + name);
            return new InjectionProperty(name, Value(property, info.PropertyType));
        }

        // What a <param> or <property> gives: a literal (value="…" or <value value="…"/>), a resolved
        // dependency (dependencyName/dependencyType or <dependency name type/>), or, with neither, the
        // container's unnamed registration of the member's type.
        private object Value(XElement holder, Type memberType)
        {
            string literal = Xml.Attribute(holder, "value");
            if (literal != null)
                return new InjectionParameter(memberType, Convert(holder, literal, memberType));
            string dependencyName = Xml.Attribute(holder, "dependencyName");
            string dependencyType = Xml.Attribute(holder, "dependencyType");
            if (dependencyName != null || dependencyType != null)
                return new ResolvedParameter(dependencyType == null ? memberType : Types.Resolve(dependencyType), dependencyName);
            foreach (XElement child in holder.Elements())
            {
                switch (child.Name.LocalName)
                {
                    case "value":
                        string valueType = Xml.Attribute(child, "type");
                        Type type = valueType == null ? memberType : Types.Resolve(valueType);
                        return new InjectionParameter(memberType, Convert(child, Xml.Attribute(child, "value") ?? "", type));
                    case "dependency":
                        string type2 = Xml.Attribute(child, "type");
                        return new ResolvedParameter(type2 == null ? memberType : Types.Resolve(type2), Xml.Attribute(child, "name"));
                    default:
                        throw Xml.Unknown(child);
                }
            }
            return new ResolvedParameter(memberType);
        }

        // <instance type name value typeConverter> (2.x) or <add type name value typeConverter> (1.x);
        // the type is string when not given.
        private void Instance(IUnityContainer container, XElement instance)
        {
            string typeName = Xml.Attribute(instance, "type");
            Type type = typeName == null ? typeof(string) : Types.Resolve(typeName);
            object value = Convert(instance, Xml.Attribute(instance, "value") ?? "", type);
            container.RegisterInstance(type, Xml.Attribute(instance, "name"), value, null);
        }

        private object Convert(XElement holder, string text, Type type)
        {
            string converterName = Xml.Attribute(holder, "typeConverter");
            TypeConverter converter = converterName == null
                ? TypeDescriptor.GetConverter(type)
                : (TypeConverter)Activator.CreateInstance(Types.Resolve(converterName));
            if (type == typeof(string) && converterName == null)
                return text;
            if (!converter.CanConvertFrom(typeof(string)))
                throw Xml.Error(holder, "No converter turns \"" + text + "\" into " + type);
            return converter.ConvertFromInvariantString(text);
        }
    }
}
