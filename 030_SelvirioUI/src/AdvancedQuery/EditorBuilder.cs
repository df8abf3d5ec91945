/*
 * Maps a CLR data type to a DevExpress editor, either a standalone BaseEdit control or a
 * RepositoryItem for in-place editing, so a query field of that type gets a matching input widget.
 * A fixed table built once in the private constructor covers numeric types (spin editors), string,
 * bool and DateTime. Enums fall back to a combo that only lists the enum's values, other reference
 * types to a read-only button editor, and remaining value types to a plain text editor.
 * GetEditorType reports the type CreateEditor would build, so a caller can decide whether an
 * existing editor can be reused.
 */
using System;
using System.Collections.Generic;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
namespace Selvirio.UI.AdvancedQuery
{
	internal class EditorBuilder
	{
		/// <summary>
		/// Single shared instance; the constructor is private, so both mapping tables are filled
		/// exactly once.
		/// </summary>
		public static readonly EditorBuilder Current = new EditorBuilder();

		#region private fileds
		/// <summary>
		/// Data type to editor control type. Its keys match repositoryMappings one for one, which
		/// CreateRepositoryItem relies on because it tests this table and then indexes the other.
		/// </summary>
		private readonly Dictionary<Type, Type> typeMappings=new Dictionary<Type,Type>();
        /// <summary>
        /// Data type to repository item type, read only by CreateRepositoryItem.
        /// </summary>
        private readonly Dictionary<Type, Type> repositoryMappings = new Dictionary<Type, Type>();
		#endregion
		#region constructors/destructor
		private EditorBuilder()
		{
			typeMappings.Add(typeof(SByte), typeof(DevExpress.XtraEditors.SpinEdit));
			typeMappings.Add(typeof(Int16), typeof(DevExpress.XtraEditors.SpinEdit));
			typeMappings.Add(typeof(Int32), typeof(DevExpress.XtraEditors.SpinEdit));
			typeMappings.Add(typeof(Int64), typeof(DevExpress.XtraEditors.SpinEdit));
			typeMappings.Add(typeof(Byte), typeof(DevExpress.XtraEditors.SpinEdit));
			typeMappings.Add(typeof(UInt16), typeof(DevExpress.XtraEditors.SpinEdit));
			typeMappings.Add(typeof(UInt32), typeof(DevExpress.XtraEditors.SpinEdit));
			typeMappings.Add(typeof(UInt64), typeof(DevExpress.XtraEditors.SpinEdit));
			typeMappings.Add(typeof(Decimal), typeof(DevExpress.XtraEditors.SpinEdit));
			typeMappings.Add(typeof(Single), typeof(DevExpress.XtraEditors.SpinEdit));
			typeMappings.Add(typeof(Double), typeof(DevExpress.XtraEditors.SpinEdit));
			typeMappings.Add(typeof(string), typeof(DevExpress.XtraEditors.TextEdit));
			typeMappings.Add(typeof(bool), typeof(DevExpress.XtraEditors.CheckEdit));
			typeMappings.Add(typeof(DateTime), typeof(DevExpress.XtraEditors.DateEdit));
            repositoryMappings.Add(typeof(SByte), typeof(DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit));
            repositoryMappings.Add(typeof(Int16), typeof(DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit));
            repositoryMappings.Add(typeof(Int32), typeof(DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit));
            repositoryMappings.Add(typeof(Int64), typeof(DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit));
            repositoryMappings.Add(typeof(Byte), typeof(DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit));
            repositoryMappings.Add(typeof(UInt16), typeof(DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit));
            repositoryMappings.Add(typeof(UInt32), typeof(DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit));
            repositoryMappings.Add(typeof(UInt64), typeof(DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit));
            repositoryMappings.Add(typeof(Decimal), typeof(DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit));
            repositoryMappings.Add(typeof(Single), typeof(DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit));
            repositoryMappings.Add(typeof(Double), typeof(DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit));
            repositoryMappings.Add(typeof(string), typeof(DevExpress.XtraEditors.Repository.RepositoryItemTextEdit));
            repositoryMappings.Add(typeof(bool), typeof(DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit));
            repositoryMappings.Add(typeof(DateTime), typeof(DevExpress.XtraEditors.Repository.RepositoryItemDateEdit));
		}
		#endregion
		#region public methods
		/// <summary>
		/// Uses the same branch order as CreateEditor, so a mapped type wins before the enum and
		/// value-type tests. Example: Guid is an unmapped value type and not an enum, so it yields
		/// TextEdit; a custom class yields ButtonEdit.
		/// </summary>
		public Type GetEditorType(Type type)
		{
			if(typeMappings.ContainsKey(type)==true)
				return typeMappings[type];
			if(type.IsEnum == true)
				return typeof(DevExpress.XtraEditors.ComboBoxEdit);
			if(type.IsValueType == false)
				return typeof(DevExpress.XtraEditors.ButtonEdit);
			return typeof(DevExpress.XtraEditors.TextEdit);
		}

