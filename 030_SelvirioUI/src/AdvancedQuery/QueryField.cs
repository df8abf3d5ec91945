/*
 * Describes one query field: its name, optional qualified name and title, data type, a
 * required-input flag and its operator list. Symbols is built lazily on first read from FieldType,
 * so FieldType must be set before Symbols is first read; later type changes do not rebuild the
 * list.
 */
using System;
using System.ComponentModel;
namespace Selvirio.UI.AdvancedQuery
{
	/// <summary>
	/// 表示查询的简单字段。
	/// </summary>
	[Serializable]
	public class QueryField
	{
		#region private fileds
		private string fieldName;
		private string qualifiedName;
		private string fieldTitle;
        /// <summary>
        /// Defaults to true even with the parameterless constructor, matching the DefaultValue
        /// attribute.
        /// </summary>
        private bool mustInput = true;
		private Type fieldType;
		private QuerySymbolCollection symbols;
		#endregion
        #region constructors/destructor
        public QueryField()
		{
		}
		
		public QueryField(string fieldName,Type fieldType):this(fieldName,fieldName,fieldName,fieldType,true,null){}
		public QueryField(string fieldName,string fieldTitle,Type fieldType):this(fieldName,fieldName,fieldTitle,fieldType,true,null){}
		public QueryField(string fieldName,string qualifiedName,string fieldTitle,Type fieldType,bool mustInput,QuerySymbolCollection symbols)
		{
			this.fieldName=fieldName;
			this.qualifiedName=qualifiedName;
			this.fieldTitle=fieldTitle;
			this.fieldType = fieldType;
			this.mustInput = mustInput;
			this.symbols = symbols;
		}
		#endregion
		#region public properties
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public QuerySymbolCollection Symbols
		{
			// Each Insert goes to index 0, so the list ends in reverse order of insertion. A
			// string field's list starts __Like, __LeftLike, __RightLike, =, !=, >, >=, <, <=,
			// IsNull, IsNotNull. Guid and bool get only =, !=, IsNull and IsNotNull, and DateTime
			// gains __Approximate at the top. A collection passed to the constructor is used as
			// given.
			get
			{
				if(symbols == null)
				{
					symbols=new QuerySymbolCollection();
					symbols.Insert(0,new QuerySymbol("IsNotNull","{0} Is Not Null","不为空",false));
					symbols.Insert(0,new QuerySymbol("IsNull","{0} Is Null","为空",false));
					if(fieldType != typeof(Guid) && fieldType != typeof(bool))
					{
						symbols.Insert(0,new QuerySymbol("<=","{0} <= {1}","小于或等于",true));
						symbols.Insert(0,new QuerySymbol("<","{0} < {1}","小于",true));
						symbols.Insert(0,new QuerySymbol(">=","{0} >= {1}","大于或等于",true));
						symbols.Insert(0,new QuerySymbol(">","{0} > {1}","大于",true));
					}
					symbols.Insert(0,new QuerySymbol("!=","{0} <> {1}","不等于",true));
					symbols.Insert(0,new QuerySymbol("=","{0} = {1}","等于",true));
					if(fieldType == typeof(string))
					{
						symbols.Insert(0,new QuerySymbol("__RightLike","{0} Like {1}","右侧包含",true));
						symbols.Insert(0,new QuerySymbol("__LeftLike","{0} Like {1}","左侧包含",true));
						symbols.Insert(0,new QuerySymbol("__Like","{0} Like {1}","包含",true));
					}
					if(fieldType == typeof(DateTime))
					{
						// Compares by date only: SQL Server CONVERT to char(10) with style 101
						// drops the time of day before converting back.
						symbols.Insert(0,new QuerySymbol("__Approximate","Convert(DateTime,CONVERT(char(10),{0},101),101) = {1}","约等于",true));
					}
				}
				return symbols;
			}
		}

		public string FieldName
		{
			get{return this.fieldName;}
			set{fieldName=value;}
		}

		public string QualifiedName
		{
			// A null or empty value falls back to FieldName.
			get{return string.IsNullOrEmpty(this.qualifiedName) ? FieldName:this.qualifiedName;}
			set{this.qualifiedName=value;}
		}

		public string FieldTitle
		{
			get{return string.IsNullOrEmpty(this.fieldTitle) ? FieldName : this.fieldTitle;}
			set{this.fieldTitle=value;}
		}

		public Type FieldType
		{
			get{return this.fieldType;}
			set{fieldType=value;}
		}

		[DefaultValue(true)]
		public bool MustInput
		{
			get { return mustInput; }
			set { mustInput = value; }
		}
		#endregion
		#region public methods
		/// <summary>
		/// The combos display the title, which falls back to the field name.
		/// </summary>
		public override string ToString()
		{
			return this.FieldTitle;
		}
		#endregion
	}
}
