/*
 * Queues ISource objects with Append and writes their metadata to six metadata tables with Save.
 * Save first gets a DataTable for each table via ExecuteTableSchema, keyed on FRowID, to collect
 * changes. For each queued source it reads the rows already stored, edits or adds rows from the
 * source's properties, and merges them into the collecting tables. A logical source first handles
 * its PrimarySource, so the underlying source table is processed before the logical table. At the
 * end, only the tables with changes go into one UpdateCollection, saved through SaveAndUpdate on
 * the caller's transaction.
 */
using System;
using System.Collections.Generic;
using Furious.Data;
using System.Data.Common;
using System.Data;

namespace Selvirio.Business.Metadata
{
    /// <summary>
    /// Source Helper
    /// </summary>
    public class SourceHelper
    {
        /// <summary>
        /// Supplied through the internal constructor; every read and the final save go through it
        /// on the transaction passed to Save.
        /// </summary>
        private readonly ISingleDbAccess dbSelvirio;
        /// <summary>
        /// These six tables are recreated at each Save. Because they gather rows across the whole
        /// batch, a source handled later can find and edit a row that an earlier source added.
        /// </summary>
        private DataTable scSource;
        private DataTable scColSource;
        private DataTable lgTableSource;
        private DataTable lgTableColSource;
        private DataTable lgTableRelSource;
        private DataTable lgTableRelColSource;
        /// <summary>
        /// Sources in the order they were appended; Save handles them in this order.
        /// </summary>
        private readonly IList<ISource> lsSourceBatch = new List<ISource>();

        internal SourceHelper(ISingleDbAccess dbSelvirio)
        {
            this.dbSelvirio = dbSelvirio;
        }

        /// <summary>
        /// Append
        /// </summary>
        /// <param name="source"></param>
        public void Append(ISource source)
        {
            lsSourceBatch.Add(source);
        }

        /// <summary>
        /// Save
        /// </summary>
        /// <param name="tran"></param>
        public void Save(DbTransaction tran)
        {
            // The primary key on FRowID lets Merge match incoming rows by key and update them,
            // instead of appending a second copy.
            scSource = dbSelvirio.ExecuteTableSchema(tran, "SELECT * FROM T_Metadata_SourceTable");
            scSource.PrimaryKey = new[] { scSource.Columns["FRowID"] };

            scColSource = dbSelvirio.ExecuteTableSchema(tran, "SELECT * FROM T_Metadata_SourceColumn");
            scColSource.PrimaryKey = new[] { scColSource.Columns["FRowID"] };

            lgTableSource = dbSelvirio.ExecuteTableSchema(tran, "SELECT * FROM T_Metadata_LogicalTable");
            lgTableSource.PrimaryKey = new[] { lgTableSource.Columns["FRowID"] };

            lgTableColSource = dbSelvirio.ExecuteTableSchema(tran, "SELECT * FROM T_Metadata_LogicalColumn");
            lgTableColSource.PrimaryKey = new[] { lgTableColSource.Columns["FRowID"] };

            lgTableRelSource = dbSelvirio.ExecuteTableSchema(tran, "SELECT * FROM T_Metadata_LogicalTableRelation");
            lgTableRelSource.PrimaryKey = new[] { lgTableRelSource.Columns["FRowID"] };

            lgTableRelColSource = dbSelvirio.ExecuteTableSchema(tran, "SELECT * FROM T_Metadata_LogicalColumnRelation");
            lgTableRelColSource.PrimaryKey = new[] { lgTableRelColSource.Columns["FRowID"] };

            // Handling in order matters: a later source that refers to a row added by an earlier
            // one finds it in the collecting tables.
            foreach (var source in lsSourceBatch)
            {
                HandleSource(tran, source);
            }

            // GetChanges returns null when a table has no added, modified or deleted rows, so such
            // tables are left out of the update.
            var upd = new UpdateCollection();
            
            if (scSource.GetChanges() != null)
                upd.Tables.Add(new TableInfo(scSource.GetChanges(), "T_Metadata_SourceTable"));

            if (scColSource.GetChanges() != null)
                upd.Tables.Add(new TableInfo(scColSource.GetChanges(), "T_Metadata_SourceColumn"));

            if (lgTableSource.GetChanges() != null)
                upd.Tables.Add(new TableInfo(lgTableSource.GetChanges(), "T_Metadata_LogicalTable"));

            if (lgTableColSource.GetChanges() != null)
                upd.Tables.Add(new TableInfo(lgTableColSource.GetChanges(), "T_Metadata_LogicalColumn"));

            if (lgTableRelSource.GetChanges() != null)
                upd.Tables.Add(new TableInfo(lgTableRelSource.GetChanges(), "T_Metadata_LogicalTableRelation"));
            
            if (lgTableRelColSource.GetChanges() != null)
                upd.Tables.Add(new TableInfo(lgTableRelColSource.GetChanges(), "T_Metadata_LogicalColumnRelation"));

            // Nothing is sent to the database when no source produced a change.
            if (upd.Tables.Count > 0) dbSelvirio.SaveAndUpdate(tran, upd);
        }

