// Stand-in for the host application's property-change helpers (torneTec.SystemDesk.GuiFoundation.Helper.PropertyChanged):
// not part of this project.
namespace torneTec.SystemDesk.GuiFoundation.Helper.PropertyChanged
{
    public abstract partial class NotifyPropertyChanged
    {
        /// <summary>Drops every handler.</summary>
        internal void ClearPropertyChanged()
        {
            PropertyChanged = null;
        }
    }
}
