/*
 * One setting row: its key, bound field, caption, read-only flag, current value and the repository
 * editor used for the row.
 */
using DevExpress.XtraEditors.Repository;

namespace Selvirio.UI
{
    /// <summary>
    /// 设置行
    /// </summary>
    public class SettingItem
    {
        public string Key { get; set; }

        public string FieldName { get; set; }

        public string Caption { get; set; }

        public bool ReadOnly { get; set; }

        public object Value { get; set; }

        public RepositoryItem RowEdit { get; set; }
    }
}
