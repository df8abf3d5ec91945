// Stand-in for Microsoft.Practices.Unity.Configuration 1.x: one <container> of a <unity> section;
// Configure registers its <types> into a Unity container.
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

        /// <summary>Registers every <type> of the element's <types>, in the order written.</summary>
        public void Configure(IUnityContainer container)
        {
            foreach (XElement types in Xml.Children(element, "types"))
            {
                foreach (XElement type in Xml.Children(types, "type"))
                    Register(container, type);
            }
        }

        // <type type mapTo name> holding <lifetime type/> and <typeConfig> with <constructor> and <property>.
        private void Register(IUnityContainer container, XElement register)
        {
            Type from = Types.Resolve(Xml.Required(register, "type"));
            string mapTo = Xml.Attribute(register, "mapTo");
            Type to = mapTo == null ? from : Types.Resolve(mapTo);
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
                        throw Xml.Unknown(child);
                }
            }
            container.RegisterType(from, to, Xml.Attribute(register, "name"), lifetime, members.ToArray());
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
                    // Any other element throws here, including <method>, which Unity 1.x's
                    // <typeConfig> reads as an injection method.
                    throw Xml.Unknown(member);
            }
        }

        private ITypeLifetimeManager Lifetime(XElement lifetime)
        {
            Type type = Types.Resolve(Xml.Required(lifetime, "type"));
            // The manager is made by its parameterless constructor, and the value and
            // typeConverter attributes on <lifetime>, which Unity 1.x uses to build it, are not
            // read here.
            var manager = Activator.CreateInstance(type) as ITypeLifetimeManager;
            if (manager == null)
                throw Xml.Error(lifetime, type + " is no lifetime manager for a type");
            return manager;
        }

        // The constructor taking exactly the <param> elements: each of its parameters has the name and
        // the parameterType of one of them.
        private InjectionMember Constructor(XElement constructor, Type to)
        {
            List<XElement> parameters = Xml.Children(constructor, "param").ToList();
            var types = parameters.ToDictionary(p => Xml.Required(p, "name"), p => Types.Resolve(Xml.Required(p, "parameterType")));
            ConstructorInfo match = to.GetConstructors().FirstOrDefault(candidate =>
            {
                ParameterInfo[] infos = candidate.GetParameters();
                Type type;
                return infos.Length == types.Count && infos.All(i => types.TryGetValue(i.Name, out type) && type == i.ParameterType);
            });
            if (match == null)
                throw Xml.Error(constructor, to + " has no public constructor taking (" + string.Join(", ", types.Keys) + ")");
            object[] values = match.GetParameters()
                .Select(info => Value(parameters.First(p => Xml.Attribute(p, "name") == info.Name), info.ParameterType))
                .ToArray();
            return new InjectionConstructor(match, values);
        }

        private InjectionMember Property(XElement property, Type to)
        {
            string name = Xml.Required(property, "name");
            PropertyInfo info = to.GetProperty(name);
            Type type = Types.Resolve(Xml.Required(property, "propertyType"));
            if (info == null || info.PropertyType != type)
                throw Xml.Error(property, to + " has no property " + type + " " + name);
            return new InjectionProperty(name, Value(property, type));
        }

        // What a <param> or <property> gives: a literal (<value value/>), a resolved dependency
        // (<dependency name type/>), an array of those (<array>…</array>) or, with no child, the
        // container's unnamed registration of the member's type.
        private object Value(XElement holder, Type memberType)
        {
            XElement child = holder.Elements().SingleOrDefault();
            if (child == null)
                return new ResolvedParameter(memberType);
            switch (child.Name.LocalName)
            {
                case "value":
                    return new InjectionParameter(memberType, Convert(child, Xml.Attribute(child, "value") ?? "", memberType));
                case "dependency":
                    return Dependency(child, memberType);
                case "array":
                    Type elementType = memberType.GetElementType();
                    if (elementType == null)
                        throw Xml.Error(child, memberType + " is no array type");
                    object[] elements = child.Elements().Select(e => e.Name.LocalName == "value"
                        ? Convert(e, Xml.Attribute(e, "value") ?? "", elementType)
                        : e.Name.LocalName == "dependency" ? Dependency(e, elementType) : throw Xml.Unknown(e)).ToArray();
                    return new ResolvedArrayParameter(elementType, elements);
                default:
                    throw Xml.Unknown(child);
            }
        }

        private ResolvedParameter Dependency(XElement dependency, Type memberType)
        {
            string type = Xml.Attribute(dependency, "type");
            return new ResolvedParameter(type == null ? memberType : Types.Resolve(type), Xml.Attribute(dependency, "name"));
        }

        private static object Convert(XElement holder, string text, Type type)
        {
            if (type == typeof(string))
                return text;
            TypeConverter converter = TypeDescriptor.GetConverter(type);
            if (!converter.CanConvertFrom(typeof(string)))
                throw Xml.Error(holder, "No converter turns \"" + text + "\" into " + type);
            return converter.ConvertFromInvariantString(text);
        }
    }
}
