// Stand-in for the host application's dialog view-model bases
// (torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase): not part of this project.
using System;
using System.Linq.Expressions;
using System.Windows.Controls;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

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
}

namespace torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase
{
    public abstract partial class BaseGridCollectionViewModel<TBaseElement, TElementWrapper>
    {
        /// <summary>Adds a row through the dialog's add delegate (the same as <c>NewCommand</c>).</summary>
        public System.Windows.Input.ICommand NewElementCommand => NewCommand;

        /// <summary>Deletes the selected rows' elements (the same as <c>DeleteCommand</c>).</summary>
        public System.Windows.Input.ICommand DeleteElementCommand => DeleteCommand;
    }
}
