/*
 * Column metadata bound to an ISource, with a LinkColumn, an IsLinkFrom test and settable Order,
 * Where and LinkFilter.
 */
using Furious.Common;

using Furious.Data;

namespace Selvirio.Business.Metadata
{
    public interface IColumn:IMetadata
    {
        ISource Source { get;}

        IColumn LinkColumn { get;}

        int Order { get; set; }

        string Where { get; set; }

        string LinkFilter { get; set; }

        bool IsLinkFrom(IColumn column);       
    }
}
