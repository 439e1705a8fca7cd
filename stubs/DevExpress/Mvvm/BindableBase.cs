// Stand-in for DevExpress MVVM (DevExpress.Mvvm): not part of this project.
using System.ComponentModel;

namespace DevExpress.Mvvm
{
    /// <summary>The base of bindable classes: it has PropertyChanged.</summary>
    public abstract partial class BindableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
