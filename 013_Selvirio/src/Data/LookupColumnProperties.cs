/*
 * Holds the settings for a column whose value comes from a lookup: an SQL script, column mapping
 * pairs, display columns, search field names and two flags. The three collections are created
 * once, exposed get-only and marked for content serialization, so the designer fills the existing
 * instances instead of replacing them. DbAccess is hidden from the property grid and not
 * serialized, so it has to be assigned in code at run time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Selvirio.Data;
using Selvirio.Common;

namespace Selvirio.Data
{
	[ToolboxItem(false)]
	[DesignTimeVisible(false)]
	public class LookupColumnProperties : SelvirioComponent
	{
		/// <summary>
		/// Unlike the collections, the script object can be replaced through the setter.
		/// </summary>
		private SqlScript script = new SqlScript();
		/// <summary>
		/// Starts true to match its DefaultValue, so the designer writes it out only when it is set
		/// to false.
		/// </summary>
		private bool mustFound = true;
		private readonly LookupMappingCollection mappings = new LookupMappingCollection();
		private readonly ColumnDisplayCollection displays = new ColumnDisplayCollection();
		private readonly List<String> searchFields = new List<String>();
		public SqlScript Script
		{
			get { return script; }
			set { script = value; }
		}

		[DefaultValue(false)]
		public bool AlwayShowSelectForm { get; set; }

		[DefaultValue(true)]
		public bool MustFound
		{
			get { return mustFound; }
			set { mustFound = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public List<String> SearchFields
		{
			get { return searchFields; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ISingleDbAccess DbAccess { get; set; }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public LookupMappingCollection Mappings { get { return mappings; } }

		[Localizable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ColumnDisplayCollection Displays { get { return displays; } }
	}
}
