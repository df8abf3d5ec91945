using System;

namespace LabelCloud.WPFUI.Annotations
{
    /// <summary>
    /// Marks the method that raises PropertyChanged for the property name it is given
    /// (ModuleManagerWindowState.OnPropertyChanged); a marker only.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class NotifyPropertyChangedInvocatorAttribute : Attribute
    {
        public NotifyPropertyChangedInvocatorAttribute() { }

        public NotifyPropertyChangedInvocatorAttribute(string parameterName)
        {
            ParameterName = parameterName;
        }

        public string ParameterName { get; private set; }
    }
}
