/*
 * Holds the rows read for one smart-source tree, namely source, column and relation rows, plus the
 * resolved ISource objects keyed by source row id, and answers lookups by linear scans over them.
 * SmartSourceBuilder.CreateSetting fills it and CreateSmartSource reads it back while building the
 * tree; it is marked serializable so it can be passed around as a whole.
 */
using System;
using System.Collections.Generic;
using Furious.Common;

namespace Selvirio.Business.Metadata
{
    [Serializable]
    public class SmartSourceSetting
    {
        private Guid parentSourceId = Guid.Empty;
        private readonly Dictionary<Guid, ISource> sources = new Dictionary<Guid, ISource>();
        private readonly List<IgnoreCaseHashtable> sourceRecords = new List<IgnoreCaseHashtable>();
        private readonly List<IgnoreCaseHashtable> columnRecords = new List<IgnoreCaseHashtable>();
        private readonly List<IgnoreCaseHashtable> relationRecords = new List<IgnoreCaseHashtable>();

        /// <summary>
        /// Returns the first row whose FRowID is Guid.Empty or ParentSourceId and whose
        /// FParentSourceID is DBNull, or null; object.Equals compares the boxed Guids by value.
        /// </summary>
        public IgnoreCaseHashtable ParentSource
        {
            get
            {
                foreach (IgnoreCaseHashtable record in sourceRecords)
                {
                    if (object.Equals(record["FRowID"], Guid.Empty) || object.Equals(record["FRowID"], ParentSourceId))
                    {
                        if (object.Equals(record["FParentSourceID"], DBNull.Value))
                        {
                            return record;
                        }
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// CreateSetting sets this to the requested root source id.
        /// </summary>
        public Guid ParentSourceId
        {
            get
            {
                return parentSourceId;
            }
            set
            {
                parentSourceId = value;
            }
        }

        public Dictionary<Guid, ISource> Sources
        {
            get
            {
                return sources;
            }
        }

        public List<IgnoreCaseHashtable> SourceRecords
        {
            get
            {
                return sourceRecords;
            }
        }

        public List<IgnoreCaseHashtable> ColumnRecords
        {
            get
            {
                return columnRecords;
            }
        }

        public List<IgnoreCaseHashtable> RelationRecords
        {
            get
            {
                return relationRecords;
            }
        }

        /// <summary>
        /// Column rows of one source only; returns an empty list, never null, when there are none.
        /// </summary>
        public List<IgnoreCaseHashtable> GetColumns(Guid sourceId)
        {
            List<IgnoreCaseHashtable> records = new List<IgnoreCaseHashtable>();
            foreach (IgnoreCaseHashtable record in columnRecords)
            {
                if (object.Equals(record["FSourceID"], sourceId))
                {
                    records.Add(record);
                }
            }
            return records;
        }

        /// <summary>
        /// Direct children only; deeper descendants come from calling this again on each child's
        /// FRowID.
        /// </summary>
        public List<IgnoreCaseHashtable> GetChilds(Guid sourceId)
        {
            List<IgnoreCaseHashtable> records = new List<IgnoreCaseHashtable>();
            foreach (IgnoreCaseHashtable record in sourceRecords)
            {
                if (object.Equals(record["FParentSourceID"], sourceId))
                {
                    records.Add(record);
                }
            }
            return records;
        }

        /// <summary>
        /// Relation rows in which the given source is the child.
        /// </summary>
        public List<IgnoreCaseHashtable> GetChildRelations(Guid sourceId)
        {
            List<IgnoreCaseHashtable> records = new List<IgnoreCaseHashtable>();
            foreach (IgnoreCaseHashtable record in relationRecords)
            {
                if (object.Equals(record["FChildSourceID"], sourceId))
                {
                    records.Add(record);
                }
            }
            return records;
        }

        /// <summary>
        /// Returns null for a row whose ISource was not resolved when the setting was built.
        /// </summary>
        public ISource GetSource(Guid sourceId)
        {
            if (sources.ContainsKey(sourceId))
            {
                return sources[sourceId];
            }
            return null;
        }

        /// <summary>
        /// First row whose FRowID equals sourceId, or null.
        /// </summary>
        public IgnoreCaseHashtable GetSourceRecord(Guid sourceId)
        {
            foreach (IgnoreCaseHashtable record in sourceRecords)
            {
                if (object.Equals(record["FRowID"], sourceId))
                {
                    return record;
                }
            }
            return null;
        }

        public override string ToString()
        {
            // Formats the root row found by ParentSource, which is empty text when there is none.
            return string.Format("{0} SmartSource Setting", ParentSource);
        }
    }
}
