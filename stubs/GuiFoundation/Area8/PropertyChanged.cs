// Stand-in for the host application's property-change helpers (torneTec.SystemDesk.GuiFoundation.Helper.PropertyChanged):
// not part of this project.
namespace torneTec.SystemDesk.GuiFoundation.Helper.PropertyChanged
{
    /// <summary>An object that reports changes of its properties; <see cref="OnPropertyChanged"/> reports one.</summary>
    public abstract partial class NotifyPropertyChanged
    {
        public void OnPropertyChanged(string propertyName)
        {
            RaisePropertyChanged(propertyName);
        }

        protected abstract void RaisePropertyChanged(string propertyName);
    }

    public partial class BasePropertyChanged : NotifyPropertyChanged
    {
        protected override void RaisePropertyChanged(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }
    }
}
