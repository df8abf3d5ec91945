/*
 * Evaluates an arithmetic expression of numbers, parentheses, +, -, * and / by repeatedly
 * rewriting the text. EvalLevel1 replaces the innermost parenthesised group with its value.
 * EvalLevel2 replaces one product or quotient at a time. EvalLevel3 finally adds up every signed
 * number that is left. Each level ends by handing its rewritten string to the next. Arithmetic is
 * in single precision, and parsing and formatting use the invariant culture.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Furious.Common
{
    /// <summary>
    /// 计算代数式的值
    /// </summary>
    public class MathEval
    {
        /// <summary>
        /// Matches a parenthesised group that contains no other parentheses, so the innermost group
        /// is reduced first.
        /// </summary>
        private readonly Regex regex1 = new Regex(@"\([^()]+?\)");
        /// <summary>
        /// Matches a signed number, then * or /, then an optionally negative number. The left
        /// operand's sign is part of the match, so in "5-2*3" the match is "-2*3".
        /// </summary>
        private readonly Regex regex2 = new Regex(@"[+|-]{0,}\d+(\.\d+){0,}[\s]{0,}[\*|/][\s]{0,}[-]{0,}\d+(\.\d+){0,}");
        private readonly Regex regex3 = new Regex(@"[+|-]{0,}\d+(\.\d+){0,}");

        private string EvalLevel2(string curExpress)
        {
            Match mcLevel2 = regex2.Match(curExpress);
            string newExpress = curExpress;
            if (mcLevel2.Success)
            {
                Regex regOp = new Regex(@"[\*|/]");
                char opchar = regOp.Match(mcLevel2.Value).Value[0];
                String[] ops = mcLevel2.Value.Split(opchar);
                string opResult = opchar == '*' 
                    ? (Convert.ToSingle(ops[0], CultureInfo.InvariantCulture) * Convert.ToSingle(ops[1], CultureInfo.InvariantCulture)).ToString(CultureInfo.InvariantCulture) 
                    : (Convert.ToSingle(ops[0], CultureInfo.InvariantCulture) / Convert.ToSingle(ops[1], CultureInfo.InvariantCulture)).ToString(CultureInfo.InvariantCulture);
                // Keeps a sign in front of the result so it stays apart from a preceding number.
                // For "5-2*-3" the match "-2*-3" gives 6, and the text becomes "5+6" rather than
                // "56".
                if (opResult[0] != '-')
                {
                    opResult = "+" + opResult;
                }
                newExpress = newExpress.Substring(0, mcLevel2.Index) + opResult + newExpress.Substring(mcLevel2.Index + mcLevel2.Length);
            }

            if (regex2.IsMatch(newExpress))
            {
                newExpress = EvalLevel2(newExpress);
            }

            return EvalLevel3(newExpress);
        }

        private string EvalLevel3(string curExpress)
        {
            // Sums every signed number in the string; for example, "2+12" yields 2 and +12, so 14.
            MatchCollection mcLevel2 = regex3.Matches(curExpress);
            float levelResult = 0;

            foreach (Match mc in mcLevel2)
            {
                levelResult += Convert.ToSingle(mc.Value, CultureInfo.InvariantCulture);
            }

            return levelResult.ToString(CultureInfo.InvariantCulture);
        }

        private string EvalLevel1(string curExpress)
        {
            Match mcLevel1 = regex1.Match(curExpress);
            string newExpress = curExpress;
            if (mcLevel1.Success)
            {
                string clearBracketValue = mcLevel1.Value.Trim();
                clearBracketValue = clearBracketValue.Substring(1, clearBracketValue.Length - 2);
                clearBracketValue = EvalLevel1(clearBracketValue);
                string head = newExpress.Substring(0, mcLevel1.Index);
                // Folds a minus before the group into the group's negative result. For "3-(1-4)"
                // the group gives "-3" and the head "3-" loses its minus. A "+" is added because a
                // digit precedes it, giving "3+3".
                if (clearBracketValue.StartsWith("-") && head.TrimEnd().EndsWith("-"))
                {
                    head = head.TrimEnd();
                    head = head.Substring(0, head.Length - 1);
                    string trimmedHead = head.TrimEnd();
                    clearBracketValue = (trimmedHead.Length > 0 && char.IsDigit(trimmedHead[trimmedHead.Length - 1]) ? "+" : "") + clearBracketValue.Substring(1);
                }
                newExpress = head + clearBracketValue + newExpress.Substring(mcLevel1.Index + mcLevel1.Length);
            }

            if (regex1.IsMatch(newExpress))
            {
                newExpress = EvalLevel1(newExpress);
            }

            return EvalLevel2(newExpress);
        }

        /// <summary>
        /// 计算结果
        /// </summary>
        /// <param name="expression">代数式字符串</param>
        /// <returns>计算结果</returns>
        public float Calc(string expression)
        {
            return Convert.ToSingle(EvalLevel1(expression), CultureInfo.InvariantCulture);
        }
    }
}
