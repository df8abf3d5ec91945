/*
 * Immutable operator. Key identifies it within a field's list, Symbol is a composite format
 * pattern with {0} for the field and {1} for the value, Description is the text the combo shows,
 * and CanInputValue tells whether a value is entered.
 */
namespace Selvirio.UI.AdvancedQuery
{
    /// <summary>
    /// 表示查询的简单操作符，
    /// </summary>
    [System.Serializable]
    public class QuerySymbol
    {
        #region readonly fileds
        private readonly string key;
        private readonly bool canInputValue;
        private readonly string symbol;
        private readonly string description;
        #endregion
        #region public properties
        public string Key
        {
            get { return key; }
        }

        /// <summary>
        /// False for IsNull and IsNotNull; the panel then makes the value editor read-only and
        /// returns null as the value.
        /// </summary>
        public bool CanInputValue
        {
            get { return canInputValue; }
        }

        public string Symbol
        {
            get { return symbol; }
        }

        public string Description
        {
            get { return description; }
        }
        #endregion
        #region constructors/destructor
        public QuerySymbol(string key, string symbol, string description, bool canInputValue)
        {
            this.key = key;
            this.canInputValue = canInputValue;
            this.symbol = symbol;
            this.description = description;
        }
        #endregion
        #region public methods
        public override string ToString()
        {
            return Description;
        }
        #endregion
    }
}
