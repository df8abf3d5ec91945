/*
 * A join between a Left and a Right ISource, with a column list for each side and a JoinKey.
 * Unlike the other metadata types, it does not extend IMetadata.
 */
using System.Collections.Generic;

using Furious.Data;
using System.Data.Common;

namespace Selvirio.Business.Metadata
{
    public interface IJoinRelation
    {
        ISource Left { get;}

        ISource Right { get;}

        IList<IColumn> LeftRelationColumns { get;}

        IList<IColumn> RightRelationColumns { get;}

        string JoinKey { get;}
    }
}
