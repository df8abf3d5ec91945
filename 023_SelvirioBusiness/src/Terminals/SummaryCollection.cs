/*
 * A list of summary items tied to the terminal records they summarize, with a record collection
 * for summary rows and a map from each summary row to its item.
 */
using System.Collections.Generic;
using Furious.Common;
using System;

namespace Selvirio.Business.Terminals
{
	[Serializable]
	public class SummaryCollection : List<ISummaryItem>, ISummaryCollection
	{
		private readonly ITerminalRecords terminalRecords;
		public SummaryCollection(ITerminalRecords terminalRecords)
		{
			this.terminalRecords = terminalRecords;
		}
		#region public Properties
		public ITerminalRecords TerminalRecords { get { return terminalRecords; } }

		public IgnoreCaseRecords SummaryRecords { get { return summaryRecords; } }

		private readonly IgnoreCaseRecords summaryRecords = new IgnoreCaseRecords();

		public Dictionary<IgnoreCaseHashtable, ISummaryItem> SummaryMappings { get { return summaryMappings; } }

		/// <summary>
		/// Uses the default comparer, so a row is found by its own equality, by reference unless
		/// IgnoreCaseHashtable overrides Equals, and not by matching contents.
		/// </summary>
		private readonly Dictionary<IgnoreCaseHashtable, ISummaryItem> summaryMappings = new Dictionary<IgnoreCaseHashtable, ISummaryItem>(); 
		#endregion
	}
}
