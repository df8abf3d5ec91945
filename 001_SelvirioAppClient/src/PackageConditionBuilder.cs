// Written for the build from its caller (StandardPackageForm): the packing limits of a box. The setting
// "ConditionContent" of the package print function (written by 031's AdvancePackageConditionForm) holds one entry
// per compared field of the labels:
//   CompareKey -> "ValidType|ValueKey|Caption" (ValidType 1 equal to, 2 at most, 3 at most and exactly on submit)
// where ValueKey names the field of the box row that holds the limit (FConditionItemID, FConditionQty...). The
// system settings keep a hashtable's values as plain text, so each entry is one string.
using System.Collections.Generic;
using Furious.Common;

namespace Selvirio.AppClient
{
    public class PackageConditionBuilder
    {
        private readonly List<ConditionDescription> conditions = new List<ConditionDescription>();

        public bool CanUse { get; set; }

        public List<ConditionDescription> Conditions
        {
            get { return conditions; }
        }

        /// <summary>
        /// "Caption:value" of every limit of the current box, one a line.
        /// </summary>
        public string ValidDescription
        {
            get
            {
                List<string> lines = new List<string>();
                foreach (ConditionDescription item in conditions)
                {
                    lines.Add(string.Format("{0}:{1}", item.Caption, item.ShowValidValue));
                }
                return string.Join("\r\n", lines.ToArray());
            }
        }

        public void CreateCondition(IgnoreCaseHashtable conditionSetting)
        {
            conditions.Clear();
            foreach (string key in conditionSetting.Keys)
            {
                string[] item = conditionSetting.GetString(key).Split(new[] { '|' }, 3);
                conditions.Add(new ConditionDescription
                {
                    CompareKey = key,
                    Caption = item[2],
                    ValidType = int.Parse(item[0]),
                    ValueKey = item[1]
                });
            }
        }

        /// <summary>
        /// The "ConditionContent" entry of one compared field, as CreateCondition reads it.
        /// </summary>
        public static string Describe(string caption, int validType, string valueKey)
        {
            return string.Format("{0}|{1}|{2}", validType, valueKey, caption);
        }

        /// <summary>
        /// Takes each limit's value from the box row.
        /// </summary>
        public void SetConditionValues(IgnoreCaseHashtable packageRow)
        {
            foreach (ConditionDescription item in conditions)
            {
                item.ValidValue = packageRow[item.ValueKey];
            }
        }

        public class ConditionDescription
        {
            public string CompareKey { get; set; }

            public string Caption { get; set; }

            public int ValidType { get; set; }

            public string ValueKey { get; set; }

            public object ValidValue { get; set; }

            public string ShowValidValue
            {
                get { return ValidValue == null ? string.Empty : ValidValue.ToString(); }
            }
        }
    }
}
