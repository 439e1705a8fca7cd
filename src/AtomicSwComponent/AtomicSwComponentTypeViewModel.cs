/*
 * Registers a dialog view model for atomic software component types, which is also used when such
 * a component is opened in an ECU configuration context. It also defines a grid row wrapper that
 * exposes a software component internal behavior's icon, short name and description.
 */
namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.AtomicSwComponent
{
    using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
    using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
    using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
    using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Components.AtomicSwComponent;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
    using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
    using System.Windows.Media;

    [EntityType(typeof(IAtomicSwComponentType))]
    [EntityTypeInContext(typeof(IAtomicSwComponentType), typeof(IEcuConfiguration))]
    [License(Components.LicenseType.Activated)]
    public class AtomicSwComponentTypeViewModel : BaseAtomicSwComponentTypeViewModel<IAtomicSwComponentType, AtomicSwComponentTypeView>
    {
        #region Constructor

        public AtomicSwComponentTypeViewModel()
        {
            // The constructor only sets these five identifiers. The values match
            // DependencyOnArtifactViewModel except GeneralContextId, which is 200 here.
            MainModuleNumber = 101;
            SubModuleNumber = 710;
            GeneralContextId = 200;
            SpecialDataContextId = 102;
            AdvancedContextId = 100;
        }

        #endregion Constructor
    }

    /// <summary>
    /// Each property casts the wrapped behavior to a different interface. An element that does not
    /// implement IContainsIcons, IReferrable or IIdentifiable therefore throws InvalidCastException
    /// when the matching property is read.
    /// </summary>
    public class InternalBehaviorWrap : ElementWrapperBase<ISwcInternalBehavior>
    {
        [WrapperProperty(Header = "")]
        public ImageSource Image => ((IContainsIcons)Element).ActualWpfImage.Source;

        [WrapperProperty]
        public string ShortName => ((IReferrable)Element).ShortName.Value;

        [WrapperProperty]
        public string Desc => ((IIdentifiable)Element).SdDescription.Value;
    }
}
