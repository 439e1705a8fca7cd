// Stand-in for the host application's dialog view-model bases and grids
// (torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase): not part of this project.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes
{
    /// <summary>Names the element interface whose dialog the view model is when opened in the context of another element type.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public partial class EntityTypeInContextAttribute : Attribute
    {
        public EntityTypeInContextAttribute(Type entityType, Type contextType)
        {
            EntityType = entityType;
            ContextType = contextType;
        }

        public Type EntityType { get; }

        public Type ContextType { get; }
    }
}

namespace torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase
{
    /// <summary>What grids, wrappers and tab parts need of the dialog they sit in.</summary>
    public partial interface IPropertyViewModel : IBaseViewModel
    {
        IDialogManager DialogManager { get; }

        void OnPropertyChanged(string propertyName);
    }

    public abstract partial class PropertyViewModel<TEntity, TView> : IPropertyViewModel
    {
        private readonly Dictionary<string, string> fieldErrors = new Dictionary<string, string>();

        /// <summary>The element the dialog was opened from (e.g. an ECU configuration), if any.</summary>
        public IBaseElement ContextElement { get; set; }

        /// <summary>Opens further dialogs; the host sets it.</summary>
        public IDialogManager DialogManager { get; set; } = new DialogManager();

        void IPropertyViewModel.OnPropertyChanged(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }

        /// <summary>Marks a field of the dialog as erroneous with the given text.</summary>
        public void AddError(string propertyName, string message, Severity severity)
        {
            fieldErrors[propertyName] = message;
        }

        public void DeleteError(string propertyName)
        {
            fieldErrors.Remove(propertyName);
        }

        /// <summary>The error text of a field, or null.</summary>
        public string GetFieldError(string propertyName)
        {
            return fieldErrors.TryGetValue(propertyName, out string message) ? message : null;
        }
    }

    /// <summary>
    /// The rows of a grid: one <typeparamref name="TWrapper"/> per element of the list; adding and removing go
    /// through the delegates the dialog hands in.
    /// </summary>
    public partial class GridCollectionViewModel<T, TWrapper> : INotifyPropertyChanged, IDisposable
        where T : class
        where TWrapper : ElementWrapperBase<T>, new()
    {
        private readonly IEnumerable<T> source;
        private readonly Func<T, bool> remove;
        private readonly Func<IEnumerable<T>, bool> multiRemove;
        private readonly Func<T> addNew;
        private TWrapper selectedElement;

        public GridCollectionViewModel(IEnumerable<T> source, Func<T, bool> remove, Func<IEnumerable<T>, bool> multiRemove, Func<T> addNew, IBaseViewModel owner)
        {
            this.source = source;
            this.remove = remove;
            this.multiRemove = multiRemove;
            this.addNew = addNew;
            Owner = owner;
            Refresh();
        }

        public GridCollectionViewModel(IEnumerable<T> source, Func<T> addNew, IBaseViewModel owner)
            : this(source, null, null, addNew, owner)
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public IBaseViewModel Owner { get; }

        /// <summary>One wrapper per element of the list, in its order.</summary>
        public ObservableCollection<TWrapper> Elements { get; } = new ObservableCollection<TWrapper>();

        public TWrapper SelectedElement
        {
            get { return selectedElement; }
            set
            {
                selectedElement = value;
                OnPropertyChanged(nameof(SelectedElement));
            }
        }

        /// <summary>The selected rows (wrappers).</summary>
        public ObservableCollection<object> SelectedElements { get; } = new ObservableCollection<object>();

        /// <summary>Adds an element through the dialog's delegate; its row follows from the list's change.</summary>
        public T AddNew()
        {
            return addNew?.Invoke();
        }

        /// <summary>Removes the selected rows' elements through the dialog's delegates.</summary>
        public bool RemoveSelected()
        {
            List<T> elements = SelectedElements.OfType<TWrapper>().Select(w => w.Element).ToList();
            if (elements.Count == 0 && SelectedElement != null)
            {
                elements.Add(SelectedElement.Element);
            }

            if (elements.Count > 1 && multiRemove != null)
            {
                return multiRemove(elements);
            }

            return remove != null && elements.All(remove);
        }

        /// <summary>Wraps the list's elements anew.</summary>
        public void Refresh()
        {
            foreach (TWrapper wrapper in Elements)
            {
                wrapper.Dispose();
            }

            Elements.Clear();
            foreach (T element in source ?? Enumerable.Empty<T>())
            {
                Elements.Add(new TWrapper { Element = element, DialogViewModel = Owner });
            }

            if (SelectedElement != null && !Elements.Any(w => w.Element == SelectedElement.Element))
            {
                SelectedElement = null;
            }
        }

        /// <summary>Follows a change of the list.</summary>
        public void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Refresh();
        }

        public virtual void Dispose()
        {
            foreach (TWrapper wrapper in Elements)
            {
                wrapper.Dispose();
            }

            Elements.Clear();
            SelectedElements.Clear();
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
