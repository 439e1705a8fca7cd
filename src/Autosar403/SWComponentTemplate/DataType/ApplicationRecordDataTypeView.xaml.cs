/*
 * Edits an application record data type in a WPF dialog, with its ordered record elements shown in
 * a grid that supports add, delete, move up, move down and opening an element's own dialog. The
 * grid view model is built on first access to RecordElements and subscribes to
 * Element.Elements.CollectionChanged, so its rows follow changes to the model collection.
 * BeforeOpeningDialog creates the ADT remapper and the SwDataDefProps child view model, and
 * BeforeClosingDialog disposes them together with the commands and the grid. BeforeOpeningDialog
 * must therefore run before closing, tab changes or any use of these helpers.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using torneTec.SystemDesk.Components;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.LMCoupleAccess;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.DataDictionary;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;
using torneTec.SystemDesk.GuiFoundation.ViewModels.DescriptorViewModels;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using SelectionMode = torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.SelectionMode;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.DataType
{
  #region xaml.cs

  public partial class ApplicationRecordDataTypeView : BaseView
  {
    #region Constructor

    public ApplicationRecordDataTypeView()
    {
      // Required to initialize variables
      InitializeComponent();
    }
    #endregion

  }

  #endregion

  [EntityType(typeof (IApplicationRecordDataType))]
  [License(LicenseType.BasicDataDescription)]
  public class ApplicationRecordDataTypeViewModel : 
    NamedEntityPropertyViewModel<IApplicationRecordDataType, ApplicationRecordDataTypeView>
    , IConsistentAdtRemapViewModel
  {
    #region Fields

    RelayCommand moveUpCommand;
    RelayCommand moveDownCommand;
    RelayCommand propertyCommand;
    /// <summary>
    /// Null until RecordElements is first read, and reset to null on close so that a later read
    /// builds and subscribes a new grid.
    /// </summary>
    GridCollectionViewModel<IApplicationRecordElement, ApplicationRecordElementWrapper> recordElements;
    ApplicationRecordElementWrapper selectedElement;

    public ICommand MoveUpCommand
    {
      get
      {
        if (moveUpCommand == null)
        {
          moveUpCommand = new RelayCommand(MoveUp, CanMoveUp);
        }
        return moveUpCommand;
      }
    }

    public ICommand MoveDownCommand
    {
      get
      {
        if (moveDownCommand == null)
        {
          moveDownCommand = new RelayCommand(MoveDown, CanMoveDown);
        }
        return moveDownCommand;
      }
    }

    public ICommand PropertyCommand
    {
      get
      {
        if (propertyCommand == null)
        {
          propertyCommand = new RelayCommand(ShowProperties);
        }
        return propertyCommand;
      }
    }

    public GridCollectionViewModel<IApplicationRecordElement, ApplicationRecordElementWrapper> RecordElements
    {
      get
      {
        if (recordElements == null)
        {
          // The grid receives the model collection plus delegates for deleting one element,
          // deleting several and adding one, and this view model as its owner.
          recordElements = new GridCollectionViewModel<IApplicationRecordElement, ApplicationRecordElementWrapper>(
            Element.Elements, DeleteRecordElement, DeleteRecordElements, AddRecordElement, this);
          // The subscription keeps the grid reachable from the model collection, so it is removed
          // again in BeforeClosingDialog before the grid is disposed.
          Element.Elements.CollectionChanged += recordElements.OnCollectionChanged;
        }

        return recordElements;
      }
    }

    public ApplicationRecordElementWrapper SelectedElement
    {
      get { return selectedElement; }
      set
      {
        selectedElement = value;
        // Raised so that bindings refresh; CanMoveUp and CanMoveDown read this value when the
        // commands are re-queried.
        OnPropertyChanged("SelectedElement");
      }
    }

    #endregion

    #region Constructor

    public ApplicationRecordDataTypeViewModel()
    {
      MainModuleNumber = (int) Module.DataDictionaryElements;
      SubModuleNumber = (int) DataDictionarySubModule.SwDataTypesRecord;
      GeneralContextId = (int) TabContext.ApplicationRecordDataType;
      SpecialDataContextId = (int) TabContext.SwDataTypesSpecialData;
      AdvancedContextId = (int) TabContext.AutosarBase;
      DialogMinHeight = 580;
    }
    #endregion

    #region Methods

    protected override void OnSelectedTabChange()
    {
      base.OnSelectedTabChange();
      // An empty property name notifies listeners that all properties may have changed, so every
      // binding on the page is re-read.
      OnPropertyChanged(string.Empty);
      SwDataDefPropsViewModel.OnSelectedTabChange();
    }

    public override void BeforeOpeningDialog()
    {
      base.BeforeOpeningDialog();

      ConsistentAdtRemapper = new ConsistentAdtRemapImpl(this, Element);
      SwDataDefPropsViewModel = new SwDataDefPropsControlViewModel(Element, this);
      // The child view model is constructed for this element and then given the "STRUCTURE"
      // category.
      SwDataDefPropsViewModel.Category = "STRUCTURE";
    }

    public override void BeforeClosingDialog()
    {
      // The commands are created on demand by their getters, so each one is disposed only if it
      // was actually created.
      if (moveUpCommand != null)
      {
        moveUpCommand.Dispose();
      }
      if (moveDownCommand != null)
      {
        moveDownCommand.Dispose();
      }
      if (propertyCommand != null)
      {
        propertyCommand.Dispose();
      }
      if (recordElements != null)
      {
        // Unsubscribing before Dispose stops model collection changes from reaching a disposed
        // grid.
        Element.Elements.CollectionChanged -= recordElements.OnCollectionChanged;
        recordElements.Dispose();
        recordElements = null;
      }

      ConsistentAdtRemapper.Dispose();
      ConsistentAdtRemapper = null;

      SwDataDefPropsViewModel.Dispose();
      SwDataDefPropsViewModel = null;

      base.BeforeClosingDialog();
    }

    private IApplicationRecordElement AddRecordElement()
    {
      IApplicationRecordElement applicationRecordElement;

      // The out value is returned whatever TryAddNew reports, and the grid receives it as the new
      // element.
      Element.Elements.TryAddNew(out applicationRecordElement, true);
      
      return applicationRecordElement;
    }

    private bool DeleteRecordElement(IApplicationRecordElement applicationRecordElement)
    {
      if (applicationRecordElement != null)
      {
        if (applicationRecordElement.DeleteForComfortableAccess())
        {
          // After a successful delete, the error state for "RecordElements" is set from the empty
          // check result's message text.
          UpdateErrorState(ElementCheckResult.Empty.MessageText, "RecordElements", Severity.Error);
          return true;
        }
      }
      return false;
    }

    private bool DeleteRecordElements(IEnumerable<IApplicationRecordElement> applicationRecordElements)
    {
      // The non-short-circuit & makes every element's deletion run even after one fails, and the
      // result is true only if all succeed. For [ok, fail, ok] the steps are true&true=true, then
      // &false=false, then &true=false, and the third element is still deleted. Empty input
      // returns the seed, true.
      return applicationRecordElements.Aggregate(true, (current, applicationRecordElement) => (current & DeleteRecordElement(applicationRecordElement)));
    }

    private void ShowProperties(object obj)
    {
      if (SelectedElement != null)
      {
        DialogManager.ShowDialog(SelectedElement.Element, this);
        // The opened dialog may have edited the element, so all bindings are refreshed afterwards.
        OnPropertyChanged(string.Empty);
      }
    }

    private void MoveUp(object obj)
    {
      if (SelectedElement != null)
      {
        // The entity is kept because selection is restored by matching each grid row's underlying
        // entity, not the wrapper instance.
        var oldElement = SelectedElement.Element;
        Element.MoveUp(SelectedElement.Element);

        foreach (var element in RecordElements)
        {
          if (oldElement == element.Element)
          {
            RecordElements.FocusAndSelectElement(element);
            break;
          }
        }
      }
    }

    private bool CanMoveUp(object obj)
    {
      // Moving is disabled with no selection or with more than one selected row. By the time this
      // line has run, the RecordElements getter has created the grid, so the null checks below
      // only guard the field read.
      if (SelectedElement == null || RecordElements.SelectedElements.Count > 1)
      {
        return false;
      }

      ApplicationRecordElementWrapper e = (recordElements != null) ? recordElements.FirstOrDefault() : null;
      // Compares wrapper references. With rows [A, B, C], selecting A disables Move Up, and
      // selecting B or C enables it.
      return (recordElements != null) && (selectedElement != e);
    }

    private void MoveDown(object obj)
    {
      if (SelectedElement != null)
      {
        var oldElement = SelectedElement.Element;
        Element.MoveDown(SelectedElement.Element);

        foreach (var element in RecordElements)
        {
          if (oldElement == element.Element)
          {
            RecordElements.FocusAndSelectElement(element);
            break;
          }
        }
      }
    }

    private bool CanMoveDown(object obj)
    {
      if (SelectedElement == null || RecordElements.SelectedElements.Count > 1)
      {
        return false;
      }

      ApplicationRecordElementWrapper e = (recordElements != null) ? recordElements.LastOrDefault() : null;
      // The mirror of CanMoveUp for the last row. With rows [A, B, C], selecting C disables Move
      // Down.
      return (recordElements != null) && (selectedElement != e);
    }

    #endregion

    #region IConsistentAdtRemapViewModel implementation

    public ConsistentAdtRemapImpl ConsistentAdtRemapper { get; set; }

    #endregion

    #region RecordDsgViewModel

    public SwDataDefPropsControlViewModel SwDataDefPropsViewModel { get; private set; }
    #endregion

    #region Button handling

    protected override void OnOkButtonClicked()
    {
      if (SwDataDefPropsViewModel != null)
      {
        // The child view model is told that all properties changed before the base OK handling
        // runs.
        SwDataDefPropsViewModel.OnPropertyChanged(string.Empty);
      }
      base.OnOkButtonClicked();
    }
    #endregion
  }
}
