/*
 * Describes the storage type of a label field: its LabelFieldType, length, decimal digits, display
 * format and system flag. It converts to and from a compact JSON object with the keys type, len,
 * dlen, displayformat and isSys. The Build overloads fill default lengths per type. A value of -1
 * in FieldLength or DigitLength means unset and keeps that key out of the JSON.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Selvirio.Business
{
    public class LabelFieldDbType
    {
        public LabelFieldDbType()
        {
        }

        public static LabelFieldDbType
            Build(string json)
        {
            var result = new LabelFieldDbType();
            // Missing keys fall back to defaults: no type means Text, no len means the per-type
            // default below, and isSys stays false when absent.
            var for_this_json = JObject.Parse(json);
            if (for_this_json["type"] != null)
            {
                result.FieldType = (LabelFieldType)(for_this_json["type"]).Value<int>();
            }
            else
            {
                result.FieldType = LabelFieldType.Text;
            }
            if (for_this_json["isSys"] != null)
                result.IsSystem = for_this_json["isSys"].Value<bool>();
            // An explicit len is taken as is for any type, so the default table and its exception
            // apply only when len is missing.
            if (for_this_json["len"] != null)
            {
                result.FieldLength = (for_this_json["len"]).Value<int>();
            }
            else
            {
                switch (result.FieldType)
                {
                    case LabelFieldType.Boolean:
                    case LabelFieldType.Date:
                    case LabelFieldType.Time:
                    case LabelFieldType.DateTime:
                    case LabelFieldType.Memo:
                        // These types carry no length and keep FieldLength at -1, so ToJson omits
                        // len for them.
                        break;
                    case LabelFieldType.Text:
                        result.FieldLength = 32;
                        break;
                    case LabelFieldType.Int:
                        result.FieldLength = 11;
                        break;
                    case LabelFieldType.Double:
                        result.FieldLength = 18;
                        break;
                    case LabelFieldType.Attachment:
                        result.FieldLength = 1024;
                        break;
                    case LabelFieldType.Lookup:
                    case LabelFieldType.Guid:
                        result.FieldLength = 36;
                        break;
                    default:
                        // Reached only for a type number outside the listed members, since type is
                        // cast from the JSON integer without a check.
                        throw new ArgumentOutOfRangeException("FieldLength");
                }
            }
            // dlen is read only for Double and defaults to 4 here, while the Build(fieldType)
            // overload uses 8 for Double; for other types any dlen in the JSON is ignored.
            if (result.FieldType == LabelFieldType.Double)
            {
                result.DigitLength =
                    (for_this_json["dlen"] ?? 4).Value<int>();
            }
            if (for_this_json["displayformat"] != null)
            {
                result.DisplayFormat = for_this_json["displayformat"].Value<string>();
            }
            return result;
        }

        public static LabelFieldDbType
            Build(LabelFieldType fieldType, bool isSystem = false)
        {
            var result = new LabelFieldDbType
            {
                FieldType = fieldType,
                IsSystem = isSystem
            };
            // Uses the same per-type default lengths as the JSON overload, e.g. 32 for Text and 11
            // for Int.
            switch (result.FieldType)
            {
                case LabelFieldType.Text:
                    result.FieldLength = 32;
                    break;
                case LabelFieldType.Int:
                    result.FieldLength = 11;
                    break;
                case LabelFieldType.Double:
                    result.FieldLength = 18;
                    result.DigitLength = 8;
                    break;
                case LabelFieldType.Attachment:
                    result.FieldLength = 1024;
                    break;
                case LabelFieldType.Lookup:
                case LabelFieldType.Guid:
                    result.FieldLength = 36;
                    break;
                case LabelFieldType.Boolean:
                case LabelFieldType.Date:
                case LabelFieldType.Time:
                case LabelFieldType.DateTime:
                case LabelFieldType.Memo:
                    break;
                default:
                    throw new ArgumentOutOfRangeException("FieldLength");
            }
            return result;
        }

        /// <summary>
        /// Takes the length as given without per-type defaults; DigitLength stays -1 even for
        /// Double.
        /// </summary>
        public static LabelFieldDbType
            Build(LabelFieldType fieldType, int length, bool isSystem = false)
        {
            var result = new LabelFieldDbType
            {
                FieldType = fieldType,
                FieldLength = length,
                IsSystem = isSystem
            };

            return result;
        }

        public static LabelFieldDbType
            BuildDigit(int fieldLength, int digitLength, bool isSystem = false)
        {
            var result = new LabelFieldDbType
            {
                FieldType = LabelFieldType.Double,
                FieldLength = fieldLength,
                DigitLength = digitLength,
                IsSystem = isSystem
            };

            return result;
        }

        public Type GetNetType()
        {
            return LabelFieldTypeInfo.
                Convert(FieldType);
        }

        public LabelFieldType FieldType { get; set; }
        /// <summary>
        /// -1 marks the length as unset; ToJson leaves the len key out in that case.
        /// </summary>
        public int FieldLength { get; set; } = -1;
        public int DigitLength { get; set; } = -1;
        public string DisplayFormat { get; set; }
        /// <summary>
        /// 是系统字段
        /// </summary>
        public bool IsSystem { get; private set; }

        public string DbTypeCaption { get { return LabelFieldTypeInfo.GetCaption(FieldType); } }

        public string ToJson()
        {
            // type and isSys are always written, and displayformat is written even when null. For
            // example, Build(LabelFieldType.Double) serialises with isSys false, len 18 and dlen
            // 8.
            var jObject = new JObject
            {
                { "type", (int) FieldType },
                {
                    "displayformat", DisplayFormat
                },
                {
                   "isSys", IsSystem }
            };
            if (FieldLength != -1)
            {
                jObject["len"] = FieldLength;
            }
            if (DigitLength != -1)
            {
                jObject["dlen"] = DigitLength;
            }
            return jObject.ToString(Formatting.None);
        }
    }
}
