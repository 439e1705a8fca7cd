// Stand-in for the host application's dialog view-model bases
// (torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase): not part of this project.
namespace torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase
{
    public abstract partial class PropertyViewModel<TEntity, TView>
    {
        /// <summary>
        /// Follows the changes of the element, or with true stops following them; the dialogs name the flag
        /// <paramref name="remove"/>, <paramref name="attach"/> or <paramref name="create"/> and pass false on opening, true on closing.
        /// </summary>
        protected void AddEntityPropertyChangedEvent(bool? remove = null, bool? attach = null, bool? create = null)
        {
            AddEntityPropertyChangedEvent(remove ?? attach ?? create ?? false);
        }
    }
}
