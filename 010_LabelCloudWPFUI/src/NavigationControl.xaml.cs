/*
 * User control that implements IFunctional with minimal behaviour. No action handlers or helpers
 * are registered, OnCanUseAction refuses every action, Release always reports success, and
 * Initialization does nothing. Active puts the control into the container border of the
 * ChannelPageState held in its DataContext.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using Selvirio.Common;
using Selvirio.UI;

namespace LabelCloud.WPFUI
{
	/// <summary>
	/// NavigationControl.xaml 的交互逻辑
	/// </summary>
	public partial class NavigationControl : UserControl, IFunctional
	{
		public NavigationControl()
		{
			InitializeComponent();
		}

		public IgnoreCaseHashtable FunctionalArgs { get; } = new IgnoreCaseHashtable();

		public IgnoreCaseDictionary<ActionHandler> ActionHandlers { get; } =
			new IgnoreCaseDictionary<ActionHandler>();

		public IList<IFormHelper> CurrentHelpers { get; } = new List<IFormHelper>();

		public FunctionalInfo CurrentFunctionalInfo { get; }

		public IFunctionalContainer FunctionalContainer { get; }

		/// <summary>
		/// Never assigned, so it always reads false.
		/// </summary>
		public bool IsReleased { get; }

		public bool OnCanUseAction(ActionInfo actionInfo)
		{
			return false;
		}

		public bool Release()
		{
			return true;
		}

		public void Initialization(FunctionalInfo functionalInfo, IFunctionalContainer container)
		{

		}

		public void Active()
		{
			// A DataContext of another type throws InvalidCastException. A null DataContext makes
			// the next line throw.
			var state = (ChannelPageState)this.DataContext;
			state.ContainerBorder.Child = this;
		}
	}
}
