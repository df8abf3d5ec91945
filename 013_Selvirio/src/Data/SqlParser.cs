/*
 * Splits one SELECT statement into its SELECT, FROM, WHERE, GROUP BY, HAVING and ORDER BY text
 * using case-insensitive regular expressions, and breaks the select list into SqlField entries.
 * The string constructor runs Parser. Parser cuts each clause off the front of the remaining text
 * in turn and hands the select list to ParserFields. The clause strings stay editable through the
 * properties and AddWhere, and CurrentSql joins them back into one statement. A typical use is to
 * parse, add conditions, then read CurrentSql.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Selvirio.Data
{
    /// <summary>
    /// SqlParser 解析器。
    /// </summary>
    public class SqlParser
    {
        //正则表达式，查询语句解析。
        private const string selectPattern = "(?<=select[\\s]+).+?(?=from[\\s]+)";
        /// <summary>
        /// Each clause has two patterns. Pattern1 stops lazily at a lookahead for the next keyword,
        /// and pattern2 runs to the end as the fallback when no later keyword follows. The
        /// lookbehinds keep the keyword itself out of the match, so Value holds clause text only.
        /// subReplacePattern matches each '(' up to the first ')' after it.
        /// </summary>
        private const string subReplacePattern = "\\(.+?\\)";
        private const string fromPattern1 = "(?<=from[\\s]+).+?((?=where[\\s]+)|(?=order[\\s]+by[\\s]+)|(?=group[\\s]+by[\\s]+))";
        private const string fromPattern2 = "(?<=from[\\s]+).*";
        private const string wherePattern1 = "(?<=where[\\s]+).+?((?=order[\\s]+by[\\s]+)|(?=group[\\s]+by[\\s]+))";
        private const string wherePattern2 = "(?<=where[\\s]+).*";
        private const string groupbyPattern1 = "(?<=group[\\s]+by[\\s]+).+?((?=order[\\s]+by[\\s]+)|(?=having[\\s]+))";
        private const string groupbyPattern2 = "(?<=group[\\s]+by[\\s]+).*";
        private const string havingPattern1 = "(?<=having[\\s]+).+?((?=order[\\s]+by[\\s]+)|(?=where[\\s]+))";
        private const string havingPattern2 = "(?<=having[\\s]+).*";
        private const string orderPattern = "(?<=order[\\s]+by[\\s]+).*";
        //查询语句对象结构。
        private string select = string.Empty;
        private string from = string.Empty;
        private string where = string.Empty;
        private string groupBy = string.Empty;
        private string having = string.Empty;
        private string orderBy = string.Empty;
        /// <summary>
        /// ParserFields fills this list and clears it first. The Fields property returns this same
        /// list object.
        /// </summary>
        private readonly List<SqlField> fields = new List<SqlField>();

        public string Select
        {
            // Every getter turns null into string.Empty, so a property set to null still reads as
            // empty.
            get { return string.IsNullOrEmpty(this.select) ? string.Empty : this.select; }
            set { this.select = value; }
        }

        public string From
        {
            get { return string.IsNullOrEmpty(this.from) ? string.Empty : this.from; }
            set { this.from = value; }
        }

        public string Where
        {
            get { return string.IsNullOrEmpty(this.where) ? string.Empty : this.where; }
            set { this.where = value; }
        }

        public string GroupBy
        {
            get { return string.IsNullOrEmpty(this.groupBy) ? string.Empty : this.groupBy; }
            set { this.groupBy = value; }
        }

        public string Having
        {
            get { return string.IsNullOrEmpty(this.having) ? string.Empty : this.having; }
            set { this.having = value; }
        }

        public string OrderBy
        {
            get { return string.IsNullOrEmpty(this.orderBy) ? string.Empty : this.orderBy; }
            set { this.orderBy = value; }
        }

        public List<SqlField> Fields
        {
            get
            {
                return this.fields;
            }
        }

        /// <summary>
        /// 计算匹配的子内容。
        /// </summary>
        /// <param name="source"></param>
        /// <param name="pattern1"></param>
        /// <param name="pattern2"></param>
        /// <returns></returns>
        private static Match CalcSubExpress(string source, string pattern1, string pattern2)
        {
            // Pattern1 is tried first, and pattern2 only when pattern1 fails and pattern2 is
            // given. The returned Match may be unsuccessful, with Index 0 and Length 0. Singleline
            // lets '.' cross line breaks, so a clause spanning several lines is captured whole.
            Regex r = new Regex(pattern1, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            Match m = r.Match(source);
            if (!m.Success && !string.IsNullOrEmpty(pattern2))
            {
                r = new Regex(pattern2, RegexOptions.IgnoreCase | RegexOptions.Singleline);
                m = r.Match(source);
            }
            return m;
        }

        /// <summary>
        /// 解析列字段。
        /// </summary>
        /// <param name="selectSub"></param>
        private void ParserFields(string selectSub)
        {
            // Cleared first so that a repeated parse does not append to earlier fields.
            this.Fields.Clear();
            string retSub = selectSub;
            //如果包含 top, distinct 则移除。
            Regex r = new Regex("(?<=[\\s]*top[\\s]+[\\d]+[\\s]+).*", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            // The lookbehind skips a leading 'top N ', so 'top 10 a, b' becomes 'a, b'. The same
            // is then done for a leading 'distinct'.
            Match m = r.Match(retSub);
            if (m.Success)
                retSub = m.Value.Trim();
            r = new Regex("(?<=[\\s]*distinct[\\s]+).*", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            m = r.Match(retSub);
            if (m.Success)
                retSub = m.Value.Trim();
            // Function calls are masked with 'Z' of the same length, so commas inside their
            // arguments are not used for splitting while indexes stay aligned with retSub. Each
            // call runs to its own matching ')', nested parentheses included.
            r = new Regex("\\w+\\s{0,}\\((?>[^()]+|\\((?<d>)|\\)(?<-d>))*(?(d)(?!))\\)");
            string retCompareSub = r.Replace(retSub, new MatchEvaluator(delegate(Match match)
            {
                return string.Empty.PadRight(match.Value.Length, 'Z');
            }));
            List<string> fieldValues = new List<string>();
            // index is measured in the shrinking retCompareSub, while start is the absolute
            // position in retSub, so Substring(start, index) cuts the same span from the unmasked
            // text. Trace for 'a, b, c': index 1 gives 'a' and start 2; index 2 gives ' b' and
            // start 5; the tail ' c' is added after the loop.
            int index = retCompareSub.IndexOf(',');
            int start = 0;
            while (index >= 0)
            {
                fieldValues.Add(retSub.Substring(start, index));
                start += (index + 1);
                retCompareSub = retCompareSub.Substring(index + 1, retCompareSub.Length - index - 1);
                index = retCompareSub.IndexOf(',');
            }
            // A trailing comma leaves an empty tail, which adds no field.
            if (retCompareSub.Length > 0)
                fieldValues.Add(retSub.Substring(start, retSub.Length - start));

            foreach (string fieldValue in fieldValues)
            {
                // Takes the word after an 'As' that has whitespace before it. The negative
                // lookahead rejects a word followed by further word or space characters and then
                // ')', so 'cast (x as int)' yields no alias. For 'u.Name AS UserName' the alias is
                // 'UserName', and it becomes both FieldAlias and FieldName.
                r = new Regex("(?<=\\s+As[\\s]{0,})\\w+(?!([\\w|\\s]{0,}\\)))", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                m = r.Match(fieldValue);
                if (m.Success)
                {
                    //获取完整名称。
                    string fullName = Regex.Match(fieldValue, ".+(?=As\\s)", RegexOptions.IgnoreCase | RegexOptions.Singleline).Value.Trim();
                    // fullName is the text before the last 'As ', because '.+' is greedy. A
                    // bracketed name only loses its brackets. Any other name loses all spaces and
                    // line breaks, so 'u . Name' becomes 'u.Name'.
                    if (!string.IsNullOrEmpty(fullName))
                    {
                        if (fullName.StartsWith("[") && fullName.EndsWith("]"))
                        {
                            fullName = fullName.Substring(1, fullName.Length - 2);
                        }
                        else
                        {
                            fullName = fullName.Replace(" ", "").Replace("\r\n", "").Replace("\n", "");
                        }
                    }

                    SqlField sf = new SqlField() { FieldAlias = m.Value.Trim(), FullName = fullName, FieldName = m.Value.Trim() };
                    fields.Add(sf);
                }
                else
                {
                    // Matches each dotted prefix that ends in a dot: 't.Col' yields one match,
                    // 't.', while 'a.x + b.y' yields 'a.' and 'b.'. With more than one prefix,
                    // only FullName is set.
                    r = new Regex("\\w+(\\.\\w+)*\\.+", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                    MatchCollection mc = r.Matches(fieldValue);
                    if (mc.Count > 1)//x.xx.xxx
                    {
                        SqlField sf = new SqlField() { FullName = fieldValue };
                        fields.Add(sf);
                    }
                    else if (mc.Count > 0)//x.xx
                    {
                        // FieldName is what remains after the prefix is deleted, so 't.Col' gives
                        // 'Col' and 't.*' gives '*'.
                        SqlField sf = new SqlField() { FieldName = r.Replace(fieldValue, new MatchEvaluator(delegate(Match match) { return string.Empty; })).Trim(), FullName = fieldValue.Trim() };
                        fields.Add(sf);
                    }
                    else
                    {
                        // With no dotted prefix, a single word serves as both names. Otherwise
                        // every word run is deleted and the remainder becomes FieldName; '*'
                        // contains no word, so it stays '*'.
                        r = new Regex("\\w+", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                        mc = r.Matches(fieldValue);
                        if (mc.Count == 1)//xx
                        {
                            SqlField sf = new SqlField() { FieldName = fieldValue.Trim(), FullName = fieldValue.Trim() };
                            fields.Add(sf);
                        }
                        else//xx
                        {
                            SqlField sf = new SqlField() { FieldName = r.Replace(fieldValue, new MatchEvaluator(delegate(Match match) { return string.Empty; })).Trim(), FullName = fieldValue.Trim() };
                            fields.Add(sf);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 解析。
        /// </summary>
        /// <param name="sqlstring"></param>
        private void Parser(string sqlstring)
        {
            //添加处理 select 语句中的子语句（父语句中包含子括号时，会影响解析）。
            sqlstring = sqlstring.Replace("(", " (");
            // Padding parentheses with spaces supplies the whitespace the keyword patterns need.
            // For example, 'count(*)from t' becomes 'count (*) from t', so the FROM lookbehind
            // matches.
            sqlstring = sqlstring.Replace(")", ") ");
            //解析查询语句。
            Regex r = new Regex(selectPattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            Match m = r.Match(sqlstring);

            // sql keeps the text after the select list, starting at FROM. If no select list
            // matches, the failed match has Index 0 and Length 0, and sql is the whole string.
            string sql = sqlstring.Substring(m.Index + m.Length);
            select = m.Value;

            //解析 select 语句中的列。
            this.ParserFields(this.Select);

            r = new Regex(subReplacePattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            // Parenthesised groups are overwritten with '-' characters of equal length before
            // searching, so a WHERE or ORDER BY inside a subquery cannot end the FROM clause. The
            // indexes found still fit the unmasked sql that the next line cuts.
            m = CalcSubExpress(r.Replace(sql, new MatchEvaluator(delegate(Match match)
                          {
                              return string.Empty.PadLeft(match.Length, '-');
                          })), fromPattern1, fromPattern2);

            from = sql.Substring(m.Index, m.Length);

            sql = sql.Substring(m.Index + m.Length);
            // WHERE is searched first and cut off from sql, then GROUP BY and HAVING, and
            // CurrentSql writes them back in that same order.
            var wm = CalcSubExpress(sql, wherePattern1, wherePattern2);
            if (wm.Success)
            {
                where = wm.Value;
                sql = sql.Substring(wm.Index + wm.Length);
            }
            m = CalcSubExpress(sql, groupbyPattern1, groupbyPattern2);
            // HAVING is looked for only after a GROUP BY match, just as CurrentSql writes HAVING
            // only under a non-empty GroupBy.
            if (m.Success)
            {
                groupBy = m.Value;
                sql = sql.Substring(m.Index + m.Length);

                Match mHaving = CalcSubExpress(sql, havingPattern1, havingPattern2);
                if (mHaving.Success)
                {
                    having = mHaving.Value;
                    sql = sql.Substring(mHaving.Index + mHaving.Length);
                }
            }
            // orderPattern has no fallback because it already runs to the end of the remaining
            // text.
            var om = CalcSubExpress(sql, orderPattern, null);
            if (om.Success)
                orderBy = om.Value;
        }

        /// <summary>
        /// 当前Sql字符串。
        /// </summary>
        public string CurrentSql
        {
            get
            {
                // A statement needs both SELECT and FROM; without either, the result is empty.
                // Each clause is trimmed and placed on its own line, e.g. Select 'a', From 't',
                // Where '(x=1)' give 'SELECT a', 'FROM t' and 'WHERE (x=1)' joined by CRLF.
                if (string.IsNullOrEmpty(this.Select.Trim()) || string.IsNullOrEmpty(from.Trim()))
                    return string.Empty;

                string ret = string.Format("SELECT {0}\r\nFROM {1}", this.Select.Trim(), this.From.Trim());
                if (!string.IsNullOrEmpty(this.Where.Trim()))
                {
                    ret = string.Format("{0}\r\nWHERE {1}", ret, this.Where.Trim());
                }
                if (!string.IsNullOrEmpty(this.GroupBy.Trim()))
                {
                    ret = string.Format("{0}\r\nGROUP BY {1}", ret, this.GroupBy.Trim());
                    if (!string.IsNullOrEmpty(this.Having.Trim()))
                    {
                        ret = string.Format("{0}\r\nHAVING {1}", ret, this.Having.Trim());
                    }
                }
                if (!string.IsNullOrEmpty(this.OrderBy.Trim()))
                {
                    ret = string.Format("{0}\r\nORDER BY {1}", ret, this.OrderBy.Trim());
                }

                return ret;
            }
        }

        /// <summary>
        /// 添加查询条件。
        /// </summary>
        /// <param name="condition"></param>
        public void AddWhere(string condition)
        {
            // Null or blank conditions change nothing. Each condition is wrapped in parentheses so
            // that an OR inside it stays grouped. With Where 'a=1', AddWhere('b=2 or c=3') gives
            // 'a=1 And (b=2 or c=3)'; with no Where, it gives '(b=2 or c=3)'.
            if (condition == null) return;

            if (string.IsNullOrEmpty(condition.Trim()))
                return;
            if (string.IsNullOrEmpty(this.Where.Trim()))
                this.Where = "(" + condition + ")";
            else
                this.Where = this.Where + " And (" + condition + ")";
        }

        /// <summary>
        /// 构造函数。
        /// </summary>
        /// <param name="sqlstring"></param>
        public SqlParser(string sqlstring)
            : this()
        {
            // Parses once at construction; the parameterless constructor leaves every clause
            // empty.
            Parser(sqlstring);
        }
        public SqlParser()
        { }
    }

}
