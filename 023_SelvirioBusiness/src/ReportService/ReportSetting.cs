/*
 * Serializable holder for a report's settings: one property record plus ordered lists of column
 * and parameter records. The three collections are created once and only exposed by reference, so
 * callers fill them in place. Id is set on its own.
 */
using System;
using System.Collections.Generic;
using Furious.Common;

namespace Selvirio.Business.ReportService
{
    /// <summary>
    /// 报表设置: 报表记录及其列与参数记录
    /// </summary>
    [Serializable]
    public class ReportSetting
    {
        private readonly IgnoreCaseHashtable properties = new IgnoreCaseHashtable();
        private readonly List<IgnoreCaseHashtable> columns = new List<IgnoreCaseHashtable>();
        private readonly List<IgnoreCaseHashtable> parameters = new List<IgnoreCaseHashtable>();

        public Guid Id { get; set; }

        public IgnoreCaseHashtable Properties
        {
            get { return properties; }
        }

        public List<IgnoreCaseHashtable> Columns
        {
            get { return columns; }
        }

        public List<IgnoreCaseHashtable> Params
        {
            get { return parameters; }
        }
    }
}
