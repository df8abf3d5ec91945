using System;
using Furious.Common;
using Selvirio.Business;

namespace Selvirio.K3ErpBusiness
{
    /// <summary>
    /// One scanned barcode with the quantity to submit; Preserve carries any extra data.
    /// </summary>
    [Serializable]
    public class SubmitBarcodeDescription
    {
        public SubmitBarcodeDescription()
        {
            this.Preserve = new IgnoreCaseHashtable();
        }

        /// <summary>
        /// 条码
        /// </summary>
        public string Barcode { get; set; }

        /// <summary>
        /// 提交数量
        /// </summary>
        public Double SubmitQuantity { get; set; }

        /// <summary>
        /// 逻辑单位的数量，提交时没有用处,仅仅只是用来记录这个条码的逻辑单位数量
        /// </summary>
        public Double SubmitAuxQuantity { get; set; }

        /// <summary>
        /// 条码数量
        /// </summary>
        public Double Quantity { get; set; }

        /// <summary>
        /// 条码是否是包装条码
        /// </summary>
        public bool IsPackage { get; set; }

        /// <summary>
        /// 条码类型
        /// </summary>
        public int Category { get; set; }

        /// <summary>
        /// 其他数据信息
        /// </summary>
        public IgnoreCaseHashtable Preserve { get; set; }

        /// <summary>
        /// The description of a scanned barcode as 001's BillsManager submits it (written from that
        /// caller): its row (a package's head, else its first record) gives the quantities, FQty and
        /// FAuxQty, and is kept in Preserve.
        /// </summary>
        public static SubmitBarcodeDescription CreateBarcodeDescription(OperationResponse response)
        {
            bool isPackage = (response.Category & BarcodeCategory.Package) == BarcodeCategory.Package;
            IgnoreCaseHashtable row = isPackage ? response.HelperRecord : response.PrimaryRecords[0];
            double quantity = row["FQty"] == null || row["FQty"] == DBNull.Value ? 0 : Convert.ToDouble(row["FQty"]);
            return new SubmitBarcodeDescription()
            {
                Barcode = response.Barcode,
                Category = response.Category,
                IsPackage = isPackage,
                Quantity = quantity,
                SubmitQuantity = quantity,
                SubmitAuxQuantity = row["FAuxQty"] == null || row["FAuxQty"] == DBNull.Value ? 0 : Convert.ToDouble(row["FAuxQty"]),
                Preserve = new IgnoreCaseHashtable(row)
            };
        }

        /// <summary>
        /// Preserve is copied into a new table, so changes to the copy's table do not touch the
        /// original. IsPackage and SubmitAuxQuantity are not carried over and keep their defaults.
        /// </summary>
        public SubmitBarcodeDescription Copy()
        {
            return new SubmitBarcodeDescription()
            {
                Barcode = Barcode,
                SubmitQuantity = SubmitQuantity,
                Quantity = Quantity,
                Category = Category,
                Preserve = new IgnoreCaseHashtable(this.Preserve)
            };
        }
    }
}
