/*
 * Collects the events a SmartSource exposes and raises them on its behalf. Each public event has
 * an internal Invoke method that copies the delegate to a local, checks it for null and calls it
 * with the owning source as sender, so subscribers see the SmartSource rather than this holder
 * object. The owning source is fixed once by the internal constructor. The remaining classes are
 * read-only argument types handed to these handlers: the source plus a row, a cell and value, a
 * lookup record, or the pending updates with an optional isolation level.
 */
using System;
using System.Data;
using System.Diagnostics.CodeAnalysis;

namespace Selvirio.Data
{
    public class SmartSourceEvents
    {
        /// <summary>
        /// Sender passed to every handler; assigned once in the constructor and never changed.
        /// </summary>
        private readonly SmartSource currentSource;

        public event SourceEventHandler TableSchemaCreated;

        public event SourceEventHandler ChildRecordReseted;

        public event DataRowChangeEventHandler CurrentTableRowDeleting;

        public event SourceEventHandler RecordLoaded;

        public event DataColumnChangeEventHandler CurrentTableColumnChanging;

        public event SourceCellEventHandler Validation;

        public event SourceCommitEventHandler Commiting;

        public event DataTableNewRowEventHandler CurrentTableNewRow;

        /// <summary>
        /// InvokeLookuping still raises this event; the attribute only produces a compile-time
        /// warning for code that subscribes to it.
        /// </summary>
        [Obsolete]
        public event LookupResultEventHandler Lookuping;

        [Obsolete]
        public event LookupResultEventHandler Lookuped;

        public event DataRowChangeEventHandler CurrentTableRowChanged;
        public event DataColumnChangeEventHandler CurrentTableColumnChanged;

        public event DataRowChangeEventHandler CurrentTableRowDeleted;

        public event DataRowChangeEventHandler CurrentTableRowChanging;

        internal void InvokeCurrentTableRowChanging(DataRowChangeEventArgs e)
        {
            // Copying the delegate to a local first means a handler removed on another thread
            // between the null check and the call cannot cause a NullReferenceException; every
            // Invoke method below uses the same pattern.
            DataRowChangeEventHandler handler = CurrentTableRowChanging;
            // With no subscribers the event is skipped silently, so raising it is always harmless.
            if (handler != null) 
                handler(currentSource, e);
        }

        internal void InvokeCurrentTableRowDeleted(DataRowChangeEventArgs e)
        {
            DataRowChangeEventHandler handler = CurrentTableRowDeleted;
            if (handler != null)
                handler(currentSource, e);
        }

        internal void InvokeCurrentTableColumnChanged(DataColumnChangeEventArgs e)
        {
            DataColumnChangeEventHandler handler = CurrentTableColumnChanged;
            if (handler != null)
                handler(currentSource, e);
        }

        internal void InvokeCurrentTableRowChanged(DataRowChangeEventArgs e)
        {
            DataRowChangeEventHandler handler = CurrentTableRowChanged;
            if (handler != null)
                handler(currentSource, e);
        }

        internal void InvokeLookuping(LookupEventArges e)
        {
            LookupResultEventHandler handler = Lookuping;
            if (handler != null)
                handler(currentSource, e);
        }

        internal void InvokeLookuped(LookupEventArges e)
        {
            LookupResultEventHandler handler = Lookuped;
            if (handler != null)
                handler(currentSource, e);
        }

        internal void InvokeCurrentTableNewRow(DataTableNewRowEventArgs e)
        {
            DataTableNewRowEventHandler handler = CurrentTableNewRow;
            if (handler != null)
                handler(currentSource, e);
        }

        internal void InvokeCommiting(SourceCommitEventArgs e)
        {
            SourceCommitEventHandler handler = Commiting;
            if (handler != null) 
                handler(currentSource, e);
        }

        /// <summary>
        /// Internal, so only code in this assembly can create the holder and bind it to a source; a
        /// null source is stored as given and would then be passed to handlers as the sender.
        /// </summary>
        internal SmartSourceEvents(SmartSource currentSource)
        {
            this.currentSource = currentSource;
        }

        internal void InvokeCurrentTableColumnChanging(DataColumnChangeEventArgs e)
        {
            DataColumnChangeEventHandler handler = CurrentTableColumnChanging;
            if (handler != null)
                handler(currentSource, e);
        }

        internal void InvokeRecordLoaded(SourceEventArgs e)
        {
            SourceEventHandler handler = RecordLoaded;
            if (handler != null)
                handler(currentSource, e);
        }

