/*
 * Backs an implementation's properties dialog. It exposes the element's programming language, code
 * generator, software version and resource consumption as bindable properties, and its required
 * artifacts, generated artifacts, required generator tools, compilers and code descriptors as grid
 * collections. Every grid and command is built on first read. Each grid subscribes to its model
 * collection's CollectionChanged, so the grid follows changes made to the element. The add, delete
 * and properties commands open the dialog manager on a new or selected element.
 * BeforeClosingDialog disposes the commands, detaches and disposes the grids, and clears the grid
 * fields so the next opening builds them again.
 */
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Implementation;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ResourceConsumption;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;
using System.Windows.Input;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Implementation;

public abstract partial class ImplementationViewModel<T1, T2> : NamedEntityPropertyViewModel<T1, T2> where T1 : IImplementation where T2 : BaseView, new()
{
	/// <summary>
	/// Command fields stay null until their property is first read. BeforeClosingDialog disposes
	/// any of the nine new, delete and properties commands that were created.
	/// </summary>
	private RelayCommand newResourceConsumption;

	private RelayCommand deleteResourceConsumption;

	private RelayCommand propertiesResourceConsumption;

	/// <summary>
	/// Grid fields hold the wrappers over the element's collections. They are reset to null on
	/// close, so a later read creates a fresh grid and subscribes it again.
	/// </summary>
	private GridCollectionViewModel<IDependencyOnArtifact, DependencyOnArtifactWrap> requiredArtifacts;

	private GridCollectionViewModel<IDependencyOnArtifact, DependencyOnArtifactWrap> generatedArtifacts;

	private GridCollectionViewModel<IDependencyOnArtifact, DependencyOnArtifactWrap> requiredGeneratorTools;

	private GridCollectionViewModel<ICompiler, CompilerWrap> compilers;

	private RelayCommand compilerPropertyCommand;

	private RelayCommand newCompilerCommand;

	private RelayCommand deleteCompilerCommand;

	/// <summary>
	/// Set by the view from the compiler grid's selection. The can-execute checks of the properties
	/// and delete commands read it, and so does the action they run.
	/// </summary>
	private CompilerWrap selectedCompiler;

	private GridCollectionViewModel<ICode, CodeDescriptorWrap> codeDescriptor;

	private RelayCommand codeDescriptorPropertyCommand;

	private RelayCommand newCodeDescriptorCommand;

	private RelayCommand deleteCodeDescriptorCommand;

	private CodeDescriptorWrap selectedCodeDescriptor;

	private RelayCommand addMultipleFilesForRequiredArtifactsCommand;

	private RelayCommand addMultipleFilesForGeneratedArtifactsCommand;

	private RelayCommand addMultipleFilesForRequiredGeneratorToolsCommand;

	public GridCollectionViewModel<IDependencyOnArtifact, DependencyOnArtifactWrap> RequiredArtifacts
	{
		get
		{
			if (requiredArtifacts == null)
			{
				// The factory delegate is what the grid calls to add a row. For these three
				// artifact lists it creates the new entry directly with AddNew(true).
				requiredArtifacts = new GridCollectionViewModel<IDependencyOnArtifact, DependencyOnArtifactWrap>(base.Element.RequiredArtifacts, () => base.Element.RequiredArtifacts.AddNew(true), this);
				// Without this subscription the grid would not reflect entries added or removed on
				// the model outside the grid. BeforeClosingDialog removes the handler before
				// disposing the grid.
				base.Element.RequiredArtifacts.CollectionChanged += requiredArtifacts.OnCollectionChanged;
			}
			return requiredArtifacts;
		}
	}

	public GridCollectionViewModel<IDependencyOnArtifact, DependencyOnArtifactWrap> GeneratedArtifacts
	{
		get
		{
			if (generatedArtifacts == null)
			{
				generatedArtifacts = new GridCollectionViewModel<IDependencyOnArtifact, DependencyOnArtifactWrap>(base.Element.GeneratedArtifacts, () => base.Element.GeneratedArtifacts.AddNew(true), this);
				base.Element.GeneratedArtifacts.CollectionChanged += generatedArtifacts.OnCollectionChanged;
			}
			return generatedArtifacts;
		}
	}