        private void HandleSource(DbTransaction tran, ISource source)
        {
            // A source with no properties is skipped. Otherwise FTableType picks the path, and any
            // value other than Source or Logical throws.
            if (source.Properties.Count == 0) return;
            switch ((TableType)source.Properties["FTableType"])
            {
                case TableType.Source:
                    HandleSourceTable(tran, source);
                    break;

                case TableType.Logical:
                    // The primary source is handled first, which can recurse further if it is
                    // itself logical. A logical table's underlying rows are therefore written into
                    // the collecting tables first.
                    HandleSource(tran, source.PrimarySource);
                    HandleLogicalTable(tran, source);
                    break;

                default:
                    throw new ArgumentOutOfRangeException("source");
            }
        }

        private void HandleSourceTable(DbTransaction tran, ISource source)
        {
            // Reads the stored row for this source, if any, so an existing row is edited rather
            // than duplicated.
            var tbSource = dbSelvirio.ExecuteTable(tran, "SELECT * FROM T_Metadata_SourceTable WHERE FRowID='{0}'", source.Id);
            tbSource.PrimaryKey = new[] { tbSource.Columns["FRowID"] };

            var tbColSource = dbSelvirio.ExecuteTable(tran, "SELECT * FROM T_Metadata_SourceColumn WHERE FTableID='{0}'", source.Id);
            tbColSource.PrimaryKey = new[] { tbColSource.Columns["FRowID"] };

            DataRowView drSource;
            // Three cases pick the row to edit. If the row exists in the database, it is edited.
            // If an earlier source in this batch already added it to scSource, it is edited there.
            // Otherwise AddNew creates a new one. For example, two logical sources sharing a new
            // primary source S: the first adds S, and the second finds S through the scSource
            // filter.
            if (tbSource.DefaultView.Count == 0)
            {
                scSource.DefaultView.RowFilter = string.Format("FRowID='{0}'", source.Id);
                drSource = scSource.DefaultView.Count == 0 ? tbSource.DefaultView.AddNew() : scSource.DefaultView[0];
            }
            else
            {
                drSource = tbSource.DefaultView[0];
            }

            // Each column of the table is filled from Properties by column name, FRowID included,
            // so Properties must carry a value for every column.
            foreach (DataColumn col in tbSource.Columns)
                drSource[col.ColumnName] = source.Properties[col.ColumnName];
            // EndEdit commits the edit. For a row from AddNew, this is what adds it to tbSource.
            drSource.EndEdit();

            foreach (Column column in source.Columns)
            {
                DataRowView drColSource;
                // Column rows go through the same three-way lookup, keyed by each column's Id.
                tbColSource.DefaultView.RowFilter = string.Format("FRowID='{0}'", column.Id);

                if (tbColSource.DefaultView.Count == 0)
                {
                    scColSource.DefaultView.RowFilter = string.Format("FRowID='{0}'", column.Id);
                    drColSource = scColSource.DefaultView.Count == 0 ? tbColSource.DefaultView.AddNew() : scColSource.DefaultView[0];
                }
                else
                {
                    drColSource = tbColSource.DefaultView[0];
                }

                foreach (DataColumn col in tbColSource.Columns)
                    drColSource[col.ColumnName] = column.Properties[col.ColumnName];
                // Commits the column row, adding it to tbColSource when it was new.
                drColSource.EndEdit();
            }

            // 不要使用Update, (会新增原表中没有的数据)
            scSource.Merge(tbSource);
            // Merge keeps each row's state, so rows that were added or modified here show up in
            // the GetChanges calls in Save.
            scColSource.Merge(tbColSource);
        }

