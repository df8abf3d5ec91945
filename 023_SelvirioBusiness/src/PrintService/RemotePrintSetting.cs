/*
 * Holds a remote print setting as serializable data. It has a source, lists of printers and
 * templates, and query mappings that tie a parameter name to a metadata column and a value column
 * name.
 */
using System;
using System.Collections.Generic;
using Selvirio.Business.Metadata;

namespace Selvirio.Business.PrintService
{
    /// <summary>
    /// 远程打印设置: 数据源, 服务器打印机, 模板以及查询参数映射
    /// </summary>
    [Serializable]
    public class RemotePrintSetting
    {
        /// <summary>
        /// The lists are created once and exposed without setters, so callers fill them in place
        /// and the references never change.
        /// </summary>
        private readonly List<RecordInfo> printers = new List<RecordInfo>();
        private readonly List<SimpleTemplateInfo> templates = new List<SimpleTemplateInfo>();
        private readonly List<QueryMapping> queryMappings = new List<QueryMapping>();

        /// <summary>
        /// Unlike the lists, the source is settable and starts null.
        /// </summary>
        public Source PrintSource { get; set; }

        public List<RecordInfo> Printers
        {
            get { return printers; }
        }

        public List<SimpleTemplateInfo> Templates
        {
            get { return templates; }
        }

        public List<QueryMapping> QueryMappings
        {
            get { return queryMappings; }
        }
    }

    /// <summary>
    /// 查询参数与元数据列的映射
    /// </summary>
    [Serializable]
    public class QueryMapping
    {
        /// <summary>
        /// Each of the three parts is set on its own, so any of them may be left null.
        /// </summary>
        public Column MetadataColumn { get; set; }

        public string ParamName { get; set; }

        public string ValueColumnName { get; set; }
    }

    /// <summary>
    /// 模板概要
    /// </summary>
    [Serializable]
    public class SimpleTemplateInfo
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Number { get; set; }
    }
}
