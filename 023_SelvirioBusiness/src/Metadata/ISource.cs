/*
 * Source metadata with its columns and join relations. PrimarySource is itself an ISource, and
 * FindColumn takes a column Guid.
 */
using System;
using System.Collections.Generic;
using Furious.Common;
using Furious.Data;

namespace Selvirio.Business.Metadata
{
    public interface ISource:IMetadata
    {
        ISource PrimarySource { get; }

        IList<IColumn> Columns { get; }

        IList<IJoinRelation> Relations { get; }

        IColumn FindColumn(Guid columnId);
    }

}
