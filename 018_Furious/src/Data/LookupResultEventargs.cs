/*
 * Declares sender-plus-args callback signatures for lookup events and for source cell, row and
 * commit events; ValidationHandler instead receives a DataColumn and a value.
 */
using System.Data;

namespace Furious.Data
{
    public delegate void LookupResultEventHandler(object sender, LookupEventArges e);

    public delegate void SourceCellEventHandler(object sender, SourceCellEventArges e);

    public delegate void SourceCommitEventHandler(object sender, SourceCommitEventArgs e);

    public delegate void SourceEventHandler(object sender, SourceEventArgs e);

    public delegate void SourceRowEventHandler(object sender, SourceRowEventArgs e);

    public delegate void ValidationHandler(DataColumn column, object value);
}
