// Stand-in for the host application's dialog view-model bases
// (torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase): not part of this project.
namespace torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase
{
    public abstract partial class PropertyViewModel<TEntity, TView>
    {
        public double DialogWidth { get; set; }

        /// <summary>Called when a sub dialog opened from this dialog closed; true when it was confirmed.</summary>
        public virtual void OnSubDialogClosed(bool dialogResult)
        {
        }
    }
}