        internal void InvokeTableSchemaCreated(SourceEventArgs e)
        {
            SourceEventHandler handler = TableSchemaCreated;
            if (handler != null) 
                handler(currentSource, e);
        }

        internal void InvokeChildRecordReseted(SourceEventArgs e)
        {
            SourceEventHandler handler = ChildRecordReseted;
            if (handler != null)
                handler(currentSource, e);
        }

        internal void InvokeCurrentTableRowDeleting(DataRowChangeEventArgs e)
        {
            DataRowChangeEventHandler handler = CurrentTableRowDeleting;
            if (handler != null)
                handler(currentSource, e);
        }

        internal void InvokeValidation(SourceCellEventArges e)
        {
            SourceCellEventHandler handler = Validation;
            if (handler != null)
                handler(currentSource, e);
        }

    }

    /// <summary>
    /// Argument for events that only need to identify the source, such as TableSchemaCreated,
    /// RecordLoaded and ChildRecordReseted.
    /// </summary>
    public class SourceEventArgs : EventArgs
    {
        private readonly SmartSource source;

        public SmartSource Source { get { return source; } }

        public SourceEventArgs(SmartSource source)
        {
            this.source = source;
        }
    }

    /// <summary>
    /// Pairs the source with a DataRowView so row-level handlers get both without a cast.
    /// </summary>
    public class SourceRowEventArgs : EventArgs
    {
        public SmartSource Source { get { return source; } }

        public DataRowView RowView { get { return rowView; } }

        private readonly SmartSource source;
        private readonly DataRowView rowView;

        public SourceRowEventArgs(SmartSource source, DataRowView rowView)
        {
            this.source = source;
            this.rowView = rowView;
        }
    }

    /// <summary>
    /// Passed to Commiting handlers with the collection of updates about to be committed.
    /// </summary>
    public class SourceCommitEventArgs : EventArgs
    {
        private readonly UpdateCollection updates;
        /// <summary>
        /// Nullable so the one-argument constructor can leave it null, meaning no level was given;
        /// the two-argument constructor always sets a value.
        /// </summary>
        private readonly IsolationLevel? isolationLevel;

        public UpdateCollection Updates { get { return updates; } }

        public IsolationLevel? IsolationLevel { get { return isolationLevel; } }

        public SourceCommitEventArgs(UpdateCollection updates)
        {
            this.updates = updates;
        }

        public SourceCommitEventArgs(UpdateCollection updates, IsolationLevel isolationLevel)
        {
            this.updates = updates;
            this.isolationLevel = isolationLevel;
        }
    }

    /// <summary>
    /// Passed to Validation handlers, identifying one cell by its row and column along with a
    /// value.
    /// </summary>
    public class SourceCellEventArges : EventArgs
    {
        private readonly SmartSource source;
        private readonly DataRow row;
        private readonly DataColumn column;
        private readonly Object value;


        public SmartSource Source { get { return source; } }

        public DataRow Row { get { return row; } }

        public DataColumn Column { get { return column; } }

        public Object Value { get { return value; } }

        public SourceCellEventArges(SmartSource source, DataRow row, DataColumn column, Object value)
        {
            this.source = source;
            this.row = row;
            this.column = column;
            this.value = value;
        }
    }

    /// <summary>
    /// Arguments for the obsolete Lookuping and Lookuped events, carrying the lookup column, the
    /// row and a record dictionary.
    /// </summary>
    public class LookupEventArges : EventArgs
    {
        private readonly SmartSource source;
        private readonly LookupColumn column;
        private readonly DataRow row;
        private readonly Common.IgnoreCaseDictionary<Object> record;
        private readonly bool succeed;

        public SmartSource Source { get { return source; } }

        public LookupColumn Column { get { return column; } }

        public DataRow Row { get { return row; } }

        public Common.IgnoreCaseDictionary<Object> Record { get { return record; } }

        public bool Succeed { get { return succeed; } }
        
        /// <summary>
        /// succeed is passed by reference but only read here, so Succeed keeps the value it had at
        /// construction and later changes to the caller's variable are not reflected.
        /// </summary>
        public LookupEventArges(ref bool succeed, SmartSource source, LookupColumn column, DataRow row, Common.IgnoreCaseDictionary<Object> record)
        {
            this.source = source;
            this.succeed = succeed;
            this.column = column;
            this.row = row;
            this.record = record;
        }
    }
}
