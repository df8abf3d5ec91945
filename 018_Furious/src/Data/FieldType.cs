/*
 * Serializable field kinds numbered 0 to 12 in declared order; Bool and Integer are aliases of
 * Boolean (0) and Int (1).
 */
using System;

namespace Furious.Data
{
    [Serializable]
    public enum FieldType
    {
        Boolean,

        Int,

        Long,

        Float,

        Guid,

        DateTime,

        String,

        Binary,

        Decimal,

        Currency,

        Percent,

        Char,

        Date,

        Bool = Boolean,

        Integer = Int,
    }
}
