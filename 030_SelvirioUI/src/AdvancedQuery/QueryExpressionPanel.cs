/*
 * A one-line editor for a single query condition: a field combo, an operator combo and a value
 * editor created at run time for the chosen field's type. Callers fill QueryFields and then call
 * FillSelectFieldEditor. Selecting a field swaps in an editor from EditorBuilder and reloads the
 * operator list; selecting an operator sets the value editor's read-only flag. The expression
 * getters read currentField, currentSymbol and valueEditor. They turn the input into a typed
 * object, or into SQL-like text by formatting the operator's Symbol pattern with a field name and
 * a quoted value.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
namespace Selvirio.UI.AdvancedQuery
{
	/// <summary>
    /// 简单查询表达式面板,提供字段表达式的编辑.
	/// </summary>
	[ToolboxItem(false)]
	[DesignerAttribute(typeof(ExpressionEditorPanelDesigner))]
    public class QueryExpressionPanel : XtraUserControl
	{
		#region private fileds
		private System.ComponentModel.IContainer components;
		private DevExpress.XtraEditors.ComboBoxEdit FieldSelectEditor;
		private readonly QueryFieldCollection queryFields=new QueryFieldCollection();
		private QueryField currentField;
		private QuerySymbol currentSymbol;
		private DevExpress.XtraEditors.ComboBoxEdit SymbolSelectEditor;
		private string defaultSymbolKey;
		/// <summary>
		/// Created and replaced by FieldSelectEditor_SelectedValueChanged, and null until a field
		/// is first selected, so members that read it need a selected field.
		/// </summary>
		private BaseEdit valueEditor;
		#endregion
		#region public properties
		[Browsable(false)]
		public BaseEdit ValueEditor
		{
			get{return valueEditor;}
		}

		[Browsable(false)]
		public QueryField CurrentField
		{
			get{return this.currentField;}
		}

		[Browsable(false)]
		public QuerySymbol CurrentSymbol
		{
			get{return this.currentSymbol;}
		}

		/// <summary>
		/// Symbol key preselected whenever a field is chosen; if the field has no symbol with this
		/// key, the first symbol is selected instead.
		/// </summary>
		[DefaultValue("__Like")]
		public string DefaultSymbolKey
		{
			get{return this.defaultSymbolKey;}
			set{this.defaultSymbolKey=value;}
		}

		/// <summary>
		/// Adds SQL LIKE wildcards according to the symbol: __LeftLike ensures a trailing %,
		/// __RightLike a leading %, and __Like both. Example: "ab" becomes "%ab%" under __Like and
		/// "ab%" under __LeftLike, and empty input under any of the three becomes just "%". Other
		/// symbols return the text unchanged, with null turned into "".
		/// </summary>
		private static string FillValueBySymbol(QuerySymbol symbol,string str)
		{
			if(string.IsNullOrEmpty(str))
			{
				if(symbol.Key.Equals("__LeftLike")
					||symbol.Key.Equals("__Like")
					||symbol.Key.Equals("__RightLike"))
					return "%";
			}
            if (string.IsNullOrEmpty(str))
                str = string.Empty;
			// Each test looks only at the first or last character, so an existing % is not
			// doubled: "%ab" under __RightLike stays "%ab".
			if(symbol.Key.Equals("__LeftLike") && str[str.Length-1] != '%')
				str+='%';
			if(symbol.Key.Equals("__RightLike") && str[0] != '%')
				str = '%'+str;
			if(symbol.Key.Equals("__Like"))
			{
				if(str[str.Length-1] != '%')
					str+='%';
				if(str[0] != '%')
					str = '%'+str;
			}
			return str;
		}
		[Browsable(false)]
		public string CurrentText
		{
			// Raw display text; string fields use it so the wildcards are added to what the user
			// typed.
			get{return this.ValueEditor.Text;}
		}

		[Browsable(false)]
		public object CurrentValue
		{
			// Goes through GetExpressionValue, so reading this property can throw.
			get{return this.GetExpressionValue();}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public QueryFieldCollection QueryFields
		{
			get{return queryFields;}
		}
		#endregion
		#region constructors/destructor
		public QueryExpressionPanel()
		{
			InitializeComponent();

			// The panel height is the field combo's height plus 2 pixels above and below, matching
			// the Top of 2 given to the child editors.
			this.Height=this.FieldSelectEditor.Height+4;
			FieldSelectEditor.SelectedValueChanged+=new EventHandler(FieldSelectEditor_SelectedValueChanged);
			SymbolSelectEditor.SelectedValueChanged+=new EventHandler(SymbolSelectEditor_SelectedValueChanged);
		}
		#endregion
		#region event handles
		/// <summary>
		/// Only the value editor's read-only flag changes here; its value is kept. valueEditor
		/// already exists at this point because the symbol list is filled only after the field
		/// handler has created the editor.
		/// </summary>
		private void SymbolSelectEditor_SelectedValueChanged(object sender, EventArgs e)
		{
			if(SymbolSelectEditor.EditValue != null)
			{
				valueEditor.Properties.ReadOnly = !((QuerySymbol)SymbolSelectEditor.EditValue).CanInputValue;
				this.currentSymbol=(QuerySymbol)SymbolSelectEditor.EditValue;
			}
		}

        /// <summary>
        /// Backing delegate for OnValueEditorKeyUp. Each value editor the panel creates forwards
        /// KeyUp here, so subscribers keep receiving events after the editor is replaced.
        /// </summary>
        private KeyEventHandler valueEditorKeyUp;

		public event KeyEventHandler OnValueEditorKeyUp
		{
			// Synchronized accessors lock on the panel instance while combining or removing
			// delegates.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { valueEditorKeyUp += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { valueEditorKeyUp -= value; }
		}

		/// <summary>
		/// Ignored at design time and when the selection is cleared. The handler records the field,
		/// reuses or replaces the value editor, then rebuilds the symbol list; the symbol list
		/// comes last because selecting a symbol sets the editor's ReadOnly flag.
		/// </summary>
		private void FieldSelectEditor_SelectedValueChanged(object sender,System.EventArgs e)
		{
			if(this.DesignMode == true || FieldSelectEditor.SelectedItem == null)
				return;
			this.currentField=(QueryField)this.FieldSelectEditor.EditValue;
			Type newEditor = EditorBuilder.Current.GetEditorType(this.currentField.FieldType);
			// When the new field needs the same editor type, the existing editor is kept; the
			// symbol list is still rebuilt below.
			if(this.valueEditor != null && this.valueEditor.GetType().Equals(newEditor))
			{
				// A CheckEdit shows its Text as the caption beside the box, so the field title
				// labels the check box.
				if(valueEditor is DevExpress.XtraEditors.CheckEdit)
					this.valueEditor.Text=this.currentField.FieldTitle;
			}
			else
			{
			// Disposing the old control also detaches it from the panel before the new one is
			// added.
			if(this.valueEditor != null)
				this.valueEditor.Dispose();
			this.valueEditor=EditorBuilder.Current.CreateEditor(this.currentField.FieldType);

			if(valueEditor is DevExpress.XtraEditors.CheckEdit)
				this.valueEditor.Text=this.currentField.FieldTitle;
			this.valueEditor.KeyUp+=new KeyEventHandler(valueEditor_KeyUp);
			this.valueEditor.Top=2;
			// The editor is placed 2 pixels right of the operator combo and ends 4 pixels short of
			// the panel's edge; the right anchor keeps it filling the row on resize. Example: a
			// combo at Left 130 with Width 96 gives Left 228, and a 527-wide panel gives Width
			// 295.
			this.valueEditor.Left=this.SymbolSelectEditor.Left+this.SymbolSelectEditor.Width+2;
			this.valueEditor.Width=this.Width-this.valueEditor.Left-4;
			this.valueEditor.Anchor=AnchorStyles.Left|AnchorStyles.Top|AnchorStyles.Right;
			this.valueEditor.Parent=this;
			}
			
			// The symbols come from the field, so a string field offers the LIKE operators and a
			// bool field has no ordering comparisons.
			this.SymbolSelectEditor.Properties.Items.Clear();
			foreach(QuerySymbol symbol in this.currentField.Symbols)
				this.SymbolSelectEditor.Properties.Items.Add(symbol);

			// Setting the selection raises SymbolSelectEditor_SelectedValueChanged, which updates
			// currentSymbol and the editor's read-only state.
			if(this.currentField.Symbols.ContainsKey(this.DefaultSymbolKey) == true)
				this.SymbolSelectEditor.SelectedItem=this.currentField.Symbols[defaultSymbolKey];
			else if(this.SymbolSelectEditor.Properties.Items.Count > 0)
				this.SymbolSelectEditor.SelectedIndex=0;
		}

		private void valueEditor_KeyUp(object sender, KeyEventArgs e)
		{
            if (valueEditorKeyUp != null)
                valueEditorKeyUp(sender, e);
		}
		#endregion
		#region public methods
		/// <summary>
		/// Returns null when the operator takes no value. When a required field has no value, it
		/// focuses the editor and throws InvalidOperationException naming the field title.
		/// Otherwise it converts EditValue by field type: smaller integers widen to Int32, UInt32
		/// and Int64 to Int64, and decimal, Single and Double to Double, so 1.1m comes back as the
		/// double 1.1. Strings get wildcards, and unmapped types return the editor text.
		/// </summary>
		public object GetExpressionValue()
		{
            if (!((QuerySymbol)this.SymbolSelectEditor.EditValue).CanInputValue) return null;
            if (this.currentField.MustInput && this.valueEditor.EditValue == null)
            {
                valueEditor.Focus();
                throw new InvalidOperationException("请输入" + this.currentField.FieldTitle + "的值!");
            }

            if (this.currentField == null)
                return null;
            else if (this.currentField.FieldType == typeof(string))
            {
                return FillValueBySymbol(this.currentSymbol, this.CurrentText);
            }
            else if (this.currentField.FieldType == typeof(byte)
                || this.currentField.FieldType == typeof(SByte)
                || this.currentField.FieldType == typeof(Int16)
                || this.currentField.FieldType == typeof(UInt16)
                || this.currentField.FieldType == typeof(Int32))
            {
                return Convert.ToInt32(this.valueEditor.EditValue);
            }
            else if (this.currentField.FieldType == typeof(UInt32) || this.currentField.FieldType == typeof(Int64))
            {
                return Convert.ToInt64(this.valueEditor.EditValue);
            }
            else if (this.currentField.FieldType == typeof(UInt64))
            {
                return Convert.ToUInt64(this.valueEditor.EditValue);
            }
            else if (currentField.FieldType == typeof(decimal) || currentField.FieldType == typeof(Single) || currentField.FieldType == typeof(Double))
            {
                return Convert.ToDouble(this.valueEditor.EditValue);
            }
            else if (currentField.FieldType == typeof(bool))
            {
                return Convert.ToBoolean(this.valueEditor.EditValue);
            }
            else if (currentField.FieldType == typeof(DateTime))
            {
                return Convert.ToDateTime(this.valueEditor.EditValue);
            }
            else
            {
                return this.valueEditor.Text;
            }
		}

		/// <summary>
		/// Empties the field collection and both combos but leaves the current value editor,
		/// currentField and currentSymbol in place; call FillSelectFieldEditor after adding new
		/// fields.
		/// </summary>
		public void ClearSearchInfos()
		{
			this.QueryFields.Clear();
			this.SymbolSelectEditor.Properties.Items.Clear();
			this.FieldSelectEditor.Properties.Items.Clear();
		}

		/// <summary>
		/// Items are appended without clearing first, so pair this with ClearSearchInfos when
		/// reloading. Selecting index 0 runs the field handler, which builds the first value
		/// editor.
		/// </summary>
		public void FillSelectFieldEditor()
		{
			foreach(QueryField field in this.queryFields)
				this.FieldSelectEditor.Properties.Items.Add(field);
			if(this.FieldSelectEditor.Properties.Items.Count > 0)
				this.FieldSelectEditor.SelectedIndex=0;
		}

		/// <summary>
		/// 设置表达式的值
		/// </summary>
		/// <param name="field">字段对象</param>
		/// <param name="symbol">操作符对象</param>
		/// <param name="value">任意值</param>
		public void SetValue(QueryField field,QuerySymbol symbol,object value)
		{
			// The field and symbol are looked up by name and key in this panel's own collections,
			// so equal copies work as arguments. Setting the field combo first runs the field
			// handler, which creates the editor that receives the value.
			this.FieldSelectEditor.EditValue = this.QueryFields[field.FieldName];
			this.SymbolSelectEditor.EditValue = this.QueryFields[field.FieldName].Symbols[symbol.Key];
			this.valueEditor.EditValue = value;
		}

		
		/// <summary>
		/// Human-readable form built from the combos' display texts. GetExpressionValue is called
		/// first only to validate, so this can throw. A bool value is shown as one of two fixed
		/// words chosen by the check state.
		/// </summary>
		public string GetAliasExpression()
		{
            this.GetExpressionValue();
            if (this.currentSymbol.CanInputValue && currentField.FieldType == typeof(bool))
            {
                return string.Format("{0} {1} {2}",
                    this.FieldSelectEditor.Text,
                    this.SymbolSelectEditor.Text,
                   ((CheckEdit)this.valueEditor).Checked ? "真" : "假");
            }
            else
			{
				return string.Format("{0} {1} {2}",
					this.FieldSelectEditor.Text,
					this.SymbolSelectEditor.Text,
					 this.valueEditor.Text);
			}
		}

		/// <summary>
		/// Formats the symbol pattern with the bare field name as {0} and the literal as {1}.
		/// Example: "=" on field Age with value 5 gives "Age = 5"; IsNull ignores {1}.
		/// </summary>
		public string GetShortExpression()
		{
			string val=GetValueString();
			return string.Format(currentSymbol.Symbol,this.currentField.FieldName,val);
		}

		/// <summary>
		/// Builds the literal used as {1}. A string gets its wildcards, has single and double
		/// quotes doubled, and is wrapped in single quotes, so O'Neil under __Like becomes
		/// '%O''Neil%'. DateTime and Guid are quoted from their text form, numbers and bools use
		/// ToString without quotes, and null becomes empty. Reading CurrentValue first runs
		/// validation.
		/// </summary>
		private string GetValueString()
		{
            string val = null;
            object valObj = this.CurrentValue;
			if(this.currentField.FieldType == typeof(string))
			{
				val=FillValueBySymbol(this.currentSymbol,this.CurrentText);
				val=val.Replace("'","''");
				val=val.Replace("\"","\"\"");
				val=string.Format("'{0}'",val);
			}
			else if(this.currentField.FieldType == typeof(DateTime) || this.currentField.FieldType == typeof(Guid))
			{
                val = QuoteLiteral(Convert.ToString(valObj));
			}
            else
            {
                if (valObj == null)
                    val = string.Empty;
                else if (valObj is string)
                    val = QuoteLiteral((string)valObj);
                else
                    val = valObj.ToString();
            }
			return val;
		}

		private static string QuoteLiteral(string text)
		{
			// Doubles any embedded single quote and wraps the result in single quotes; null
			// becomes ''.
			return string.Format("'{0}'", (text ?? string.Empty).Replace("'", "''"));
		}
		/// <summary>
		/// 获取一个完全限定名称表达式
		/// </summary>
		/// <returns></returns>
		public string GetFullExpression()
		{
			// Same as GetShortExpression except that {0} is QualifiedName, which falls back to
			// FieldName when unset.
			string val=GetValueString();
			return string.Format(currentSymbol.Symbol,this.currentField.QualifiedName,val);
		}
		#endregion
		#region Component Designer generated code
		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region private methods
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.FieldSelectEditor = new DevExpress.XtraEditors.ComboBoxEdit();
            this.SymbolSelectEditor = new DevExpress.XtraEditors.ComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.FieldSelectEditor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SymbolSelectEditor.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // FieldSelectEditor
            // 
            this.FieldSelectEditor.Location = new System.Drawing.Point(0, 2);
            this.FieldSelectEditor.Name = "FieldSelectEditor";
            this.FieldSelectEditor.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.FieldSelectEditor.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.FieldSelectEditor.Size = new System.Drawing.Size(128, 21);
            this.FieldSelectEditor.TabIndex = 2;
            // 
            // SymbolSelectEditor
            // 
            this.SymbolSelectEditor.Location = new System.Drawing.Point(130, 2);
            this.SymbolSelectEditor.Name = "SymbolSelectEditor";
            this.SymbolSelectEditor.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.SymbolSelectEditor.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.SymbolSelectEditor.Size = new System.Drawing.Size(96, 21);
            this.SymbolSelectEditor.TabIndex = 3;
            // 
            // QueryExpressionPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.FieldSelectEditor);
            this.Controls.Add(this.SymbolSelectEditor);
            this.Name = "QueryExpressionPanel";
            this.Size = new System.Drawing.Size(527, 25);
            ((System.ComponentModel.ISupportInitialize)(this.FieldSelectEditor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SymbolSelectEditor.Properties)).EndInit();
            this.ResumeLayout(false);

		}

		#endregion

		#endregion
	}
}
