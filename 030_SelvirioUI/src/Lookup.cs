/*
 * Fills a lookup column of a form record. LookupNow first rebuilds a SmartSource from the column's
 * lookup script and display settings, then LookupByValue searches it with the typed value. If
 * exactly one row matches, that row is taken at once; otherwise the user picks a row in
 * LookupForm. Mapped fields of the chosen row are copied into CurrentSource's current row, bound
 * controls are refreshed, and the Lookuping and Lookuped handlers are called. CurrentSource and
 * CurrentColumn must be set before LookupNow is called.
 */
using System;
using System.Data;
using Furious;
using Furious.Data;
using Furious.Common;
using SqlParser = Selvirio.Data.SqlParser;
using Furious.Design;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Xml.Serialization;

namespace Selvirio.UI
{
    /// <summary>
    /// 表单待查字段
    /// </summary>
    public class Lookup : Furious.Data.ILookup
    {
        /// <summary>
        /// 当前数据来源项
        /// </summary>
        public SmartSource CurrentSource { set; get; }

        /// <summary>
        /// 当前的查询字段
        /// </summary>
        public LookupColumn CurrentColumn { set; get; }


        /// <summary>
        /// Rebuilt on each LookupNow; the earlier instance is disposed first.
        /// </summary>
        SmartSource lookupSource;

        /// <summary>
        /// 返回的结果集
        /// </summary>
        public IgnoreCaseHashtable ResultRecord
        {
            get { return resultRecord; }
        }

        private readonly IgnoreCaseHashtable resultRecord = new IgnoreCaseHashtable();


        /// <summary>
        /// 查询事件
        /// </summary>
        public LookupResultEventHandler Lookuping { set; get; }

        /// <summary>
        /// 查询事件
        /// </summary>
        public LookupResultEventHandler Lookuped { set; get; }


        /// <summary>
        /// 初始化查询数据集
        /// </summary>
        private void InitLookupSource()
        {
            if (lookupSource != null)
            {
                lookupSource.Dispose();
            }
            // The column's own DbAccess wins, and the form source's DbAccess is used when the
            // column has none.
            lookupSource = new SmartSource
            {
                DbAccess = CurrentColumn.LookupProperties.DbAccess ?? CurrentSource.DbAccess,
                SourceScript = CurrentColumn.LookupProperties.Script,
            };

            lookupSource.LimitLoadRecords = 3000;
            var parser = new SqlParser(lookupSource.SourceScript.Script);
            // Columns come from the fields that the parser finds in the lookup script.
            foreach (var field in parser.Fields)
            {
                var newCol = new SmartColumn()
                {
                    FieldAlias = field.FieldAlias,
                    FieldName = field.FieldName,
                    FullName = field.FullName,
                };

                foreach (var dsp in CurrentColumn.LookupProperties.Displays)
                {
                    // Names are matched without regard to case; if several display entries match
                    // one field, the last one sets the caption.
                    if (string.Equals(field.FieldName, dsp.ColumnName, StringComparison.CurrentCultureIgnoreCase))
                    {
                        newCol.FieldCaption = dsp.ColumnTitle;
                        newCol.Properties["Display"] = true;
                    }
                }
                lookupSource.Columns.Add(newCol);
            }

            // Display columns that the parser did not find are still added, but with no FullName,
            // so searches use their bare name.
            foreach (var dsp in CurrentColumn.LookupProperties.Displays)
            {
                if (!lookupSource.Columns.Contains(dsp.ColumnName))
                {
                    var col2 = new SmartColumn()
                    {
                        FieldName = dsp.ColumnName,
                        FieldCaption = dsp.ColumnTitle,
                    };
                    lookupSource.Columns.Add(col2);
                }
            }
        }

        /// <summary>
        /// 使用当前数据，直接查询一次实际数据
        /// </summary>
        public bool LookupNow(object value)
        {
            InitLookupSource();
            return LookupByValue(value);
        }

