/*
 * Provides the view and view model for editing an IBswImplementation element, plus two read-only
 * row wrappers for ICode and ICompiler elements. The view model builds its BehaviorRef descriptor
 * on first read. That descriptor only offers IBswInternalBehavior candidates whose
 * RootAutosar.SdId matches the edited element's. The descriptor is disposed when the dialog
 * closes. The wrappers expose the wrapped element's short name, description and related values as
 * plain strings or an image.
 */
using System.Windows.Media;
using torneTec.SystemDesk.Components;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.BswModuleTemplate.BswBehavior;
using torneTec.SystemDesk.DomainModel.AUTOSAR.BswModuleTemplate.BswImplementation;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Implementation;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;
using torneTec.SystemDesk.GuiFoundation.ViewModels.DescriptorViewModels;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;
using DevExpress.Mvvm;
using DevExpress.Xpf.Grid;
using torneTec.SystemDesk.DomainModel.AUTOSAR;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;



namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Implementation
{
    /// <summary>
    /// Interaction logic for BswImplementationView.xaml
    /// </summary>
    public partial class BswImplementationView : BaseView
    {
        public BswImplementationView()
        {
            InitializeComponent();
        }
    }
    
    [EntityType(typeof(IBswImplementation)), License(LicenseType.SystemDeskSoftwareMode)]
  
    public class BswImplementationViewModel : ImplementationViewModel<IBswImplementation, BswImplementationView>
    {
        /// <summary>
        /// Stays null until BehaviorRef is first read, so a dialog that never shows the reference
        /// creates no descriptor.
        /// </summary>
        private ORPropertyDescriptorViewModel<IBswInternalBehavior>? behaviorRef;

        public ORPropertyDescriptorViewModel<IBswInternalBehavior>? BehaviorRef
        {
            get
            {
                // The ??= pattern builds the descriptor once and reuses it afterwards. The filter
                // keeps a behavior only when its RootAutosar.SdId equals that of the edited
                // element, so behaviors from a different root are not offered.
                return behaviorRef ?? (behaviorRef = new ORPropertyDescriptorViewModel<IBswInternalBehavior>(Element.BehaviorRef, this, "BehaviorRef", (ib) => ib.RootAutosar.SdId == Element.RootAutosar.SdId));
               
            }
        }

        public override void BeforeClosingDialog()
        {
            // The null-conditional call skips disposal when BehaviorRef was never read. Disposal
            // happens before the base closing steps run.
            behaviorRef?.Dispose();

            base.BeforeClosingDialog();
        }
      
    }
   

    /// <summary>
    /// Exposes an ICode element through WrapperProperty-marked properties: image, short name and
    /// SdDescription. The Image property has an empty Header.
    /// </summary>
    public class CodeDescriptorWrap : ElementWrapperBase<ICode>
    {
        [WrapperProperty(Header = "")]
        public ImageSource Image
        {
            get
            {
                return Element.ActualWpfImage.Source;
            }
        }

        [WrapperProperty]
        public string ShortName {
            get
            {
                return Element.ShortName.Value;
            }
        }
        [WrapperProperty]
        public string Desc
        {
            get
            {
                return Element.SdDescription.Value;
            }
        }
    
    }

    /// <summary>
    /// Exposes an ICompiler element's short name, vendor, version and SdDescription as strings,
    /// each read directly from the element's Value.
    /// </summary>
    public class CompilerWrap : ElementWrapperBase<ICompiler>
    {

        [WrapperProperty]
        public string ShortName
        {
            get
            {
                return Element.ShortName.Value;
            }
        }

        [WrapperProperty]
        public string Vendor
        {
            get
            {
                return Element.Vendor.Value;
            }
        }

        [WrapperProperty]
        public string Version
        {
            get
            {
                return Element.Version.Value;
            }
        }


        [WrapperProperty]
        public string Desc
        {
            get
            {
                return Element.SdDescription.Value;
            }
        }
    }


   
    
}
