/*
 * Immutable triple of a field, an operator symbol and a value, set once in the constructor and
 * exposed read-only; the constructor does no validation.
 */
namespace Selvirio.UI.AdvancedQuery
{
	/// <summary>
	/// 表示查询的简单表达式
	/// </summary>
	public class QueryExpression
	{
		#region readonly fileds
		private readonly QueryField queryField;
		private readonly QuerySymbol querySymbol;
		private readonly object queryValue;
		#endregion
		#region public properties
		public QueryField QueryField
		{
			get{return queryField;}
		}

		public QuerySymbol QuerySymbol
		{
			get{return querySymbol;}
		}

		public object QueryValue
		{
			get{return queryValue;}
		}
		#endregion
		#region contructors/destructor
		public QueryExpression(QueryField queryField,QuerySymbol querySymbol,object queryValue)
		{
			this.queryField = queryField;
			this.querySymbol = querySymbol;
			this.queryValue = queryValue;
		}
		#endregion
	}
}
