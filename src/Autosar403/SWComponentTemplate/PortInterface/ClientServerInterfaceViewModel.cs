/*
 * Dialog view model for a client-server interface that shows its operations and possible
 * application errors as two editable grids. Each grid is created on the first read of its property
 * and subscribed to the model collection's CollectionChanged, so edits made elsewhere reach the
 * grid. BeforeClosingDialog undoes both subscriptions, disposes the grids and clears the fields
 * before the base class closes. When the user changes tab, the operations grid is refreshed only
 * if the selected tab is tagged "441".
 */
using System.Collections.Specialized;
using System.Linq.Expressions;
using torneTec.SystemDesk.Components;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainModel;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterface;

[EntityType(typeof(IClientServerInterface))]
[EntityTypeInContext(typeof(IClientServerInterface), typeof(IEcuConfiguration))]
[License(LicenseType.Commercial)]
public class ClientServerInterfaceViewModel : AbstractPortInterfaceViewModel<IClientServerInterface, ClientServerInterfaceView>
{
    /// <summary>
    /// Null until Operations is first read, and null again after BeforeClosingDialog; the property
    /// getter is the only place that fills it.
    /// </summary>
    private GridCollectionViewModel<IClientServerOperation, ClientServerOperationWrapper> operations;

    private GridCollectionViewModel<IApplicationError, ApplicationErrorWrapper> applicationErrors;

    public GridCollectionViewModel<IClientServerOperation, ClientServerOperationWrapper> Operations
    {
        get
        {
            if (operations == null)
            {
                // The add delegate asks the model for a new operation through TryAddNew(out item,
                // true) and hands the grid null when the model refuses, instead of an item that
                // was never added.
                operations = new GridCollectionViewModel<IClientServerOperation, ClientServerOperationWrapper>(base.Element.Operations, () => (!base.Element.Operations.TryAddNew(out var item, true)) ? null : item, this);
                ((INotifyCollectionChanged)base.Element.Operations).CollectionChanged += operations.OnCollectionChanged;
            }
            return operations;
        }
    }

    public GridCollectionViewModel<IApplicationError, ApplicationErrorWrapper> ApplicationErrors
    {
        get
        {
            if (applicationErrors == null)
            {
                // Same pattern as Operations, built on the PossibleErrors collection, so a refused
                // add gives the grid null.
                applicationErrors = new GridCollectionViewModel<IApplicationError, ApplicationErrorWrapper>(base.Element.PossibleErrors, () => (!base.Element.PossibleErrors.TryAddNew(out var item, true)) ? null : item, this);
                ((INotifyCollectionChanged)base.Element.PossibleErrors).CollectionChanged += applicationErrors.OnCollectionChanged;
            }
            return applicationErrors;
        }
    }

    /// <summary>
    /// Sets the base class's module and context ids. These values are passed on as they are and are
    /// not interpreted here.
    /// </summary>
    public ClientServerInterfaceViewModel()
    {
        base.MainModuleNumber = 101;
        base.SubModuleNumber = 710;
        base.GeneralContextId = 440;
        base.SpecialDataContextId = 102;
        base.AdvancedContextId = 100;
    }

    /// <summary>
    /// The handler is removed before Dispose so the model collection no longer calls into a
    /// disposed grid. The field is set to null so a later property read builds a new, subscribed
    /// grid.
    /// </summary>
    public override void BeforeClosingDialog()
    {
        if (operations != null)
        {
            ((INotifyCollectionChanged)base.Element.Operations).CollectionChanged -= operations.OnCollectionChanged;
            operations.Dispose();
            operations = null;
        }
        if (applicationErrors != null)
        {
            ((INotifyCollectionChanged)base.Element.PossibleErrors).CollectionChanged -= applicationErrors.OnCollectionChanged;
            applicationErrors.Dispose();
            applicationErrors = null;
        }
        base.BeforeClosingDialog();
    }

    protected override void OnSelectedTabChange()
    {
        // Both SelectedTabItem and its Tag are checked for null, because a tab without a Tag
        // cannot be compared by its ToString text.
        if (base.SelectedTabItem != null && base.SelectedTabItem.Tag != null && base.SelectedTabItem.Tag.ToString() == "441")
        {
            // The Operations grid may not exist yet; operations is still null until the property
            // is first read, and a grid built later already shows the current model.
            operations?.Refresh();
        }
        base.OnSelectedTabChange();
    }

    /// <summary>
    /// Creates an operation with the same logic as the Operations grid's add delegate: the new
    /// item, or null when TryAddNew fails.
    /// </summary>
    private IClientServerOperation CreateNewIClientSeverOperation()
    {
        IClientServerOperation item = null;
        if (!base.Element.Operations.TryAddNew(out item, true))
        {
            return null;
        }
        return item;
    }

    /// <summary>
    /// Creates an application error the same way through PossibleErrors: the new item, or null when
    /// TryAddNew fails.
    /// </summary>
    private IApplicationError CreateNewIApplicationError()
    {
        IApplicationError item = null;
        if (!base.Element.PossibleErrors.TryAddNew(out item, true))
        {
            return null;
        }
        return item;
    }
}
