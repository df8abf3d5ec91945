/*
 * Serializable scan request: a barcode, an integer key, and an argument table that is created with
 * the object and never replaced.
 */
using System;
using Furious.Common;

namespace Selvirio.Business
{
    /// <summary>
    /// 扫描请求
    /// </summary>
    [Serializable]
    public class BarcodeRequest
    {
        public int Key { get; set; }

        public IgnoreCaseHashtable Arguments { get { return arguments; } }

        public string Barcode { get; set; }

        private readonly IgnoreCaseHashtable arguments = new IgnoreCaseHashtable();

      
    }
}
