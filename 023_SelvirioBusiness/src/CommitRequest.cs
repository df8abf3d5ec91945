/*
 * Serializable commit request holding an integer key, two lists of records and an argument table.
 * The collections are created with the object and exposed only as references, so callers fill them
 * in place rather than assigning new ones.
 */
using System;
using System.Collections.Generic;
using Furious.Common;

namespace Selvirio.Business
{
    /// <summary>
    /// 击发请求
    /// </summary>
    [Serializable]
    public class CommitRequest
    {
        private readonly List<IgnoreCaseHashtable> primaryRecords = new List<IgnoreCaseHashtable>();
        private readonly List<IgnoreCaseHashtable> helperRecords = new List<IgnoreCaseHashtable>();
        private readonly IgnoreCaseHashtable arguments = new IgnoreCaseHashtable();

        public int Key { get; set; }

        public List<IgnoreCaseHashtable> PrimaryRecords { get { return primaryRecords; } }

        public List<IgnoreCaseHashtable> HelperRecords { get { return helperRecords; } }

        public IgnoreCaseHashtable Arguments { get { return arguments; } }
    }
}
