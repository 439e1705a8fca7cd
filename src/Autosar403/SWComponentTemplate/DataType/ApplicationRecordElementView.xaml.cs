/*
 * Edits a single application record element in a WPF dialog and supplies the wrapper that exposes
 * record elements as grid columns for the record data type dialog. The element's type reference is
 * shown through a descriptor view model whose select and delete buttons are bound to commands.
 * Selecting opens a single-selection dialog of application data types, and clearing sets the
 * reference to null. BeforeOpeningDialog creates the SwDataDefProps child view model, which tab
 * changes, OK and BeforeClosingDialog rely on, and closing disposes it together with the
 * descriptor and commands.
 */
using System.CodeDom.Compiler;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using torneTec.SystemDesk.Components;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype.ApplicationCompositeElementDataPrototypeSubtypes;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;
using torneTec.SystemDesk.GuiFoundation.ViewModels.DescriptorViewModels;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using torneTec.SystemDesk.GuiFoundation.Helper;
using SelectionMode = torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.SelectionMode;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using System.ComponentModel;
using System.Linq;
using torneTec.SystemDesk.DomainDialogs.LMCoupleAccess;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.DataDictionary;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.DataType
{
  #region xaml.cs

  public partial class ApplicationRecordElementView : BaseView
  {
    #region Constructor

    public ApplicationRecordElementView()
    {
      // Required to initialize variables
      InitializeComponent();
    }
    #endregion
  }

  #endregion

  [EntityType(typeof(IApplicationRecordElement))]
  [License(LicenseType.BasicDataDescription)]
  public class ApplicationRecordElementViewModel : 
    NamedEntityPropertyViewModel<IApplicationRecordElement, ApplicationRecordElementView>
  {
    #region Fields

    /// <summary>
    /// Created on first read of TypeRef, with the select and clear commands wired into it.
    /// </summary>
    ORPropertyDescriptorViewModel<ITypeTref> typeRef;

    RelayCommand selectElementCommand;
    RelayCommand clearElementCommand;
    #endregion

    #region Properties

    public ICommand SelectElementCommand
    {
      get
      {
        if (selectElementCommand == null)
        {
          selectElementCommand = new RelayCommand(SelectElement,
                                                  dummy => Element.CheckIsWriteable());
        }
        return selectElementCommand;
      }
    }

    public ICommand ClearElementCommand
    {
      get
      {
        if (clearElementCommand == null)
        {
          clearElementCommand = new RelayCommand(ClearElement,
                                             CanClearElement);
        }
        return clearElementCommand;
      }
    }
    #region TypeRef

    public ORPropertyDescriptorViewModel<ITypeTref> TypeRef
    {
      get
      {
        // The descriptor's select and delete actions run SelectElement and ClearElement through
        // these two commands.
        return typeRef ?? (typeRef = new ORPropertyDescriptorViewModel<ITypeTref>(Element.TypeTref, this, "TypeRef")
        {
          SelectCommand = SelectElementCommand,
          DeleteCommand = ClearElementCommand
        });
      }
    }
    #endregion
    #endregion

    #region Constructor

    public ApplicationRecordElementViewModel()
    {
      MainModuleNumber = (int)Module.DataDictionaryElements;
      SubModuleNumber = (int)DataDictionarySubModule.SwDataTypesRecord;
      GeneralContextId = (int)TabContext.RecordDsgMember;
      SpecialDataContextId = (int)TabContext.SwDataTypesSpecialData;
      AdvancedContextId = (int)TabContext.AutosarBase;
    }
    #endregion

    #region Methods

    public override void BeforeOpeningDialog()
    {
      base.BeforeOpeningDialog();

      SwDataDefPropsViewModel = new SwDataDefPropsControlViewModel(Element, this);
    }

    public override void BeforeClosingDialog()
    {
      // The descriptor and commands are created lazily, so each is disposed only if it exists.
      if (typeRef != null)
      {
        typeRef.Dispose();
      }
      if (selectElementCommand != null)
      {
        selectElementCommand.Dispose();
      }
      if (clearElementCommand != null)
      {
        clearElementCommand.Dispose();
      }

      // Assumes BeforeOpeningDialog created the child view model.
      SwDataDefPropsViewModel.Dispose();
      SwDataDefPropsViewModel = null;

      base.BeforeClosingDialog();
    }

    private void SelectElement(object obj)
    {
      // The element's current type, if any, is preselected in the selection dialog.
      var parameters = new SelectionDialogConfiguration<IApplicationDataType>
                       {
                         IsExpanded = true,
                         SelectionMode = SelectionMode.Single,
                         PreSelectedElements = new IBaseElement[] {Element.TypeTref.Value}
                       };
      var result = DialogManager.ShowSelectionDialog(parameters);
      // Proceeds only when the dialog result evaluates to true and at least one element was
      // selected.
      if (result && result.GetSelectedElements().Any())
      {
        // Only the first selected element is used, cast to IApplicationDataType.
        var trySendResult = Element.TrySetTypeTref((IApplicationDataType)result.GetSelectedElements().First());
        if (!trySendResult)
        {
          // A failed set is reported by submitting and displaying the returned message. TypeRef is
          // refreshed whether or not the set succeeded.
          trySendResult.Message.Submit().Display();
        }
        OnPropertyChanged("TypeRef");
      }
    }

    private bool CanClearElement(object obj)
    {
      // Clearing is enabled only while a type is referenced.
      return (Element.TypeTref.Value != null);
    }

    private void ClearElement(object obj)
    {
      // The outcome of setting the reference to null is recorded as the error state for "TypeRef".
      UpdateErrorState(Element.TypeTref.TrySet(null), "TypeRef");
      OnPropertyChanged(string.Empty);
    }

    protected override void OnSelectedTabChange()
    {
      // All bindings are refreshed before the base tab-change handling runs.
      OnPropertyChanged(string.Empty);
      base.OnSelectedTabChange();
      SwDataDefPropsViewModel.OnSelectedTabChange();
    }
    #endregion

    #region RecordDsgMemberViewModel

    public SwDataDefPropsControlViewModel SwDataDefPropsViewModel { get; private set; }
    #endregion

    #region Button handling

    protected override void OnOkButtonClicked()
    {
      if (SwDataDefPropsViewModel != null)
      {
        SwDataDefPropsViewModel.OnPropertyChanged(string.Empty);
      }
      base.OnOkButtonClicked();
    }
    #endregion
  }

  #region class ApplicationRecordElementWrapper

  public class ApplicationRecordElementWrapper : ElementWrapperBase<IApplicationRecordElement>
  {
    #region Wrapper Properties

    /// <summary>
    /// The empty header leaves the icon column untitled.
    /// </summary>
    [WrapperProperty(Header = "")]
    public ImageSource Image
    {
      get { return Element.ActualWpfImage.Source; }      
    }

    [WrapperProperty]
    public string ShortName
    {
      get { return Element.ShortName.Value; }
    }

    [WrapperProperty]
    public string Desc
    {
      get { return Element.SdDescription.Value; }
    }    

    [WrapperProperty]
    public string TypeTref
    {
      get 
      {
        // Shows the referenced type's short name, or an empty string when no type is referenced.
        return (Element.TypeTref.Value != null)
          ? Element.TypeTref.Value.ShortName.Value
          : string.Empty; 
      }
    }

    #endregion    
  }
  #endregion
}
