using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Selvirio.Common;

namespace LabelCloud.WPFUI
{
    /// <summary>
    /// A bindable record over one IgnoreCaseHashtable (CurrentInfo): the typed properties of the
    /// view models read and write its keys; a changed key raises PropertyChanged under its own name
    /// and keeps the value it had before, so RejectChanges can put it back and AcceptChanges can
    /// keep the new one. BeginEdit copies the whole record (nested records and lists of records
    /// too, which the child view models change in place), so RejectChanges after it puts back
    /// every key as it was when the edit began.
    /// </summary>
    public class ValueInfo : INotifyPropertyChanged
    {
        private readonly IgnoreCaseHashtable orgValues = new IgnoreCaseHashtable();
        private IgnoreCaseHashtable editValues;

        public ValueInfo(IgnoreCaseHashtable info)
        {
            CurrentInfo = info ?? new IgnoreCaseHashtable();
        }

        public IgnoreCaseHashtable CurrentInfo { get; }

        public T GetValue<T>(string key)
        {
            return CurrentInfo.GetValue<T>(key);
        }

        public void SetValue(string key, object value)
        {
            var orgValue = CurrentInfo[key];
            if (Equals(orgValue, value))
                return;
            if (!orgValues.ContainsKey(key))
                orgValues[key] = orgValue;
            CurrentInfo[key] = value;
            OnPropertyChanged(key);
        }

        public void BeginEdit()
        {
            editValues = (IgnoreCaseHashtable)CopyValue(CurrentInfo);
            orgValues.Clear();
        }

        public void AcceptChanges()
        {
            editValues = null;
            orgValues.Clear();
        }

        public void RejectChanges()
        {
            foreach (var item in (editValues ?? orgValues).ToList())
            {
                CurrentInfo[item.Key] = item.Value;
                OnRejectChange(item.Key, item.Value);
                OnPropertyChanged(item.Key);
            }
            editValues = null;
            orgValues.Clear();
        }

        private static object CopyValue(object value)
        {
            if (value is IgnoreCaseHashtable record)
            {
                var copy = new IgnoreCaseHashtable();
                foreach (var item in record)
                    copy[item.Key] = CopyValue(item.Value);
                return copy;
            }
            if (value is IList<IgnoreCaseHashtable> records)
                return records.Select(r => (IgnoreCaseHashtable)CopyValue(r)).ToList();
            return value;
        }

        protected virtual void OnRejectChange(string property, object orgValue)
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
