/*
 * Keeps a buffer of editable row hashtables and a collection of summary items that group those
 * rows by Group-type columns and total their Summary-type columns. Rows enter through
 * UpdateRecords or UpdateRecord. These either attach a row to a matching item, creating one if
 * needed, through the batch routine UpdateRecordSummarys, or, when several items match and the row
 * exceeds the chosen item's limit, split it into copies spread over several items. Per-row and
 * per-item state lives in reserved keys: "_X_" holds a row's last committed value of X or an
 * item's group key or running total, "__X__" a pending total during an update, and "__UpdateID__"
 * ties a row to its split copies. DeleteRecords and RejectRecords undo this state, and each step
 * raises the matching Changing or Changed events.
 */
#region Imports
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Furious;
using Furious.Common;
#endregion

namespace Selvirio.Business.Terminals {
  /// <summary>
  /// 终端记录。
  /// </summary>
  public class TerminalRecords : ITerminalRecords {
    #region Private Members
    /// <summary>
    /// Built in the constructor with this instance as owner. Besides the items it holds
    /// SummaryMappings, the row-to-item lookup that DeleteRecords and the batch routine use to
    /// reach a buffered row's current item.
    /// </summary>
    private readonly ISummaryCollection summarys;
    #endregion

    #region Private Members
    /// <summary>
    /// 缓冲区的记录。
    /// </summary>
    private readonly IgnoreCaseRecords bufferRecords = new IgnoreCaseRecords();
    /// <summary>
    /// 缓冲区中的字段。
    /// </summary>
    private readonly List<BufferColumn> bufferColumns = new List<BufferColumn>();
    /// <summary>
    /// 汇总区中的字段。
    /// </summary>
    private readonly List<SummaryColumn> summaryColumns = new List<SummaryColumn>();
    #endregion

    #region Events Handler
    /// <summary>
    /// Backing delegates for the events declared below. Each may be null, so every raise site
    /// checks it before invoking.
    /// </summary>
    private EventHandler<RecordArgs> onBufferRecordRejectingHandler;
    private EventHandler<RecordArgs> onBufferRecordRejectedHandler;
    private EventHandler<RecordArgs> onBufferRecordChangingHandler;
    private EventHandler<RecordArgs> onBufferRecordChangedHandler;
    private EventHandler<RecordArgs> onBufferRecordNewRowHandler;
    private EventHandler<RecordArgs> onValidationHandler;
    private EventHandler<SummaryArgs> onSummaryRecordChangingHandler;
    private EventHandler<SummaryArgs> onSummaryRecordChangedHandler;
    private EventHandler<FindSummaryItemArgs> onFindSummaryItemHandler;
    #endregion

    #region Class Construct
    /// <summary>
    /// 初始化一个 <see cref="TerminalRecords"/> 的新实例。
    /// </summary>
    public TerminalRecords() {
      this.summarys = new SummaryCollection(this);
    }
    #endregion

