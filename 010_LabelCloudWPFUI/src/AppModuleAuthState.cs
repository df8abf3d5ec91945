/*
 * View-model for one module's authorization entry, stored in the ValueInfo record, where each
 * F-property reads and writes the key of its own name. The expiry date is compared with server
 * time to produce a status text and an icon resource key. The icon brush is loaded from
 * AppResource.xaml in the user's app-data folder. Three nested commands, created per instance,
 * open a Popup passed as parameter, open the module manager for this instance key, or open this
 * app's billing page in a web view.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Xaml.Schema;
using Selvirio.Common;
using Selvirio.UI;
using Microsoft.Practices.Unity;

namespace LabelCloud.WPFUI
{
	public class AppModuleAuthState : ValueInfo
	{
		public ICommand PopupClick { get; }

		public ICommand AuthUserClick { get; }

		public ICommand BuyModuleClick { get; }

		public Guid FModuleId
		{
			get { return this.GetValue<Guid>(nameof(FModuleId)); }
			set { this.SetValue(nameof(FModuleId), value); }
		}

		public string FModuleKey
		{
			get { return this.GetValue<string>(nameof(FModuleKey)); }
			set { this.SetValue(nameof(FModuleKey), value); }
		}

		public string FCaption
		{
			get { return this.GetValue<string>(nameof(FCaption)); }
			set { this.SetValue(nameof(FCaption), value); }
		}

		public string FValue
		{
			get { return this.GetValue<string>(nameof(FValue)); }
			set { this.SetValue(nameof(FValue), value); }
		}

		public DateTime FExpDate
		{
			get { return this.GetValue<DateTime>(nameof(FExpDate)); }
			set
			{
				this.SetValue(nameof(FExpDate), value);
				// ExpDateStr is computed from FExpDate, so its binding is told to refresh as well.
				this.OnPropertyChanged(nameof(ExpDateStr));
			}
		}

		public string ExpDateStr
		{
			get
			{
				DateTime now = Global.Instance.GetCurrentTime();
				// An expiry already past shows the fixed trial-period label.
				if (FExpDate < now) return "试用期";
				// For example, an expiry five days ahead shows the date in year-month-day form.
				if (FExpDate.AddDays(15) > now) return FExpDate.ToString("yyyy年MM月dd日");
				return $"剩余 {(FExpDate - now).TotalDays + 1}天";
			}
		}

		public int FUserCount
		{
			get { return this.GetValue<int>(nameof(FUserCount)); }
			set { this.SetValue(nameof(FUserCount), value); }
		}

		public string ModuleIconKey
		{
			get
			{
				// With an empty module id the base key is used without any expiry suffix.
				if (this.FModuleId == Guid.Empty) return "ModuleIcon_" + FModuleKey;
				DateTime now = Global.Instance.GetCurrentTime();

				// An expired module gets the "_Out" icon variant.
				if (FExpDate < now)
					return "ModuleIcon_" + FModuleKey + "_Out";
				if (FExpDate.AddDays(15) <= now)
					return "ModuleIcon_" + FModuleKey + "_Warn";
				return "ModuleIcon_" + FModuleKey;
			}
		}

		private DrawingBrush _imageBrush = null;
		public DrawingBrush ModuleIcon
		{
			get
			{
				// The brush is cached after the first load that finds the resource file. If rc is
				// null, the field stays null and the file is read again on the next access.
				if (this._imageBrush != null) return this._imageBrush;
				var rc = LcResources.FromLocalFile(Path.Combine(Global.CurrentUserAppDataDir, "AppResource.xaml"));
				if (rc != null)
				{
					// The key is taken when the brush is first loaded, so a later change to
					// FExpDate does not swap the cached brush.
					this._imageBrush = (DrawingBrush)rc[this.ModuleIconKey];
				}
				return this._imageBrush;
			}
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

		public string FAppCaption
		{
			get { return this.GetValue<string>(nameof(FAppCaption)); }
			set { this.SetValue(nameof(FAppCaption), value); }
		}

		public AppModuleAuthState(IgnoreCaseHashtable info)
			: base(info)
		{
			this.PopupClick = new PopupClickImp(this);
			this.AuthUserClick = new AuthUserClickImp(this);
			this.BuyModuleClick = new BuyModelClickImp(this);
		}

		private class PopupClickImp : ICommand
		{
			private AppModuleAuthState owner = null;

			public PopupClickImp(AppModuleAuthState owner)
			{
				this.owner = owner;
			}

			public void Execute(object parameter)
			{
				// Any parameter that is not a Popup is ignored.
				var poper = parameter as Popup;
				if (poper == null) return;
				poper.IsOpen = true;
			}

			public bool CanExecute(object parameter)
			{
				return true;
			}

			public event EventHandler CanExecuteChanged;
		}

		private class AuthUserClickImp : ICommand
		{
			private readonly AppModuleAuthState owner = null;

			public AuthUserClickImp(AppModuleAuthState owner)
			{
				this.owner = owner;
			}

			public void Execute(object parameter)
			{
				// The modal manager window opens with this entry's instance key preselected.
				var win = new ModuleManagerWindow { DefaultAppInstanceKey = owner.FInstanceKey };
				win.ShowDialog();
			}

			public bool CanExecute(object parameter)
			{
				return true;
			}

			public event EventHandler CanExecuteChanged;
		}

		private class BuyModelClickImp : ICommand
		{
			private readonly AppModuleAuthState owner = null;

			public BuyModelClickImp(AppModuleAuthState owner)
			{
				this.owner = owner;
			}

			public void Execute(object parameter)
			{
				// The environment registered as "ServerObj" supplies the billing address for this
				// entry's FAppKey, and that page is shown in a modal web view.
				var url = Global.Instance.Container.Resolve<Selvirio.Business.IGlobalEnvironment>("ServerObj").GetModuleBillAddress(owner.FAppKey);
				var win = new WebViewWindow("云应用商城", url);
				win.ShowDialog();
			}

			public bool CanExecute(object parameter)
			{
				return true;
			}

			public event EventHandler CanExecuteChanged;
		}
	}
}
