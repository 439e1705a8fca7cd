// Stand-in for the host application's dialog view-model bases
// (torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase): not part of this project.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Controls;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase
{
    public abstract partial class PropertyViewModel<TEntity, TView>
    {
        private TabItem selectedTabItem;

        /// <summary>The tab the user shows; setting it tells the dialog.</summary>
        public TabItem SelectedTabItem
        {
            get { return selectedTabItem; }
            set
            {
                selectedTabItem = value;
                OnSelectedTabChange();
            }
        }

        /// <summary>Opens other dialogs; the host sets it.</summary>
        public IDialogManagerDialogs DialogManager { get; set; }

        protected void OnPropertyChanged<TProperty>(Expression<Func<TProperty>> property)
        {
            OnPropertyChanged((property.Body as MemberExpression)?.Member.Name);
        }

        /// <summary>Shows the message of a failed model change at the property.</summary>
        protected void AddError(string propertyName, ElementCheckResult result)
        {
            UpdateErrorState(result?.MessageText, propertyName);
        }
    }

    /// <summary>The rows of a grid: one wrapper of type <typeparamref name="TWrapper"/> per element of a list.</summary>
    public partial class GridCollectionViewModel<T, TWrapper> : IDisposable
        where T : class
        where TWrapper : ElementWrapperBase<T>, new()
    {
        private readonly IList<T> elements;
        private readonly Func<T> addElement;
        private int updateDepth;

        public GridCollectionViewModel(IList<T> elements, Func<T> addElement, IBaseViewModel owner)
        {
            this.elements = elements;
            this.addElement = addElement;
            Owner = owner;
            Refresh();
        }

        public IBaseViewModel Owner { get; }

        public ObservableCollection<TWrapper> Wrappers { get; } = new ObservableCollection<TWrapper>();

        /// <summary>Adds an element through the dialog's add delegate; the list's change adds its row.</summary>
        public T AddElement()
        {
            return addElement?.Invoke();
        }

        public void BeginDataUpdate()
        {
            updateDepth++;
        }

        public void EndDataUpdate()
        {
            if (updateDepth > 0 && --updateDepth == 0)
            {
                Refresh();
            }
        }

        /// <summary>Follows a change of the element list.</summary>
        public void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (updateDepth == 0)
            {
                Refresh();
            }
        }

        /// <summary>Makes the rows anew from the element list.</summary>
        public void Refresh()
        {
            foreach (TWrapper wrapper in Wrappers)
            {
                wrapper.Dispose();
            }

            Wrappers.Clear();
            foreach (T element in elements ?? Enumerable.Empty<T>())
            {
                Wrappers.Add(new TWrapper { Element = element, DialogViewModel = Owner });
            }
        }

        public void Dispose()
        {
            foreach (TWrapper wrapper in Wrappers)
            {
                wrapper.Dispose();
            }

            Wrappers.Clear();
        }
    }
}
