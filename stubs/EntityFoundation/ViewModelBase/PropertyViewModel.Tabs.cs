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
