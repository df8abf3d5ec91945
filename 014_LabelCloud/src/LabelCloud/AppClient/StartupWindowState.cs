// The progress of the client's start (written from Program, whose loading thread counts the steps and sets the message
// the startup window binds).
using System.ComponentModel;

namespace LabelCloud.AppClient
{
    /// <summary>
    /// The progress of the client's start, as the loading thread reports it and the startup window
    /// shows it.
    /// </summary>
    public class StartupWindowState : INotifyPropertyChanged
    {
        /// <summary>
        /// The one shared instance. The loading thread writes to it and the startup window binds to
        /// it, so both must see this same object.
        /// </summary>
        public static StartupWindowState Instance { get; } = new StartupWindowState();

        private StartupWindowState()
        {
        }

        private int currStep;
        public int CurrStep
        {
            get { return currStep; }
            set
            {
                // The change is announced on every set, even when the value is unchanged, and on
                // whichever thread sets it.
                currStep = value;
                OnPropertyChanged(nameof(CurrStep));
            }
        }

        private int totalStep;
        public int TotalStep
        {
            get { return totalStep; }
            set
            {
                totalStep = value;
                OnPropertyChanged(nameof(TotalStep));
            }
        }

        public string Message { get; private set; }

        /// <summary>
        /// Message has a private setter, so this is the only way to change it, and the change
        /// notice always follows.
        /// </summary>
        public void SetMessage(string message)
        {
            Message = message;
            OnPropertyChanged(nameof(Message));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
