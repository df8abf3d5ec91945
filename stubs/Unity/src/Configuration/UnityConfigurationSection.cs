// Stand-in for Microsoft.Practices.Unity.Configuration 1.x: the <unity> section of a config file, in
// Unity 1.x's layout (<typeAliases>, <containers><container><types><type>). The section keeps the XML
// it was given and reads a container's types when its element is applied.
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace Microsoft.Practices.Unity.Configuration
{
    public class UnityConfigurationSection : ConfigurationSection
    {
        private readonly ContainerElementCollection containers = new ContainerElementCollection();

        public ContainerElementCollection Containers
        {
            get { return containers; }
        }

        internal TypeResolver TypeResolver { get; private set; }

        protected override void DeserializeSection(XmlReader reader)
        {
            reader.MoveToContent();
            Load(XElement.Load(reader, LoadOptions.SetLineInfo));
        }

        // <typeAliases><typeAlias alias type/></typeAliases> and <containers><container name>…</containers>.
        private void Load(XElement unity)
        {
            var resolver = new TypeResolver();
            TypeResolver = resolver;
            foreach (XElement element in unity.Elements())
            {
                switch (element.Name.LocalName)
                {
                    case "typeAliases":
                        foreach (XElement alias in Xml.Children(element, "typeAlias"))
                            resolver.AddAlias(Xml.Required(alias, "alias"), Xml.Required(alias, "type"));
                        break;
                    case "containers":
                        foreach (XElement container in Xml.Children(element, "container"))
                            containers.Add(new UnityContainerElement(this, container));
                        break;
                    default:
                        throw Xml.Unknown(element);
                }
            }
        }
    }

    /// <summary>The container elements of a section, by position or by name ("" for an unnamed one).</summary>
    public class ContainerElementCollection : IEnumerable<UnityContainerElement>
    {
        private readonly List<UnityContainerElement> elements = new List<UnityContainerElement>();

        internal void Add(UnityContainerElement element)
        {
            elements.Add(element);
        }

        public int Count
        {
            get { return elements.Count; }
        }

        public UnityContainerElement this[int index]
        {
            get { return elements[index]; }
        }

        /// <summary>The container of that name, or null.</summary>
        public UnityContainerElement this[string name]
        {
            get { return elements.FirstOrDefault(e => e.Name == (name ?? "")); }
        }

        /// <summary>The container without a name, or null.</summary>
        public UnityContainerElement Default
        {
            get { return this[""]; }
        }

        public IEnumerator<UnityContainerElement> GetEnumerator()
        {
            return elements.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