    #region ITerminalRecords Members
    /// <summary>
    /// Defaults to true. When false, UpdateRecord never splits a row, so an item's running total
    /// can go past its limit.
    /// </summary>
    private bool autoSplit = true;
    /// <summary>
    /// 获取或设置一个值以指示系统是否在更新数据行时自动地对汇总项进行拆分
    /// </summary>
    public bool AutoSplit {
      get { return this.autoSplit; }
      set { this.autoSplit = value; }
    }
    /// <summary>
    /// 获取或设置一个值以指示是否移除没有详细记录的汇总项。
    /// </summary>
    public bool CanRemoveEmptySummaryItem { get; set; }
    /// <summary>
    /// 获取缓冲区的记录。
    /// </summary>
    public IgnoreCaseRecords BufferRecords {
      // Returns the live buffer; adding or removing rows through it raises no events and leaves
      // items and mappings unchanged.
      get { return this.bufferRecords; }
    }
    /// <summary>
    /// 获取缓冲区中的字段。
    /// </summary>
    public List<BufferColumn> BufferColumns {
      // Live list: columns added later change which "_X_" snapshots later calls take, compare and
      // restore.
      get { return this.bufferColumns; }
    }
    /// <summary>
    /// 获取汇总区中的字段。
    /// </summary>
    public List<SummaryColumn> SummaryColumns {
      get { return this.summaryColumns; }
    }
    /// <summary>
    /// 获取汇总记录集。
    /// </summary>
    public ISummaryCollection Summarys {
      get { return this.summarys; }
    }
    /// <summary>
    /// 获取数据行浮点数据的值。
    /// </summary>
    public static Decimal GetRecordFloatValue(IgnoreCaseHashtable record, String columnName) {
      // The column must exist even when the caller would accept zero. DBNull, null and blank text
      // all read as 0, so "  " gives 0 and "12.5" gives 12.5, while text that Decimal.TryParse
      // rejects under the current culture throws.
      if (!record.ContainsKey(columnName)) {
        throw new FuriousException("在数据行中找不到列:'{0}'", columnName);
      }
      if (record[columnName] == DBNull.Value) {
        return 0;
      }
      if (record[columnName] == null) {
        return 0;
      }
      if (record[columnName].ToString().Trim() == String.Empty) {
        return 0;
      }
      Decimal val;
      if (!Decimal.TryParse(record[columnName].ToString(), out val)) {
        throw new FuriousException("数据行的值无效，不能将'{0}'的值'{1}'转换成浮点数.", columnName, record[columnName]);
      }
      return val;
    }
    private ISummaryItem FindSummaryItem(List<ISummaryItem> summaryItems, IgnoreCaseHashtable record, Boolean findByOldValue, EventHandler<FindSummaryItemArgs> findHandler) {
      // Matches against all configured summary columns.
      return this.FindSummaryItem(summaryItems, record, this.SummaryColumns, findByOldValue, findHandler);
    }
    private ISummaryItem FindSummaryItem(List<ISummaryItem> summaryItems, IgnoreCaseHashtable record, IEnumerable<SummaryColumn> summaryCols, Boolean findByOldValue, EventHandler<FindSummaryItemArgs> findHandler) {
      // Only Group-type columns take part; each goes into exactly one of the two lists by its
      // ExactMatchGroup flag, and other column types are ignored.
      List<SummaryColumn> exactMatchColumns = new List<SummaryColumn>();
      List<SummaryColumn> loosematchColumns = new List<SummaryColumn>();
      //分类查找，优先查找精确匹配的分组字段，再查找非精确匹配的分组字段。
      foreach (var column in summaryCols) {
        if (column.SummaryType == SummaryType.Group) {
          if (!column.ExactMatchGroup) {
            loosematchColumns.Add(column); continue;
          }
          exactMatchColumns.Add(column);
        }
      }
      // With no loose columns an item matches when every Group column's stored "_X_" text equals
      // the row's text. The row's value comes from its "_X_" snapshot when findByOldValue is set
      // and from the live column otherwise.
      if (loosematchColumns.Count <= 0) {
        List<ISummaryItem> matchItems = summaryItems.FindAll(item => {
          Boolean result = true;
          foreach (var column in summaryCols) {
            if(column.SummaryType != SummaryType.Group) {
              continue;
            }
            String columnName = String.Format("_{0}_", column.BufferColumnName);
            result = result && item.SummaryRecord[columnName].ToString() == record[findByOldValue ? columnName : column.BufferColumnName].ToString();
          }
          return result;
        });
        if (matchItems.Count <= 0) {
          return null;
        }
        // A per-call findHandler takes precedence over OnFindSummaryItem subscribers, and only one
        // of them runs. A MatchedSummaryItem set by the handler wins. With none set the result is
        // null unless the handler set NoFoundCallSystemMethod, which falls back to the first
        // candidate.
        if (this.onFindSummaryItemHandler != null || findHandler != null) {
          FindSummaryItemArgs findSummaryArgs = new FindSummaryItemArgs(matchItems, summaryCols, record, findByOldValue);
          if (findHandler != null) {
            findHandler(this, findSummaryArgs);
          } else if (this.onFindSummaryItemHandler != null) {
            this.onFindSummaryItemHandler(this, findSummaryArgs);
          }
          if (findSummaryArgs.MatchedSummaryItem != null) {
            return findSummaryArgs.MatchedSummaryItem;
          }
          if (findSummaryArgs.MatchedSummaryItem == null && !findSummaryArgs.NoFoundCallSystemMethod) {
            return null;
          }
        }
        return matchItems[0];
      }
      //精确匹配的分组字段。
      var matchedItems = summaryItems.FindAll(item => {
        Boolean result = true;
        foreach (var column in exactMatchColumns) {
          if (column.SummaryType == SummaryType.Group) {
            String columnName = String.Format("_{0}_", column.BufferColumnName);
            result = result && item.SummaryRecord[columnName].ToString() == record[findByOldValue ? columnName : column.BufferColumnName].ToString();
          }
        }
        if (result) {
          //非精确匹配的分组字段。
          foreach (var column in loosematchColumns) {
            String columnName = String.Format("_{0}_", column.BufferColumnName);
            // A missing row value counts as empty text here.
            Object value = record[findByOldValue ? columnName : column.BufferColumnName] ?? String.Empty;
            //当为空时，不比较。
            if (item.SummaryRecord[columnName] != null && !String.IsNullOrEmpty(item.SummaryRecord[columnName].ToString()) && item.SummaryRecord[columnName].ToString() != value.ToString()) {
              return false;
            }
          }
        }
        return result;
      });

      if (matchedItems.Count <= 0) { 
        return null;
      }

      // Narrows the candidates one loose column at a time, comparing case-insensitively under the
      // current culture; a column that matches nothing leaves the list unchanged. Example: item A
      // has an empty colour and item B has "red". A row with "red" keeps only B. A row with "blue"
      // already lost B in the filter above and keeps A, because nothing equals "blue".
      List<ISummaryItem> matchingItems = new List<ISummaryItem>(matchedItems);
      //循环查看是否有符合以下条件的记录，放在matchedItems中：
      //1.记录中的字段数据与非精确匹配列的列数据相等
      //2.与获得的数据行的非精确匹配列的列数据相等。
      foreach (SummaryColumn column in loosematchColumns) {
        List<ISummaryItem> sourceList = new List<ISummaryItem>(matchingItems);
        //清除原有的记录。
        matchingItems.Clear();
        String columnName = String.Format("_{0}_", column.BufferColumnName);
        String secondColumnName = findByOldValue ? columnName : column.BufferColumnName;
        List<ISummaryItem> matchingColumns = sourceList.FindAll(item => {
          // Null on either side compares as empty text.
          var itemValue = item.SummaryRecord[columnName] == null ? String.Empty : item.SummaryRecord[columnName].ToString();
          var value = record[secondColumnName] == null ? String.Empty : record[secondColumnName].ToString();
          return String.Equals(itemValue, value, StringComparison.CurrentCultureIgnoreCase);
        });
        //如果查找的结果为0，设为原有列表。否则设为结果列表。
        matchingItems.AddRange(matchingColumns.Count <= 0 ? sourceList : matchingColumns);
      }
      if (matchingItems.Count <= 0) {
        return null;
      }
      //在更新或删除时，由于采用原有的值作为匹配值，容易发现在分条信息中会出现多于本条的记录，在此进行过滤。
      if (this.onFindSummaryItemHandler != null || findHandler != null) {
        var findSummaryArgs = new FindSummaryItemArgs(matchingItems, summaryCols, record, findByOldValue);
        if (findHandler != null) {
          findHandler(this, findSummaryArgs);
        } else if (this.onFindSummaryItemHandler != null) {
          this.onFindSummaryItemHandler(this, findSummaryArgs);
        }
        if (findSummaryArgs.MatchedSummaryItem != null) {
          return findSummaryArgs.MatchedSummaryItem;
        }
        if (findSummaryArgs.MatchedSummaryItem == null && !findSummaryArgs.NoFoundCallSystemMethod) {
          return null;
        }
        if (findSummaryArgs.MatchedSummaryItems.Count == 0) {
          return null;
        }
      }
      // Falls back to the first remaining candidate, in the order summaryItems supplied.
      return matchingItems[0];
    }
    /// <summary>
    /// 更新记录。
    /// </summary>
    private void UpdateRecordSummarys(params IgnoreCaseHashtable[] records) {
      // One identifier per batch: rows that lack __UpdateID__ all receive the same one, which
      // DeleteRecords and UpdateRecord later use to find sibling rows.
      Guid newUpdateID = Guid.NewGuid();
      Boolean hasSplitRecord = false;
      //记录更新ID。
      foreach (var record in records) {
        if (!record.ContainsKey("__UpdateID__")) {
          record["__UpdateID__"] = newUpdateID;
        }
      }
      //缓冲区数据与汇总区列项的映射关系，用于确定新的汇总值。
      var linkSummaryValues = new List<ISummaryItem>();
      // linkSummaryValues lists every item touched in this batch, old and new, so later rows can
      // match items created earlier in the same batch. linkRecordValues collects rows leaving an
      // item, and removeRecordValues collects rows still to be appended to an item.
      var linkRecordValues = new Dictionary<ISummaryItem, List<IgnoreCaseHashtable>>();
      var removeRecordValues = new Dictionary<ISummaryItem, List<IgnoreCaseHashtable>>();
      try {
        //遍历数据行。
        foreach (var record in records) {
          //如果该行已在缓冲区，需判断是否用户编辑了缓冲列。
          if (this.bufferRecords.Contains(record)) {
            // A buffered row whose buffer columns all still equal their "_X_" snapshots has
            // nothing new to summarize and is skipped in this pass.
            Boolean edited = false;
            //判断是否有用户编辑属于缓冲列的字段。
            foreach (BufferColumn column in this.bufferColumns) {
              String columnName = String.Format("_{0}_", column.ColumnName);
              //如果该字段不等就表示数据行中该字段已被修改，退出比较循环。
              if (!Object.Equals(record[columnName],record[column.ColumnName])) {
                edited = true; break;
              }
            }
            //不是用户编辑数据字段的修改。
            if (!edited) { 
              continue;
            }
          }
          //遍历汇总列集合。
          foreach (SummaryColumn summaryColumn in this.summaryColumns) {
            // For Summary columns the row's "_X_" snapshot is seeded with 0, so a row that was
            // never buffered has no old amount to subtract; Group columns seed it with the current
            // value. Once any buffered row changes a Group value, hasSplitRecord stays true for
            // the rest of the batch and forces a fresh item lookup.
            if (summaryColumn.SummaryType != default(SummaryType)) {
              //旧列名。可能的情况：在分条数据集中，只有在删除或修改数据行时会触发，因此该分条数据不应包括其以前的汇总值。
              String oldColumnName = String.Format("_{0}_", summaryColumn.BufferColumnName);
              //如果该数据行中不包含旧的数据项，则为其赋值。
              if (!record.ContainsKey(oldColumnName)) {
                record[oldColumnName] = summaryColumn.SummaryType == SummaryType.Summary ? 0 : record[summaryColumn.BufferColumnName];
              }
              //如果该数据状态为分条数据，且该列集为分组集，验证用户是否修改了分组数据。
              if (summaryColumn.SummaryType == SummaryType.Group && this.BufferRecords.Contains(record)) {
                if (!Object.Equals(record[summaryColumn.BufferColumnName], record[oldColumnName])) {
                  hasSplitRecord = true;
                }
              }
            }
            //遍历缓冲区列集合。
            foreach (BufferColumn bufferColumn in this.bufferColumns) {
              // A snapshot is taken only if absent, so an existing one keeps the last committed
              // value that edits are compared against.
              String bufferColumnName = String.Format("_{0}_", bufferColumn.ColumnName);
              //不包含旧列，添加，默认与新列相同
              if (!record.ContainsKey(bufferColumnName)) {
                record[bufferColumnName] = record[bufferColumn.ColumnName];
              }
            }
          }
          //缓冲区记录的映射值。目的再进行更新时，不需再查找的汇总项的采集文件信息。
          var summaryItem = Summarys.SummaryMappings.ContainsKey(record) ? Summarys.SummaryMappings[record] : null;
          if (summaryItem == null) {
            //在新增的列进行是否存在旧汇总项的查找。
            summaryItem = this.FindSummaryItem(linkSummaryValues, record, true, null);
          }
          ISummaryItem oldSummaryItem = summaryItem;
          // An item not in the collection yet, such as one created earlier in this batch, cannot
          // serve as the row's old item.
          if(!this.summarys.Contains(oldSummaryItem)) {
            oldSummaryItem = null;
          }
          ISummaryItem newSummaryItem;
          // The old item is kept when no Group value changed and the row is not a split copy.
          // Otherwise the row is matched by its new values, first among this batch's items and
          // then across the whole collection.
          if (oldSummaryItem != null && !hasSplitRecord && !record.ContainsKey("__SplitRecord__")) {
            newSummaryItem = oldSummaryItem;
          } else {
            newSummaryItem = this.FindSummaryItem(linkSummaryValues, record, false, null) ?? this.FindSummaryItem((List<ISummaryItem>)this.summarys, record, false, null);
          }
          //还未找到匹配的记录.添加一个匹配记录。
          if (newSummaryItem == null) {
            // The new item carries the Group keys and zeroed totals and is not added to the
            // collection here; the commit loop adds it once it gains a row.
            IgnoreCaseHashtable ignoreCaseRecord = new IgnoreCaseHashtable();
            //初始化项目数据。
            foreach (var column in this.summaryColumns) {
              //目的在再现时进行统一。
              if (column.SummaryType == SummaryType.Group) {
                ignoreCaseRecord[String.Format("_{0}_", column.BufferColumnName)] = record.ContainsKey(column.BufferColumnName) ? record[column.BufferColumnName] : DBNull.Value;
              } else if (column.SummaryType == SummaryType.Summary) {
                ignoreCaseRecord[String.Format("_{0}_", column.BufferColumnName)] = 0;
                ignoreCaseRecord[String.Format("__{0}__", column.BufferColumnName)] = 0;
              }
            }
            newSummaryItem = new SummaryItem { SummaryRecord = ignoreCaseRecord };
          }
          //仅添加一次。
          if (oldSummaryItem != null && !linkSummaryValues.Contains(oldSummaryItem)) {
            linkSummaryValues.Add(oldSummaryItem);
          }
          //仅添加一次。
          if (!linkSummaryValues.Contains(newSummaryItem)) {
            linkSummaryValues.Add(newSummaryItem);
          }
          // Pending totals go into "__X__", leaving "_X_" untouched until commit. Example: an item
          // at 100 holding a row whose snapshot is 30, edited to 45, gets 100 - 30 + 45 = 115.
          // Moving that row, now 45, from item A at 100 to item B at 50 gives A 100 - 30 = 70 and
          // B 50 + 45 = 95.
          foreach (SummaryColumn summaryColumn in this.summaryColumns) {
            if (summaryColumn.SummaryType == SummaryType.Summary) {
              String columnName = String.Format("_{0}_", summaryColumn.BufferColumnName);
              //分条数据的默认旧列名
              String oldColumnName = String.Format("__{0}__", summaryColumn.BufferColumnName);
              if (oldSummaryItem != null) {
                //在源数据集中，分条的数据可能就是源数据的格式。如果包括分条数据中就应放在旧的数据区中。
                if (!oldSummaryItem.SummaryRecord.ContainsKey(oldColumnName)) {
                  oldSummaryItem.SummaryRecord[oldColumnName] = oldSummaryItem.SummaryRecord[columnName];
                }
                //在分条数据进行更新或删除时，其原添加数据不属于该分条，就应放在旧数据集中。
                if (!oldSummaryItem.SummaryRecord.ContainsKey(oldColumnName)) {
                  oldSummaryItem.SummaryRecord[oldColumnName] = oldSummaryItem.SummaryRecord[columnName];
                }
                // The old share is removed only when the row leaves for a different item and the
                // old item really holds it.
                if (!Object.Equals(oldSummaryItem, newSummaryItem)) {
                  if (oldSummaryItem.DetailRecords.Contains(record)) {
                    oldSummaryItem.SummaryRecord[oldColumnName] = GetRecordFloatValue(oldSummaryItem.SummaryRecord, oldColumnName) - GetRecordFloatValue(record, columnName);
                  }
                }
              }
              // Seeding "__X__" from "_X_" lets several rows of one batch add up in the same
              // pending total. When the row stays in the same item, its old snapshot is subtracted
              // before its new value is added.
              if (!newSummaryItem.SummaryRecord.ContainsKey(oldColumnName)) {
                newSummaryItem.SummaryRecord[oldColumnName] = newSummaryItem.SummaryRecord[columnName];
              }
              //较大的原因是数据集中并不存在记录，则无效，加上分条的旧数据涉及到最后数据集中是否会添加的问题。因此遇到删除时，也需减去因切分产生的旧数据。
              newSummaryItem.SummaryRecord[oldColumnName] = GetRecordFloatValue(newSummaryItem.SummaryRecord, oldColumnName) - (Object.Equals(oldSummaryItem,newSummaryItem) && oldSummaryItem.DetailRecords.Contains(record) ? GetRecordFloatValue(record, columnName) : 0)
              + GetRecordFloatValue(record, summaryColumn.BufferColumnName);
            }
          }
          //旧的匹配记录映射。
          record["__OldSummaryItem__"] = oldSummaryItem;
          //新的匹配记录映射。
          record["__NewSummaryItem__"] = newSummaryItem;
        }
        //遍历数据记录。
        foreach (IgnoreCaseHashtable record in records) {
          //出现验证事件的处理。在批量处理时，不需处理批量的事件，可以在处理完每一项时调用验证事件进行验证。
          if (this.onValidationHandler != null) {
            //如果该行已在缓冲区，需判断是否用户编辑了缓冲列。
            if (this.bufferRecords.Contains(record)) {
              // Validation runs after the pending totals exist but before the buffer or the items
              // change, so a handler that throws lands in the catch block, which discards the
              // pending keys. New rows are validated as Append, edited buffered rows as Modify,
              // and unchanged buffered rows not at all.
              Boolean edited = false;
              foreach (BufferColumn column in this.BufferColumns) {
                String columnName = String.Format("_{0}_", column.ColumnName);
                //如果该字段不等就表示数据行中该字段已被修改，退出比较循环。
                if (!Object.Equals(record[column.ColumnName], record[columnName])) {
                  edited = true; break;
                }
              }
              if (edited) {
                this.onValidationHandler(this, new RecordArgs(RecordAction.Modify, record));
              }
            } else {
              this.onValidationHandler(this, new RecordArgs(RecordAction.Append, record));
            }
          }
        }
        //旧的匹配汇总项在数据行中不应存在。
        foreach (IgnoreCaseHashtable record in records) {
          SummaryItem oldSummaryItem = record["__OldSummaryItem__"] as SummaryItem;
          SummaryItem newSummaryItem = (SummaryItem)record["__NewSummaryItem__"];
          //新旧匹配的汇总项上不同，且旧的汇总项的详细信息包含在该数据行中。
          if (!Object.Equals(oldSummaryItem, newSummaryItem) && oldSummaryItem != null) {
            if (oldSummaryItem.DetailRecords.Contains(record)) {
              if (!linkRecordValues.ContainsKey(oldSummaryItem)) {
                linkRecordValues.Add(oldSummaryItem, new List<IgnoreCaseHashtable>());
              }
              if (!linkRecordValues[oldSummaryItem].Contains(record)) {
                linkRecordValues[oldSummaryItem].Add(record);
              }
            }
            //该行存在于缓冲区，没有汇总项可以包含该行。在删除存储过程中，需删除该数据行。
            if (this.bufferRecords.Contains(record)) {
              if (onBufferRecordChangingHandler != null) {
                onBufferRecordChangingHandler(this, new RecordArgs(RecordAction.Delete, record));
              }
              this.bufferRecords.Remove(record);
              if (onBufferRecordChangedHandler != null) {
                onBufferRecordChangedHandler(this, new RecordArgs(RecordAction.Delete, record));
              }
            }
          }
          RecordAction bufferRecordAction = RecordAction.None;
          //汇总项不为空。
          if (newSummaryItem != null) {
            //该行不为新的汇总项包含。
            if (!newSummaryItem.DetailRecords.Contains(record)) {
              if(!removeRecordValues.ContainsKey(newSummaryItem)) {
                removeRecordValues.Add(newSummaryItem,new List<IgnoreCaseHashtable>());
              }
              if(!removeRecordValues[newSummaryItem].Contains(record)) {
                removeRecordValues[newSummaryItem].Add(record);
              }
            }
            // Modify when the row is still buffered, Append when it is added now. Only newly added
            // rows go into the buffer, and the Changed event raised after the snapshot refresh
            // reports the same action.
            bufferRecordAction = this.bufferRecords.Contains(record) ? RecordAction.Modify : RecordAction.Append;
            //不在缓冲区中，需添加该记录
            if (!this.bufferRecords.Contains(record)) {
              if (onBufferRecordChangingHandler != null) {
                onBufferRecordChangingHandler(this, new RecordArgs(bufferRecordAction, record));
              }
              this.bufferRecords.Add(record);
            } else if (onBufferRecordChangingHandler != null) {
              onBufferRecordChangingHandler(this, new RecordArgs(bufferRecordAction, record));
            }
          }
          //对每个缓冲列进行操作。
          foreach (BufferColumn column in this.bufferColumns) {
            String bufferColumn = String.Format("_{0}_", column.ColumnName);
            record[bufferColumn] = record[column.ColumnName];
          }
          record.Remove("__OldSummaryItem__");
          record.Remove("__NewSummaryItem__");
          if (this.onBufferRecordChangedHandler != null) {
            this.onBufferRecordChangedHandler(this, new RecordArgs(bufferRecordAction, record));
          }
        }
        //添加或修改汇总项。
        foreach (ISummaryItem item in linkSummaryValues) {
          // The item's future children: its current details plus incoming rows minus outgoing
          // ones. This count decides between Append, Modify and Delete.
          List<IgnoreCaseHashtable> childValues = new List<IgnoreCaseHashtable>();
          //因此理论上会存在匹配，进行汇总项的添加，在添加分条信息时，不应该计算已存在的信息。
          childValues.AddRange(item.DetailRecords);
          if (removeRecordValues.ContainsKey(item)) {
            foreach (var record in removeRecordValues[item]) {
              if (!childValues.Contains(record)) {
                childValues.Add(record);
              }
            }
          }
          //如果旧的数据信息不为空，从子项信息中移除。
          if (linkRecordValues.ContainsKey(item)) {
            foreach (var record in linkRecordValues[item]) {
              if (childValues.Contains(record)) {
                childValues.Remove(record);
              }
            }
          }
          // An item that is neither in the collection nor receiving rows is dropped without
          // events. Delete is chosen only for an existing item left empty while
          // CanRemoveEmptySummaryItem is set.
          if (this.summarys.Contains(item) || childValues.Count > 0) {
            SummaryAction summaryAction = SummaryAction.Modify;
            if (!this.summarys.Contains(item)) {
              summaryAction = SummaryAction.Append;
            }
            if (this.summarys.Contains(item) && childValues.Count <= 0 && CanRemoveEmptySummaryItem) {
              summaryAction = SummaryAction.Delete;
            }
            var summaryArgs = new SummaryArgs(summaryAction, item);
            if (removeRecordValues.ContainsKey(item)) {
              summaryArgs.AppendSubItems.AddRange(removeRecordValues[item]);
            }
            if (linkRecordValues.ContainsKey(item)) {
              summaryArgs.RemoveSubItems.AddRange(linkRecordValues[item]);
            }
            if (this.onSummaryRecordChangingHandler != null) {
              onSummaryRecordChangingHandler(this, summaryArgs);
            }
            // Changing subscribers see the old totals in "_X_" and the pending ones in "__X__".
            // This loop then commits each pending value and removes its "__X__" key.
            foreach (var summaryColumn in this.summaryColumns) {
              if (summaryColumn.SummaryType != default(SummaryType)) {
                String columnName = String.Format("_{0}_", summaryColumn.BufferColumnName);
                String oldColumnName = String.Format("__{0}__", summaryColumn.BufferColumnName);
                //把匹配的记录的旧数据删除。
                if (item.SummaryRecord.ContainsKey(oldColumnName)) {
                  item.SummaryRecord[columnName] = item.SummaryRecord[oldColumnName];
                  item.SummaryRecord.Remove(oldColumnName);
                }
              }
            }
            // A new item joins the collection only when it receives a row. A mapping is added only
            // for a row that has none yet.
            foreach (IgnoreCaseHashtable record in summaryArgs.AppendSubItems) {
              //在分组记录中不包含。
              if (!item.DetailRecords.Contains(record)) {
                item.DetailRecords.Add(record);
              }
              if(!this.summarys.Contains(item)) {
                this.summarys.Add(item);
              }
              if (!this.summarys.SummaryMappings.ContainsKey(record)) { 
                this.summarys.SummaryMappings.Add(record,item);
              }
            }
            // Removal of a Delete item happens inside this loop, so it needs at least one row
            // leaving the item.
            foreach (IgnoreCaseHashtable record in summaryArgs.RemoveSubItems) {
              if (item.DetailRecords.Contains(record)) {
                item.DetailRecords.Remove(record);
              }
              if (this.summarys.SummaryMappings.ContainsKey(record)) {
                this.summarys.SummaryMappings.Remove(record);
              }
              if (summaryAction == SummaryAction.Delete) {
                this.summarys.Remove(item);
              }
            }
            if (this.onSummaryRecordChangedHandler != null) {
              onSummaryRecordChangedHandler(this, summaryArgs);
            }
          }
        }
      } catch {
        //在处理出现异常时，消除批量更新的记录。
        foreach (IgnoreCaseHashtable record in records) {
          // On any failure the pending "__X__" keys and the temporary item keys are stripped from
          // the involved items and rows, and the exception is rethrown. Buffer and collection
          // changes already made stay as they are.
          SummaryItem oldSummaryItem = record["__OldSummaryItem__"] as SummaryItem;
          SummaryItem newSummaryItem = (SummaryItem)record["__NewSummaryItem__"];
          foreach (SummaryColumn summaryColumn in this.summaryColumns) {
            if (summaryColumn.SummaryType != default(SummaryType)) {
              String oldColumnName = String.Format("__{0}__", summaryColumn.BufferColumnName);
              //消除数据集中的批量更新的记录。
              if (oldSummaryItem != null && oldSummaryItem.SummaryRecord.ContainsKey(oldColumnName)) {
                oldSummaryItem.SummaryRecord.Remove(oldColumnName);
              }
              //消除数据集中的批量更新的记录。
              if (newSummaryItem != null && newSummaryItem.SummaryRecord.ContainsKey(oldColumnName)) {
                newSummaryItem.SummaryRecord.Remove(oldColumnName);
              }
              if (record.ContainsKey(oldColumnName)) {
                record.Remove(oldColumnName);
              }
              if (record.ContainsKey("__OldSummaryItem__")) {
                record.Remove("__OldSummaryItem__");
              }
              if (record.ContainsKey("__NewSummaryItem__")) {
                record.Remove("__NewSummaryItem__");
              }
            }
          }
        }
        throw;
      }
    }
    /// <summary>
    /// 删除记录。
    /// </summary>
    public void DeleteRecords(params IgnoreCaseHashtable[] records) {
      List<IgnoreCaseHashtable> recordLists = new List<IgnoreCaseHashtable>(records);
      List<IgnoreCaseHashtable> tempLists = new List<IgnoreCaseHashtable>();
      //从分条列表中查找
      foreach (IgnoreCaseHashtable record in recordLists) {
        // Pulls in every buffered row sharing an __UpdateID__ with a requested row, so deleting
        // one split copy also deletes its siblings. The checks keep each row in the list once.
        List<IgnoreCaseHashtable> matchedItems = this.bufferRecords.FindAll(rec => Object.Equals(rec["__UpdateID__"], record["__UpdateID__"]) && !recordLists.Contains(rec) && !tempLists.Contains(rec));
        tempLists.AddRange(matchedItems);
      }
      recordLists.AddRange(tempLists);
      //计算移除后的汇总值。
      var linkRecordValues = new Dictionary<ISummaryItem, List<IgnoreCaseHashtable>>();
      foreach (IgnoreCaseHashtable record in recordLists) {
        // Only rows that are buffered and mapped to an item are deleted; others are ignored. Each
        // row's "_X_" snapshot is subtracted from its item's pending "__X__" total. Example: an
        // item at 100 with rows of 30 and 70 loses the 30 row and commits 70.
        if (this.bufferRecords.Contains(record) && this.summarys.SummaryMappings.ContainsKey(record)) {
          ISummaryItem summaryItem = this.summarys.SummaryMappings[record];
          if (!linkRecordValues.ContainsKey(summaryItem)) {
            linkRecordValues.Add(summaryItem, new List<IgnoreCaseHashtable>());
          }
          if (!linkRecordValues[summaryItem].Contains(record)) {
            linkRecordValues[summaryItem].Add(record);
            
            //减去列的汇总值。
            IgnoreCaseHashtable summaryRecord = summaryItem.SummaryRecord;
            foreach(SummaryColumn summaryColumn in this.SummaryColumns) {
              if(summaryColumn.SummaryType == SummaryType.Summary) {
                String columnName = String.Format("_{0}_", summaryColumn.BufferColumnName);
                String oldColumnName = String.Format("__{0}__", summaryColumn.BufferColumnName);
                if(!summaryRecord.ContainsKey(oldColumnName)) {
                  summaryRecord[oldColumnName] = summaryRecord[columnName];
                }
                summaryRecord[oldColumnName] = GetRecordFloatValue(summaryRecord, oldColumnName) - GetRecordFloatValue(record, columnName);
                //在删除批量时，备份旧的汇总项数据。
                record["__OldSummaryItem__"] = summaryItem;
                if (this.onValidationHandler != null) {
                  this.onValidationHandler(this, new RecordArgs(RecordAction.Delete, record));
                }
              }
            }
          }
        }
      }
      //如果旧的数据信息不为空，从数据集中移除。
      foreach (KeyValuePair<ISummaryItem, List<IgnoreCaseHashtable>> entry in linkRecordValues) {
        // For each affected item, its rows leave the buffer first with Delete events. The item's
        // remaining children then decide between Delete (nothing left and
        // CanRemoveEmptySummaryItem set) and Modify.
        ISummaryItem item = entry.Key;
        IgnoreCaseHashtable summaryRecord = item.SummaryRecord;
        //从缓冲区中移除
        foreach (IgnoreCaseHashtable record in entry.Value) {
          if (this.onBufferRecordChangingHandler != null) {
            this.onBufferRecordChangingHandler(this, new RecordArgs(RecordAction.Delete, record));
          }
          if (record.ContainsKey("__OldSummaryItem__")) {
            record.Remove("__OldSummaryItem__");
          }
          if (this.bufferRecords.Contains(record)) {
            this.bufferRecords.Remove(record);
          }
          if (this.onBufferRecordChangedHandler != null) {
            this.onBufferRecordChangedHandler(this, new RecordArgs(RecordAction.Delete, record));
          }
        }
        List<IgnoreCaseHashtable> childValues = new List<IgnoreCaseHashtable>(item.DetailRecords);
        foreach (IgnoreCaseHashtable record in entry.Value) {
          if (childValues.Contains(record)) {
            childValues.Remove(record);
          }
        }
        var summaryArgs = new SummaryArgs(childValues.Count <= 0 && CanRemoveEmptySummaryItem ? SummaryAction.Delete : SummaryAction.Modify, item);
        summaryArgs.RemoveSubItems.AddRange(entry.Value);
        if (this.onSummaryRecordChangingHandler != null) {
          onSummaryRecordChangingHandler(this, summaryArgs);
        }
        foreach (SummaryColumn summaryColumn in this.SummaryColumns) {
          if (summaryColumn.SummaryType == SummaryType.Summary) {
            String columnName = String.Format("_{0}_", summaryColumn.BufferColumnName);
            String oldColumnName = String.Format("__{0}__", summaryColumn.BufferColumnName);
            // Commits the pending total into "_X_"; the "__X__" key itself stays on the item.
            summaryRecord[columnName] = summaryRecord[oldColumnName];
            //从汇总项的详细记录与映射中移除。
            foreach (IgnoreCaseHashtable record in entry.Value) {
              if (item.DetailRecords.Contains(record)) {
                item.DetailRecords.Remove(record);
              }
              if (this.summarys.SummaryMappings.ContainsKey(record)) {
                this.summarys.SummaryMappings.Remove(record);
              }
            }
          }
        }
        if (summaryArgs.Action == SummaryAction.Delete) {
          this.summarys.Remove(item);
        }
        if (this.onSummaryRecordChangedHandler != null) {
          onSummaryRecordChangedHandler(this, summaryArgs);
        }
      }
    }
    /// <summary>
    /// 更新记录。
    /// </summary>
    public void UpdateRecords(params IgnoreCaseHashtable[] records) {
      // Null does nothing. A single row goes through UpdateRecord, which can split it across
      // items, while two or more rows go straight to the batch routine, which never splits.
      if (records == null) {
        return;
      }
      if (records.Length == 1) {
        // A row that was split before first deletes its first split copy, which through the shared
        // __UpdateID__ also deletes the other copies, and is then placed again from scratch.
        if (records[0].ContainsKey("__SplitDetails__")) {
          var details = (List<IgnoreCaseHashtable>)records[0]["__SplitDetails__"];
          //如果不为空，删除一个。
          if (details.Count > 0) {
            this.DeleteRecords(details[0]);
          }
          //重新添加缓冲区中的值。
          this.UpdateRecord(records[0]);
          return;
        }
        this.UpdateRecord(records[0]);
        return;
      }
      this.UpdateRecordSummarys(records);
    }
    /// <summary>
    /// 回滚记录
    /// </summary>
    /// <param name="records"></param>
    public void RejectRecords(params IgnoreCaseHashtable[] records) {
      //删除记录的缓冲列数据，重置为缓冲区的值。
      foreach (IgnoreCaseHashtable record in records) {
        // Only buffer columns that have a "_X_" snapshot are restored. Items and the buffer are
        // not touched, so totals stay as last committed.
        if (this.onBufferRecordRejectingHandler != null) {
          this.onBufferRecordRejectingHandler(this, new RecordArgs(RecordAction.Reject, record));
        }
        //还原缓冲区的值。
        foreach (BufferColumn column in this.BufferColumns) {
          String bufferColumnName = String.Format("_{0}_", column.ColumnName);
          if (record.ContainsKey(bufferColumnName)) {
            record[column.ColumnName] = record[bufferColumnName];
          }
        }
        if (this.onBufferRecordRejectedHandler != null) {
          this.onBufferRecordRejectedHandler(this, new RecordArgs(RecordAction.Reject, record));
        }
      }
    }
    /// <summary>
    /// 计算临时汇总。
    /// </summary>
    public ISummaryCollection CalcTempSummary(List<SummaryColumn> summaryCols) {
      // Builds a separate collection, built with null instead of this instance, from all buffered
      // rows grouped by the given columns. Group values come from the first row of each group and
      // Summary columns are summed, so rows with 2 and 3 in one group give 5. The items of
      // Summarys are not changed, though FindSummaryItem may still raise OnFindSummaryItem.
      SummaryCollection tempSummarys = new SummaryCollection(null);
      foreach (IgnoreCaseHashtable record in this.BufferRecords) {
        ISummaryItem summary = this.FindSummaryItem(tempSummarys, record, summaryCols, false, null);
        if (summary == null) {
          summary = new SummaryItem();
          ((SummaryItem)summary).SummaryRecord = new IgnoreCaseHashtable();
          tempSummarys.Add(summary);
        }
        foreach (var summaryColumn in summaryCols) {
          if (summaryColumn.SummaryType != default(SummaryType)) {
            String columnName = String.Format("_{0}_", summaryColumn.BufferColumnName);
            if (!summary.SummaryRecord.ContainsKey(columnName)) {
              summary.SummaryRecord[columnName] = (summaryColumn.SummaryType == SummaryType.Group ? record[summaryColumn.BufferColumnName] : 0);
            }
            if (summaryColumn.SummaryType == SummaryType.Summary) {
              summary.SummaryRecord[columnName] = GetRecordFloatValue(summary.SummaryRecord, columnName) + GetRecordFloatValue(record, summaryColumn.BufferColumnName);
            }
          }
        }
        summary.DetailRecords.Add(record);
      }
      return tempSummarys;
    }
    /// <summary>
    /// 创建空行。
    /// </summary>
    public IgnoreCaseHashtable NewRow() {
      // Every buffer column starts as DBNull; the row is not buffered until an update method
      // receives it.
      IgnoreCaseHashtable result = new IgnoreCaseHashtable();
      foreach (var column in this.BufferColumns) {
        result[column.ColumnName] = DBNull.Value;
      }
      if (this.onBufferRecordNewRowHandler != null) {
        this.onBufferRecordNewRowHandler(this, new RecordArgs(RecordAction.AddNew, result));
      }
      return result;
    }
    /// <summary>
    /// Sets each typed column's "__X__" equal to its "_X_", so the item's pending total starts from
    /// the current one for the next update.
    /// </summary>
    private void MergeSummaryRecord(IgnoreCaseHashtable summaryRecord) {
      foreach (SummaryColumn summaryColumn in this.summaryColumns) {
        if (summaryColumn.SummaryType != default(SummaryType)) {
          String columnName = String.Format("_{0}_", summaryColumn.BufferColumnName);
          String oldColumnName = String.Format("__{0}__", summaryColumn.BufferColumnName);
          summaryRecord[oldColumnName] = summaryRecord[columnName];
        }
      }
    }
    /// <summary>
    /// 获取有用的汇总列。
    /// </summary>
    /// <returns></returns>
    private IList<SummaryColumn> GetUsefulSummaryColumns() {
      List<SummaryColumn> result = new List<SummaryColumn>();
      foreach (var column in this.SummaryColumns) {
        if(column.SummaryType == SummaryType.Summary) {
          result.Add(column);
        }
      }
      return result;
    }
    /// <summary>
    /// Used by UpdateRecord as the findHandler to choose among several matching items. An item's
    /// remaining room on a Summary column is the value under SummaryColumnName minus the running
    /// "_X_" total. An item whose room equals the row's value on every Summary column is picked
    /// outright, for example limit 10, used 6, row 4.
    /// </summary>
    private void DescBestMatchItems(object sender, FindSummaryItemArgs e) {
      if (e.MatchedSummaryItems.Count <= 1) {
        return;
      }
      List<ISummaryItem> matchedItems = new List<ISummaryItem>(e.MatchedSummaryItems);
      var usefulSummaryColumns = this.GetUsefulSummaryColumns();
      int i = 0;
      Decimal[] values = new Decimal[usefulSummaryColumns.Count];
      foreach (var col in usefulSummaryColumns) {
        // The row's values per Summary column, in the same order as usefulSummaryColumns.
        values[i++] = GetRecordFloatValue(e.MatchRecord, col.BufferColumnName);
      }
      foreach (ISummaryItem summaryItem in e.MatchedSummaryItems) {
        var equaled = true;
        i = 0;
        foreach (SummaryColumn column in usefulSummaryColumns) {
          Decimal summaryValue = GetRecordFloatValue(summaryItem.SummaryRecord, column.SummaryColumnName);
          Decimal bufferValue = GetRecordFloatValue(summaryItem.SummaryRecord, String.Format("_{0}_", column.BufferColumnName));
          Decimal remainValue = summaryValue - bufferValue;
          if (remainValue != values[i++]) {
            equaled = false; break;
          }
        }
        if (equaled) {
          e.MatchedSummaryItem = summaryItem; break;
        }
      }
      if (e.MatchedSummaryItem != null) {
        return;
      }
      // Total remaining room over all Summary columns. Candidates are sorted ascending by it, so
      // the item with the least room is filled first.
      Func<ISummaryItem,Decimal> canUseCounterFunc = item=>{
        Decimal canUsedCounter = new Decimal(0);
        foreach (SummaryColumn column in usefulSummaryColumns) {
          canUsedCounter += GetRecordFloatValue(item.SummaryRecord, column.SummaryColumnName);
        }
        Decimal unUsedCounter = new Decimal(0);
        foreach (SummaryColumn column in usefulSummaryColumns) {
          unUsedCounter += GetRecordFloatValue(item.SummaryRecord, String.Format("_{0}_",column.BufferColumnName));
        }
        return canUsedCounter - unUsedCounter;
      };
      //首先进行排序，以便于可用数量最小的先匹配，如果有数据行相等的，看是否满足它限制的最小的数量。
      matchedItems.Sort((left, right) => {
        Decimal leftValue = canUseCounterFunc(left);
        Decimal rightValue = canUseCounterFunc(right);
        return leftValue.CompareTo(rightValue);
      });
      List<ISummaryItem> matchedObjects = new List<ISummaryItem>();
      //汇总项可以使用的次数等于或大于详细记录的使用计数时，应进行是否满足记录限制规则的判断.
      List<SummaryColumn> checkSummaryColumns = new List<SummaryColumn>();
      // Only the leading run of columns with LimitSummaryValue set is checked; the first column
      // without it ends the run.
      foreach(SummaryColumn column in usefulSummaryColumns) {
        if(column.LimitSummaryValue == false) {
          break;
        }
        checkSummaryColumns.Add(column);
      }
      //判断指定匹配项是否符合记录审算的规则，如果不满足要调用其它的汇总项。因为是一个集约模式，为了避免分条，只有把需要使用的值使用完才能分条。
      if (checkSummaryColumns.Count > 0) { 
        Decimal[] ruleValues = new Decimal[checkSummaryColumns.Count];
        i = 0;
        foreach (SummaryColumn column in checkSummaryColumns) {
          ruleValues[i++] = GetRecordFloatValue(e.MatchRecord, column.BufferColumnName);
        }
        // For each checked column, items with no room left are marked for removal and the rooms
        // are summed. If any column's sum is below the row's value, every candidate is marked,
        // which leaves an empty list, and UpdateRecord then falls back to the batch routine.
        Decimal[] limitValues = new Decimal[checkSummaryColumns.Count];
        i = 0;
        foreach (SummaryColumn column in checkSummaryColumns) {
          foreach (var item in matchedItems) {
            Decimal summaryValue = GetRecordFloatValue(item.SummaryRecord, column.SummaryColumnName);
            Decimal bufferValue = GetRecordFloatValue(item.SummaryRecord, String.Format("_{0}_", column.BufferColumnName));
            Decimal remainValue = summaryValue - bufferValue;
            if (remainValue == 0) {
              matchedObjects.Add(item);
            }
            limitValues[i] += remainValue;
          }
          i++;
        }
        for (int j = 0; j < limitValues.Length; j++) {
          if (limitValues[j] < ruleValues[j]) {
            matchedObjects.Clear(); matchedObjects.AddRange(matchedItems);
            break;
          }
        }
      }
      //清理数据。
      foreach (var active in matchedObjects) {
        matchedItems.Remove(active);
      }
      e.MatchedSummaryItems.Clear();
      //如果列表只有一项。
      if (matchedItems.Count == 1) {
        e.MatchedSummaryItem = matchedItems[0];
      } else {
        e.MatchedSummaryItems.AddRange(matchedItems);
      }
    }
    /// <summary>
    /// 更新记录。
    /// </summary>
    public void UpdateRecord(IgnoreCaseHashtable record) {
      // Stamped once per row; split copies cloned from it later inherit it, which ties them to the
      // row.
      if (!record.ContainsKey("__UpdateID__")) {
        record["__UpdateID__"] = Guid.NewGuid();
      }
      Guid updateId = (Guid)record["__UpdateID__"];
      // summaryCount is the number of Summary columns; the split loop stops visiting items once
      // that many columns are fully placed.
      int summaryCount = 0;
      foreach (var column in this.summaryColumns) {
        if (column.SummaryType == SummaryType.Summary) {
          summaryCount++;
        }
      }
      //如果行在缓冲区中存在。
      if (this.bufferRecords.Contains(record)) {
        // uneditable becomes true when any typed summary column differs from its "_X_" snapshot.
        // For a split copy only Summary columns are compared, so its Group values are free to
        // differ.
        Boolean uneditable = false;
        //判断是否修改了影响分组的依据字段。如果修改了该字段，属于批量更新的，用首条记录保存的依据字段。
        foreach (SummaryColumn column in this.SummaryColumns) {
          if (record.ContainsKey("__SplitRecord__")) {
            if (column.SummaryType != SummaryType.Summary) {
              continue;
            }
          }
          if (column.SummaryType != default(SummaryType)) {
            String columnName = String.Format("_{0}_", column.BufferColumnName);
            if (!Object.Equals(record[columnName], record[column.BufferColumnName])) {
              uneditable = true; break;
            }
          }
        }
        // All buffered rows from the same update, including this one.
        List<IgnoreCaseHashtable> matchedItems = this.bufferRecords.FindAll(rec=>Object.Equals(rec["__UpdateID__"],updateId));
        //由于合并了分组数据，需验证分组数据是否合法，分组数据不应允许输入多个值。
        if (uneditable && matchedItems.Count > 0 && !record.ContainsKey("__SplitRecord__")) {
          // A changed ordinary row pushes its Group and Summary values to every sibling. Siblings
          // carrying __PackageID__ receive only columns whose buffer column, found
          // case-insensitively, allows CanBatchModifyInPackage. The siblings are then summarized
          // again together.
          foreach (IgnoreCaseHashtable item in matchedItems) {
            //遍历列。
            using (var enumerate = this.SummaryColumns.GetEnumerator()) {
              while(enumerate.MoveNext()) {
                SummaryColumn summaryColumn = enumerate.Current;
                if ((summaryColumn.SummaryType == SummaryType.Group || summaryColumn.SummaryType == SummaryType.Summary)) {
                  if (item.ContainsKey("__PackageID__")) {
                    BufferColumn bufferColumn = this.bufferColumns.Find(col => (String.Compare(
                    summaryColumn.BufferColumnName, col.ColumnName,
                    StringComparison.CurrentCultureIgnoreCase) == 0));
                    if (bufferColumn != null && bufferColumn.CanBatchModifyInPackage) {
                      item[summaryColumn.BufferColumnName] = record[summaryColumn.BufferColumnName];
                    }
                  } else {
                    item[summaryColumn.BufferColumnName] = record[summaryColumn.BufferColumnName];
                  }
                }
              }
            }
          }
          this.UpdateRecordSummarys(matchedItems.ToArray());
          return;
        }
        //如果修改了分组的依据字段，且分条数据的字段不包括分组的依据字段。在依据字段修改后，分条信息不进行更新。
        if(record.ContainsKey("__SplitRecord__") && !uneditable ) {
          //此时更新分条的源记录。
          IgnoreCaseHashtable sourceRecord = (IgnoreCaseHashtable)record["__SplitRecord__"];
          // A split copy whose amounts are unchanged passes its other buffer columns back to the
          // row it came from. It is then deleted together with its siblings, and the source row is
          // placed again as a new row.
          foreach(BufferColumn column in this.bufferColumns) {
            // Summary columns are left out so the source row keeps the total placed across its
            // copies.
            SummaryColumn summaryColumn = this.summaryColumns.Find(col => String.Equals(col.BufferColumnName, column.ColumnName, StringComparison.InvariantCultureIgnoreCase));
            if (summaryColumn == null || summaryColumn.SummaryType != SummaryType.Summary) {
              sourceRecord[column.ColumnName] = record[column.ColumnName];
            }
          }
          this.DeleteRecords(record);
          this.UpdateRecord(sourceRecord);
          return;
        }
        // Any other buffered case, including a split copy whose amounts changed, only raises a
        // Modify event; items are not touched.
        if (this.onBufferRecordChangedHandler != null) {
          this.onBufferRecordChangedHandler(this, new RecordArgs(RecordAction.Modify, record));
        }
        return;
      }
      FindSummaryItemArgs FindSummaryItemArgs = null;
      // The callback keeps the arguments so the candidates ranked by DescBestMatchItems stay
      // available; the returned item is not used. The arguments stay null when no item matches at
      // all.
      this.FindSummaryItem((List<ISummaryItem>)this.summarys, record, false, (sender, args) => {
        FindSummaryItemArgs = args;
        this.DescBestMatchItems(sender, args);
      });
      //假如没有找到匹配记录，使用完全匹配模式。
      if (FindSummaryItemArgs == null || FindSummaryItemArgs.MatchedSummaryItems.Count == 0 || FindSummaryItemArgs.MatchedSummaryItems.Count == 1) {
        // No match, or at most one candidate left after ranking, sends the row down the ordinary
        // path, which may create a new item.
        this.UpdateRecordSummarys(record);
        return;
      }
      // Subscribers get another chance to choose among the ranked candidates; otherwise the exact
      // fit or the candidate with the least room is used.
      if (FindSummaryItemArgs.MatchedSummaryItems.Count > 1 && this.onFindSummaryItemHandler != null) {
        this.onFindSummaryItemHandler(this, FindSummaryItemArgs);
      }
      //找到匹配的汇总项目。
      ISummaryItem findedItem = FindSummaryItemArgs.MatchedSummaryItem ?? FindSummaryItemArgs.MatchedSummaryItems[0];
      // hasEnoughValue is true when the row does not fit the chosen item on some Summary column,
      // for example limit 10, used 6, row 7 gives 10 < 13.
      Boolean hasEnoughValue = false;
      foreach (SummaryColumn column in this.summaryColumns) {
        if (column.SummaryType == SummaryType.Summary) {
          String bufferColumn = String.Format("_{0}_", column.BufferColumnName);
          Decimal summaryValue = GetRecordFloatValue(findedItem.SummaryRecord, column.SummaryColumnName);
          Decimal bufferValue = GetRecordFloatValue(findedItem.SummaryRecord, bufferColumn);
          Decimal recordValue = GetRecordFloatValue(record, column.BufferColumnName);
          if (summaryValue < recordValue + bufferValue) {
            hasEnoughValue = true; break;
          }
        }
      }
      //防止切分记录时再次进行切分。
      if (this.autoSplit && hasEnoughValue && !record.ContainsKey("__PackageID__")) {
        //将行拆分成不足和剩余两行，并且将风条状态为原状态拷贝出来，进行分别的行拷贝。
        IgnoreCaseHashtable copiedRow = new IgnoreCaseHashtable();
        // Split path, skipped when autoSplit is off or the row carries __PackageID__. The first
        // copy takes what fits in the chosen item, while the row's "__X__" holds the amount still
        // to place and "$$X$$" the amount placed so far. Example: limit 10, used 6, row 7 gives
        // need 4, so the copy gets 4, the item reaches 10, and 3 remains.
        copiedRow.CopyFrom(record);
        //防止后面进行切分时再次进行切分。
        //进行将该分条数据行与源数据的映射.在后面的行切分时，如果没有值切分没有成功等，消除此分条数据且还原。
        copiedRow["__SplitRecord__"] = record;
        List<IgnoreCaseHashtable> splitRecords = new List<IgnoreCaseHashtable>();
        //遍历分条数据，在下次修改时，删除时使用。
        record["__SplitDetails__"] = splitRecords;
        //记录满足的列数，如果满足值与计数，需提前退出计算。
        int cumulateNumbers = 0;
        foreach (SummaryColumn column in this.summaryColumns) {
          if (column.SummaryType != default(SummaryType)) {
            String columnName = String.Format("_{0}_", column.BufferColumnName);
            String oldColumnName = String.Format("__{0}__", column.BufferColumnName);
            if (column.SummaryType == SummaryType.Group) {
              copiedRow[columnName] = record[column.BufferColumnName];
            } else {
              String bufferCycloneColumn = String.Format("$${0}$$", column.BufferColumnName);
              if (!record.ContainsKey(bufferCycloneColumn)) {
                record[bufferCycloneColumn] = 0;
              }
              // The item's pending key is seeded with 0 if absent and is overwritten with the
              // previous running total when the item has room.
              if (!findedItem.SummaryRecord.ContainsKey(oldColumnName)) {
                findedItem.SummaryRecord[oldColumnName] = 0;
              }
              Decimal summaryValue = GetRecordFloatValue(findedItem.SummaryRecord, column.SummaryColumnName);
              Decimal bufferValue = GetRecordFloatValue(findedItem.SummaryRecord, columnName);
              Decimal recordValue = GetRecordFloatValue(record, column.BufferColumnName);
              // Until the item shows room, the whole amount counts as still to place.
              record[oldColumnName] = recordValue;
              Decimal needValue = summaryValue - bufferValue;
              //如果计算后的不满足记录值为0，由于计数小于列数，需继续，直到满值或计数满足时退出计算。
              if (needValue <= 0) {
                // This column adds nothing to the first copy; its full amount stays in the row's
                // "__X__" for the other candidates.
                cumulateNumbers++;
              } else {
                Decimal usefulValue = recordValue < needValue ? recordValue : needValue;
                findedItem.SummaryRecord[columnName] = bufferValue + usefulValue;
                findedItem.SummaryRecord[oldColumnName] = bufferValue;
                copiedRow[column.BufferColumnName] = usefulValue;
                copiedRow[columnName] = usefulValue;
                record[oldColumnName] = recordValue - usefulValue;
                record[bufferCycloneColumn] = usefulValue;
                if (!splitRecords.Contains(copiedRow)) {
                  splitRecords.Add(copiedRow);
                }
              }
            }
          }
        }
        //计算满足的数据。
        if (cumulateNumbers < summaryCount) {
          // The copy is kept only when at least one Summary column had room. It is then buffered,
          // attached and mapped to the chosen item, and MergeSummaryRecord sets the item's pending
          // totals to the new running ones.
          this.bufferRecords.Add(copiedRow);
          if (this.onBufferRecordChangedHandler != null) {
            this.onBufferRecordChangedHandler(this, new RecordArgs(RecordAction.Append, copiedRow));
          }
          //对于切分的记录映射到汇总项的直接子项中而非详细项。
          findedItem.DetailRecords.Add(copiedRow);
          summarys.SummaryMappings.Add(copiedRow, findedItem);
          this.MergeSummaryRecord(findedItem.SummaryRecord);
          if (this.onSummaryRecordChangedHandler != null) {
            this.onSummaryRecordChangedHandler(this, new SummaryArgs(SummaryAction.Modify, findedItem));
          }
        }
        //对于该项目中的所有分组依据字段相等的汇总项。先进行按使用的数量排序，再进行遍历。
        foreach (ISummaryItem item in FindSummaryItemArgs.MatchedSummaryItems) {
          //除了刚刚计算过的记录。
          if (!Object.Equals(item, findedItem)) {
            // The other candidates, in ascending order of room, each get a fresh copy, which is
            // put into the row's __SplitDetails__ whether or not it ends up used.
            Boolean usedValue = false;
            //回填切分的数据，消除切分数据与源数据的映射。
            copiedRow = new IgnoreCaseHashtable();
            copiedRow.CopyFrom(record);
            //防止后面进行切分时再次进行切分。
            //进行把分条数据与源数据的映射。
            copiedRow["__SplitRecord__"] = record;
            splitRecords.Add(copiedRow);
            //详细记录计数。
            int currentCumulateNumber = 0;
            foreach (SummaryColumn column in this.summaryColumns) {
              if (column.SummaryType != default(SummaryType)) {
                String columnName = String.Format("_{0}_", column.BufferColumnName);
                String oldColumnName = String.Format("__{0}__", column.BufferColumnName);
                if (column.SummaryType == SummaryType.Group) {
                  copiedRow[columnName] = record[column.BufferColumnName];
                } else {
                  String bufferCycloneColumn = String.Format("$${0}$$", column.BufferColumnName);
                  if (!record.ContainsKey(bufferCycloneColumn)) {
                    record[bufferCycloneColumn] = 0;
                  }
                  if (!item.SummaryRecord.ContainsKey(oldColumnName)) {
                    item.SummaryRecord[oldColumnName] = 0;
                  }
                  Decimal summaryValue = GetRecordFloatValue(item.SummaryRecord, column.SummaryColumnName);
                  Decimal bufferValue = GetRecordFloatValue(item.SummaryRecord, columnName);
                  // The amount still to place, left in the row's "__X__" by the previous item.
                  Decimal recordValue = GetRecordFloatValue(record, oldColumnName);
                  Decimal needValue = summaryValue - bufferValue;
                  //不存在可用值，退出计算。
                  if (needValue.CompareTo(0) <= 0) {
                    // An item with no room on a column ends this item's column loop, so later
                    // Summary columns get nothing from this item.
                    break;
                  }
                  //至少使用了一次审算值，设为使用过。
                  usedValue = true;
                  // Takes the smaller of the remaining room and the amount still to place.
                  // Continuing the example, 3 left and an item with limit 5, used 0, gives 3 and
                  // leaves 0.
                  Decimal usefulValue = summaryValue - bufferValue >= recordValue ? recordValue : summaryValue - bufferValue;
                  copiedRow[columnName] = usefulValue;
                  if (copiedRow.ContainsKey(oldColumnName)) {
                    copiedRow.Remove(oldColumnName);
                  }
                  copiedRow[column.BufferColumnName] = usefulValue;
                  copiedRow[oldColumnName] = usefulValue;
                  item.SummaryRecord[columnName] = bufferValue + usefulValue;
                  item.SummaryRecord[oldColumnName] = bufferValue;
                  record[oldColumnName] = recordValue - usefulValue;
                  // This adds only usefulValue, so the running sum holds just the amount this row
                  // placed in the items.
                  record[bufferCycloneColumn] = GetRecordFloatValue(record, bufferCycloneColumn) + usefulValue;
                  //查看审算值是否在切分过程中已满足或超过，计数器增加。
                  if (recordValue - usefulValue <= 0) {
                    currentCumulateNumber++;
                  }
                }
              }
            }
            //计算满足的数据。
            if (usedValue) {
              // Only copies that received some amount are buffered, attached and mapped.
              this.bufferRecords.Add(copiedRow);
              if (this.onBufferRecordChangedHandler != null) {
                this.onBufferRecordChangedHandler(this, new RecordArgs(RecordAction.Append, copiedRow));
              }
              item.DetailRecords.Add(copiedRow);
              summarys.SummaryMappings.Add(copiedRow, item);
              this.MergeSummaryRecord(item.SummaryRecord);
              if (this.onSummaryRecordChangedHandler != null) {
                this.onSummaryRecordChangedHandler(this, new SummaryArgs(SummaryAction.Modify, item));
              }
            }
            // Stops visiting items once every Summary column has been fully placed on this item.
            if (currentCumulateNumber >= summaryCount) {
              break;
            }
          }
        }
        //新的主数据行应当已满足了所有的需求，不应再从该数据行中进行切分。因此将下次的审算值保存起来，而后面清除待切分数据。
        foreach (SummaryColumn column in this.summaryColumns) {
          // The source row's amounts become the total placed, taken from "$$X$$", and its snapshot
          // matches. An amount that found no room is dropped: 4 + 3 gives 7, or 6 if the second
          // item had room for only 2. The working keys are then removed, and the source row itself
          // is not buffered here, only its copies.
          if (column.SummaryType == SummaryType.Summary) {
            String bufferCycloneColumn = String.Format("$${0}$$", column.BufferColumnName);
            String oldColumnName = String.Format("__{0}__", column.BufferColumnName);
            if (record.ContainsKey(bufferCycloneColumn)) {
              String columnName = String.Format("_{0}_", column.BufferColumnName);
              record[column.BufferColumnName] = record[columnName] = record[bufferCycloneColumn];
              record.Remove(bufferCycloneColumn);
            }
            if (record.ContainsKey(oldColumnName)) {
              record.Remove(oldColumnName);
            }
          }
        }
      } else {
        //将数据行的值计入匹配的汇总项。
        foreach (SummaryColumn column in this.summaryColumns) {
          // Without splitting, the whole row goes to the chosen item, beyond its limit when
          // autoSplit is off. Its snapshot is set, the item's running total grows by the row's
          // value, and the row is buffered and mapped.
          if (column.SummaryType != default(SummaryType)) {
            String columnName = String.Format("_{0}_", column.BufferColumnName);
            record[columnName] = record[column.BufferColumnName];
            if (column.SummaryType == SummaryType.Summary) {
              Decimal bufferValue = GetRecordFloatValue(findedItem.SummaryRecord, columnName);
              Decimal recordValue = GetRecordFloatValue(record, column.BufferColumnName);
              findedItem.SummaryRecord[columnName] = bufferValue + recordValue;
            }
          }
        }
        this.bufferRecords.Add(record);
        if (this.onBufferRecordChangedHandler != null) {
          this.onBufferRecordChangedHandler(this, new RecordArgs(RecordAction.Append, record));
        }
        //删除无用的垫片数据。
        if (record.ContainsKey("__SplitDetails__")) {
          // A row placed whole has no split copies left to track.
          record.Remove("__SplitDetails__");
        }
        findedItem.DetailRecords.Add(record);
        this.summarys.SummaryMappings.Add(record, findedItem);
        if (this.onSummaryRecordChangedHandler != null) {
          this.onSummaryRecordChangedHandler(this, new SummaryArgs(SummaryAction.Modify, findedItem));
        }
        foreach (var summaryColumn in this.summaryColumns) {
          if (summaryColumn.SummaryType == SummaryType.Summary) {
            String oldColumnName = String.Format("__{0}__", summaryColumn.BufferColumnName);
            String currentColumnName = String.Format("_{0}_", summaryColumn.BufferColumnName);
            // Keeps the pending total equal to the running one, as MergeSummaryRecord does.
            findedItem.SummaryRecord[oldColumnName] = findedItem.SummaryRecord[currentColumnName];
          }
        }
      }
    }
    #endregion

