/*
 * Event-argument types for SmartSource events. Each carries the source plus the row, cell, lookup
 * or commit details of the event. Every field is readonly and set only by a constructor, so
 * handlers can read the values but not replace them.
 */
using System;
using System.Data;
using Furious.Common;

namespace Furious.Data
{
    public class SourceEventArgs : EventArgs
    {
        private readonly SmartSource source;

        public SmartSource Source
        {
            get { return source; }
        }

        public SourceEventArgs(SmartSource source)
        {
            this.source = source;
        }
    }

    public class SourceRowEventArgs : EventArgs
    {
        private readonly SmartSource source;

        /// <summary>
        /// The DataRowView gives handlers the row as seen through the bound view.
        /// </summary>
        private readonly DataRowView rowView;

        public SmartSource Source
        {
            get { return source; }
        }

        public DataRowView RowView
        {
            get { return rowView; }
        }

        public SourceRowEventArgs(SmartSource source, DataRowView rowView)
        {
            this.source = source;
            this.rowView = rowView;
        }
    }


    public class SourceCommitEventArgs : EventArgs
    {
       
        /// <summary>
        /// Holds the pending changes a Commiting handler is expected to save.
        /// </summary>
        private readonly UpdateCollection updates;

        /// <summary>
        /// ReadCommitted is used whenever the single-argument constructor is chosen.
        /// </summary>
        private readonly IsolationLevel isolationLevel = IsolationLevel.ReadCommitted;

        public UpdateCollection Updates
        {
            get { return updates; }
        }

        public IsolationLevel IsolationLevel
        {
            get { return isolationLevel; }
        }

        public SourceCommitEventArgs( UpdateCollection updates)
        {
            this.updates = updates;
        }

        public SourceCommitEventArgs(UpdateCollection updates,IsolationLevel isolationLevel)
        {
            this.updates = updates;
            this.isolationLevel = isolationLevel;
        }
    }

    public class SourceCellEventArges : EventArgs
    {
        private readonly SmartSource source;

        private readonly DataRow row;

        private readonly DataColumn column;

        /// <summary>
        /// Declared as object so the cell value can be passed without knowing the column's type.
        /// </summary>
        private readonly object value;

        public SmartSource Source
        {
            get { return source; }
        }

        public DataRow Row
        {
            get { return row; }
        }

        public DataColumn Column
        {
            get { return column; }
        }

        public object Value
        {
            get { return value; }
        }

        public SourceCellEventArges(SmartSource source, DataRow row, DataColumn column, object value)
        {
            this.source = source;
            this.row = row;
            this.column = column;
            this.value = value;
        }
    }

    public class LookupEventArges : EventArgs
    {
        private readonly SmartSource source;

        private readonly LookupColumn column;

        private readonly DataRow row;

        /// <summary>
        /// Uses the case-insensitive dictionary, so handlers can read the looked-up record by field
        /// name in any casing.
        /// </summary>
        private readonly Selvirio.Common.IgnoreCaseDictionary<object> record;

        private readonly bool succeed;

        public SmartSource Source
        {
            get { return source; }
        }

        public LookupColumn Column
        {
            get { return column; }
        }

        public DataRow Row
        {
            get { return row; }
        }

        public Selvirio.Common.IgnoreCaseDictionary<object> Record
        {
            get { return record; }
        }

        public bool Succeed
        {
            get { return succeed; }
        }

        /// <summary>
        /// Although succeed is passed by ref, only its value at construction is copied. Later
        /// changes to the caller's variable are not seen, and nothing here writes back to it.
        /// </summary>
        public LookupEventArges(ref  bool succeed, SmartSource source, LookupColumn column, DataRow row, Selvirio.Common.IgnoreCaseDictionary<object> record)
        {
            this.source = source;
            this.succeed = succeed;
            this.column = column;
            this.row = row;
            this.record = record;      
        }
    }

}
