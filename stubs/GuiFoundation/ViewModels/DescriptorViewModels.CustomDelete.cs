// Stand-in for the host application's descriptor view models
// (torneTec.SystemDesk.GuiFoundation.ViewModels.DescriptorViewModels): not part of this project.
using System;

namespace torneTec.SystemDesk.GuiFoundation.ViewModels.DescriptorViewModels
{
    public partial class ORPropertyDescriptorViewModel<T>
    {
        /// <summary>Called instead of clearing the reference when the user deletes it.</summary>
        public Action<object> CustomDeleteType { get; set; }
    }
}