        /// <summary>
        /// 弹出选择窗口
        /// </summary>
        private bool ShowLookupForm(object value)
        {
            var searchFields = CurrentColumn.LookupProperties.SearchFields;
            // With no search fields configured, the display columns are searched instead.
            if (searchFields.Count == 0)
            {
                foreach (var dsp in CurrentColumn.LookupProperties.Displays)
                {
                    searchFields.Add(dsp.ColumnName);
                }
            }

            using (var frm = new LookupForm(lookupSource, CurrentColumn.LookupProperties.Displays,
                                            searchFields, value))
            {
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    var retSet = frm.Results;
                    // Result values overwrite keys of the same name; keys from earlier lookups
                    // that the form does not return stay in ResultRecord.
                    foreach (var kvp in retSet)
                    {
                        ResultRecord[kvp.Key] = kvp.Value;
                    }
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// 从控件集合中找需要显示的控件，并且更改其显示的值
        /// </summary>
        private static void UpdateControlDisplay(Control control, string columnName, object value)
        {
            // Child controls are visited first, depth-first, so nested controls bound to the
            // column are updated too.
            foreach (Control subControl in control.Controls)
            {
                UpdateControlDisplay(subControl, columnName, value);
            }
            if (control.DataBindings.Count <= 0)
            {
                return;
            }
            foreach (Binding binding in control.DataBindings)
            {
                // Case-insensitive match on the bound field; the bound property is set directly by
                // reflection.
                if (string.Equals(columnName, binding.BindingMemberInfo.BindingField, StringComparison.CurrentCultureIgnoreCase))
                {
                    control.GetType().GetProperty(binding.PropertyName).SetValue(control, value, null);
                }
            }
        }

        /// <summary>
        /// 查找并更新控件显示
        /// </summary>
        /// <param name="ownerControl"></param>
        public void UpdateControlDisplays(Control ownerControl)
        {
            if (ownerControl == null) return;
            // Pushes values already written into the current row out to every control bound to a
            // mapped column.
            foreach (var mapping in CurrentColumn.LookupProperties.Mappings)
            {//更新控件值
                UpdateControlDisplay(ownerControl,
                    mapping.CurrentColumnName, CurrentSource.CurrentRowView[mapping.CurrentColumnName]);
            }
        }

        private bool LookupByValue(object value)
        {
            var result = false;

            // Input that is null or turns into an empty string skips the query and goes straight
            // to the selection form.
            if (value != null && !string.IsNullOrEmpty(value.ToString()))
            {
                var whereValue = string.Empty;
                // Single quotes are doubled for the SQL literal, so O'Neil becomes O''Neil.
                var lookupValue = value.ToString().Replace("'", "''");
                foreach (var fieldName in CurrentColumn.LookupProperties.SearchFields)
                {
                    var searchColumn = lookupSource.Columns[fieldName];
                    if (searchColumn != null)
                    {
                        // Search fields are joined with Or; for fields Code and Name and input ab
                        // this gives "Code like '%ab%' Or Name like '%ab%'", using FullName when
                        // the column is known.
                        whereValue = string.IsNullOrEmpty(whereValue)
                                         ? string.Format("{0} like '%{1}%'", searchColumn.FullName, lookupValue)
                                         : string.Format("{0} Or {1} like '%{2}%'", whereValue,
                                                         searchColumn.FullName, lookupValue);
                    }
                    else
                    {
                        whereValue = string.IsNullOrEmpty(whereValue)
                                         ? string.Format("{0} like '%{1}%'", fieldName, lookupValue)
                                         : string.Format("{0} Or {1} like '%{2}%'", whereValue, fieldName, lookupValue);
                    }
                }
                lookupSource.ReloadRecords(whereValue, new IgnoreCaseHashtable());

                // && binds tighter than ||: the form opens for one row only when
                // AlwayShowSelectForm is set, and for two or more rows always; zero rows leave
                // result false.
                if (lookupSource.CurrentTable.Rows.Count == 1 && CurrentColumn.LookupProperties.AlwayShowSelectForm || lookupSource.CurrentTable.Rows.Count > 1)
                {
                    result = ShowLookupForm(value);//重查显示选择窗口，用户可以自由选择
                }
                else if (lookupSource.CurrentTable.Rows.Count == 1)
                {
                    // A single match replaces ResultRecord with every column of that row.
                    ResultRecord.Clear();
                    foreach (DataColumn column in lookupSource.CurrentTable.Columns)
                    {
                        ResultRecord.Add(column.ColumnName, lookupSource.CurrentView[0][column.ColumnName]);
                    }
                    result = true;
                }
            }
            else
            {
                result = ShowLookupForm(value);//重查显示选择窗口，用户可以自由选择
            }

            // Raised whether or not a record was found, before any mapped field is written.
            if (Lookuping != null)
            {
                Lookuping(CurrentSource, new LookupEventArges(ref result, CurrentSource, CurrentColumn,
                    CurrentSource.CurrentRowView.Row, ResultRecord));
            }


            if (result)
            {//选择正确的记录
                var oldIsRaise = CurrentSource.CanRaiseColumnChangeEvent;
                try
                {
                    // Column-change events are off while mapped fields are written and are
                    // restored in finally, even if a write throws.
                    CurrentSource.CanRaiseColumnChangeEvent = false;
                    foreach (var mapping in CurrentColumn.LookupProperties.Mappings)
                    {
                        // Missing lookup values are stored as DBNull.
                        CurrentSource.CurrentRowView[mapping.CurrentColumnName] = ResultRecord[mapping.LookupColumnName] ?? DBNull.Value;
                    }
                    UpdateControlDisplays(CurrentSource.OwnerControl);

                    foreach (ContainerControl containerControl in CurrentSource.UpdateOwnerControls)
                    {
                        try
                        {
                            UpdateControlDisplays(containerControl);
                        }
                        catch { }
                    }

                    if (Lookuped != null)
                    {
                        Lookuped(CurrentSource, new LookupEventArges(ref result, CurrentSource, CurrentColumn,
                            CurrentSource.CurrentRowView.Row, ResultRecord));
                    }

                    CurrentSource.ResetBindings(false);
                }
                finally
                {
                    CurrentSource.CanRaiseColumnChangeEvent = oldIsRaise;
                }
                return true;//不显示窗口
            }
            else
            {
                if (value == null)
                {
                    value = string.Empty;
                }

                // Input made only of % signs and spaces counts as empty: "% %" becomes "   ", then
                // "" after Trim.
                if (value.ToString().Replace('%', ' ').Trim() == string.Empty)
                {
                    value = string.Empty;
                }

                foreach (var mapping in CurrentColumn.LookupProperties.Mappings)
                {//清空值
                    // On a failed lookup every mapped field is cleared before any error is raised.
                    CurrentSource.CurrentRowView[mapping.CurrentColumnName] = DBNull.Value;
                }

                // Empty input ends the lookup with false and no error, leaving the mapped fields
                // cleared.
                if (Equals(value, string.Empty))
                {//如果输入空值退出查询
                    return false;
                }

                if (!CurrentColumn.AllowEmpty)
                {//不允许输入空值
                    if (value == null || value == DBNull.Value)
                    {//抛出异常，提示输入值
                        throw new FuriousException(Properties.Resources.Lookup_CanNotEmpty, CurrentColumn.FieldCaption);
                    }
                }

                if (CurrentColumn.LookupProperties.MustFound)
                {//抛出异常，提示未找到记录
                    // With MustFound set, a value that matched nothing raises an error naming that
                    // value.
                    throw new FuriousException(Properties.Resources.Lookup_MustFound, value);                    
                }
                return false;
            }
        }

    }
}
