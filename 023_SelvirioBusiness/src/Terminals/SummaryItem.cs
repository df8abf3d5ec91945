/*
 * One summary row paired with the detail records that make it up. The parameterless constructor
 * leaves SummaryRecord null, while DetailRecords starts as an empty collection.
 */
using System;
using Furious.Common;

namespace Selvirio.Business.Terminals
{
	[Serializable]
	public class SummaryItem : ISummaryItem
	{
		public SummaryItem(IgnoreCaseHashtable summaryRecord)
		{
			SummaryRecord = summaryRecord;
		}

		public SummaryItem()
		{
		}

		#region Public Properties
		public IgnoreCaseHashtable SummaryRecord { get; internal set; }

		public IgnoreCaseRecords DetailRecords { get { return detailRecords; } }

		private readonly IgnoreCaseRecords detailRecords = new IgnoreCaseRecords(); 
		#endregion
	}
}
