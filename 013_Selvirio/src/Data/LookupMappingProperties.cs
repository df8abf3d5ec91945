/*
 * Pairs a current column name with a lookup column name, and keeps such pairs in a list searchable
 * by current column name. Names are compared after ToUpper on both sides, so "code" matches
 * "CODE". ToString shows a pair as "Code <= Id". The parameterless constructor leaves both names
 * null, and the readonly fields cannot be set afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Selvirio.Common;

namespace Selvirio.Data
{
	[Serializable]
	[TypeConverter("Selvirio.Design.LookupMappingPropertiesConverter")]
	public class LookupMappingProperties
	{
		private readonly String currentColumnName;
		private readonly String lookupColumnName;

		public String CurrentColumnName { get { return currentColumnName; } }
		public String LookupColumnName { get { return lookupColumnName; } }

		public LookupMappingProperties() { }
		public LookupMappingProperties(String currentColumnName, String lookupColumnName)
		{
			this.currentColumnName = currentColumnName;
			this.lookupColumnName = lookupColumnName;
		}

		public override String ToString() { return String.Format("{0} <= {1}", CurrentColumnName, LookupColumnName); }
	}

	[Serializable]
	public class LookupMappingCollection : List<LookupMappingProperties>
	{
		/// <summary>
		/// Returns the first pair whose current column name matches without regard to case, or null
		/// when none does.
		/// </summary>
		public LookupMappingProperties this[String columnName]
		{
			get
			{
				foreach (LookupMappingProperties column in this)
					if (column.CurrentColumnName.ToUpper() == columnName.ToUpper())
						return column;
				return null;
			}
		}
		public Boolean Contains(String columnName)
		{
			foreach (LookupMappingProperties column in this)
				if (column.CurrentColumnName.ToUpper() == columnName.ToUpper())
					return true;
			return false;
		}

		/// <summary>
		/// A null array is ignored. Contains(col) here is the inherited List overload, which uses
		/// default equality; since Equals is not overridden, only the same instance is skipped, not
		/// another pair with equal names.
		/// </summary>
		public void AddRange(LookupMappingProperties[] columns)
		{
			if (columns == null)
				return;
			foreach (LookupMappingProperties col in columns)
				if (!Contains(col))
					Add(col);
		}
	}
}
