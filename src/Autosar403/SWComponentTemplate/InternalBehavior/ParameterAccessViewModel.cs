using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using torneTec.SystemDesk.Components;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior;

/// <summary>
/// Represents a view model that manages the state of <see cref="IParameterAccess"/>s.
/// </summary>
[EntityType(typeof(IParameterAccess))]
[License(LicenseType.Advanced)]
public class ParameterAccessViewModel : NamedEntityPropertyViewModel<IParameterAccess, ParameterAccessView>
{
    #region Constructors

    /// <summary>
    /// Constructs a new instance of the <see cref="ParameterAccessViewModel" />.
    /// Initializes the view model by setting main module number, sub module number,
    /// and context specific information like content id properties.
    /// </summary>
    public ParameterAccessViewModel()
    {
        #region Setting main module number

        MainModuleNumber = 101;

        #endregion Setting main module number

        #region Setting sub module number

        SubModuleNumber = 710;

        #endregion Setting sub module number

        #region Setting content IDs

        GeneralContextId = 2330;

        #endregion Setting content IDs
    }

    #endregion Constructors

    #region Public Properties

    /// <summary>
    /// Gets the string representation of the accessed parameter.
    /// </summary>
    [SuppressMessage("PR Issue", "PR960:Property changed event is missing", Justification = "False Positive")]
    public string AccessedParameter
    {
        get
        {
            // With no accessed parameter reference set, the field stays empty.
            if (Element.AccessedParameter.Value is not { } parameterRef)
            {
                return string.Empty;
            }

            var parameterInAtomicSWCTypeInstanceRef = parameterRef.AutosarParameterIref.Value;

            // A local parameter reference takes precedence, so the instance reference is not shown
            // when both are set.
            if (parameterRef.LocalParameterRef.Value is not null)
            {
                return $"Local parameter ref: {parameterRef.LocalParameterRef.Value.ShortName.Value}";
            }

            // Neither a local nor an instance reference is set, so nothing is shown.
            if (parameterInAtomicSWCTypeInstanceRef is not { } autosar403ParameterInAtomicSWCTypeInstanceRef)
            {
                return string.Empty;
            }

            // The text is built as port, root, contexts, then target, joined with dots. For
            // example port P, root R, contexts C1 and C2, target T give "Instance ref:
            // P.R.C1.C2.T".
            var parts = new List<string>();
            if (autosar403ParameterInAtomicSWCTypeInstanceRef.RootParameterDataPrototypeRef.Value is not null)
            {
                parts.Add(autosar403ParameterInAtomicSWCTypeInstanceRef.RootParameterDataPrototypeRef.Value.ShortName.Value);
            }

            parts.AddRange(autosar403ParameterInAtomicSWCTypeInstanceRef.ContextDataPrototypeRef.Select(context => context.ShortName.Value));

            // A missing port or target is shown as "?" so the path keeps its position count, for
            // example "?.R.T".
            var portPrototype = autosar403ParameterInAtomicSWCTypeInstanceRef.PortPrototypeRef.Value is null
                ? @"?"
                : autosar403ParameterInAtomicSWCTypeInstanceRef.PortPrototypeRef.Value.ShortName.Value;
            var targetDataPrototype = autosar403ParameterInAtomicSWCTypeInstanceRef.TargetDataPrototypeRef.Value is null
                ? @"?"
                : autosar403ParameterInAtomicSWCTypeInstanceRef.TargetDataPrototypeRef.Value.ShortName.Value;

            // The port goes first, after the root and contexts have been added.
            parts.Insert(0, portPrototype);
            parts.Add(targetDataPrototype);

            return $"Instance ref: {string.Join(".", parts)}";
        }
    }

    #endregion Public Properties

    #region Overrides

    /// <summary>
    /// This method is called by the DataExchange framework to perform collateral actions
    /// before the dialog is opened.
    /// </summary>
    public override void BeforeOpeningDialog()
    {
        base.BeforeOpeningDialog();
    }

    /// <summary>
    /// This method is called by the DataExchange framework to perform collateral actions
    /// before the dialog is closed.
    /// </summary>
    public override void BeforeClosingDialog()
    {
        base.BeforeClosingDialog();
    }

    protected override void OnSelectedTabChange()
    {
        // Raising with an empty name tells bindings that all properties changed; AccessedParameter
        // is computed, so it is also raised by name.
        OnPropertyChanged(string.Empty);
        OnPropertyChanged(() => AccessedParameter);

        base.OnSelectedTabChange();
    }

    #endregion Overrides
}
