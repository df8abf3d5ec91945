/*
 * Turns a DataTable into a stream and back, keeping its schema, its primary key and each row's
 * pending change state. WriteLite writes the table name, the column count, the metadata of each
 * column, the primary key as column indexes, then four row groups (unchanged, added, deleted,
 * modified), each with a count in front. ReadLite reads the same items in the same order and
 * replays each group to restore its row state. Counts and lengths go through the BinaryWriter and
 * BinaryReader, while values go through Serialization.Instance on the stream, so the two sides
 * must interleave them identically. The table holds no links to other objects, so both reference
 * hooks are empty.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Selvirio.Formatter
{
    public class DataTableSerializer : RefSerializerBase
    {
        public override void WriteLite(BinaryWriter writer, Stream stream, object obj)
        {
            DataTable tb = (DataTable) obj;

            // Primary key columns are stored as column positions, because DataColumn objects
            // belong to one table. A key on columns 0 and 2 is stored as [0, 2].
            List<int> primaryIndex = new List<int>();
            Serialization.Instance.WriteToSteam(stream, tb.TableName);

            writer.Write(tb.Columns.Count);


            for (int i = 0; i < tb.Columns.Count; i++)
            {
                // Adds i once if column i is in PrimaryKey, so the stored order follows column
                // position, not the order of PrimaryKey: a key of {col2, col0} is stored as [0,
                // 2].
                primaryIndex.AddRange(tb.PrimaryKey.Where(t => t == tb.Columns[i]).Select(t => i));
                Serialization.Instance.WriteToSteam(stream, tb.Columns[i].ColumnName);
                Serialization.Instance.WriteToSteam(stream, tb.Columns[i].Caption);
                Serialization.Instance.WriteToSteam(stream, tb.Columns[i].DataType);
                Serialization.Instance.WriteToSteam(stream, tb.Columns[i].DefaultValue);
                // MaxLength is -1 when the column has no limit, and that value is written
                // unchanged.
                writer.Write(tb.Columns[i].MaxLength);
            }
            Serialization.Instance.WriteToSteam(stream, primaryIndex);
            {
                // A null filter and sort selects every row in that state.
                DataRow[] unchangeRows = tb.Select(null, null, DataViewRowState.Unchanged); //未修改
                writer.Write(unchangeRows.Length);
                foreach (DataRow row in unchangeRows)
                {
                    for (int j = 0; j < tb.Columns.Count; j++)
                    {
                        Serialization.Instance.WriteToSteam(stream, row[j]);
                    }
                }
            }
            {
                DataRow[] addRows = tb.Select(null, null, DataViewRowState.Added); //新增行
                writer.Write(addRows.Length);
                foreach (DataRow row in addRows)
                {
                    for (int j = 0; j < tb.Columns.Count; j++)
                    {
                        Serialization.Instance.WriteToSteam(stream, row[j]);
                    }
                }
            }
            {
                // Deleted rows have no Current version, so reading row[j] would throw. Values are
                // taken from the Original version instead.
                DataRow[] removeRows = tb.Select(null, null, DataViewRowState.Deleted); //移除行
                writer.Write(removeRows.Length);
                foreach (DataRow row in removeRows)
                {
                    for (int j = 0; j < tb.Columns.Count; j++)
                    {
                        Serialization.Instance.WriteToSteam(stream, row[j, DataRowVersion.Original]);
                    }
                }
            }
            {
                // ModifiedCurrent selects rows edited since the last AcceptChanges.
                DataRow[] updateRows = tb.Select(null, null, DataViewRowState.ModifiedCurrent); //被修改行
                writer.Write(updateRows.Length);

                foreach (DataRow row in updateRows)
                {
                    Dictionary<int, object> changeColumns = new Dictionary<int, object>();

                    for (int j = 0; j < tb.Columns.Count; j++)
                    {
                        object original = row[tb.Columns[j], DataRowVersion.Original];
                        object value = row[tb.Columns[j], DataRowVersion.Current];

                        // The original value of every column is written, so the reader can rebuild
                        // the row as it was before the edit. After that, only the changed columns
                        // follow as index/value pairs. With 3 columns where only column 1 changed
                        // from "a" to "b", the writer emits three originals, then 1, then 1 and
                        // "b".
                        Serialization.Instance.WriteToSteam(stream, original);

                        // The static object.Equals compares boxed values by value and accepts
                        // nulls, so an unchanged DBNull or number counts as equal.
                        if (!Equals(original, value))
                        {
                            changeColumns.Add(j, value);
                        }
                    }

                    writer.Write(changeColumns.Count);
                    foreach (KeyValuePair<int, object> pair in changeColumns)
                    {
                        writer.Write(pair.Key);
                        Serialization.Instance.WriteToSteam(stream, pair.Value);
                    }
                }
            }
        }

        public override object ReadLite(BinaryReader reader, Stream stream)
        {
            DataTable tb = new DataTable((string)Serialization.Instance.ReadToObject(stream));

            int columnCount = reader.ReadInt32();

            for (int i = 0; i < columnCount; i++)
            {
                string columnName = (string)Serialization.Instance.ReadToObject(stream);
                string caption = (string)Serialization.Instance.ReadToObject(stream);
                Type type = (Type)Serialization.Instance.ReadToObject(stream);
                object defaultValue = Serialization.Instance.ReadToObject(stream);
                int columnLength = reader.ReadInt32();

                DataColumn column = new DataColumn(columnName, type)
                {
                    Caption = caption,
                    MaxLength = columnLength,
                    DefaultValue = defaultValue

                };
                tb.Columns.Add(column);
            }
            // Positions are mapped back to the new table's columns. The key is set before any row
            // is added, so each row that is added is checked for key uniqueness.
            List<int> primaryIndex = (List<int>)Serialization.Instance.ReadToObject(stream);

            var ps = new DataColumn[primaryIndex.Count];
            for (int i = 0; i < primaryIndex.Count; i++)
            {
                ps[i] = tb.Columns[primaryIndex[i]];
            }
            tb.PrimaryKey = ps;

            {
                //未修改行
                int count = reader.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    DataRow row = tb.NewRow();
                    for (int j = 0; j < tb.Columns.Count; j++)
                    {
                        row[j] = Serialization.Instance.ReadToObject(stream);
                    }
                    tb.Rows.Add(row);
                }
                // Marks every row read so far as Unchanged. It runs before the added group is
                // read, so those later rows stay Added.
                tb.AcceptChanges();
            }

            {
                //新增行
                int count = reader.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    DataRow row = tb.NewRow();
                    for (int j = 0; j < tb.Columns.Count; j++)
                    {
                        row[j] = Serialization.Instance.ReadToObject(stream);
                    }
                    tb.Rows.Add(row);
                }
            }

            {
                //移除行
                int count = reader.ReadInt32();

                for (int i = 0; i < count; i++)
                {
                    DataRow row = tb.NewRow();
                    for (int j = 0; j < tb.Columns.Count; j++)
                    {
                        row[j] = Serialization.Instance.ReadToObject(stream);
                    }
                    // The row is added and then accepted so its values become the Original
                    // version. Delete then marks it Deleted and keeps those values as the ones the
                    // writer stored.
                    tb.Rows.Add(row);
                    row.AcceptChanges();
                    row.Delete();
                }
            }

            {
                //被修改行
                int count = reader.ReadInt32();

                for (int i = 0; i < count; i++)
                {
                    DataRow row = tb.NewRow();
                    for (int j = 0; j < tb.Columns.Count; j++)
                    {
                        row[j] = Serialization.Instance.ReadToObject(stream);
                    }
                    tb.Rows.Add(row);
                    // Accepting makes the stored originals the Original version. The changed
                    // columns assigned next become the Current version, which leaves the row
                    // Modified.
                    row.AcceptChanges();
                    int chageCount = reader.ReadInt32();
                    for (int j = 0; j < chageCount; j++)
                    {
                        int key = reader.ReadInt32();
                        // The key is a column position written by WriteLite.
                        row[key] = Serialization.Instance.ReadToObject(stream);
                    }
                    row.EndEdit();
                }
            }

            return tb;
        }

        public override void WriteRefObjects(Dictionary<int, RefMapping> mappings, object obj)
        {

        }

        public override void ReadRefObjects(Dictionary<int, RefMapping> mappings, RefMapping mapping)
        {

        }
    }
}
