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
        }

        public Type EntityType { get; }
    }
}

namespace torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase
{
    /// <summary>What grids, wrappers and tab parts need of the dialog they sit in.</summary>
    public partial interface IPropertyViewModel : IBaseViewModel
    {
        void OnPropertyChanged(string propertyName);
    }

    public abstract partial class PropertyViewModel<TEntity, TView> : IPropertyViewModel
    {
        /// <summary>The element the dialog was opened from (e.g. an ECU configuration), if any.</summary>
        public IBaseElement ContextElement { get; set; }

        void IPropertyViewModel.OnPropertyChanged(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }
    }
}

namespace torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Input;
    using torneTec.SystemDesk.GuiFoundation.Helper;

    public abstract partial class PropertyViewModel<TEntity, TView>
    {
        /// <summary>Shows the message of a failed check at the property, or clears it on success.</summary>
        public void UpdateErrorState<TProperty>(ElementCheckResult result, System.Linq.Expressions.Expression<Func<TProperty>> property)
        {
            UpdateErrorState(result, (property.Body as System.Linq.Expressions.MemberExpression)?.Member.Name);
        }
    }

    public partial class MultiGridCollectionViewModel<TBaseElement, TElementWrapper>
    {
        private RelayCommand newElementOfTypeCommand;

        /// <summary>Adds an element of the kind given as parameter (or the selected kind).</summary>
        public new ICommand NewElementCommand => newElementOfTypeCommand ?? (newElementOfTypeCommand =
            new RelayCommand(type => AddNew(type as string ?? SelectedNewType), type => addNewElements.Count > 0));
    }
}
