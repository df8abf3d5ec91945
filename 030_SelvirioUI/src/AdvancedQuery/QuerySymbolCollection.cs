/*
 * Keeps query symbols in a list whose keys must be unique, compared case-insensitively under the
 * current culture. Add rejects a repeated key; the string indexer and ContainsKey find a symbol by
 * a linear scan, each under a lock on the collection itself.
 */
using System;
using System.Collections.Generic;

namespace Selvirio.UI.AdvancedQuery
{
    [Serializable]
    public class QuerySymbolCollection : List<QuerySymbol>
    {
        public void Add(QuerySymbol querySymbol)
        {
            lock (this)
            {
                foreach (QuerySymbol symbol in this)
                {
                    if (String.Equals(querySymbol.Key, symbol.Key, StringComparison.CurrentCultureIgnoreCase))
                        throw new ArgumentException(symbol.Key);
                }
                base.Add(querySymbol);
            }
        }

        public QuerySymbol this[string key]
        {
            get
            {
                lock (this)
                {
                    foreach (QuerySymbol symbol in this)
                    {
                        if (String.Equals(key, symbol.Key, StringComparison.CurrentCultureIgnoreCase))
                            return symbol;
                    }
                    // An unknown key yields null rather than an exception.
                    return null;
                }
            }
        }

        public bool ContainsKey(string key)
        {
            lock (this)
            {
                foreach (QuerySymbol symbol in this)
                {
                    if (String.Equals(key, symbol.Key, StringComparison.CurrentCultureIgnoreCase))
                        return true;
                }
                return false;
            }
        }
    }
}
