using System;
using System.Collections.Generic;
using System.Linq;

using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.GuiFoundation.Helper;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.DataType
{
  /// <summary>
  /// Implements the ConsistentAdtRemap view model
  /// </summary>
  public class ConsistentAdtRemapImpl : IDisposable
  {
    #region Members

    /// <summary>
    /// The _data type maps.
    /// </summary>
    private PropertyLessMultiSelectGridCollectionViewModel<
      IDataTypeMap,
      ConsistentAdtRemapWrapper> dataTypeMaps;

    /// <summary>
    /// Collection for internal data type maps
    /// </summary>
    private readonly List<IDataTypeMap> internalMaps = new List<IDataTypeMap>();

    /// <summary>
    /// The _native view model.
    /// </summary>
    private INamedEntityPropertyViewModel dialogViewModel;

    /// <summary>
    /// The application data type.
    /// </summary>
    private IApplicationDataType dataType;

    /// <summary>
    /// Flag whether the analysis has been performed
    /// </summary>
    private bool analyzed;

    #endregion

    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="ConsistentAdtRemapImpl"/> class.
    /// </summary>
    /// <param name="view">
    /// The view.
    /// </param>
    /// <param name="dataType">
    /// The data type.
    /// </param>
    internal ConsistentAdtRemapImpl(INamedEntityPropertyViewModel view, IApplicationDataType dataType)
    {
      dialogViewModel = view;

      AnalyzeCommand = new RelayCommand(Analyze, CanAnalyze);

      this.dataType = dataType;
    }
    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets the analyze command.
    /// </summary>
    public RelayCommand AnalyzeCommand { get; set; }

    #endregion

    #region Methods

    /// <summary>
    /// Deletes a locally used data type map
    /// </summary>
    /// <param name="item">
    /// The item.
    /// </param>
    /// <returns>
    /// Returns true in case that the items has been removed permanently, false otherwise.
    /// </returns>
    private bool DeleteDataTypeMap(IDataTypeMap item)
    {
      // The map leaves the local list before the model element is deleted, so a refresh after
      // deletion does not show a deleted map.
      internalMaps.Remove(item);
      item.Delete();

      return true;
    }

    /// <summary>
    /// Deletes multiple mappigns
    /// </summary>
    /// <param name="items">
    /// The items.
    /// </param>
    /// <returns>
    /// Returns true in case that the items has been removed permanently, false otherwise.
    /// </returns>
    private bool DeleteDataTypeMaps(IEnumerable<IDataTypeMap> items)
    {
      // Uses the non-short-circuit & so every map is deleted even after one reports false; with an
      // empty sequence the result is true.
      return items.Aggregate(true, (current, dataTypeMap) => current & DeleteDataTypeMap(dataTypeMap));

    }

    /// <summary>
    /// The analyze.
    /// </summary>
    /// <param name="obj">
    /// The obj.
    /// </param>
    private void Analyze(object obj)
    {
      // The grid stays in update mode while the backing list is cleared and refilled, so it never
      // renders a half-built list.
      DataTypeMaps.BeginDataUpdate();
      internalMaps.Clear();

      // The backing list is refilled in place because the grid collection was built over this same
      // list instance; assigning a new list would leave the grid showing the old one.
      dataType.GatherUsedInDataTypeMaps(internalMaps);

      DataTypeMaps.Refresh();
      DataTypeMaps.EndDataUpdate();

      analyzed = true;
    }

    /// <summary>
    /// The can analyze.
    /// </summary>
    /// <param name="obj">
    /// The obj.
    /// </param>
    /// <returns>
    /// The can analyze.
    /// </returns>
    private bool CanAnalyze(object obj)
    {
      // Analysis runs once per instance; after the first run the command stays disabled.
      return !analyzed;
    }

    /// <summary>
    /// Disposes this instance
    /// </summary>
    public void Dispose()
    {
      // Going through the DataTypeMaps getter builds the grid collection if it does not exist yet,
      // so this loop also runs when the dialog was never shown.
      foreach (ConsistentAdtRemapWrapper consistentAdtRemapWrapper in DataTypeMaps)
      {
        consistentAdtRemapWrapper.Dispose();
      }

      if (dataTypeMaps != null)
      {
        dataTypeMaps.Dispose();
        dataTypeMaps = null;
      }

      dialogViewModel = null;

      // AnalyzeCommand is created in the constructor, so it is non-null here unless Dispose has
      // run before.
      AnalyzeCommand.Dispose();

      internalMaps.Clear();

      dataType = null;
    }

    #endregion Methods

    /// <summary>
    /// Gets data type maps
    /// </summary>
    public GridCollectionViewModel<IDataTypeMap, ConsistentAdtRemapWrapper> DataTypeMaps
    {
      get
      {
        if (dataTypeMaps == null)
        {
          // Created on first access and handed the same internalMaps list that Analyze refills;
          // the factory returns null, so this grid cannot add new rows.
          dataTypeMaps = new PropertyLessMultiSelectGridCollectionViewModel<IDataTypeMap, ConsistentAdtRemapWrapper>(
            internalMaps,
            DeleteDataTypeMap,
            DeleteDataTypeMaps,
            () => null,
            dialogViewModel) { ForceRefreshAfterDeletion = true };
        }

        return dataTypeMaps;
      }
    }
  }
}
