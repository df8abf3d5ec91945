/*
 * Generates code strings for a record from configured rules. BuildRecord finds mapping ids in the
 * record's columns whose names start with two underscores. It loads each mapping, with its rule
 * and items, from the definitions database through GetMapping, keeps them in a per-instance cache,
 * and evaluates the mappings in ascending Order. Each mapping joins its items in rule order,
 * truncating and padding each piece to its configured length: constants come from fixed text or
 * the local clock, variables from record columns, and sequences from a counter command run inside
 * the caller's transaction. An optional random base-36 check code is appended, and the code is
 * written to the mapping's store column in both the returned table and the input record; Rule
 * holds a rule's id, names, raw row and ordered items.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text;
using Furious;
using Furious.Common;
using Furious.Cryptography;
using Furious.Data;

namespace Selvirio.Business.CodeRule
{
    /// <summary>
    /// 规则计算器
    /// </summary>
    public partial class Calculator
    {
        /// <summary>
        /// 声明规则计算器使用的数据库访问协议 
        /// </summary>
        /// <param name="selvirioDb">个人文件夹数据库</param>
        /// <param name="instanceDb">样本数据库</param>
        public Calculator(ISingleDbAccess selvirioDb, ISingleDbAccess instanceDb)
        {
            // Both databases are kept for the lifetime of the calculator; selvirioDb holds the rule
            // and mapping definitions, instanceDb runs the sequence counter command.
            this.selvirioDb = selvirioDb;
            this.instanceDb = instanceDb;
            // init
            rand.Next();
        }
    
        /// <summary>
        /// Also read outside any caller transaction: GetMapping(Guid) opens its own connection
        /// here, and BuildRecord reads the sequence script text directly.
        /// </summary>
        private readonly ISingleDbAccess selvirioDb;
        /// <summary>
        /// Only used with the transaction passed into BuildRecord, so sequence numbers are drawn
        /// within the caller's unit of work.
        /// </summary>
        private readonly ISingleDbAccess instanceDb;

        /// <summary>
        /// Both helpers are used only in GetSequenceValue, to turn the unique-column bytes into a
        /// hex digest string.
        /// </summary>
        private readonly BasicFormatter formatter = new BasicFormatter();
        private readonly Md5Cryptography md5 = new Md5Cryptography();

        /// <summary>
        /// 创建规则项目组
        /// </summary>
        /// <param name="rule">规则</param>
        /// <param name="ruleEntrys">规则条目</param>
        private static void CreateRuleItems(Rule rule, IEnumerable<IgnoreCaseHashtable> ruleEntrys)
        {
            // Orders start at 1 and count only created items, so an entry with an unrecognised
            // FItemType is skipped without using a number; the entries arrive sorted by FOrder
            // from GetMapping.
            var itemOrder = 0;    // 项目顺序
            RuleItem item;
            foreach (var record in ruleEntrys)
            {
                // Reset on each pass so that an unmatched type cannot add the previous iteration's
                // item a second time.
                item = null;
                var itemType = Convert.ToInt32(record["FItemType"]);
                switch ((RuleType)itemType)
                {
                    #region 常量
                    // 常量
                    case RuleType.Constant:
                        // FConstValue becomes Prefix, which GetConstantValue uses only for the
                        // prefix kind.
                        var constantExtendedType = (ConstantExtend)Convert.ToInt32(record["FExtendedType"]);
                        // An empty FFillChar falls back to a space; otherwise only its first
                        // character is kept, so "0#" gives '0'.
                        item = new ConstantRuleItem(rule, constantExtendedType, (Guid)record["FRowID"])
                        {
                            ChsName = record["FChsName"].ToString(),
                            ChtName = record["FChtName"].ToString(),
                            EnName = record["FEnName"].ToString(),
                            Align = (AlignType)Convert.ToInt32(record["FAlginType"]),
                            FormatString = record["FFormatString"].ToString(),
                            Length = Convert.ToInt32(record["FLength"]),
                            Prefix = record["FConstValue"].ToString(),
                            FillChar = record["FFillChar"].ToString().Length < 1 ? ' ' : record["FFillChar"].ToString()[0]
                        };
                        break;
                    #endregion

                    #region 序列
                    // 序列
                    case RuleType.Sequence:
                        // Sequence items get no FormatString or Prefix, because their text comes
                        // from the counter command and the mapping's number base.
                        var sequenceExtendedType = (SequenceExtend)Convert.ToInt32(record["FExtendedType"]);
                        item = new SequenceRuleItem(rule, sequenceExtendedType, (Guid)record["FRowID"])
                        {
                            ChsName = record["FChsName"].ToString(),
                            ChtName = record["FChtName"].ToString(),
                            EnName = record["FEnName"].ToString(),
                            Align = (AlignType)Convert.ToInt32(record["FAlginType"]),
                            Length = Convert.ToInt32(record["FLength"]),
                            FillChar = record["FFillChar"].ToString().Length < 1 ? ' ' : record["FFillChar"].ToString()[0]
                        };
                        break;
                    #endregion

                    #region 变量
                    // 变量
                    case RuleType.Variable:
                        // Variable items have no extended type; their value is read from the
                        // record column that the mapping entry names.
                        item = new VariableRuleItem(rule, (Guid)record["FRowID"])
                        {
                            ChsName = record["FChsName"].ToString(),
                            ChtName = record["FChtName"].ToString(),
                            EnName = record["FEnName"].ToString(),
                            Align = (AlignType)Convert.ToInt32(record["FAlginType"]),
                            FormatString = record["FFormatString"].ToString(),
                            Length = Convert.ToInt32(record["FLength"]),
                            FillChar = record["FFillChar"].ToString().Length < 1 ? ' ' : record["FFillChar"].ToString()[0]
                        };
                        break;
                    #endregion
                }
                if (item != null)
                {
                    // Pre-increment makes the first kept item Order 1; mapping-entry sorting and
                    // BuildRecord's concatenation both follow this number.
                    item.Order = ++itemOrder;
                    rule.Entrys.Add(item);
                }
            }
        }

        /// <summary>
        /// 创建映射条目组
        /// </summary>
        /// <param name="mapping">映射</param>
        /// <param name="mappingEntrys">映射条目</param>
        private static void CreateMappingItems(Mapping mapping, IEnumerable<IgnoreCaseHashtable> mappingEntrys)
        {
            // Mapping entries refer to rule items by id, so CreateRuleItems must have filled
            // rule.Entrys before this runs.
            var rule = mapping.Rule;
            foreach (var record in mappingEntrys)
            {
                var itemRuleId = (Guid)record["FRuleEntryID"];
                var id = (Guid)record["FRowID"];
                RuleItem ruleItem = null;
                // The search has no break, so if several rule items shared an id the last would be
                // used; an entry whose rule item is not found adds nothing.
                foreach (var item in rule.Entrys)
                {
                    if (Equals(item.Id, itemRuleId))
                    {
                        ruleItem = item;
                    }
                }
                if (ruleItem != null)
                {
                    MappingItem item = null;
                    // 常量
                    if (ruleItem is ConstantRuleItem)
                    {
                        item = new ConstantMappingItem(id, mapping, ruleItem);
                    }
                    // 序列
                    else if (ruleItem is SequenceRuleItem)
                    {
                        // A DBNull base defaults to decimal; otherwise the stored value is unboxed
                        // straight into the enum.
                        var sequenceBinaryType = record["FSequenceBinaryType"] == DBNull.Value ? SequenceBinaryTypeExtend.BinaryType10 : (SequenceBinaryTypeExtend)record["FSequenceBinaryType"];
                        item = new SequenceMappingItem(id, mapping, ruleItem) { BinaryType = sequenceBinaryType };
                        // FUniqueColumns is a comma list with empty pieces dropped, so "A,,B,"
                        // yields A and B, and an empty string yields no columns, which
                        // GetSequenceValue replaces with a fixed key.
                        var uniqueColumns = record["FUniqueColumns"].ToString().Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries);
                        ((SequenceMappingItem)item).UniqueColumns.AddRange(uniqueColumns);
                    }
                    // 变量
                    else if (ruleItem is VariableRuleItem)
                    {
                        // SourceColumn names the record column that GetVariableValue reads.
                        item = new VariableMappingItem(id, mapping, ruleItem) { SourceColumn = record["FMappingColumn"].ToString() };
                    }
                    if (item != null)
                    {
                        mapping.Entrys.Add(item);
                    }
                    // The list is re-sorted after each entry so it stays in ascending rule-item
                    // Order, which is the order BuildRecord joins pieces in; equal orders compare
                    // as 0, and List.Sort does not keep their input order.
                    mapping.Entrys.Sort((x, y) => x.RuleItem.Order != y.RuleItem.Order ? x.RuleItem.Order > y.RuleItem.Order ? 1 : -1 : 0);
                }
            }
        }

        /// <summary>
        /// 获取映射信息, 根据映射ID2
        /// </summary>
        /// <param name="mappingId">映射ID</param>
        /// <returns>得到的映射类型</returns>
        public Mapping GetMapping(Guid mappingId)
        {
            // Uses its own connection and a read-uncommitted transaction that is disposed on
            // return; only selects run inside it.
            using (var selvirioConn = selvirioDb.CreateConnection())
            using (var selvirioTrans = selvirioConn.BeginTransaction(System.Data.IsolationLevel.ReadUncommitted))
            {
                return GetMapping(selvirioTrans, mappingId);
            }
        }

        /// <summary>
        /// 获取映射信息, 根据映射ID
        /// </summary>
        /// <param name="selvirioTrans">个人文件夹数据库事务</param>
        /// <param name="mappingId">映射ID</param>
        /// <returns>得到的映射类型</returns>
        public Mapping GetMapping(DbTransaction selvirioTrans, Guid mappingId)
        {
            // 获取映射信息
            var mappingRecord = selvirioDb.ExecuteDbRecord(selvirioTrans, "Select * From T_Code_Rule_Mapping Where FRowID = '{0}'", mappingId);
            // 获取规则信息
            var ruleRecord = selvirioDb.ExecuteDbRecord(selvirioTrans, "Select * From T_Code_Rule Where FRowID = '{0}'", mappingRecord["FRuleID"]);
            // 获取规则条目
            var ruleEntrys = selvirioDb.ExecuteDbRecords(selvirioTrans, "Select * From T_Code_RuleEntry Where FRuleID = '{0}' Order by FOrder", ruleRecord["FRowID"]);
            // 获取映射条目
            var mappingEntrys = selvirioDb.ExecuteDbRecords(selvirioTrans, "Select * From T_Code_Rule_MappingEntry Where FMappingID = '{0}'", mappingRecord["FRowID"]);
            // 初始化规则信息
            var rule = new Rule((Guid)ruleRecord["FRowID"], ruleRecord["FChsName"].ToString(), ruleRecord["FChtName"].ToString(), ruleRecord["FEnName"].ToString());
            // Every column of the rule row is copied into Properties, so extra rule columns stay
            // reachable without new fields.
            rule.Properties.CopyFrom(ruleRecord);
            // A null FIsAppendCheckCode or FIsDefaultUse reads as false, while FCodeInstanceID and
            // FOrder must be non-null or the cast and conversion throw.
            var mapping = new Mapping((Guid)mappingRecord["FRowID"], (Guid)mappingRecord["FCodeInstanceID"], Convert.ToInt32(mappingRecord["FOrder"]), rule)
                              {
                                  StoreColumn = mappingRecord["FStoreColumn"].ToString(),
                                  AppendCheckCode = mappingRecord["FIsAppendCheckCode"] != DBNull.Value && (bool)mappingRecord["FIsAppendCheckCode"],
                                  IsDefaultUse = mappingRecord["FIsDefaultUse"] != DBNull.Value && (bool)mappingRecord["FIsDefaultUse"]
                              };
            // FCheckCodeLength is read only when a check code is wanted, so it may be null
            // otherwise; a value of 0 turns the check code off in BuildRecord.
            mapping.CheckCodeLength = mapping.AppendCheckCode ? Convert.ToInt32(mappingRecord["FCheckCodeLength"]) : 0;
            // 创建规则项目组.
            CreateRuleItems(rule, ruleEntrys);
            // 创建映射条目组.
            CreateMappingItems(mapping, mappingEntrys);
            // 返回
            return mapping;
        }

        /// <summary>
        /// 进制转换函数
        /// </summary>
        /// <param name="value">10进制</param>
        /// <param name="binary">目标进制路数, 只支持16进制和36进制</param>
        /// <returns></returns>
        private static string HexBinaryConvert(long value, int binary)
        {
            var rest = value;
            var result = string.Empty;
            // Repeated division yields the least significant digit first, and each digit is
            // prepended: 100 in base 36 gives 100 % 36 = 28 → 'S', then rest 2 → "2S". A value of
            // 0 returns an empty string.
            while (rest != 0)
            {
                var mod = rest % binary;
                if (mod <= 9)
                {
                    result = mod + result;
                }
                else
                {
                    // Digit values above 9 map to letters starting at 'A' (char 65), so base 36
                    // uses 0–9 and then A–Z.
                    result = (char)(65 + mod - 10) + result;
                }
                rest = rest / binary;
            }
            return result;
        }

        /// <summary>
        /// 获取常量规则的值
        /// </summary>
        /// <param name="item">规则</param>
        /// <returns>规则项的当前值</returns>
        private static string GetConstantValue(ConstantMappingItem item)
        {
            object value;
            // Day, month and year are ints from the local clock, so without a format string day 5
            // renders as "5" and not "05"; the full-date kind passes a DateTime so that a format
            // such as {0:yyyyMMdd} can shape it.
            switch (item.RuleItem.Extend)
            {
                // 常量天
                case ConstantExtend.ConstantDay:
                    value = DateTime.Now.Day;
                    break;
                // 常量年月日
                case ConstantExtend.ConstantFullDate:
                    value = DateTime.Now;
                    break;
                // 常量月
                case ConstantExtend.ConstantMonth:
                    value = DateTime.Now.Month;
                    break;
                // 常量前缀
                case ConstantExtend.ConstantPrefix:
                    value = item.RuleItem.Prefix;
                    break;
                // 常量年
                case ConstantExtend.ConstantYear:
                    value = DateTime.Now.Year;
                    break;
                // Any other kind yields an empty value, which BuildRecord still pads to Length
                // when a length is set.
                default:
                    value = string.Empty;
                    break;
            }
            // 计算值
            if (!string.IsNullOrEmpty(item.RuleItem.FormatString))
            {
                // FormatString is a composite format that receives the value as {0}; a malformed
                // format throws FormatException.
                return string.Format(item.RuleItem.FormatString, value);
            }
            // Without a format, a DateTime value renders in the current culture's default form.
            return value.ToString();
        }

        /// <summary>
        /// 获取变量规则的值
        /// </summary>
        /// <param name="record">当前值组</param>
        /// <param name="item">规则</param>
        /// <returns>规则项的当前值</returns>
        private static string GetVariableValue(IgnoreCaseHashtable record, VariableMappingItem item)
        {
            // 计算值
            if (!string.IsNullOrEmpty(item.RuleItem.FormatString))
            {
                // With a format string, a null column value formats as empty text and no error is
                // raised; the null check below applies only when there is no format.
                return string.Format(item.RuleItem.FormatString, record[item.SourceColumn]);
            }
            // 当值为空时
            if (record[item.SourceColumn] == null)
            {
                // Only a real null gets here; a DBNull value passes the check and returns as an
                // empty string.
                throw new Exception(string.Format(Properties.Resources.Calculator_GetVariableValue_NoFieldValue, item.SourceColumn));
            }
            return record[item.SourceColumn].ToString();
        }

        private static T ConvertTo<T>(object value)
        {
            // This is a plain unboxing cast, so the boxed value must be exactly T, and the caller
            // checks the runtime type before each use.
            return (T)value;
        }

        /// <summary>
        /// 获取序列规则的值
        /// </summary>
        /// <param name="trans">适合的样本库事务</param>
        /// <param name="commandText">当前执行的存储过程</param>
        /// <param name="record">记录</param>
        /// <param name="item">规则</param>
        /// <returns>规则项的当前值</returns>
        private string GetSequenceValue(DbTransaction trans, string commandText, IgnoreCaseHashtable record, SequenceMappingItem item)
        {
            var ruleId = item.RuleItem.Rule.Id;
            string uniqueFields = string.Empty;
            // The bytes of each non-null unique column value are joined in UniqueColumns order and
            // hashed, so records with equal key values send the same unique value to the counter
            // command.
            var uniqueValues = new List<byte>();
            foreach (var col in item.UniqueColumns)
            {
                uniqueFields += uniqueFields == string.Empty ? col : string.Format("{0},{1}", uniqueFields, col);
                // Null and DBNull values add no bytes, and neither do types missing from the list
                // below, such as decimal; such columns do not change the digest.
                if (record[col] != null && record[col] != DBNull.Value)
                {
                    // CHECK STRING TYPE
                    var type = record[col].GetType();
                    var value = record[col];
                    if (type == typeof(string))
                    {
                        // Strings use UTF-8 bytes, numeric, char and bool values use BitConverter
                        // in machine byte order, Guids use ToByteArray, and DateTimes use their
                        // Ticks.
                        uniqueValues.AddRange(Encoding.UTF8.GetBytes(value.ToString()));
                    }

                    else if (type == typeof(double))
                    {
                        uniqueValues.AddRange(BitConverter.GetBytes(ConvertTo<double>(value)));
                    }

                    else if (type == typeof(float))
                    {
                        uniqueValues.AddRange(BitConverter.GetBytes(ConvertTo<float>(value)));
                    }

                    else if (type == typeof(ulong))
                    {
                        uniqueValues.AddRange(BitConverter.GetBytes(ConvertTo<ulong>(value)));
                    }
                    else if (type == typeof(uint))
                    {
                        uniqueValues.AddRange(BitConverter.GetBytes(ConvertTo<uint>(value)));
                    }
                    else if (type == typeof(ushort))
                    {
                        uniqueValues.AddRange(BitConverter.GetBytes(ConvertTo<ushort>(value)));
                    }
                    else if (type == typeof(long))
                    {
                        uniqueValues.AddRange(BitConverter.GetBytes(ConvertTo<long>(value)));
                    }
                    else if (type == typeof(int))
                    {
                        uniqueValues.AddRange(BitConverter.GetBytes(ConvertTo<int>(value)));
                    }
                    else if (type == typeof(short))
                    {
                        uniqueValues.AddRange(BitConverter.GetBytes(ConvertTo<short>(value)));
                    }
                    else if (type == typeof(char))
                    {
                        uniqueValues.AddRange(BitConverter.GetBytes(ConvertTo<char>(value)));
                    }
                    else if (type == typeof(bool))
                    {
                        uniqueValues.AddRange(BitConverter.GetBytes(ConvertTo<bool>(value)));
                    }
                    else if (type == typeof(Guid))
                    {
                        uniqueValues.AddRange(ConvertTo<Guid>(value).ToByteArray());
                    }
                    else if (type == typeof(DateTime))
                    {
                        uniqueValues.AddRange(BitConverter.GetBytes(ConvertTo<DateTime>(value).Ticks));
                    }
                }
            }
            var uniqueValue = md5.ByteArrayToHexString(md5.ComputeHash(formatter.ToBytes(uniqueValues.ToArray())));
            // If columns are configured but every value is null, uniqueFields is still non-empty
            // and the digest of no bytes is sent.
            if (uniqueFields == string.Empty)
            {
                // With no unique columns, both the field list and the value become the same fixed
                // key, so such records differ in their parameters only by rule id, extend type and
                // extend value.
                uniqueValue = uniqueFields = "SUFAPP";
            }
            // A single clock read keeps the date parts consistent: day gives eight digits of year,
            // month and day, month gives six, year gives four, and the sequence kind sends a fixed
            // word; any other kind sends an empty string.
            var now = DateTime.Now;
            string extendValue = string.Empty;
            switch (item.RuleItem.Extend)
            {
                // 序列日期
                case SequenceExtend.SequenceDay:
                    extendValue = now.ToString("yyyyMMdd"); break;
                // 序列月
                case SequenceExtend.SequenceMonth:
                    extendValue = now.ToString("yyyyMM"); break;
                // 序列年
                case SequenceExtend.SequenceYear:
                    extendValue = now.ToString("yyyy"); break;
                // 序列号
                case SequenceExtend.SequenceSequence:
                    extendValue = "Sequence"; break;
            }
            // These parameter names must match those used by the script text that BuildRecord
            // loads.
            IgnoreCaseHashtable instanceHashtable = new IgnoreCaseHashtable();
            instanceHashtable["@RuleId"] = ruleId;
            instanceHashtable["@UniqueField"] = uniqueFields;
            instanceHashtable["@UniqueValue"] = uniqueValue;
            instanceHashtable["@ExtendType"] = (int)item.RuleItem.Extend;
            instanceHashtable["@ExtendValue"] = extendValue;
            // 样本数据库访问采用规则2
            var sequence = (int)instanceDb.ExecuteScalar(trans, commandText, instanceHashtable);
            // The counter is rendered in the mapping's base, so 255 gives "255", "FF" in base 16
            // or "73" in base 36; an unknown base falls back to decimal.
            switch (item.BinaryType)
            {
                // 进制10
                case SequenceBinaryTypeExtend.BinaryType10:
                    return sequence.ToString();
                // 进制16
                case SequenceBinaryTypeExtend.BinaryType16:
                    // A counter of 0 gives an empty string here, which BuildRecord pads to the
                    // item length when a length is set.
                    return HexBinaryConvert(sequence, 16);
                // 进制36
                case SequenceBinaryTypeExtend.BinaryType36:
                    return HexBinaryConvert(sequence, 36);
                // 进制10
                default:
                    return sequence.ToString();
            }
        }

        /// <summary>
        /// Loaded mappings are kept by id for the instance's lifetime; entries are only ever added,
        /// so changed definitions are not seen by an existing calculator.
        /// </summary>
        private readonly Dictionary<Guid, Mapping> mappings = new Dictionary<Guid, Mapping>();

        /// <summary>
        /// Shared by every BuildRecord call on this instance to draw check codes.
        /// </summary>
        private readonly Random rand = new Random();

        /// <summary>
        /// 创建基于规则的记录
        /// </summary>
        /// <param name="trans">适配的样本库事务对象</param>
        /// <param name="tableName">被影响的表名</param>
        /// <param name="record">被影响行记忆集合</param>
        public IgnoreCaseHashtable BuildRecord(DbTransaction trans, string tableName, IgnoreCaseHashtable record)
        {
            // An empty record returns null rather than an empty table, and so does a record
            // without mapping columns.
            if (record.Count <= 0)
            {
                return null;
            }
            // 获取记录中的映射集合，映射被当前条码元素集使用, 映射是基于开头为__的不为空guid值类型的列名
            var tmps = new List<Guid>();
            foreach (var item in record)
            {
                // Columns with a leading double underscore carry mapping ids; their values must be
                // non-null Guids or the Equals call or the cast throws, and Guid.Empty means no
                // mapping.
                if (item.Key.StartsWith("__") && !item.Value.Equals(Guid.Empty))
                {
                    tmps.Add((Guid)item.Value);
                }
            }
            if (tmps.Count <= 0)
            {
                return null;
            }
            // 映射classes不存在的映射信息， 
            foreach (var item in tmps)
            {
                // Only mappings not yet cached are loaded, each through GetMapping's own
                // connection rather than trans.
                if (!mappings.ContainsKey(item))
                {
                    var mapping = GetMapping(item);
                    if (mapping != null)
                    {
                        mappings.Add(item, mapping);
                    }
                }
            }
            // 填充映射进入映射集合
            var mappingList = new List<Mapping>();
            // Ids stay in column order here and may repeat, so a repeated id is built twice and
            // the later value overwrites the earlier one.
            foreach (var item in tmps)
            {
                if (mappings.ContainsKey(item))
                {
                    mappingList.Add(mappings[item]);
                }
            }
            // 排序映射集合
            mappingList.Sort((x, y) => x.Order != y.Order ? x.Order > y.Order ? 1 : -1 : 0);
            // 创建映射结果
            var result = new IgnoreCaseHashtable();
            // The counter command text is read on every call, outside trans, and is handed to each
            // sequence item.
            var sequenceSp = selvirioDb.ExecuteScalar("Select FScript From T_Sql_Script Where FKey='BarcodeService_GetBarcodeSequence'");  // 获取存存储过程
            // 以记录进制计算映射集合
            foreach (var mapping in mappingList)
            {
                // Each mapping builds its code from scratch, appending pieces in the entries' rule
                // order.
                var tmp = new StringBuilder();
                foreach (var item in mapping.Entrys)
                {
                    string value;
                    // 常量赋值
                    if (item is ConstantMappingItem)
                    {
                        value = GetConstantValue((ConstantMappingItem)item);

                    }
                    // 变量赋值
                    else if (item is VariableMappingItem)
                    {
                        value = GetVariableValue(record, (VariableMappingItem)item);
                    }
                    // 序列赋值
                    else
                    {
                        // Anything that is neither a constant nor a variable is treated as a
                        // sequence item; CreateMappingItems only creates these three kinds.
                        value = GetSequenceValue(trans, sequenceSp.ToString(), record, (SequenceMappingItem)item);
                    }
                    // 截断多余长度
                    if (item.RuleItem.Length > 0 && value.Length > item.RuleItem.Length)
                    {
                        // A Length of 0 leaves the value as it is; left alignment keeps the head
                        // and any other alignment keeps the tail, so Length 4 turns "123456" into
                        // "1234" or "3456".
                        value = item.RuleItem.Align == AlignType.Left ? value.Substring(0, item.RuleItem.Length) : value.Substring(value.Length - item.RuleItem.Length, item.RuleItem.Length);
                    }
                    // 以填充字符补足长度
                    if (item.RuleItem.Length > 0 && value.Length < item.RuleItem.Length)
                    {
                        // Left alignment pads on the right and any other alignment pads on the
                        // left, so Length 6 with fill '0' turns "12" into "120000" or "000012".
                        value = item.RuleItem.Align == AlignType.Left ? value.PadRight(item.RuleItem.Length, item.RuleItem.FillChar) : value.PadLeft(item.RuleItem.Length, item.RuleItem.FillChar);
                    }

                    tmp.Append(value);
                }
                // 在字符串组合后加入检验码
                if (mapping.AppendCheckCode && mapping.CheckCodeLength > 0)
                {
                    // The range is 36^length capped at int.MaxValue: length 2 gives 0–1295, shown
                    // up to "ZZ", and from length 6 the cap applies. A draw of 0 converts to empty
                    // text and pads to all '0's, and the code is random rather than derived from
                    // the content.
                    var randomSeed = (int)Math.Min(Math.Pow(36, mapping.CheckCodeLength), int.MaxValue);
                    var randomString = HexBinaryConvert(Convert.ToInt32(rand.Next(randomSeed)), 36);
                    tmp.Append(randomString.PadLeft(mapping.CheckCodeLength, '0'));
                }
                // 赋值
                result[mapping.StoreColumn] = record[mapping.StoreColumn] = tmp.ToString();
            }
            // Keys are the store columns of the mappings that were built; ids whose mapping could
            // not be loaded add nothing.
            return result;
        }
    }

    /// <summary>
    /// 规则
    /// </summary>
    [System.Serializable]
    public class Rule
    {
        #region 中/英文名称
        /// <summary>
        /// 简体中文名
        /// </summary>
        public string ChsName { get; internal set; }

        /// <summary>
        /// 繁体中文名
        /// </summary>
        public string ChtName { get; internal set; }

        /// <summary>
        /// 英文名
        /// </summary>
        public string EnName { get; internal set; }
        #endregion

        public Guid Id { get; internal set; }

        /// <summary>
        /// Filled by CreateRuleItems in FOrder sequence and exposed as a mutable list.
        /// </summary>
        private readonly List<RuleItem> entrys = new List<RuleItem>();

        /// <summary>
        /// 项目集合
        /// </summary>
        public List<RuleItem> Entrys
        {
            get { return entrys; }
        }

        /// <summary>
        /// Holds every column of the rule row, copied in by GetMapping.
        /// </summary>
        private IgnoreCaseHashtable properties = new IgnoreCaseHashtable();
        /// <summary>
        /// 属性集合
        /// </summary>
        public IgnoreCaseHashtable Properties
        {
            get { return properties; }
        }

        /// <summary>
        /// 创建规则
        /// </summary>
        /// <param name="id">规则ID</param>
        /// <param name="chsName">规则简体名称</param>
        /// <param name="chtName">规则繁体名称</param>
        /// <param name="enName">规则英文名</param>
        public Rule(Guid id, string chsName, string chtName, string enName)
        {
            Id = id;
            ChsName = chsName;
            ChtName = chtName;
            EnName = enName;
        }

        /// <summary>
        /// Leaves Id as Guid.Empty and all names null.
        /// </summary>
        public Rule()
        {
        }
    }
}
