using System;
using Furious.Common;

namespace Selvirio.Business.Terminals
{
	/// <summary>
	///     当缓存记录修改时触发参数。
	/// </summary>
	public class RecordChangedArgs : EventArgs
	{
		/// <summary>
		///     构造方法
		/// </summary>
		/// <param name="oldRecord">旧的数据。</param>
		/// <param name="newRecord">新的数据。</param>
		public RecordChangedArgs(IgnoreCaseHashtable oldRecord, IgnoreCaseHashtable newRecord)
		{
			// Stored as passed, without copying, so a handler that edits NewRecord changes the
			// caller's record directly.
			OldRecord = oldRecord;
			NewRecord = newRecord;
		}

		/// <summary>
		///     旧的数据。
		/// </summary>
		public IgnoreCaseHashtable OldRecord { get; internal set; }

		/// <summary>
		///     新的数据。
		/// </summary>
		public IgnoreCaseHashtable NewRecord { get; internal set; }
	}
}
