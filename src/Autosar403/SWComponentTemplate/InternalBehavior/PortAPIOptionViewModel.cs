using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using torneTec.SystemDesk.Components;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior;

/// <summary>
/// Represents a view model that manages the properties of port api option.
/// </summary>
[EntityType(typeof(IPortAPIOption))]
[License(LicenseType.Advanced)]
public class PortAPIOptionViewModel : GeneralEntityPropertyViewModel<IPortAPIOption, PortAPIOptionView>
{
    private GridCollectionViewModel<IPortDefinedArgumentValue, PortDefinedArgumentWrapper> arguments;

    #region Constructors

    /// <summary>
    /// Constructs a new instance of the <see cref="PortAPIOptionViewModel" />.
    /// Initializes the view model by setting main module number, sub module number,
    /// and context specific information like content id properties.
    /// </summary>
    public PortAPIOptionViewModel()
    {
        #region Setting main module number

        MainModuleNumber = 101;

        #endregion Setting main module number

        #region Setting sub module number

        SubModuleNumber = 710;

        #endregion Setting sub module number

        #region Setting content IDs

        GeneralContextId = 2060;
        SpecialDataContextId = 102;
        AdvancedContextId = 100;

        #endregion Setting content IDs
    }

    #endregion Constructors

    #region Public Properties

    /// <summary>
    /// Gets the <see cref="PortDefinedArgumentValueViewModel" />s of the port defined argument values for <see cref="IPortAPIOption" />.
    /// </summary>
    public GridCollectionViewModel<IPortDefinedArgumentValue, PortDefinedArgumentWrapper> Arguments
    {
        get
        {
            // Created on first access; BeforeClosingDialog removes the handler added here and
            // drops the grid.
            if (arguments == null)
            {
                arguments = new GridCollectionViewModel<IPortDefinedArgumentValue, PortDefinedArgumentWrapper>(Element.PortArgValues, AddNewArgument, this);
                Element.PortArgValues.CollectionChanged += arguments.OnCollectionChanged;
            }

            return arguments;
        }
    }

    /// <summary>
    /// Gets the name of the referred element of <see cref="IPortRef" />.
    /// </summary>
    [SuppressMessage("PR Issue", "PR960:Property changed event is missing", Justification = "It is never changed.")]
    public string ReferredElement
    {
        get
        {
            string result;
            // The return value is ignored, so the result is whatever the out value is when no
            // element is found.
            Element.TryGetReferredElement(out result);
            return result;
        }
    }

    /// <summary>
    /// Gets or sets the enable take address of <see cref="IPortAPIOption" />.
    /// </summary>
    public bool? EnableTakeAddress
    {
        get
        {
            return Element.EnableTakeAddress.Value;
        }

        set
        {
            // A rejected value leaves the element unchanged and shows the message as an error; the
            // change is raised in either case so the checkbox shows the stored value again.
            UpdateErrorState(Element.EnableTakeAddress.TrySet(value).MessageText, () => Element.EnableTakeAddress);
            OnPropertyChanged("EnableTakeAddress");
        }
    }

    /// <summary>
    /// Gets or sets the indirect api setting of <see cref="IPortAPIOption" />.
    /// </summary>
    public bool? IndirectApi
    {
        get
        {
            return Element.IndirectApi.Value;
        }

        set
        {
            // Same pattern as EnableTakeAddress: the error state reflects TrySet and the binding
            // is refreshed.
            UpdateErrorState(Element.IndirectApi.TrySet(value).MessageText, () => Element.IndirectApi);
            OnPropertyChanged("IndirectApi");
        }
    }

    // Here is a bug that if you have toggled the arguments tab visibliity by adding and
    // removing argumants, the visibility of the tab will not toggle like the first time.
    // To solve this issue, where enough time is a similar solution like this case and all
    // conditions were checked, there is a lockArgumentsAreVisible variable which by default is false but
    // after adding arguments, it will be set to true forever even if there are no arguments or port prototype is not from server.
    public bool ShowArgumentsTab
    {
        get
        {
            // Once the tab has been shown, the flag stays set for the life of this view model, so
            // removing all arguments or changing the port never hides it again.
            lockArgumentsAreVisible |= Element.PortArgValues.Any() || IsServerPort();
            return Element.PortArgValues.Any() || IsServerPort() || lockArgumentsAreVisible;
        }
    }

    private bool lockArgumentsAreVisible;

    public Visibility ArgumentsTabVisibility
    {
        // Derived from ShowArgumentsTab, so it must be raised together with it;
        // RefreshShowArgumentsTab does this.
        get => ShowArgumentsTab ? Visibility.Visible : Visibility.Collapsed;
    }

    #endregion Public Properties

    #region Overrides

    /// <summary>
    /// This method is called by the DataExchange framework to perform collateral actions
    /// before the dialog is opened.
    /// </summary>
    public override void BeforeOpeningDialog()
    {
        // Adding or removing arguments and changing the port can change whether the arguments tab
        // is shown. These handlers are removed in BeforeClosingDialog.
        Element.PortArgValues.CollectionChanged += PortArgValuesOnCollectionChanged;
        Element.PortRef.PropertyChanged += PortRefOnPropertyChanged;
        base.BeforeOpeningDialog();
    }

    /// <summary>
    /// This method is called by the DataExchange framework to perform collateral actions
    /// before the dialog is closed.
    /// </summary>
    public override void BeforeClosingDialog()
    {
        Element.PortArgValues.CollectionChanged -= PortArgValuesOnCollectionChanged;
        Element.PortRef.PropertyChanged -= PortRefOnPropertyChanged;
        // Arguments is created lazily, so it may not exist if its property was never read.
        if (arguments != null)
        {
            Element.PortArgValues.CollectionChanged -= arguments.OnCollectionChanged;
            arguments.Dispose();
            arguments = null;
        }

        base.BeforeClosingDialog();
    }

    protected override void OnSelectedTabChange()
    {
        // Raising with an empty name refreshes every binding when the tab changes.
        OnPropertyChanged(string.Empty);
        base.OnSelectedTabChange();
    }

    private bool IsServerPort()
    {
        var portRef = Element.PortRef.Value;
        if (portRef == null)
        {
            return false;
        }

        var portInterface = portRef.GetInterface();
        if (portInterface == null)
        {
            return false;
        }

        // True only for a provided port whose interface is client-server; a missing port or
        // interface gives false.
        return portRef is IAbstractProvidedPortPrototype && portInterface is IClientServerInterface;
    }

    #endregion Overrides

    #region Private methods

    private void PortRefOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
    {
        RefreshShowArgumentsTab();
    }

    private void PortArgValuesOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
    {
        RefreshShowArgumentsTab();
    }

    private void RefreshShowArgumentsTab()
    {
        OnPropertyChanged("ShowArgumentsTab");
        OnPropertyChanged("ArgumentsTabVisibility");
    }

    private IPortDefinedArgumentValue AddNewArgument()
    {
        // Returns null when the collection refuses the new entry.
        return Element.PortArgValues.TryAddNew(out var obj) ? obj : null;
    }

    #endregion Private methods
}