	public GridCollectionViewModel<IDependencyOnArtifact, DependencyOnArtifactWrap> RequiredGeneratorTools
	{
		get
		{
			if (requiredGeneratorTools == null)
			{
				requiredGeneratorTools = new GridCollectionViewModel<IDependencyOnArtifact, DependencyOnArtifactWrap>(base.Element.RequiredGeneratorTools, () => base.Element.RequiredGeneratorTools.AddNew(true), this);
				base.Element.RequiredGeneratorTools.CollectionChanged += requiredGeneratorTools.OnCollectionChanged;
			}
			return requiredGeneratorTools;
		}
	}

	public ProgramminglanguageEnum ProgrammingLanguage
	{
		get
		{
			return base.Element.ProgrammingLanguage.Value;
		}
		set
		{
			base.Element.ProgrammingLanguage.TrySet(value);
			OnPropertyChanged("ProgrammingLanguage");
		}
	}

	public string UsedCodeGenerator
	{
		get
		{
			return base.Element.UsedCodeGenerator.Value;
		}
		set
		{
			base.Element.UsedCodeGenerator.TrySet(value);
			OnPropertyChanged("UsedCodeGenerator");
		}
	}

	public string SwVersion
	{
		get
		{
			return base.Element.SwVersion.Value;
		}
		set
		{
			// The TrySet result goes into the error state under "SwVersion", so a rejected value
			// is flagged on that field. The notification is raised either way.
			UpdateErrorState(base.Element.SwVersion.TrySet(value), "SwVersion");
			OnPropertyChanged("SwVersion");
		}
	}

	public string ResourceConsumption
	{
		get
		{
			// When no resource consumption element is set, the bound text shows an empty string
			// instead of a short name.
			if (base.Element.ResourceConsumption.Value != null)
			{
				return base.Element.ResourceConsumption.Value.ShortName.Value;
			}
			return string.Empty;
		}
	}

	public ICommand NewResourceConsumptionCommand
	{
		get
		{
			if (newResourceConsumption == null)
			{
				// New is enabled only while no resource consumption exists. Delete and Properties
				// are enabled only while one exists, so the two groups never apply at the same
				// time.
				newResourceConsumption = new RelayCommand(NewResourceConsumption, CanResourceConsumption);
			}
			return newResourceConsumption;
		}
	}

	public ICommand DeleteResourceConsumptionCommand
	{
		get
		{
			if (deleteResourceConsumption == null)
			{
				deleteResourceConsumption = new RelayCommand(DeleteResourceConsumption, CanDeleteResourceConsumption);
			}
			return deleteResourceConsumption;
		}
	}

	public ICommand PropertiesResourceConsumptionCommand
	{
		get
		{
			if (propertiesResourceConsumption == null)
			{
				// Properties reuses NewResourceConsumption. Because its can-execute check requires
				// an existing element, running it lands in the branch that opens the dialog on
				// that existing element.
				propertiesResourceConsumption = new RelayCommand(NewResourceConsumption, CanDeleteResourceConsumption);
			}
			return propertiesResourceConsumption;
		}
	}

	public GridCollectionViewModel<ICompiler, CompilerWrap> Compilers
	{
		get
		{
			if (compilers == null)
			{
				compilers = new GridCollectionViewModel<ICompiler, CompilerWrap>(base.Element.Compilers, delegate
				{
					// TryAddNew reports failure through its result. The factory then returns null,
					// which NewCompiler checks before opening a dialog.
					if ((bool)base.Element.Compilers.TryAddNew(out var value, true))
					{
						return value;
					}
					return null;
				}, this);
				base.Element.Compilers.CollectionChanged += compilers.OnCollectionChanged;
			}
			return compilers;
		}
	}

	public CompilerWrap SelectedCompiler
	{
		get
		{
			return selectedCompiler;
		}
		set
		{
			selectedCompiler = value;
			// Raising the notification lets bindings on the selection update. The compiler
			// commands decide enablement from this value.
			OnPropertyChanged("SelectedCompiler");
		}
	}

	public ICommand CompilerPropertiesCommand
	{
		get
		{
			if (compilerPropertyCommand == null)
			{
				compilerPropertyCommand = new RelayCommand(ShowCompilerProperties, CanShowCompilerProperties);
			}
			return compilerPropertyCommand;
		}
	}

