// Stand-in for the host application's descriptor view models: not part of this project.
using System;

namespace torneTec.SystemDesk.GuiFoundation.ViewModels.DescriptorViewModels
{
    public partial class ORPropertyDescriptorViewModel<T>
    {
        /// <summary>When set, the field's properties button calls it (with the referenced element) instead of opening the default dialog.</summary>
        public event Action<object> CustomShowProperties;
    }
}
