using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Selvirio.Business;
using Selvirio.Common;
using Selvirio.Data;
using Microsoft.Practices.Unity;
using Constants = Selvirio.Business.Constants;

namespace Selvirio.UI
{
    /// <summary>
    /// Edits the public query view of an anti-fake label function (AntiFakeViewSettingForm): the fields an
    /// outside user sees when looking up a code, one row each (field, caption, type name, display format,
    /// count), kept in the domain's document store as the documents of Constants.Doc_AntiFakeQueryView whose
    /// "funckey" is the function's key. Written from its callers and the view's schema
    /// (Constants.GetAntiFakeQueryViewSchema); AntiFakeLabelManagerControl clears the view with the function.
    /// </summary>
    public class AntiFakeViewSettingControl : XtraUserControl
    {
        private readonly GridControl gridControl = new GridControl { Dock = DockStyle.Fill };
        private readonly GridView gridView = new GridView();

        public AntiFakeViewSettingControl(string number, string funKey, string instanceKey)
        {
            Number = number;
            FunKey = funKey;
            InstanceKey = instanceKey;
            gridControl.MainView = gridView;
            gridView.GridControl = gridControl;
            gridView.OptionsView.ShowGroupPanel = false;
            gridView.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;
            AddColumn(Constants.Field_AntiFakeQueryView_Field, "字段");
            AddColumn(Constants.Field_AntiFakeQueryView_Caption, "显示名称");
            AddColumn(Constants.Field_AntiFakeQueryView_DataTypeStr, "数据类型");
            AddColumn(Constants.Field_AntiFakeQueryView_DisplayFormat, "显示格式");
            AddColumn(Constants.Field_AntiFakeQueryView_Count, "数量");
            Controls.Add(gridControl);
            ViewTable = LoadQueryView();
            gridControl.DataSource = ViewTable;
        }

        public string Number { get; private set; }
        public string FunKey { get; private set; }
        public string InstanceKey { get; private set; }

        /// <summary>The view's rows as the grid edits them.</summary>
        public DataTable ViewTable { get; private set; }

        /// <summary>The domain's document store on the server (the server takes the domain from the caller's session).</summary>
        protected IMongoAccess DocumentStore
        {
            get { return Global.Instance.Container.Resolve<IMongoAccess>("ServerObj"); }
        }

        private void AddColumn(string field, string caption)
        {
            gridView.Columns.Add(new GridColumn { FieldName = field, Caption = caption, Visible = true });
        }

        /// <summary>The function's saved view, in the view's schema.</summary>
        public DataTable LoadQueryView()
        {
            return DocumentStore.GetTableBySchema(Constants.Doc_AntiFakeQueryView, Constants.GetAntiFakeQueryViewSchema(),
                new IgnoreCaseHashtable { { Constants.Field_AntiFakeQueryView_FuncKey, FunKey } }, int.MaxValue);
        }

        /// <summary>
        /// Saves the edited rows (new ones get their key and the function's key; a field is shown once and
        /// a row without one is refused before anything is written).
        /// </summary>
        public void SaveQueryView()
        {
            var fields = new IgnoreCaseHashtable();
            foreach (DataRow row in ViewTable.Rows)
            {
                if (row.RowState == DataRowState.Deleted)
                    continue;
                var field = row.GetValue<string>(Constants.Field_AntiFakeQueryView_Field);
                if (string.IsNullOrEmpty(field))
                    throw new SelvirioException("防伪查询视图的字段不能为空");
                if (fields.ContainsKey(field))
                    throw new SelvirioException("防伪查询视图的字段重复:" + field);
                fields[field] = true;
                if (row[Constants.Field_LogicKey] == DBNull.Value)
                    row[Constants.Field_LogicKey] = Guid.NewGuid();
                if (row[Constants.Field_AntiFakeQueryView_DataTypeStr] == DBNull.Value)
                    row[Constants.Field_AntiFakeQueryView_DataTypeStr] = typeof(string).FullName;
                if (row[Constants.Field_AntiFakeQueryView_Count] == DBNull.Value)
                    row[Constants.Field_AntiFakeQueryView_Count] = 0;
                row[Constants.Field_AntiFakeQueryView_FuncKey] = FunKey;
            }
            DocumentStore.SaveTable(Constants.Doc_AntiFakeQueryView, ViewTable);
            ViewTable.AcceptChanges();
        }
    }
}