	public ICommand NewCompilerCommand
	{
		get
		{
			if (newCompilerCommand == null)
			{
				newCompilerCommand = new RelayCommand(NewCompiler, CanNewCompiler);
			}
			return newCompilerCommand;
		}
	}

	public ICommand DeleteCompilerCommand
	{
		get
		{
			if (deleteCompilerCommand == null)
			{
				deleteCompilerCommand = new RelayCommand(DeleteCompiler, CanDeleteCompiler);
			}
			return deleteCompilerCommand;
		}
	}

	public GridCollectionViewModel<ICode, CodeDescriptorWrap> CodeDescriptors
	{
		get
		{
			if (codeDescriptor == null)
			{
				// Same pattern as Compilers. A failed TryAddNew yields null, and NewCodeDescriptor
				// skips the dialog in that case.
				codeDescriptor = new GridCollectionViewModel<ICode, CodeDescriptorWrap>(base.Element.CodeDescriptors, delegate
				{
					if ((bool)base.Element.CodeDescriptors.TryAddNew(out var value, true))
					{
						return value;
					}
					return null;
				}, this);
				base.Element.CodeDescriptors.CollectionChanged += codeDescriptor.OnCollectionChanged;
			}
			return codeDescriptor;
		}
	}

	public CodeDescriptorWrap SelectedCodeDescriptor
	{
		get
		{
			return selectedCodeDescriptor;
		}
		set
		{
			selectedCodeDescriptor = value;
			OnPropertyChanged("SelectedCodeDescriptor");
		}
	}

	public ICommand CodeDescriptorPropertiesCommand
	{
		get
		{
			if (codeDescriptorPropertyCommand == null)
			{
				codeDescriptorPropertyCommand = new RelayCommand(ShowCodeDescriptorProperties, CanShowCodeDescriptorProperties);
			}
			return codeDescriptorPropertyCommand;
		}
	}

	public ICommand NewCodeDescriptorCommand
	{
		get
		{
			if (newCodeDescriptorCommand == null)
			{
				newCodeDescriptorCommand = new RelayCommand(NewCodeDescriptor, CanNewCodeDescriptor);
			}
			return newCodeDescriptorCommand;
		}
	}

	public ICommand DeleteCodeDescriptorCommand
	{
		get
		{
			if (deleteCodeDescriptorCommand == null)
			{
				deleteCodeDescriptorCommand = new RelayCommand(DeleteCodeDescriptor, CanDeleteCodeDescriptor);
			}
			return deleteCodeDescriptorCommand;
		}
	}

	public RelayCommand AddMultipleFilesForRequiredArtifactsCommand
	{
		get
		{
			if (addMultipleFilesForRequiredArtifactsCommand == null)
			{
				addMultipleFilesForRequiredArtifactsCommand = new RelayCommand(AddMultipleFilesForRequiredArtifacts);
			}
			return addMultipleFilesForRequiredArtifactsCommand;
		}
	}

	public RelayCommand AddMultipleFilesForGeneratedArtifactsCommand
	{
		get
		{
			if (addMultipleFilesForGeneratedArtifactsCommand == null)
			{
				addMultipleFilesForGeneratedArtifactsCommand = new RelayCommand(AddMultipleFilesForGeneratedArtifacts);
			}
			return addMultipleFilesForGeneratedArtifactsCommand;
		}
	}

	public RelayCommand AddMultipleFilesForRequiredGeneratorToolsCommand
	{
		get
		{
			if (addMultipleFilesForRequiredGeneratorToolsCommand == null)
			{
				addMultipleFilesForRequiredGeneratorToolsCommand = new RelayCommand(AddMultipleFilesForRequiredGeneratorTools);
			}
			return addMultipleFilesForRequiredGeneratorToolsCommand;
		}
	}

	protected ImplementationViewModel()
	{
		// These identifiers and the minimum dialog height are assigned on the base once per
		// instance, before any dialog opens.
		base.MainModuleNumber = 101;
		base.SubModuleNumber = 710;
		base.GeneralContextId = 760;
		base.SpecialDataContextId = 102;
		base.AdvancedContextId = 100;
		base.DialogMinHeight = 570.0;
	}

