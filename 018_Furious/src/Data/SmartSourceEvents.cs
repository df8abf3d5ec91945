/*
 * Holds the events of one SmartSource and raises them for it. Each internal Invoke method copies
 * the event delegate to a local before the null check, so a handler removed between the check and
 * the call cannot cause a null call. Every handler receives the owning SmartSource as sender,
 * whatever object produced the arguments. Handlers run synchronously on the calling thread, and an
 * exception from one propagates to the caller of the Invoke method.
 */
using System.Data;

namespace Furious.Data
{
    public class SmartSourceEvents
    {
        /// <summary>
        /// Fixed at construction and used as the sender for every event raised here.
        /// </summary>
        private readonly SmartSource currentSource;


        public event SourceEventHandler TableSchemaCreated;
        public event SourceEventHandler ChildRecordReseted;
        public event DataRowChangeEventHandler CurrentTableRowDeleting;
        public event SourceEventHandler RecordLoaded;
        public event DataColumnChangeEventHandler CurrentTableColumnChanging;
        public event SourceCellEventHandler Validation;
        /// <summary>
        /// Raised with the pending updates and isolation level, so handlers can save the changes in
        /// one transaction.
        /// </summary>
        public event SourceCommitEventHandler Commiting;
        public event DataTableNewRowEventHandler CurrentTableNewRow;
        /// <summary>
        /// Lookuping and Lookuped share a delegate and argument type and differ only in which event
        /// is raised.
        /// </summary>
        public event LookupResultEventHandler Lookuping;
        public event LookupResultEventHandler Lookuped;
        public event DataRowChangeEventHandler CurrentTableRowChanged;
        public event DataColumnChangeEventHandler CurrentTableColumnChanged;
        public event DataRowChangeEventHandler CurrentTableRowDeleted;
        public event DataRowChangeEventHandler CurrentTableRowChanging;


        internal void InvokeCurrentTableRowChanging(DataRowChangeEventArgs e)
        {
            DataRowChangeEventHandler temp = CurrentTableRowChanging;
            if (temp != null) temp(currentSource, e);
        }

        internal void InvokeCurrentTableRowDeleted(DataRowChangeEventArgs e)
        {
            DataRowChangeEventHandler temp = CurrentTableRowDeleted;
            if (temp != null)
            {
                temp(currentSource, e);
            }
        }

        internal void InvokeCurrentTableColumnChanged(DataColumnChangeEventArgs e)
        {
            DataColumnChangeEventHandler temp = CurrentTableColumnChanged;
            if (temp != null) temp(currentSource, e);
        }

        internal void InvokeCurrentTableRowChanged(DataRowChangeEventArgs e)
        {
            DataRowChangeEventHandler temp = CurrentTableRowChanged;
            if (temp != null) temp(currentSource, e);
        }

        internal void InvokeLookuping(LookupEventArges e)
        {
            LookupResultEventHandler temp = Lookuping;
            if (temp != null) temp(currentSource, e);
        }

        internal void InvokeLookuped(LookupEventArges e)
        {
            LookupResultEventHandler temp = Lookuped;
            if (temp != null) temp(currentSource, e);
        }

        internal void InvokeCurrentTableNewRow(DataTableNewRowEventArgs e)
        {
            DataTableNewRowEventHandler temp = CurrentTableNewRow;
            if (temp != null) temp(currentSource, e);
        }

        internal void InvokeCommiting(SourceCommitEventArgs e)
        {
            SourceCommitEventHandler temp = Commiting;
            if (temp != null) temp(currentSource, e);
        }

        /// <summary>
        /// Internal, so only code in the same assembly, such as the owning SmartSource, can create
        /// the events object it sends from.
        /// </summary>
        internal SmartSourceEvents(SmartSource currentSource)
        {
            this.currentSource = currentSource;
        }
        internal void InvokeCurrentTableColumnChanging(DataColumnChangeEventArgs e)
        {
            DataColumnChangeEventHandler temp = CurrentTableColumnChanging;
            if (temp != null) temp(currentSource, e);
        }

        internal void InvokeRecordLoaded(SourceEventArgs e)
        {
            SourceEventHandler temp = RecordLoaded;
            if (temp != null) temp(currentSource, e);
        }

        internal void InvokeTableSchemaCreated(SourceEventArgs e)
        {
            SourceEventHandler temp = TableSchemaCreated;
            if (temp != null) temp(currentSource, e);
        }

        internal void InvokeChildRecordReseted(SourceEventArgs e)
        {
            SourceEventHandler temp = ChildRecordReseted;
            if (temp != null) temp(currentSource, e);
        }
        internal void InvokeCurrentTableRowDeleting(DataRowChangeEventArgs e)
        {
            DataRowChangeEventHandler temp = CurrentTableRowDeleting;
            if (temp != null) temp(currentSource, e);
        }

        internal void InvokeValidation(SourceCellEventArges e)
        {
            SourceCellEventHandler temp = Validation;
            if (temp != null) temp(currentSource, e);
        }
    }
}
