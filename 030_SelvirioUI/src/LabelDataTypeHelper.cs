using System.Collections.Generic;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using Selvirio.Business;

namespace Selvirio.UI
{
    /// <summary>
    /// Fills a field-type editor of the label schema screens with the LabelFieldType values, each
    /// with its caption; a stored field offers only its own type and those its values convert to.
    /// Written from its callers.
    /// </summary>
    public static class LabelDataTypeHelper
    {
        private static readonly LabelFieldType[] FieldTypes =
        {
            LabelFieldType.Boolean, LabelFieldType.Text, LabelFieldType.Int, LabelFieldType.Double, LabelFieldType.Date,
            LabelFieldType.Time, LabelFieldType.DateTime, LabelFieldType.Memo, LabelFieldType.Attachment, LabelFieldType.Image
        };

        /// <summary>A new field: every type.</summary>
        public static void SetFieldSchemaEditor(this RepositoryItemImageComboBox editor)
        {
            Fill(editor, FieldTypes);
        }

        /// <summary>
        /// A stored field: its type, a wider number or date type, and text for a value that reads as text.
        /// </summary>
        public static void SetFieldSchemaEditor(this RepositoryItemImageComboBox editor, LabelFieldType storedType)
        {
            var types = new List<LabelFieldType> { storedType };
            if (storedType == LabelFieldType.Int) types.Add(LabelFieldType.Double);
            if (storedType == LabelFieldType.Date || storedType == LabelFieldType.Time) types.Add(LabelFieldType.DateTime);
            if (storedType != LabelFieldType.Text && storedType != LabelFieldType.Memo && storedType != LabelFieldType.Attachment
                && storedType != LabelFieldType.Image) types.Add(LabelFieldType.Text);
            if (storedType == LabelFieldType.Text) types.Add(LabelFieldType.Memo);
            Fill(editor, types);
        }

        private static void Fill(RepositoryItemImageComboBox editor, IEnumerable<LabelFieldType> types)
        {
            editor.Items.Clear();
            foreach (var type in types)
            {
                editor.Items.Add(new ImageComboBoxItem(new LabelFieldTypeInfo(type).ToString(), (int)type, -1));
            }
        }
    }

    /// <summary>The base-label input screen's name for the field types (the same values).</summary>
    public enum FieldSchemaType
    {
        StringType = LabelFieldType.Text
    }
}
