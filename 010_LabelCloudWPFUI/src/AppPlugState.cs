/*
 * View-model for one app plug-in row, stored in the ValueInfo record, where each property reads
 * and writes the key of its own name. DiaplayCaption runs the raw caption through
 * Global.GetLanguageForJson. Refresh copies every key of a newer record into the current one and
 * raises a change notification per key. This lets a list update an existing row in place without
 * replacing the object.
 */
using System;
using System.Windows.Input;
using Selvirio.Common;

namespace LabelCloud.WPFUI
{
	public class AppPlugState : ValueInfo
	{
		public Guid FRowID
		{
			get { return this.GetValue<Guid>(nameof(FRowID)); }
			set { this.SetValue(nameof(FRowID), value); }
		}

		public string FCaption
		{
			get { return this.GetValue<string>(nameof(FCaption)); }
			set
			{
				this.SetValue(nameof(FCaption), value);
				// Setting FCaption notifies only FCaption. DiaplayCaption, which is derived from
				// it, is not notified here.
				this.OnPropertyChanged(nameof(FCaption));
			}
		}

		public string DiaplayCaption
		{
			get { return Selvirio.Common.Global.GetLanguageForJson(this.GetValue<string>(nameof(FCaption))); }
		}

		public string FAppKey
		{
			get { return this.GetValue<string>(nameof(FAppKey)); }
			set { this.SetValue(nameof(FAppKey), value); }
		}

		public string FVersion
		{
			get { return this.GetValue<string>(nameof(FVersion)); }
			set { this.SetValue(nameof(FVersion), value); }
		}

		public string FInstanceKey
		{
			get { return this.GetValue<string>(nameof(FInstanceKey)); }
			set { this.SetValue(nameof(FInstanceKey), value); }
		}

		public DateTime FCreateTime
		{
			get { return this.GetValue<DateTime>(nameof(FCreateTime)); }
			set { this.SetValue(nameof(FCreateTime), value); }
		}

		public bool FIsEnable
		{
			get { return this.GetValue<bool>(nameof(FIsEnable)); }
			set { this.SetValue(nameof(FIsEnable), value); }
		}

		public bool FIsActive
		{
			get { return this.GetValue<bool>(nameof(FIsActive)); }
			set { this.SetValue(nameof(FIsActive), value); }
		}

		public int FOrder
		{
			get { return this.GetValue<int>(nameof(FOrder)); }
			set { this.SetValue(nameof(FOrder), value); }
		}

		public AppPlugState(IgnoreCaseHashtable info) : base(info)
		{
		}

		public void Refresh(IgnoreCaseHashtable info)
		{
			foreach (var item in info)
			{
				this.CurrentInfo[item.Key] = item.Value;
				// The notification uses the record's key name. Only properties named after a key
				// get refreshed this way, so the derived DiaplayCaption does not.
				this.OnPropertyChanged(item.Key);
			}
		}
	}
}
