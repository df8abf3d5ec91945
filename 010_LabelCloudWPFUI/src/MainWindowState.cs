// The client main window's state (written from its callers: 014 Program fills it after sign-in, the channel, functional and
// message commands and 005's NotifyDecoder change it, the main window binds it).
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using LabelCloud.Business.AppPlugs;
using Selvirio.Common;

namespace LabelCloud.WPFUI
{
    public class MainWindowState : INotifyPropertyChanged
    {
        public static MainWindowState Instance { get; } = new MainWindowState();

        private MainWindowState()
        {
        }

        /// <summary>
        /// The main window, set by the window itself (the commands change its cursor).
        /// </summary>
        public Window MainWindow { get; set; }

        private UserCard userInfo;
        public UserCard UserInfo
        {
            get { return userInfo; }
            set
            {
                userInfo = value;
                OnPropertyChanged(nameof(UserInfo));
            }
        }

        public ObservableCollection<ChannelPageState> ChannelTabs { get; } = new ObservableCollection<ChannelPageState>();

        public ObservableCollection<FunctionalPageState> SystemMenus { get; } = new ObservableCollection<FunctionalPageState>();

        public ObservableCollection<MessageState> Messages { get; } = new ObservableCollection<MessageState>();

        private ChannelPageState currentChannelPage;
        public ChannelPageState CurrentChannelPage
        {
            get { return currentChannelPage; }
            set
            {
                if (currentChannelPage == value)
                    return;
                currentChannelPage = value;
                OnPropertyChanged(nameof(CurrentChannelPage));
                // The apps' client hooks hear of the focused channel (an app not yet set up asks for its settings).
                if (value != null)
                    foreach (var hook in AppExpendLoader.Instance.GetClientHookExpends())
                        hook.OnFocusChannelChanged(value.CurrentInfo, value.AppPlug?.CurrentInfo);
            }
        }

        /// <summary>
        /// Adds a channel (a record with its FuncGroups and their AppFuncs) after the others; the first one becomes current.
        /// </summary>
        public void AppendChannel(IgnoreCaseHashtable channelInfo)
        {
            var channel = new ChannelPageState(channelInfo);
            ChannelTabs.Add(channel);
            if (CurrentChannelPage == null)
                CurrentChannelPage = channel;
        }

        /// <summary>
        /// Closes the channel's running functions and removes it; when it was current, the first channel left takes its place.
        /// </summary>
        public void RemoveChannel(ChannelPageState channel)
        {
            channel.CurrentFunctionalPage = null;
            foreach (var funcPage in channel.RunningFuncs.ToList())
                FunctionalCloseCommand.Instance.Execute(funcPage);
            ChannelTabs.Remove(channel);
            if (CurrentChannelPage == channel)
                CurrentChannelPage = ChannelTabs.FirstOrDefault();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
