// Stand-in for the host application's descriptor view models
// (torneTec.SystemDesk.GuiFoundation.ViewModels.DescriptorViewModels): not part of this project.
using System;
using System.ComponentModel;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;

namespace torneTec.SystemDesk.GuiFoundation.ViewModels.DescriptorViewModels
{
    /// <summary>The reference field of a dialog: shows the referenced element of a descriptor and follows its changes.</summary>
    public partial class ORPropertyDescriptorViewModel<T> : INotifyPropertyChanged, IDisposable
    {
        private readonly IPropertyDescriptor<T> descriptor;

        public ORPropertyDescriptorViewModel(IPropertyDescriptor<T> descriptor, IBaseViewModel owner, string propertyName,
            Func<T, bool> filter = null, Action afterChange = null)
        {
            this.descriptor = descriptor;
            Owner = owner;
            AfterChange = afterChange;
            descriptor.PropertyChanged += DescriptorChanged;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private IBaseViewModel Owner { get; }

        private Action AfterChange { get; }

        public override void Dispose()
        {
            descriptor.PropertyChanged -= DescriptorChanged;
        }

        private void DescriptorChanged(object sender, PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Descriptor)));
            AfterChange?.Invoke();
        }
    }
}
