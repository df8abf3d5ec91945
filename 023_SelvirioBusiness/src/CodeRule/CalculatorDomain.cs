/*
 * Generates codes for records from code rule mappings stored in a tenant configuration database,
 * and keeps the sequence counters in that same database. BuildBarcode takes a mapping from the
 * instance's mappings cache, or loads it once through GetDomainMapping, then joins one value per
 * mapping entry. Constant and variable entries come from helper methods, and sequence entries come
 * from GetDomainSequenceValue, which builds a counter key and draws the next number from
 * GetDomainSequence. Each value is cut or padded to its rule item's length, and a random check
 * code may be appended. Incoming Selvirio hashtables are copied into Furious hashtables before the
 * rule logic reads them.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Text;
using Selvirio.Data;

namespace Selvirio.Business.CodeRule
{
    /// <summary>
    /// 租户配置库上的规则计算: 规则与映射取自同一个库, 序列计数也存于该库.
    /// </summary>
    public partial class Calculator
    {
        /// <summary>
        /// Tenant configuration database: the source of mappings and rule entries, and the home of
        /// the T_Code_Sequence counters.
        /// </summary>
        private readonly ISingleDbAccess domainDb;

        /// <summary>
        /// 声明使用租户配置库的规则计算器
        /// </summary>
        /// <param name="domainDb">租户配置数据库</param>
        public Calculator(ISingleDbAccess domainDb)
        {
            this.domainDb = domainDb;
            rand.Next();
        }

        /// <summary>
        /// Copies every entry into a new Furious hashtable; a null record gives an empty one, so
        /// later lookups still have a table to read.
        /// </summary>
        private static Furious.Common.IgnoreCaseHashtable ToRecord(Selvirio.Common.IgnoreCaseHashtable record)
        {
            var result = new Furious.Common.IgnoreCaseHashtable();
            if (record != null)
            {
                result.CopyFrom(record);
            }
            return result;
        }

        private static List<Furious.Common.IgnoreCaseHashtable> ToRecords(IEnumerable<Selvirio.Common.IgnoreCaseHashtable> records)
        {
            var result = new List<Furious.Common.IgnoreCaseHashtable>();
            foreach (var record in records)
            {
                result.Add(ToRecord(record));
            }
            return result;
        }

        /// <summary>
        /// 从租户配置库读取映射
        /// </summary>
        private Mapping GetDomainMapping(DbTransaction trans, Guid mappingId)
        {
            // No mapping row means an unknown id: null is returned, and BuildBarcode turns that
            // into an exception.
            var mappingRecord = domainDb.ExecuteDbRecord(trans, "Select * From T_Code_Rule_Mapping Where FRowID = @FRowID", new Selvirio.Common.IgnoreCaseHashtable { { "@FRowID", mappingId } });
            if (mappingRecord == null)
            {
                return null;
            }
            var ruleRecord = domainDb.ExecuteDbRecord(trans, "Select * From T_Code_Rule Where FRowID = @FRowID", new Selvirio.Common.IgnoreCaseHashtable { { "@FRowID", mappingRecord["FRuleID"] } });
            // Rule entries are read in FOrder order, which fixes the order of the rule items built
            // from them.
            var ruleEntrys = domainDb.ExecuteDbRecords(trans, "Select * From T_Code_RuleEntry Where FRuleID = @FRuleID Order by FOrder", new Selvirio.Common.IgnoreCaseHashtable { { "@FRuleID", ruleRecord["FRowID"] } });
            var mappingEntrys = domainDb.ExecuteDbRecords(trans, "Select * From T_Code_Rule_MappingEntry Where FMappingID = @FMappingID", new Selvirio.Common.IgnoreCaseHashtable { { "@FMappingID", mappingRecord["FRowID"] } });
            var rule = new Rule((Guid)ruleRecord["FRowID"], ruleRecord["FChsName"].ToString(), ruleRecord["FChtName"].ToString(), ruleRecord["FEnName"].ToString());
            rule.Properties.CopyFrom(ruleRecord);
            // A non-Guid FCodeInstanceID, such as DBNull, becomes Guid.Empty, and both flags read
            // DBNull as false.
            var mapping = new Mapping((Guid)mappingRecord["FRowID"], mappingRecord["FCodeInstanceID"] is Guid ? (Guid)mappingRecord["FCodeInstanceID"] : Guid.Empty, Convert.ToInt32(mappingRecord["FOrder"]), rule)
                              {
                                  StoreColumn = mappingRecord["FStoreColumn"].ToString(),
                                  AppendCheckCode = mappingRecord["FIsAppendCheckCode"] != DBNull.Value && Convert.ToBoolean(mappingRecord["FIsAppendCheckCode"]),
                                  IsDefaultUse = mappingRecord["FIsDefaultUse"] != DBNull.Value && Convert.ToBoolean(mappingRecord["FIsDefaultUse"])
                              };
            // FCheckCodeLength is read only when a check code is appended; otherwise the length
            // stays 0.
            mapping.CheckCodeLength = mapping.AppendCheckCode ? Convert.ToInt32(mappingRecord["FCheckCodeLength"]) : 0;
            CreateRuleItems(rule, ToRecords(ruleEntrys));
            CreateMappingItems(mapping, ToRecords(mappingEntrys));
            return mapping;
        }

        /// <summary>
        /// 按映射为记录生成编码
        /// </summary>
        /// <param name="trans">租户配置库事务</param>
        /// <param name="mappingId">编码规则映射ID</param>
        /// <param name="record">记录</param>
        public string BuildBarcode(DbTransaction trans, Guid mappingId, Selvirio.Common.IgnoreCaseHashtable record)
        {
            Mapping mapping;
            // After the first load, a mapping is cached on this instance and reused as first
            // loaded for every later call with the same id.
            if (!mappings.TryGetValue(mappingId, out mapping))
            {
                mapping = GetDomainMapping(trans, mappingId);
                if (mapping == null)
                {
                    throw new Selvirio.Common.SelvirioException("Invalid code rule mapping:'{0}'", mappingId);
                }
                mappings[mappingId] = mapping;
            }
            var values = ToRecord(record);
            var tmp = new StringBuilder();
            // Entries are handled in the order of mapping.Entrys, and each fitted value is
            // appended in turn.
            foreach (var item in mapping.Entrys)
            {
                string value;
                if (item is ConstantMappingItem)
                {
                    value = GetConstantValue((ConstantMappingItem)item);
                }
                else if (item is VariableMappingItem)
                {
                    value = GetVariableValue(values, (VariableMappingItem)item);
                }
                else
                {
                    // Any entry that is neither constant nor variable is cast to
                    // SequenceMappingItem; an entry of another type would throw
                    // InvalidCastException here.
                    value = GetDomainSequenceValue(trans, values, (SequenceMappingItem)item);
                }
                // A rule item length of 0 leaves the value as it is. A longer value is cut: with
                // length 5, ABCDEFG becomes ABCDE for Left alignment and CDEFG otherwise, which
                // keeps the end.
                if (item.RuleItem.Length > 0 && value.Length > item.RuleItem.Length)
                {
                    value = item.RuleItem.Align == AlignType.Left ? value.Substring(0, item.RuleItem.Length) : value.Substring(value.Length - item.RuleItem.Length, item.RuleItem.Length);
                }
                // A shorter value is filled with FillChar: with length 5 and fill 0, 12 becomes
                // 12000 for Left alignment and 00012 otherwise.
                if (item.RuleItem.Length > 0 && value.Length < item.RuleItem.Length)
                {
                    value = item.RuleItem.Align == AlignType.Left ? value.PadRight(item.RuleItem.Length, item.RuleItem.FillChar) : value.PadLeft(item.RuleItem.Length, item.RuleItem.FillChar);
                }
                tmp.Append(value);
            }
            if (mapping.AppendCheckCode && mapping.CheckCodeLength > 0)
            {
                // The bound is 36 to the power of CheckCodeLength, capped at int.MaxValue. Length
                // 2 gives rand.Next(1296), a number from 0 to 1295, which is passed to
                // HexBinaryConvert with 36 and then left-padded with zeros to the length.
                var randomSeed = (int)Math.Min(Math.Pow(36, mapping.CheckCodeLength), int.MaxValue);
                tmp.Append(HexBinaryConvert(rand.Next(randomSeed), 36).PadLeft(mapping.CheckCodeLength, '0'));
            }
            return tmp.ToString();
        }

        /// <summary>
        /// 序列项的值: 计数键由规则, 唯一列及其值与周期组成
        /// </summary>
        private string GetDomainSequenceValue(DbTransaction trans, Furious.Common.IgnoreCaseHashtable record, SequenceMappingItem item)
        {
            // The key starts with the rule id and adds |column=value for each unique column, so
            // each distinct combination of those record values keeps its own counter.
            var key = new StringBuilder(item.RuleItem.Rule.Id.ToString());
            foreach (var col in item.UniqueColumns)
            {
                key.AppendFormat("|{0}={1}", col, record[col]);
            }
            var now = DateTime.Now;
            // A day, month or year extension appends the current date as yyyyMMdd, yyyyMM or yyyy,
            // so a new period gives a new key whose counter starts at 1. Any other extension
            // appends nothing and keeps one counter for good.
            switch (item.RuleItem.Extend)
            {
                case SequenceExtend.SequenceDay:
                    key.Append("|" + now.ToString("yyyyMMdd")); break;
                case SequenceExtend.SequenceMonth:
                    key.Append("|" + now.ToString("yyyyMM")); break;
                case SequenceExtend.SequenceYear:
                    key.Append("|" + now.ToString("yyyy")); break;
            }
            var sequence = GetDomainSequence(trans, key.ToString());
            // The base 16 and base 36 types go through HexBinaryConvert; any other type gives the
            // plain decimal number, such as 42.
            switch (item.BinaryType)
            {
                case SequenceBinaryTypeExtend.BinaryType16:
                    return HexBinaryConvert(sequence, 16);
                case SequenceBinaryTypeExtend.BinaryType36:
                    return HexBinaryConvert(sequence, 36);
                default:
                    return sequence.ToString();
            }
        }

        /// <summary>
        /// 取租户序列的下一个值(从1开始), 在自己的事务中提交
        /// </summary>
        public int GetDomainSequence(string key)
        {
            // Uses its own connection and transaction and commits before returning. If anything
            // throws first, the transaction is disposed without a commit.
            using (var conn = domainDb.CreateConnection())
            using (var trans = conn.BeginTransaction())
            {
                var sequence = GetDomainSequence(trans, key);
                trans.Commit();
                return sequence;
            }
        }

        private int GetDomainSequence(DbTransaction trans, string key)
        {
            var args = new Selvirio.Common.IgnoreCaseHashtable { { "@FKey", key } };
            // The counter table is created on first use, inside the caller's transaction.
            domainDb.ExecuteNonQuery(trans, "Create Table If Not Exists T_Code_Sequence (FKey varchar(255) Not Null Primary Key, FSequence int Not Null)", new Selvirio.Common.IgnoreCaseHashtable());
            var current = domainDb.ExecuteScalar(trans, "Select FSequence From T_Code_Sequence Where FKey = @FKey", args);
            // A key with no row starts at 1: the row is inserted with 1, and 1 is returned.
            if (current == null || current == DBNull.Value)
            {
                domainDb.ExecuteNonQuery(trans, "Insert Into T_Code_Sequence (FKey, FSequence) Values (@FKey, 1)", args);
                return 1;
            }
            // Otherwise the stored value is raised by one and the new value returned: a stored 7
            // becomes 8, and 8 is returned.
            domainDb.ExecuteNonQuery(trans, "Update T_Code_Sequence Set FSequence = FSequence + 1 Where FKey = @FKey", args);
            return Convert.ToInt32(current) + 1;
        }
    }
}
