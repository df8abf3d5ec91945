using System;
using System.Collections.Generic;
using Furious.Common;

namespace Selvirio.Business
{
    /// <summary>
    /// 返回请求
    /// </summary>
    [Serializable]
    public class OperationResponse
    {
        /// <summary>
        /// Categories beside BarcodeCategory's: a plain data lookup (001's stock-transfer screen
        /// asks for one with its stock and place query).
        /// </summary>
        public static class ResponseCategory
        {
            public const int DataQuery = 0x20;
        }

        /// <summary>
        /// A new response starts with Category 1.
        /// </summary>
        public OperationResponse()
        {
            Category = 1;
        }

        private readonly List<IgnoreCaseHashtable> primaryRecords = new List<IgnoreCaseHashtable>();

        private readonly IgnoreCaseHashtable helperRecord = new IgnoreCaseHashtable();

        /// <summary>
        /// 操作类型
        /// </summary>
        public int Category { get; set; }

        /// <summary>
        /// 条码字符串
        /// </summary>
        public string Barcode { get; set; }

        public string ScanBarcode { get; set; }

        /// <summary>
        /// 错误码
        /// </summary>
        public int ErrorCode { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// 返回数据列表
        /// </summary>
        public List<IgnoreCaseHashtable> PrimaryRecords { get { return primaryRecords; } }

        /// <summary>
        /// 返回辅助数据对象
        /// </summary>
        public IgnoreCaseHashtable HelperRecord { get { return helperRecord; } }


        /// <summary>
        /// 从新复制一份数据
        /// </summary>
        public OperationResponse Copy()
        {
            OperationResponse response = new OperationResponse();
            response.Category = this.Category;
            response.Barcode = this.Barcode;
            response.ScanBarcode = this.ScanBarcode;
            response.ErrorCode = this.ErrorCode;
            response.ErrorMessage = this.ErrorMessage;

            foreach (KeyValuePair<string, object> pair in this.HelperRecord)
            {
                response.HelperRecord[pair.Key] = pair.Value;
            }

            foreach (IgnoreCaseHashtable row in this.PrimaryRecords)
            {
                response.PrimaryRecords.Add(new IgnoreCaseHashtable(row));
            }

            return response;
        }
    }
}