	private void AddMultipleFilesForRequiredArtifacts(object obj)
	{
		// The notification after adding makes bindings re-read RequiredArtifacts. The other two
		// multiple-file handlers follow the same pattern for their own lists.
		AddMultipleFiles(requiredArtifacts);
		OnPropertyChanged("RequiredArtifacts");
	}

	private void AddMultipleFilesForRequiredGeneratorTools(object obj)
	{
		AddMultipleFiles(requiredGeneratorTools);
		OnPropertyChanged("RequiredGeneratorTools");
	}

	private void AddMultipleFilesForGeneratedArtifacts(object obj)
	{
		AddMultipleFiles(generatedArtifacts);
		OnPropertyChanged("GeneratedArtifacts");
	}

	private void NewResourceConsumption(object obj)
	{
		// When no element exists yet, one is created and edited. Otherwise the existing one is
		// opened; the Properties command always reaches that second branch.
		if (base.Element.ResourceConsumption.Value == null)
		{
			// TrySetNew both creates the element and reports through its check result. That result
			// is recorded as the error state of "ResourceConsumption" before anything else
			// happens.
			ElementCheckResult elementCheckResult = base.Element.ResourceConsumption.TrySetNew(out var value, true);
			UpdateErrorState(elementCheckResult, "ResourceConsumption");
			// The dialog opens only if creation succeeded and produced an element. A failed check
			// leaves the error recorded and opens nothing.
			if ((bool)elementCheckResult && value != null)
			{
				// The first notification shows the new element's name before the modal dialog
				// opens. The second one, after the dialog closes, picks up a name edited inside
				// it.
				OnPropertyChanged("ResourceConsumption");
				((IDialogManagerDialogs)base.DialogManager).ShowDialog(value, this, null, null);
				OnPropertyChanged("ResourceConsumption");
			}
		}
		else
		{
			((IDialogManagerDialogs)base.DialogManager).ShowDialog(base.Element.ResourceConsumption.Value, this, null, null);
			// Opening the existing element clears any earlier error on "ResourceConsumption", for
			// example one left by a failed creation.
			DeleteError("ResourceConsumption");
			OnPropertyChanged("ResourceConsumption");
		}
	}

	private bool CanResourceConsumption(object obj)
	{
		// Enables New only while nothing is referenced, which keeps it to one resource consumption
		// element per implementation.
		return base.Element.ResourceConsumption.Value == null;
	}

	private void DeleteResourceConsumption(object obj)
	{
		// The error state and display are reset only when DeleteForComfortableAccess reports
		// success. A refused deletion leaves everything as it was.
		if (base.Element.ResourceConsumption.Value != null && base.Element.ResourceConsumption.Value.DeleteForComfortableAccess())
		{
			// Passing ElementCheckResult.Empty resets the recorded state for "ResourceConsumption"
			// after a successful deletion.
			UpdateErrorState(ElementCheckResult.Empty, "ResourceConsumption");
			OnPropertyChanged("ResourceConsumption");
		}
	}

	private bool CanDeleteResourceConsumption(object obj)
	{
		if (base.Element.ResourceConsumption.Value == null)
		{
			return false;
		}
		return true;
	}

	private void ShowCompilerProperties(object obj)
	{
		if (SelectedCompiler != null)
		{
			((IDialogManagerDialogs)base.DialogManager).ShowDialog(SelectedCompiler.Element, this, null, null);
		}
	}

	private bool CanShowCompilerProperties(object obj)
	{
		if (SelectedCompiler == null)
		{
			return false;
		}
		return true;
	}

	private void NewCompiler(object obj)
	{
		// Adding goes through the grid, which calls the factory given in Compilers. A null result
		// means TryAddNew failed, so no dialog opens.
		CompilerWrap compilerWrap = Compilers.AddNew();
		if (compilerWrap != null)
		{
			((IDialogManagerDialogs)base.DialogManager).ShowDialog(compilerWrap.Element, this, null, null);
		}
	}

	private bool CanNewCompiler(object obj)
	{
		return true;
	}

