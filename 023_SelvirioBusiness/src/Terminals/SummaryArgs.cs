/*
 * Event arguments for a summary action on one summary item. Handlers can fill AppendSubItems and
 * RemoveSubItems, two lists created empty with the arguments.
 */
using System;
using System.Collections.Generic;
using Furious.Common;
using Selvirio.Business.Terminals;

namespace Selvirio.Business.Terminals
{
	public class SummaryArgs : EventArgs
	{
		/// <summary>
		/// Action and item are stored as given; their internal setters stop outside handlers from
		/// swapping them, while the sub-item lists stay open to changes.
		/// </summary>
		public SummaryArgs(SummaryAction action,ISummaryItem summaryItem)
		{
			Action = action;
			SummaryItem = summaryItem;
		}

		#region public Properties
		/// <summary>
		/// 汇总动作
		/// </summary>
		public SummaryAction Action { get; internal set; }

		/// <summary>
		/// 汇总对象
		/// </summary>
		public ISummaryItem SummaryItem { get; internal set; }

		/// <summary>
		/// 添加子项数据
		/// </summary>
		public List<IgnoreCaseHashtable> AppendSubItems { get { return appendSubItems; } }
		private readonly List<IgnoreCaseHashtable> appendSubItems = new List<IgnoreCaseHashtable>();

		/// <summary>
		/// 移除子项数据
		/// </summary>
		public List<IgnoreCaseHashtable> RemoveSubItems { get { return removeSubItems; } }
		private readonly List<IgnoreCaseHashtable> removeSubItems = new List<IgnoreCaseHashtable>();
		#endregion
	}
}
