/*
 * Describes one column by field name, full name, alias and caption, along with flags and a
 * case-insensitive property table. Outside design mode, empty values fall back along a chain:
 * FullName to FieldName, FieldAlias to FullName and so on to FieldName, and FieldCaption to
 * FieldName. In design mode the getters return only the stored values, so the designer sees and
 * serializes just what was set.
 */
using System;
using System.ComponentModel;
using Selvirio.Common;
using Selvirio.Data;

namespace Selvirio.Data
{
	[ToolboxItem(false)]
	[DesignTimeVisible(false)]
	public class SmartColumn : SelvirioComponent
	{
		private string fullName = string.Empty;
		private string fieldAlias = string.Empty;
		private string fieldName = string.Empty;
		private string fieldCaption = string.Empty;
		private bool allowEmpty = true;
		private bool allowExists = true;
		private readonly IgnoreCaseHashtable properties = new IgnoreCaseHashtable();

		[DefaultValue("")]
		public string FieldName
		{
			get { return fieldName; }
			set { fieldName = value; }
		}

		[DefaultValue("")]
		public string FullName
		{
			get
			{
				if (IsDesignMode) return fullName;
				return string.IsNullOrEmpty(fullName) ? FieldName : fullName;
			}
			set { fullName = value; }
		}

		[DefaultValue("")]
		public string FieldAlias
		{
			get
			{
				if (IsDesignMode) return fieldAlias;
				// For example, with FieldName "Qty" and empty full name and alias, FieldAlias
				// yields "Qty" through FullName.
				return string.IsNullOrEmpty(fieldAlias) ? FullName : fieldAlias;
			}
			set { fieldAlias = value; }
		}

		[Localizable(true)]
		[DefaultValue("")]
		public string FieldCaption
		{
			get
			{
				if (IsDesignMode) return fieldCaption;
				return string.IsNullOrEmpty(fieldCaption) ? FieldName : fieldCaption;
			}
			set { fieldCaption = value; }
		}

		[DefaultValue(true)]
		public bool AllowEmpty
		{
			get { return allowEmpty; }
			set { allowEmpty = value; }
		}

		[DefaultValue(true)]
		public bool AllowExists
		{
			get { return allowExists; }
			set { allowExists = value; }
		}

		[DefaultValue(false)]
		public bool ReadOnly { get; set; }

        [Browsable(false)]
		public IgnoreCaseHashtable Properties
		{
			get { return properties; }
		}

		/// <summary>
		/// Uses the stored fields, not the fallbacks. An empty caption gives the bare name, a
		/// caption equal to the name gives the name once, and otherwise the result is
		/// "Qty[Quantity]".
		/// </summary>
		public override string ToString()
		{
			if (string.IsNullOrEmpty(fieldCaption)) return fieldName;
			return object.Equals(fieldName, FieldCaption) ? fieldName : string.Format("{0}[{1}]", fieldName, fieldCaption);
		}
	}
}
