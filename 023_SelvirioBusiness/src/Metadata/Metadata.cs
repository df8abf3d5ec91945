/*
 * Metadata is the base of Column: it holds an id, a name, a case-insensitive property table, and
 * an alias and title with fallbacks, where Title falls back to Alias and Alias falls back to Name.
 */
using System;
using Furious.Common;

namespace Selvirio.Business.Metadata
{
    /// <summary>
    /// Source和Column的基础对象，包含相关字段信息和扩展属性.
    /// </summary>	
    [Serializable()]
    public class Metadata : IMetadata
    {
        /// <summary>
        /// Raw stored values; the getters below substitute fallbacks when these are null or empty.
        /// </summary>
        string alias;
        string title;

        public Guid Id
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        private readonly IgnoreCaseHashtable properties = new IgnoreCaseHashtable();

        public IgnoreCaseHashtable Properties
        {
            get
            {
                return properties;
            }
        }

        /// <summary>
        /// Example: Name "Qty" with a null alias gives Alias "Qty"; an empty string also falls
        /// back.
        /// </summary>
        public string Alias
        {
            get
            {
                if (string.IsNullOrEmpty(this.alias))
                    return Name;

                return this.alias;
            }
            set
            {
                this.alias = value;
            }
        }

        /// <summary>
        /// Virtual, with an internal setter. When title and alias are both empty, Title returns
        /// Name.
        /// </summary>
        public virtual string Title
        {
            get
            {
                if (string.IsNullOrEmpty(title))
                    return Alias;

                return title;
            }
            internal set
            {
                title = value;
            }
        }

        /// <summary>
        /// The constructors assign the raw fields directly, so null values passed here trigger the
        /// getter fallbacks rather than errors.
        /// </summary>
        public Metadata(Guid id, string name, string alias, string title)
        {
            this.Id = id;
            this.Name = name;
            this.alias = alias;
            this.title = title;
        }

        public Metadata(Guid id, string name, string alias)
        {
            this.Id = id;
            this.Name = name;
            this.alias = alias;
        }

        public Metadata(Guid id, string name)
        {
            this.Id = id;
            this.Name = name;
        }

        public Metadata()
        {
        }
    }
}
