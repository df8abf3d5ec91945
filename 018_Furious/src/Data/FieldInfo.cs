/*
 * Describes one column: its name, type, owning table, key and nullability flags, and length,
 * precision and scale. DbFactoryBase fills these from schema reads and passes them to its script
 * builders. ToString renders a short readable signature. Equals compares two fields loosely or
 * strictly, and CopyField duplicates one.
 */
using System;

namespace Furious.Data
{
    [Serializable]
    public class FieldInfo
    {
       
        private String fieldName;
        public String FieldName
        {
            get { return fieldName; }
            set { fieldName = value; }
        }

        private FieldType fieldType;
        public FieldType FieldType
        {
            get { return fieldType; }
            set { fieldType = value; }
        }

        /// <summary>
        /// A back-reference to the owning table; Equals compares table names only when both sides
        /// have one.
        /// </summary>
        private TableInfo tableInfo;
        public TableInfo Table
        {
            get { return tableInfo; }
            set { tableInfo = value; }
        }

        private bool isPrimary;
        public bool IsPrimary
        {
            get { return isPrimary; }
            set { isPrimary = value; }
        }

        private bool isIdentity;
        public bool IsIdentity
        {
            get { return isIdentity; }
            set { isIdentity = value; }
        }

        private bool isUnique;
        public bool IsUnique
        {
            get { return isUnique; }
            set { isUnique = value; }
        }

        private bool isNotNull;
        public bool IsNotNull
        {
            get { return isNotNull; }
            set { isNotNull = value; }
        }

        private Int32 maxLength;
        public Int32 MaxLength
        {
            get { return maxLength; }
            set { maxLength = value; }
        }

        private Int32 precisionLength;
        public Int32 PrecisionLength
        {
            get
            {
                // Any stored value of zero or less reads as 18, so a new FieldInfo reports
                // precision 18.
                if (precisionLength > 0)
                    return precisionLength;
                return 18;
            }
            set { precisionLength = value; }
        }

        private Int32 scaleLength;
        public Int32 ScaleLength
        {
            get
            {
                // A negative stored scale reads as 0; zero and positive values pass through.
                if (scaleLength >= 0)
                    return scaleLength;
                return 0;
            }
            set { scaleLength = value; }
        }

        public override string ToString()
        {
            // The type name is lower-cased, so FieldType.String prints as "string".
            String result = this.FieldType.ToString().ToLower();
            // Float shows precision and scale, but only when MaxLength is positive. For example,
            // "Price" as Float, MaxLength 8, scale 2, not null gives "Price (float(18,2), not
            // null)".
            if (this.FieldType == FieldType.String && MaxLength > 0)
                result = string.Format("{0}({1})", result, MaxLength);
            else if (this.FieldType == FieldType.Float && MaxLength > 0)
                result = string.Format("{0}({1},{2})", result, PrecisionLength, ScaleLength);
            return string.Format("{0} ({1}{2}{3}{4})", FieldName, IsPrimary ? "PK, " : "", IsUnique ? "UQ, " : "", string.Format("{0}, ",result), IsNotNull ? "not null" : "null");
        }




        public static bool Equals(FieldInfo xField, FieldInfo yField, bool strict)
        {
            // Field names are trimmed but compared case-sensitively, so "Name " equals "Name" but
            // "name" does not. A null field or FieldName throws.
            if (xField.FieldName.Trim() != yField.FieldName.Trim()) return false;
            if (xField.FieldType != yField.FieldType) return false;
            // Table names are compared case-insensitively, and only when both tables are set; a
            // field with no table matches one in any table.
            if ((xField.Table != null && yField.Table != null) && (xField.Table.TableName.Trim().ToLower() != yField.Table.TableName.Trim().ToLower())) return false;
            // String length is compared even in loose mode, so varchar lengths 50 and 100 differ.
            if (xField.FieldType == FieldType.String) { if (xField.MaxLength != yField.MaxLength) return false; }
            // Strict mode also compares identity, not-null and primary-key flags. IsUnique is
            // never compared.
            if (strict) { if (xField.IsIdentity != yField.IsIdentity) return false; }
            if (strict) { if (xField.IsNotNull != yField.IsNotNull) return false; }
            if (strict) { if (xField.IsPrimary != yField.IsPrimary) return false; }
            // Precision and scale are read through their getters, so a stored 0 and a stored 18
            // compare equal.
            if (strict) { if (xField.FieldType == FieldType.Float) { if (xField.PrecisionLength != yField.PrecisionLength) return false; } }
            if (strict) { if (xField.FieldType == FieldType.Float) { if (xField.ScaleLength != yField.ScaleLength) return false; } }
            return true;
        }

        public FieldInfo CopyField()
        {
            // The copy is shallow: Table still points to the same TableInfo. Precision and scale
            // are copied from their getters, so an unset precision is stored as 18 in the copy.
            FieldInfo field = new FieldInfo
                                  {
                                      FieldName = FieldName,
                                      FieldType = fieldType,
                                      Table = Table,
                                      IsIdentity = IsIdentity,
                                      IsNotNull = IsNotNull,
                                      IsPrimary = IsPrimary,
                                      IsUnique = IsUnique,
                                      MaxLength = MaxLength,
                                      PrecisionLength = PrecisionLength,
                                      ScaleLength = ScaleLength

                                  };
            return field;
        }


        
    }
}
