/*
 * Relates a list of parent columns to a list of current columns.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Selvirio.Common;

namespace Selvirio.Data
{
	[ToolboxItem(false)]
	[DesignTimeVisible(false)]
	public class SmartRelation : SelvirioComponent
	{
		private List<SmartColumn> parentColumns;
		private List<SmartColumn> currentColumns;

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public List<SmartColumn> ParentColumns
		{
			// Created on first read, so neither getter returns null, even after the constructor
			// was given null.
			get { return parentColumns ?? (parentColumns = new List<SmartColumn>()); }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public List<SmartColumn> CurrentColumns
		{
			get { return currentColumns ?? (currentColumns = new List<SmartColumn>()); }
		}

		/// <summary>
		/// Keeps the caller's list objects without copying, so later changes to them show up here.
		/// </summary>
		public SmartRelation(List<SmartColumn> parentColumns, List<SmartColumn> currentColumns)
		{
			this.parentColumns = parentColumns;
			this.currentColumns = currentColumns;
		}

		public SmartRelation()
		{
		}
	}
}