        private void HandleLogicalTable(DbTransaction tran, ISource source)
        {
            // Uses the same pattern as HandleSourceTable across four tables: the logical table,
            // its columns, its table relations, and the column links under those relations.
            var tbLgSource = dbSelvirio.ExecuteTable(tran, "SELECT * FROM T_Metadata_LogicalTable WHERE FRowID='{0}'", source.Id);
            tbLgSource.PrimaryKey = new[] { tbLgSource.Columns["FRowID"] };

            var tbColLgSource = dbSelvirio.ExecuteTable(tran, "SELECT * FROM T_Metadata_LogicalColumn WHERE FLogicalTableID='{0}'", source.Id);
            tbColLgSource.PrimaryKey = new[] { tbColLgSource.Columns["FRowID"] };

            var tbTabRelLgSource = dbSelvirio.ExecuteTable(tran, "SELECT * FROM T_Metadata_LogicalTableRelation WHERE FLogicalTableID='{0}'", source.Id);
            tbTabRelLgSource.PrimaryKey = new[] { tbTabRelLgSource.Columns["FRowID"] };

            // Column links have no FLogicalTableID of their own, so they are selected through the
            // relations that belong to this logical table.
            var tbColRelLgSource = dbSelvirio.ExecuteTable(tran, "SELECT * FROM T_Metadata_LogicalColumnRelation WHERE FTableRelationID IN (SELECT FRowID FROM T_Metadata_LogicalTableRelation WHERE FLogicalTableID='{0}')", source.Id);
            tbColRelLgSource.PrimaryKey = new[] { tbColRelLgSource.Columns["FRowID"] };

            DataRowView drLgSource;
            // The same three choices as for source tables: the stored row, a row already collected
            // in this batch, or a new row.
            if (tbLgSource.DefaultView.Count == 0)
            {
                lgTableSource.DefaultView.RowFilter = string.Format("FRowID='{0}'", source.Id);
                drLgSource = lgTableSource.DefaultView.Count == 0 ? tbLgSource.DefaultView.AddNew() : lgTableSource.DefaultView[0];
            }
            else
            {
                drLgSource = tbLgSource.DefaultView[0];
            }

            foreach (DataColumn col in tbLgSource.Columns)
                drLgSource[col.ColumnName] = source.Properties[col.ColumnName];
            drLgSource.EndEdit();
            // The logical table row is merged right away; the columns are merged after their loop.
            lgTableSource.Merge(tbLgSource);

            foreach (Column column in source.Columns)
            {
                DataRowView drColLgSource;
                // Each logical column is found by its Id, first in the stored rows and then in
                // lgTableColSource.
                tbColLgSource.DefaultView.RowFilter = string.Format("FRowID='{0}'", column.Id);

                if (tbColLgSource.DefaultView.Count == 0)
                {
                    lgTableColSource.DefaultView.RowFilter = string.Format("FRowID='{0}'", column.Id);
                    drColLgSource = lgTableColSource.DefaultView.Count == 0 ? tbColLgSource.DefaultView.AddNew() : lgTableColSource.DefaultView[0];
                }
                else
                {
                    drColLgSource = tbColLgSource.DefaultView[0];
                }

                foreach (DataColumn col in tbColLgSource.Columns)
                    drColLgSource[col.ColumnName] = column.Properties[col.ColumnName];
                drColLgSource.EndEdit();
            }
            lgTableColSource.Merge(tbColLgSource);

            foreach (JoinRelation rel in source.Relations)
            {
                DataRowView drTabRelLgSource;
                // Relation rows are identified by the relation's own FRowID property.
                tbTabRelLgSource.DefaultView.RowFilter = string.Format("FRowID='{0}'", rel.Properties["FRowID"]);

                if (tbTabRelLgSource.DefaultView.Count == 0)
                {
                    lgTableRelSource.DefaultView.RowFilter = string.Format("FRowID='{0}'", rel.Properties["FRowID"]);
                    drTabRelLgSource = lgTableRelSource.DefaultView.Count == 0 ? tbTabRelLgSource.DefaultView.AddNew() : lgTableRelSource.DefaultView[0];
                }
                else
                {
                    drTabRelLgSource = tbTabRelLgSource.DefaultView[0];
                }

                // Every column of the relation table is copied from rel.Properties by name.
                foreach (DataColumn col in lgTableRelSource.Columns)
                    drTabRelLgSource[col.ColumnName] = rel.Properties[col.ColumnName];
                drTabRelLgSource.EndEdit();

                DataRowView drColRelLgSource;
                // A column link is identified by its relation id together with the left (primary)
                // and right (foreign) column ids, not by its own FRowID.
                tbColRelLgSource.DefaultView.RowFilter = string.Format("FTableRelationID='{0}' AND FPrimaryColumnID='{1}' AND FForeignColumnID='{2}'", rel.Properties["FRowID"], rel.Left.Properties["FRowID"], rel.Right.Properties["FRowID"]);

                if (tbColRelLgSource.DefaultView.Count == 0)
                {
                    lgTableRelColSource.DefaultView.RowFilter = string.Format("FTableRelationID='{0}' AND FPrimaryColumnID='{1}' AND FForeignColumnID='{2}'", rel.Properties["FRowID"], rel.Left.Properties["FRowID"], rel.Right.Properties["FRowID"]);
                    drColRelLgSource = lgTableRelColSource.DefaultView.Count == 0 ? tbColRelLgSource.DefaultView.AddNew() : lgTableRelColSource.DefaultView[0];
                }
                else
                {
                    drColRelLgSource = tbColRelLgSource.DefaultView[0];
                }

                // Rows still Detached (just made by AddNew) or in the Added state are given a new
                // Guid as FRowID. A row loaded from the database keeps the id it has.
                if (drColRelLgSource.Row.RowState == DataRowState.Added || drColRelLgSource.Row.RowState == DataRowState.Detached) drColRelLgSource["FRowID"] = Guid.NewGuid();

                // These three ids are the only values written to a link row besides FRowID.
                drColRelLgSource["FTableRelationID"] = rel.Properties["FRowID"];
                drColRelLgSource["FPrimaryColumnID"] = rel.Left.Properties["FRowID"];
                drColRelLgSource["FForeignColumnID"] = rel.Right.Properties["FRowID"];
                drColRelLgSource.EndEdit();
            }

            // Relations and their column links are merged once, after all relations of this source
            // are handled.
            lgTableRelSource.Merge(tbTabRelLgSource);
            lgTableRelColSource.Merge(tbColRelLgSource);
        }
    }
}
