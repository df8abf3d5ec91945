/*
 * Holds the query source of a custom query together with its search columns and grid columns,
 * which CustomQuerySettingBuilder fills and sorts.
 */
using System;
using System.Collections.Generic;

namespace Selvirio.Business.Metadata
{
    [Serializable()]
    public class CustomQuerySetting
    {
        public ISource QuerySource { get; set; }

        /// <summary>
        /// The list fields are readonly; only their contents change.
        /// </summary>
        private readonly List<IColumn> querySearchColumns = new List<IColumn>();
        public List<IColumn> QuerySearchColumns
        {
            get
            {
                return querySearchColumns;
            }
        }

        private readonly List<IColumn> queryInGridColumns = new List<IColumn>();
        public List<IColumn> QueryInGridColumns
        {
            get
            {
                return queryInGridColumns;
            }
        }
    }
}
