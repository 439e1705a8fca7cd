// Stand-in for the host application's descriptor view models: not part of this project.
using System;
using System.Windows.Input;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;

namespace torneTec.SystemDesk.GuiFoundation.ViewModels.DescriptorViewModels
{
    /// <summary>A reference field of a grid row or dialog.</summary>
    public partial interface IORPropertyDescriptorViewModel : IDisposable
    {
    }

    public abstract partial class AbstractORPropertyDescriptorViewModel<T> : IORPropertyDescriptorViewModel
    {
        public abstract void Dispose();
    }

    public partial class ORPropertyDescriptorViewModel<T> : AbstractORPropertyDescriptorViewModel<T>
    {
        private ICommand selectCommand;
        private ICommand deleteCommand;

        public IPropertyDescriptor<T> Descriptor => descriptor;

        /// <summary>The dialog the field is part of.</summary>
        public IBaseViewModel DialogViewModel => Owner;

        /// <summary>The select button: by default it runs <see cref="SelectType"/>.</summary>
        public ICommand SelectCommand
        {
            get { return selectCommand ?? (selectCommand = new RelayCommand(SelectType)); }
            set { selectCommand = value; }
        }

        /// <summary>The clear button: by default it runs <see cref="DeleteType"/>.</summary>
        public ICommand DeleteCommand
        {
            get { return deleteCommand ?? (deleteCommand = new RelayCommand(DeleteType)); }
            set { deleteCommand = value; }
        }

        /// <summary>Lets the user choose the referenced element: the dialog's own choice if it handed one in; the host's selection dialog is not here.</summary>
        protected virtual void SelectType(object obj)
        {
            CustomSelectType?.Invoke(obj);
        }

        /// <summary>Clears the reference (or calls the dialog's own delete), and tells <see cref="ElementDeleted"/> when it held an element and now holds none.</summary>
        protected virtual void DeleteType(object obj)
        {
            T deleted = descriptor.Value;
            if (CustomDeleteType != null)
            {
                CustomDeleteType(obj);
            }
            else
            {
                descriptor.TrySet(default(T));
            }

            if (deleted != null && descriptor.Value == null)
            {
                RaiseElementDeleted();
            }
        }
    }
}