    #region Events
    /// <summary>
    /// 在回滚缓冲区记录前发生。
    /// </summary>
    public event EventHandler<RecordArgs> OnBufferRecordRejecting {
      // Synchronized locks the instance only while handlers are added or removed; the raise sites
      // read the backing field without that lock.
      [MethodImpl(MethodImplOptions.Synchronized)]
      add { this.onBufferRecordRejectingHandler += value; }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove { this.onBufferRecordRejectingHandler -= value; }
    }
    /// <summary>
    /// 在回滚缓冲区记录后发生。
    /// </summary>
    public event EventHandler<RecordArgs> OnBufferRecordRejected {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add { this.onBufferRecordRejectedHandler += value; }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove { this.onBufferRecordRejectedHandler -= value; }
    }
    /// <summary>
    /// 在缓冲区记录改变前发生。
    /// </summary>
    public event EventHandler<RecordArgs> OnBufferRecordChanging {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add { this.onBufferRecordChangingHandler += value; }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove { this.onBufferRecordChangingHandler -= value; }
    }
    /// <summary>
    /// 在缓冲区记录改变后发生。
    /// </summary>
    public event EventHandler<RecordArgs> OnBufferRecordChanged {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add { this.onBufferRecordChangedHandler += value; }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove { this.onBufferRecordChangedHandler -= value; }
    }
    /// <summary>
    /// 在创建空行时发生。
    /// </summary>
    public event EventHandler<RecordArgs> OnBufferRecordNewRow {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add { this.onBufferRecordNewRowHandler += value; }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove { this.onBufferRecordNewRowHandler -= value; }
    }
    /// <summary>
    /// 在验证记录时发生。
    /// </summary>
    public event EventHandler<RecordArgs> OnValidation {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add { this.onValidationHandler += value; }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove { this.onValidationHandler -= value; }
    }
    /// <summary>
    /// 在汇总项改变前发生。
    /// </summary>
    public event EventHandler<SummaryArgs> OnSummaryRecordChanging {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add { this.onSummaryRecordChangingHandler += value; }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove { this.onSummaryRecordChangingHandler -= value; }
    }
    /// <summary>
    /// 在汇总项改变后发生。
    /// </summary>
    public event EventHandler<SummaryArgs> OnSummaryRecordChanged {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add { this.onSummaryRecordChangedHandler += value; }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove { this.onSummaryRecordChangedHandler -= value; }
    }
    /// <summary>
    /// 在查找匹配的汇总项时发生。
    /// </summary>
    public event EventHandler<FindSummaryItemArgs> OnFindSummaryItem {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add { this.onFindSummaryItemHandler += value; }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove { this.onFindSummaryItemHandler -= value; }
    }
    #endregion

    /// <summary>
    /// This nested delegate hides System.Func inside the class, so the Func used in
    /// DescBestMatchItems refers to it.
    /// </summary>
    private delegate TResult Func<T, TResult>(T t);
  }
}
