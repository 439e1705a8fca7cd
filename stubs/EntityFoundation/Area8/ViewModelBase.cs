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
