/*
 * Backs a dialog for editing a client-server operation: its argument list, its classic error
 * references, and its adaptive error and error-set references. Each of the four collections is
 * wrapped in a grid or attribute view model. The wrapper is built on the first getter access and
 * subscribed to the model collection's CollectionChanged event. Commands move the single selected
 * argument up or down, or open selection dialogs that rewrite the reference lists on the model.
 * BeforeClosingDialog disposes the commands, unsubscribes and drops each wrapper, so any later
 * access builds fresh wrappers against the same Element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.GuiFoundation.Helper;
using System.Windows.Input;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.PortInterface;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterface
{
	[EntityType(typeof(IClientServerOperation))]
	[License(torneTec.SystemDesk.Components.LicenseType.Base)]
    public class ClientServerOperationViewModel : NamedEntityPropertyViewModel<IClientServerOperation, ClientServerOperationView>
	{
		/// <summary>
		/// Null until Arguments is first read, and reset to null in BeforeClosingDialog; the
		/// command predicates below therefore have to handle a null value.
		/// </summary>
		private GridCollectionViewModel<IArgumentDataPrototype, ArgumentDataWrapper> arguments;

		private ArgumentDataWrapper selectedArgument;

		private RelayCommand downArgumentCommand;
		private RelayCommand upArgumentCommand;
		private RelayCommand newApplicationErrorCommand;

		public GridCollectionViewModel<IArgumentDataPrototype, ArgumentDataWrapper> Arguments
        {
            get
            {
                if (arguments == null)
                {
                    // The add factory hands the grid the newly created argument when TryAddNew
                    // succeeds, and null when it fails.
                    arguments = new (Element.Arguments, 
                        () => ((Element.Arguments.TryAddNew(out var argument))?argument:null),
                        this);
                    // This handler makes the grid follow model-side changes, such as reordering by
                    // MoveUpArgument. The event then holds a reference to the grid until
                    // BeforeClosingDialog removes it.
                    Element.Arguments.CollectionChanged += arguments.OnCollectionChanged;
                }
                return arguments;
            }
        }
        
		public ArgumentDataWrapper SelectedArgument
		{
			get { return selectedArgument; }
			// Raises the notification on every set, even when the same wrapper is assigned again.
			set { selectedArgument = value; OnPropertyChanged(nameof(SelectedArgument)); }
		}

		private CustomAttributeCollectionViewModel<IApplicationError, ApplicationErrorWrapper> applicationErrorRefs;

		public CustomAttributeCollectionViewModel<IApplicationError, ApplicationErrorWrapper> ApplicationErrorRefs
		{
			get
			{
				if (applicationErrorRefs == null)
				{
					// The bulk remover uses non-short-circuit &, so every item is still tried
					// after a failure. It returns true only when all removals succeed, and true
					// for an empty input. The add callback discards TryAdd's result.
					applicationErrorRefs = new CustomAttributeCollectionViewModel<IApplicationError, ApplicationErrorWrapper>(Element.PossibleErrorRefs,
						(item) => Element.PossibleErrorRefs.TryRemove(item),
						(items) => items.Aggregate(true,((current, item) => current & Element.PossibleErrorRefs.TryRemove(item))),
						(item) =>
						{
							Element.PossibleErrorRefs.TryAdd(item);
						},
						this);
					Element.PossibleErrorRefs.CollectionChanged += applicationErrorRefs.OnCollectionChanged;
				}
				return applicationErrorRefs;
			}
		}

		/// <summary>
		/// True when the operation's owner is a service interface; BeforeOpeningDialog uses this to
		/// widen the dialog.
		/// </summary>
		public bool IsServiceInterfaceOwner => ((IClientServerOperation)Element).Owner is IServiceInterface;

		public bool? FireAndForget
		{
			get => Element.FireAndForget.Value;
			set
			{
				// The old error is cleared first, so a successful set leaves no stale message
				// behind. On failure, TrySet's message is stored under this property's name. The
				// notification fires in both cases, so the view re-reads
				// Element.FireAndForget.Value, which holds whatever TrySet left.
				DeleteError(nameof(FireAndForget));
				var result = Element.FireAndForget.TrySet(value);
				if (!result)
				{
					AddError(nameof(FireAndForget), result.MessageText);
				}
				OnPropertyChanged(nameof(FireAndForget));
			}
		}

		#region commands

		public ClientServerOperationViewModel()
		{
			MainModuleNumber = 101;
			SubModuleNumber = 710;
			GeneralContextId = 460;
			SpecialDataContextId = 102;
			AdvancedContextId = 100;
		}

		/// <summary>
		/// Each command is created once through ??= and disposed in BeforeClosingDialog.
		/// </summary>
		public ICommand NewApplicationErrorCommand => newApplicationErrorCommand ??= new RelayCommand(NewApplicationError);

		public ICommand UpArgumentCommand => upArgumentCommand ??= new RelayCommand(MoveUpArgument, CanMoveUpArgument);

		public ICommand DownArgumentCommand => downArgumentCommand ??= new RelayCommand(MoveDownArgument, CanMoveDownArgument);

		private void NewApplicationError(object obj)
		{
			// The dialog works directly on Element and is rooted at the operation's owner. Only a
			// confirmed dialog applies its choice through UpdateErrorRefs, and the notification
			// then refreshes the bound collection. A cancelled dialog changes nothing.
			var selectionDialog = new PossibleErrorRefsSelectionDialog(Element);
			if (DialogManager.ShowSelectionDialog(selectionDialog, new SelectionDialogConfiguration
			{
				RootElement = Element.Owner
			}))
			{
                selectionDialog.UpdateErrorRefs();
				OnPropertyChanged(nameof(ApplicationErrorRefs));
			}
		}

		/// <summary>
		/// Disabled when several grid rows are selected. Otherwise it needs a selected argument
		/// that is not the first. For example, with arguments [a, b, c], selecting a gives false
		/// and selecting c gives true. If the grid was never built, firstElement is null, so any
		/// selected argument enables the command.
		/// </summary>
		private bool CanMoveUpArgument(object obj)
		{
			if (arguments is not null && arguments.SelectedElements.Count > 1)
			{
				return false;
			}

			var firstElement = arguments?.FirstOrDefault();
			return selectedArgument is not null && selectedArgument != firstElement;
		}

		private void MoveUpArgument(object obj)
		{
			if (selectedArgument != null)
			{
				// The model returns the argument's new index, or a negative value when nothing
				// moved. The grid item at that index is then focused so the selection follows the
				// moved argument. This relies on the grid order already matching Element.Arguments
				// through CollectionChanged.
				var newIndex = Element.MoveUpArgument(selectedArgument.Element);
				if (newIndex > -1)
				{
                    arguments.FocusAndSelectElement(arguments.ElementAt(newIndex));
				}
			}
		}

		/// <summary>
		/// Mirrors CanMoveUpArgument, comparing against the last grid item instead of the first.
		/// </summary>
		private bool CanMoveDownArgument(object obj)
		{
			if (arguments is not null && arguments.SelectedElements.Count > 1)
			{
				return false;
			}

			var lastElement = arguments?.LastOrDefault();
			return selectedArgument is not null && selectedArgument != lastElement;
		}

		private void MoveDownArgument(object obj)
		{
			if (selectedArgument != null)
			{
				var newIndex = Element.MoveDownArgument(selectedArgument.Element);
				if (newIndex > -1)
				{
					arguments.FocusAndSelectElement(arguments.ElementAt(newIndex));
				}
			}
		}
        #endregion commands

        #region ApApplicationError

        private GridCollectionViewModel<IApApplicationError, ApApplicationErrorWrapper> apApplicationErrorRefs;

		public GridCollectionViewModel<IApApplicationError, ApApplicationErrorWrapper> ApApplicationErrorRefs
		{
			get
			{
				if (apApplicationErrorRefs == null)
				{
					apApplicationErrorRefs = new GridCollectionViewModel<IApApplicationError, ApApplicationErrorWrapper>(Element.PossibleApErrorRefs,
						RemoveApApplicationErrorRef,
						RemoveApApplicationErrorRefs,
						AddApApplicationErrorRef,
						this);
					Element.PossibleApErrorRefs.CollectionChanged += apApplicationErrorRefs.OnCollectionChanged;
				}
				return apApplicationErrorRefs;
			}
		}

		/// <summary>
		/// Opens a multi-select dialog with the current references preselected. On confirmation it
		/// syncs the model to the selection: references that were not selected are removed, then
		/// newly selected ones are added. For example, current {A, B} with selection {B, C} removes
		/// A, adds C and leaves B untouched.
		/// </summary>
		private IApApplicationError AddApApplicationErrorRef()
		{
			var apApplicationErrors = Element.PossibleApErrorRefs;

			var config = new SelectionDialogConfiguration<IApApplicationError>
			{
				SelectionMode = GuiFoundation.Controls.FilteredTreeControl.SelectionMode.Multiple,
				PreSelectedElements = apApplicationErrors,
				ShowPropertyView = false,
				DialogMinWidth = 500,
				DialogWidth = 600,
			};
			var result = DialogManager.ShowSelectionDialog<IApApplicationError>(config);

			if (result)
			{
				// Iterates over a ToList snapshot because TryRemove changes the live collection,
				// which would break an enumerator running over it directly.
				foreach (var apApplicationError in Element.PossibleApErrorRefs.ToList())
				{
					if(!result.GetSelectedElements().Contains(apApplicationError))
                    {
                        Element.PossibleApErrorRefs.TryRemove(apApplicationError);
					}
				}
                foreach (var apApplicationError in result.GetSelectedElements().OfType<IApApplicationError>())
                {
                    if(!Element.PossibleApErrorRefs.Contains(apApplicationError))
                    {
                        Element.PossibleApErrorRefs.TryAdd(apApplicationError); 
                    }
                }
			}
			// Runs whether or not the dialog was confirmed. The method then returns null, so the
			// grid receives no item from this factory; the model changes reach the grid through
			// CollectionChanged.
			ApApplicationErrorRefs.FocusAndSelectFirstOrDefault();
			return null;
		}

		private bool RemoveApApplicationErrorRef(IApApplicationError apApplicationError)
		{
			// The Contains check comes first, so a reference that is not in the list returns false
			// without calling TryRemove.
			return Element.PossibleApErrorRefs.Contains(apApplicationError) && Element.PossibleApErrorRefs.TryRemove(apApplicationError);
		}

		/// <summary>
		/// &amp;= does not short-circuit, so every reference is attempted. The result is false if
		/// any one was absent or could not be removed, and true for an empty sequence.
		/// </summary>
		private bool RemoveApApplicationErrorRefs(IEnumerable<IApApplicationError> apApplicationErrors)
		{
			bool result = true;
			foreach (IApApplicationError apApplicationError in apApplicationErrors)
			{
				result &= RemoveApApplicationErrorRef(apApplicationError);
			}
			return result;
		}
		#endregion ApApplicationError

		#region ApApplicationErrorSets
		private GridCollectionViewModel<IApApplicationErrorSet, ApApplicationErrorSetWrapper> apApplicationErrorSetRefs;

		public GridCollectionViewModel<IApApplicationErrorSet, ApApplicationErrorSetWrapper> ApApplicationErrorSetRefs
		{
			get
			{
				if (apApplicationErrorSetRefs == null)
				{
					apApplicationErrorSetRefs = new GridCollectionViewModel<IApApplicationErrorSet, ApApplicationErrorSetWrapper>(Element.PossibleApErrorSetRefs,
						RemoveApApplicationErrorSetRef,
						RemoveApApplicationErrorSetRefs,
						AddApApplicationErrorSetRef,
						this);
					Element.PossibleApErrorSetRefs.CollectionChanged += apApplicationErrorSetRefs.OnCollectionChanged;
				}
				return apApplicationErrorSetRefs;
			}
		}

		/// <summary>
		/// Same sync-to-selection flow as AddApApplicationErrorRef, applied to error sets: remove
		/// unselected sets, add new ones, focus the first row and return null.
		/// </summary>
		private IApApplicationErrorSet AddApApplicationErrorSetRef()
		{
			var apApplicationErrorSets = Element.PossibleApErrorSetRefs;

			var config = new SelectionDialogConfiguration<IApApplicationErrorSet>
			{
				SelectionMode = GuiFoundation.Controls.FilteredTreeControl.SelectionMode.Multiple,
				PreSelectedElements = apApplicationErrorSets,
				ShowPropertyView = false,
				DialogMinWidth = 500,
				DialogWidth = 600,
			};
			var result = DialogManager.ShowSelectionDialog<IApApplicationErrorSet>(config);

			if (result)
			{
				foreach (var apApplicationErrorSet in Element.PossibleApErrorSetRefs.ToList())
				{
					if(!result.GetSelectedElements().Contains(apApplicationErrorSet))
					{
                        Element.PossibleApErrorSetRefs.TryRemove(apApplicationErrorSet);
					}
				}
                foreach (var apApplicationErrorSet in result.GetSelectedElements().OfType<IApApplicationErrorSet>())
                {
                    if(!Element.PossibleApErrorSetRefs.Contains(apApplicationErrorSet))
                    {
                        Element.PossibleApErrorSetRefs.TryAdd(apApplicationErrorSet); 
                    }
                }
			}
			ApApplicationErrorSetRefs.FocusAndSelectFirstOrDefault();
			return null;
		}

		private bool RemoveApApplicationErrorSetRef(IApApplicationErrorSet apApplicationErrorSet)
		{
			return Element.PossibleApErrorSetRefs.Contains(apApplicationErrorSet) && Element.PossibleApErrorSetRefs.TryRemove(apApplicationErrorSet);
		}

		/// <summary>
		/// Same semantics as RemoveApApplicationErrorRefs: all sets are attempted, and the result
		/// is true only when each removal succeeds.
		/// </summary>
		private bool RemoveApApplicationErrorSetRefs(IEnumerable<IApApplicationErrorSet> apApplicationErrorSets)
		{
			bool result = true;
			foreach (IApApplicationErrorSet apApplicationErrorSet in apApplicationErrorSets)
			{
				result &= RemoveApApplicationErrorSetRef(apApplicationErrorSet);
			}
			return result;
		}
        #endregion ApApplicationErrorSets

        public override void BeforeOpeningDialog()
		{
			// The width is set before the base call so it is in place when the base opening logic
			// runs.
			if (IsServiceInterfaceOwner)
			{
				DialogWidth = 720;
			}
			base.BeforeOpeningDialog();
		}

		/// <summary>
		/// For each wrapper, the handler is removed before Dispose so the model no longer calls
		/// into a disposed object. The field is then nulled so the getter rebuilds a subscribed
		/// wrapper if it is read again.
		/// </summary>
		public override void BeforeClosingDialog()
		{
			downArgumentCommand?.Dispose();
			upArgumentCommand?.Dispose();
			newApplicationErrorCommand?.Dispose();

            if (arguments is not null)
			{
				Element.Arguments.CollectionChanged -= arguments.OnCollectionChanged;
				arguments.Dispose();
				arguments = null;
			}
            if(applicationErrorRefs is not null)
            {
                Element.PossibleErrorRefs.CollectionChanged -= applicationErrorRefs.OnCollectionChanged;
                applicationErrorRefs.Dispose();
                applicationErrorRefs = null;
            }
            if(apApplicationErrorRefs is not null)
            {
                Element.PossibleApErrorRefs.CollectionChanged -= apApplicationErrorRefs.OnCollectionChanged;
                apApplicationErrorRefs.Dispose();
                apApplicationErrorRefs = null;
            }
            if(apApplicationErrorSetRefs is not null)
            {
                Element.PossibleApErrorSetRefs.CollectionChanged -= apApplicationErrorSetRefs.OnCollectionChanged;
                apApplicationErrorSetRefs.Dispose();
                apApplicationErrorSetRefs = null;
            }
			base.BeforeClosingDialog();
		}


	}
}
