/*
 * A metadata group of columns with a BarcodeSetting and a read-only Order, unlike the settable
 * Order of IColumn.
 */
using System.Collections.Generic;

namespace Selvirio.Business.Metadata
{
    public interface IColumnGroup : IMetadata
    {
        BarcodeSetting BarcodeSetting { get; }

        List<IColumn> Columns { get; }

        int Order { get; }
        
    }
}
