/*
 * Shows a table's rows in a read-only grid. The constructor builds a SELECT query for the table,
 * and OnLoad fills a SmartSource with that query, the database access and one column per table
 * field, marks the primary key columns, loads the records and binds them to the grid. A close
 * action keyed by FrameGuid is published, and its handler removes the tab page that hosts this
 * control.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraGrid.Views.Base;
using Furious.Common;
using Furious.Data;
using Selvirio.Business;
using Selvirio.UI.Properties;
using System.Windows.Forms;
using DevExpress.XtraTab;

namespace Selvirio.UI
{
    public partial class EditDataFrame : SqlScriptClientFrame
    {
        private readonly String sqlScript;
        private readonly TableInfo tableInfo;
        private ISingleDbAccess singleDbAccess;

        public ISingleDbAccess SingleDbAccess
        {
            get { return singleDbAccess; }
            set { singleDbAccess = value; }
        }

        private readonly SmartSource dataSource = new SmartSource();

        public EditDataFrame(ISingleDbAccess singleDbAccess, TableInfo tableInfo, int top)
        {
            InitializeComponent();
            // With top 100 and table Orders this yields "SELECT TOP 100 * FROM Orders"; with top
            // zero or negative there is no TOP clause, so every row is selected.
            sqlScript = string.Format("SELECT {0} * FROM {1}", top > 0 ? string.Format("TOP {0}", top) : string.Empty, tableInfo.TableName);
            this.tableInfo = tableInfo;
            this.singleDbAccess = singleDbAccess;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            dataSource.SourceScript = new SqlScript(sqlScript, string.Empty, string.Empty);
            dataSource.DbAccess = singleDbAccess;
            dataSource.LimitLoadRecords = 2000000;
            dataSource.TableName = dataSource.Key = tableInfo.TableName;
            // Fields are read from the database only when the TableInfo has none, and the result
            // is stored back into that shared TableInfo.
            if (tableInfo.Fields.Count <= 0)
            {
                tableInfo.Fields = this.singleDbAccess.ReadFields(tableInfo);
            }
            foreach (FieldInfo field in tableInfo.Fields.Values)
            {
                SmartColumn column = new SmartColumn();
                column.FieldAlias = column.FieldCaption = column.FieldName = field.FieldName.Trim();
                dataSource.Columns.Add(column);
                if (field.IsPrimary)
                {
                    dataSource.PrimaryColumns.Add(column);
                }
            }
            // Runs only after every column and primary column has been added, and before the
            // records are loaded.
            dataSource.InitializationSchema();
            dataSource.ReloadRecords();
            gvResult.Columns.Clear();
            gridResult.DataSource = dataSource;
            gvResult.BestFitColumns(); 
        }

        public override ActionInfoGroup ReBuildActions()
        {
            ActionInfoGroup group = new ActionInfoGroup
				{
					new ActionInfo(string.Format("CloseEdit_{0}", FrameGuid), "关闭编辑", SqlClientResources.UnScript, Shortcut.CtrlE, false)
				}; return group;
        }

        public override IgnoreCaseDictionary<ActionHandler> ReBuildHandlers()
        {
            IgnoreCaseDictionary<ActionHandler> handlers = new IgnoreCaseDictionary<ActionHandler>();
            // This key must match the action id built in ReBuildActions, or the action has no
            // handler.
            RegisterActionHandler(handlers, string.Format("CloseEdit_{0}", FrameGuid), OnCloseEdit); return handlers;
        }

        void OnCloseEdit(object sender, ActionEventArgs e)
        {
            // Nothing happens unless the direct parent is an XtraTabPage.
            if (Parent == null) return;
            if (Parent is XtraTabPage)
                ((XtraTabPage)Parent).TabControl.TabPages.Remove((XtraTabPage)Parent);
        }
    }
}
