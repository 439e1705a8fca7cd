// Stand-in for the host application's property-change helpers (torneTec.SystemDesk.GuiFoundation.Helper.PropertyChanged):
// not part of this project.
namespace torneTec.SystemDesk.GuiFoundation.Helper.PropertyChanged
{
    using System.ComponentModel;

    /// <summary>An object that reports changes of its properties; <see cref="OnPropertyChanged"/> reports one.</summary>
    public abstract partial class NotifyPropertyChanged : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string propertyName)
        {
            RaisePropertyChanged(propertyName);
        }

        /// <summary>Raises <see cref="PropertyChanged"/>; a subclass with its own event raises that one instead.</summary>
        internal virtual void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public partial class BasePropertyChanged : NotifyPropertyChanged
    {
        internal override void RaisePropertyChanged(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }
    }
}
