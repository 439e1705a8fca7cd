using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using torneTec.SystemDesk.Components;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.CommonStructure.ModeDeclaration;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.SoftwareSystemHelper.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ModeDeclaration;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.DataType
{
  /// <summary>
  /// The DataTypeMappingSet view model
  /// </summary>
  [EntityType(typeof(IDataTypeMappingSet))]
  [License(LicenseType.LocalLicense)]
  public class DataTypeMappingSetViewModel :
    NamedEntityPropertyViewModel<IDataTypeMappingSet, DataTypeMappingSetView>
  {
    #region Members
    /// <summary>
    /// Field for view results visibility
    /// </summary>
    private bool viewResultsVisibility;
    /// <summary>
    /// Field for data type maps
    /// </summary>
    private GridCollectionViewModel<IDataTypeMap, DataTypeMapWrapper> dataTypeMaps;

    /// <summary>
    /// Field for mode request type maps
    /// </summary>
    private GridCollectionViewModel<IModeRequestTypeMap, ModeRequestTypeMapWrapper> modeRequestTypeMaps;

    /// <summary>
    /// Field for last generated message
    /// </summary>
    private MessageHelper.SubmittedMessageAdapter lastMessage;

    #endregion Members

    #region Properties
    /// <summary>
    /// Gets DataTypeMaps property
    /// </summary>
    public GridCollectionViewModel<IDataTypeMap, DataTypeMapWrapper> DataTypeMaps
    {
      get
      {
        return this.dataTypeMaps;
      }
    }

    /// <summary>
    /// Gets ModeRequestTypeMaps property
    /// </summary>
    public GridCollectionViewModel<IModeRequestTypeMap, ModeRequestTypeMapWrapper> ModeRequestTypeMaps
    {
      get
      {
        return this.modeRequestTypeMaps;
      }
    }

    #endregion Properties

    /// <summary>
    /// Initializes a new instance of the <see cref="DataTypeMappingSetViewModel" /> class.
    /// </summary>
    public DataTypeMappingSetViewModel()
      : base()
    {
      this.MainModuleNumber = 101;
      this.SubModuleNumber = 710;
      this.GeneralContextId = 623;             // [#NC#_DS_GENERAL]
      this.SpecialDataContextId = 102;         // [#NC#_DS_SPECIAL_DATA]
      this.AdvancedContextId = 100;            // [#NC#_DS_ADVANCED]
      this.HintText = Resources.MultiSelectPossible;
    }

    /// <summary>
    /// The action, which is performed before the dialog is opened.
    /// </summary>
    public override void BeforeOpeningDialog()
    {
      base.BeforeOpeningDialog();
      // The grids are built on each opening and subscribe to the model's collections, so edits
      // made outside the dialog appear while it is open.
      this.dataTypeMaps =
        new GridCollectionViewModel
          <IDataTypeMap,
          DataTypeMapWrapper>(
            base.Element.DataTypeMaps, 
            this.CreateDataTypeMap, 
            this);
      this.Element.DataTypeMaps.CollectionChanged += this.dataTypeMaps.OnCollectionChanged;

      this.modeRequestTypeMaps =
        new GridCollectionViewModel
          <IModeRequestTypeMap,
          ModeRequestTypeMapWrapper>(
            base.Element.ModeRequestTypeMaps,
            this.CreateModeRequestTypeMap,
            this);
      this.Element.ModeRequestTypeMaps.CollectionChanged += this.modeRequestTypeMaps.OnCollectionChanged;

      this.AutoAssignCommand = new RelayCommand(this.AutoAssign, this.CanAutoAssign);
      this.ViewResultsCommand = new RelayCommand(this.ViewResults, this.CanViewResults);
    }

    /// <summary>
    /// The action, which is performed before the dialog is closed.
    /// </summary>
    public override void BeforeClosingDialog()
    {
      // Every subscription made in BeforeOpeningDialog is removed here before disposal, so the
      // model collections keep no reference to the closed dialog.
      this.Element.DataTypeMaps.CollectionChanged -= this.dataTypeMaps.OnCollectionChanged;
      this.dataTypeMaps.Dispose();
      this.Element.ModeRequestTypeMaps.CollectionChanged -= this.modeRequestTypeMaps.OnCollectionChanged;
      this.modeRequestTypeMaps.Dispose();
      this.AutoAssignCommand.Dispose();
      this.ViewResultsCommand.Dispose();
      base.BeforeClosingDialog();
    }

    /// <summary>
    /// Verify whether the command can execute the auto assignment
    /// </summary>
    /// <param name="obj">ignored.</param>
    /// <returns>result value</returns>
    private bool CanAutoAssign(object obj)
    {
      // With nothing selected the command is disabled, so CollectSelectedElements never reaches
      // its whole-set fallback from this command.
      return this.Element.CheckIsWriteable() &&
             this.DataTypeMaps.SelectedElements.Count > 0;
    }
    /// <summary>
    /// Performs the auto assignment
    /// </summary>
    /// <param name="obj">ignored.</param>
    private void AutoAssign(object obj)
    {
      var config = new SelectionDialogConfiguration<torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ImplementationDataTypes.IImplementationDataType>
      {
        SelectionMode = GuiFoundation.Controls.FilteredTreeControl.SelectionMode.Multi,
        HeaderInfoText = Resources.DataTypeMappingAutoAssignSelectionDialogInfoText
      };

      var result = this.DialogManager.ShowSelectionDialog<torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ImplementationDataTypes.IImplementationDataType>(config);
      if (result)
      {
        var implementationDataTypes = result.GetSelectedElements().OfType<torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ImplementationDataTypes.IImplementationDataType>();
        // A null report means the chosen implementation types passed the check; otherwise the user
        // is asked, with No as the default, and answering No stops the assignment.
        var report = AutoAssignmentReport.TestIdtQuality(implementationDataTypes);

        if (report != null)
        {
          var submittedReport = report.Submit();
          submittedReport.SetDefaultButton(DialogResultCode.No);
          if (submittedReport.Display().DialogResult == DialogResultCode.No)
          {
            return;
          }
        }

        // perform the auto assignment of ADTs -> IDTs; create new IDTs
        var assignReport = this.Element.AutoAssignAndCreateIdts(implementationDataTypes, assignToSameName: true, assignToUnique: false,
                                                                elementsToAutoAssign: this.CollectSelectedElements());
        // The multi-select hint is cleared once a run has produced results, and the binding is
        // told because HintText is an auto-property with no change notice.
        this.HintText = string.Empty;
        this.OnPropertyChanged("HintText");

        // DataTypeMaps is raised again so bindings reread the grid after the model was changed in
        // bulk.
        this.OnPropertyChanged("DataTypeMaps");

        this.lastMessage = assignReport.MessageRoot.Submit();
        // The results link shows only when the report produced a message; the same field enables
        // ViewResultsCommand.
        this.ViewResultsVisibility = this.lastMessage != null;
        // Example: 3 selected maps with 1 left unassigned give the incomplete text; 0 unassigned
        // gives the success text.
        if (assignReport.UnassignedCount > 0)
        {
          this.MessageLinkText = Resources.AutoAssignmentIncomplete;
        }
        else
        {
          this.MessageLinkText = Resources.AutoAssignmentSuccess;
        }
        this.OnPropertyChanged("MessageLinkText");
      }
    }

    /// <summary>
    /// Gets certain elements, otherwise all mappings
    /// </summary>
    /// <returns>An enumeration of IDataTypeMaps</returns>
    private IEnumerable<IDataTypeMap> CollectSelectedElements()
    {
      // With no selection all maps of the set are returned, as the live model collection and not a
      // copy.
      if (this.DataTypeMaps.SelectedElements.Count == 0)
      {
        return this.Element.DataTypeMaps;
      }

      var result = new List<IDataTypeMap>();
      
      foreach (DataTypeMapWrapper mapWrapper in this.DataTypeMaps.SelectedElements)
      {
        result.Add(mapWrapper.Element);
      }

      return result;
    }


    /// <summary>
    /// Gets or sets the HintText property
    /// </summary>
    public string HintText  // [#BC#_DW]
    {                        // [#BC#_EW]
      get;  // [#BC#_MGET]
      set;  // [#BC#_MSET]
    }  // [#BC#_EW]

    /// <summary>
    /// Gets or sets the AutoAssign command
    /// </summary>
    public RelayCommand AutoAssignCommand  // [#BC#_DW]
    {                        // [#BC#_EW]
      get;  // [#BC#_MGET]
      set;  // [#BC#_MSET]
    }  // [#BC#_EW]

    /// <summary>
    /// Gets or sets the ViewResults command
    /// </summary>
    public RelayCommand ViewResultsCommand  // [#BC#_DW]
    {                        // [#BC#_EW]
      get;  // [#BC#_MGET]
      set;  // [#BC#_MSET]
    }  // [#BC#_EW]

    /// <summary>
    /// Verify whether the command can display the log message
    /// </summary>
    /// <param name="obj">ignored.</param>
    /// <returns>result value</returns>
    private bool CanViewResults(object obj)
    {
      return this.lastMessage != null;
    }

    /// <summary>
    /// Displays the log message of the auto assignment
    /// </summary>
    /// <param name="obj">ignored.</param>
    private void ViewResults(object obj)
    {
      // Runs only when CanViewResults found lastMessage non-null.
      this.lastMessage.Display();
    }

    /// <summary>
    /// Gets or sets the ViewResultsVisibility property
    /// </summary>
    public bool ViewResultsVisibility
    {
      get
      {
        return viewResultsVisibility;
      }
      set
      {
        viewResultsVisibility = value;
        OnPropertyChanged("ViewResultsVisibility");
      }
    }

    /// <summary>
    /// Gets or sets the MessageLinkText property
    /// </summary>
    public string MessageLinkText  // [#BC#_DW]
    {                        // [#BC#_EW]
      get;  // [#BC#_MGET]
      set;  // [#BC#_MSET]
    }  // [#BC#_EW]

    /// <summary>
    /// Callback method to add a new Data Type Map into Grid list
    /// </summary>
    /// <returns>The newly added IDataTypeMap instance</returns>
    private IDataTypeMap CreateDataTypeMap()
    {
      // Returns null when the model refuses the new map; the grid gets null in that case.
      if (this.Element.DataTypeMaps.TryAddNew(out var instance, true))
      {
        return instance;
      }

      return null;
    }

    /// <summary>
    /// Callback for adding new IModeRequestTypeMap instance.
    /// </summary>
    /// <returns>A newly create instance of IModeRequestTypeMap or null.</returns>
    private IModeRequestTypeMap CreateModeRequestTypeMap()
    {
      // Returns null when the model refuses the new map, as in CreateDataTypeMap.
      if (this.Element.ModeRequestTypeMaps.TryAddNew(out var instance, true))
      {
        return instance;
      }

      return null;
    }
  }
}
