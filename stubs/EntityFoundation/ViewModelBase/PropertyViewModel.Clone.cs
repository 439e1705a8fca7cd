// Stand-in for the host application's dialog view-model bases
// (torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase): not part of this project.
using System;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;

namespace torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase
{
    /// <summary>The view model of the dialog of an element of type <typeparamref name="TEntity"/>.</summary>
    public partial interface IPropertyViewModel<TEntity> : IPropertyViewModel
    {
        TEntity Element { get; }
    }

    public abstract partial class PropertyViewModel<TEntity, TView> : IPropertyViewModel<TEntity>, ICloneable
    {
        /// <summary>The help topic of the dialog.</summary>
        public int ContextId { get; set; }

        public virtual string DialogTitle => (Element as IReferrable)?.ShortName.Value ?? string.Empty;

        /// <summary>A copy of the view model (same element, same settings).</summary>
        public virtual object Clone()
        {
            return MemberwiseClone();
        }
    }
}
