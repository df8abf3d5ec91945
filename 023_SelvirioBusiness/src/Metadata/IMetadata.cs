/*
 * Base of the column, group and source metadata: Id, Name and Alias are settable, while Title and
 * the Properties hashtable are read-only.
 */
using System;
using Furious.Common;

namespace Selvirio.Business.Metadata
{
    public interface IMetadata
    {
        Guid Id { get; set; }

        string Name { get; set; }

        string Alias { get; set; }

        string Title { get; }

        IgnoreCaseHashtable Properties { get; }        
    }
}