		/// <summary>
		/// Builds a new editor for the type, then applies type-specific settings after the common
		/// branches. The caller owns the returned control and must parent and dispose it.
		/// </summary>
		public BaseEdit CreateEditor(Type type)
		{
			BaseEdit editor;
			if(typeMappings.ContainsKey(type) == true)
				editor=(BaseEdit)Activator.CreateInstance(typeMappings[type]);
			else if(type.IsEnum == true)
			{
				editor=new DevExpress.XtraEditors.ComboBoxEdit();
				Array arrs=Enum.GetValues(type);
				// The items are the boxed enum values themselves, so EditValue later holds the
				// enum value rather than its name.
				foreach(object val in arrs)
					((DevExpress.XtraEditors.ComboBoxEdit)editor).Properties.Items.Add(val);
				((DevExpress.XtraEditors.ComboBoxEdit)editor).Properties.TextEditStyle=DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			}
			else if(type.IsValueType == false)
			{
                editor = new DevExpress.XtraEditors.ButtonEdit { EditValue = null };
                editor.Properties.ReadOnly = true;
			}
			else
				editor=new DevExpress.XtraEditors.TextEdit();
			// The cast holds because these three types are in the table and map to SpinEdit;
			// integral mapped types take the else branch, so their spinner steps in whole numbers.
			if(type == typeof(Decimal) || type == typeof(Single) || type == typeof(Double))
			{
				((SpinEdit)editor).Properties.IsFloatValue=true;
			}
			else if(editor is SpinEdit)
			{
				((SpinEdit)editor).Properties.IsFloatValue=false;
			}
			// A bool editor starts unchecked and maps the grayed state to false, so its EditValue
			// is a real bool rather than null.
			if(type == typeof(bool))
			{
				editor.BorderStyle=DevExpress.XtraEditors.Controls.BorderStyles.Flat;
				((DevExpress.XtraEditors.CheckEdit)editor).Properties.Caption=string.Empty;
				editor.EditValue = false;
				((DevExpress.XtraEditors.CheckEdit)editor).Properties.ValueChecked = true;
				((DevExpress.XtraEditors.CheckEdit)editor).Properties.ValueUnchecked = false;
				((DevExpress.XtraEditors.CheckEdit)editor).Properties.ValueGrayed = false;
			}
			// The "g" pattern is the general short date plus short time, so the time part stays
			// visible.
			if(type == typeof(DateTime))
			{
				editor.Properties.DisplayFormat.FormatType=FormatType.DateTime;
				editor.Properties.DisplayFormat.FormatString="g";
			}
			return editor;
		}

		/// <summary>
		/// A null defaultValue keeps the initial value CreateEditor set, such as false for bool.
		/// </summary>
		public BaseEdit CreateEditor(Type dbType,object defaultValue)
		{
			BaseEdit editor=CreateEditor(dbType);
			if(defaultValue != null)
				editor.EditValue=defaultValue;
			return editor;
		}

		/// <summary>
		/// MaxLength is set only when the editor derives from TextEdit; any other editor is
		/// returned unchanged.
		/// </summary>
		public BaseEdit CreateEditor(Type dbType,int valueLength)
		{
			BaseEdit editor=CreateEditor(dbType);
			if(editor is TextEdit)
				((TextEdit)editor).Properties.MaxLength=valueLength;
			return editor;
		}

		/// <summary>
		/// Follows the same decision order as CreateEditor but produces a repository item. Unlike
		/// CreateEditor, it sets no DateTime display format and no initial value for bool.
		/// </summary>
		public RepositoryItem CreateRepositoryItem(Type type)
		{
			RepositoryItem editor;
			// Tests typeMappings but reads repositoryMappings; this works because both tables hold
			// the same keys.
			if(typeMappings.ContainsKey(type) == true)
				editor =(RepositoryItem) Activator.CreateInstance(this.repositoryMappings[type]);
			else if(type.IsEnum == true)
			{
				editor=new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
				Array arrs=Enum.GetValues(type);
				foreach(object val in arrs)
					((DevExpress.XtraEditors.Repository.RepositoryItemComboBox)editor).Items.Add(val);
				((DevExpress.XtraEditors.Repository.RepositoryItemComboBox)editor).TextEditStyle=DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			}
			else if(type.IsValueType == false)
			{
				editor=new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
				editor.ReadOnly=true;
			}
			else
				editor=new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			if(type == typeof(Decimal) || type == typeof(Single) || type == typeof(Double))
			{
				((RepositoryItemSpinEdit)editor).IsFloatValue=true;
			}
			else if(editor is RepositoryItemSpinEdit)
			{
				((RepositoryItemSpinEdit)editor).IsFloatValue=false;
			}
			if(type == typeof(bool))
			{
				editor.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
				((DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit)editor).Caption=string.Empty;
				((DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit)editor).ValueChecked = true;
				((DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit)editor).ValueUnchecked = false;
				((DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit)editor).ValueGrayed = false;
			}
			return editor;
		}
		#endregion
	}
}