	private void DeleteCompiler(object obj)
	{
		if (SelectedCompiler != null)
		{
			// The selection is checked again here, since the action can be invoked apart from its
			// can-execute check.
			Compilers.Remove(SelectedCompiler);
		}
	}

	private bool CanDeleteCompiler(object obj)
	{
		if (SelectedCompiler == null)
		{
			return false;
		}
		return true;
	}

	private void ShowCodeDescriptorProperties(object obj)
	{
		if (SelectedCodeDescriptor != null)
		{
			((IDialogManagerDialogs)base.DialogManager).ShowDialog(SelectedCodeDescriptor.Element, this, null, null);
		}
	}

	private bool CanShowCodeDescriptorProperties(object obj)
	{
		if (SelectedCodeDescriptor == null)
		{
			return false;
		}
		return true;
	}

	private void NewCodeDescriptor(object obj)
	{
		CodeDescriptorWrap codeDescriptorWrap = CodeDescriptors.AddNew();
		if (codeDescriptorWrap != null)
		{
			((IDialogManagerDialogs)base.DialogManager).ShowDialog(codeDescriptorWrap.Element, this, null, null);
		}
	}

	private bool CanNewCodeDescriptor(object obj)
	{
		return true;
	}

	private void DeleteCodeDescriptor(object obj)
	{
		if (SelectedCodeDescriptor != null)
		{
			CodeDescriptors.Remove(SelectedCodeDescriptor);
		}
	}

	private bool CanDeleteCodeDescriptor(object obj)
	{
		if (SelectedCodeDescriptor == null)
		{
			return false;
		}
		return true;
	}

	public override void BeforeOpeningDialog()
	{
		// Follows the entity's property changes while the dialog is open (false on opening, as in
		// every dialog). BeforeClosingDialog stops following them.
		AddEntityPropertyChangedEvent(attach: false);
		base.BeforeOpeningDialog();
	}

	public override void BeforeClosingDialog()
	{
		// The null-conditional calls skip commands whose property was never read during this
		// opening.
		newResourceConsumption?.Dispose();
		deleteResourceConsumption?.Dispose();
		propertiesResourceConsumption?.Dispose();
		compilerPropertyCommand?.Dispose();
		newCompilerCommand?.Dispose();
		deleteCompilerCommand?.Dispose();
		codeDescriptorPropertyCommand?.Dispose();
		newCodeDescriptorCommand?.Dispose();
		deleteCodeDescriptorCommand?.Dispose();
		// Each handler is removed before its grid is disposed, matching the subscription made when
		// the grid was first read. A grid that was never read has nothing to detach.
		if (requiredArtifacts != null)
		{
			base.Element.RequiredArtifacts.CollectionChanged -= requiredArtifacts.OnCollectionChanged;
			requiredArtifacts.Dispose();
		}
		if (generatedArtifacts != null)
		{
			base.Element.GeneratedArtifacts.CollectionChanged -= generatedArtifacts.OnCollectionChanged;
			generatedArtifacts.Dispose();
		}
		if (requiredGeneratorTools != null)
		{
			base.Element.RequiredGeneratorTools.CollectionChanged -= requiredGeneratorTools.OnCollectionChanged;
			requiredGeneratorTools.Dispose();
		}
		if (compilers != null)
		{
			base.Element.Compilers.CollectionChanged -= compilers.OnCollectionChanged;
			compilers.Dispose();
		}
		if (codeDescriptor != null)
		{
			base.Element.CodeDescriptors.CollectionChanged -= codeDescriptor.OnCollectionChanged;
			codeDescriptor.Dispose();
		}
		// Stops following the entity's property changes that BeforeOpeningDialog followed. The two
		// calls must stay paired, or the closed dialog stays attached to the entity.
		AddEntityPropertyChangedEvent(attach: true);
		// Clearing the fields after disposal makes the next read build a new grid and subscribe it
		// again, instead of returning a disposed one.
		compilers = null;
		codeDescriptor = null;
		requiredArtifacts = null;
		generatedArtifacts = null;
		requiredGeneratorTools = null;
		base.BeforeClosingDialog();
	}

	protected override void OnSelectedTabChange()
	{
		// The notification is raised before the base's tab-change handling runs.
		OnPropertyChanged("");
		base.OnSelectedTabChange();
	}
}
