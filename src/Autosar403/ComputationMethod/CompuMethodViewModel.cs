#region Using directives

using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomViewModels;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AsamHdo.ComputationMethod;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AsamHdo.Units;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.SoftwareSystemHelper.CompuMethods;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.GuiFoundation.ViewModels.DescriptorViewModels;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

#endregion

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.ComputationMethod
{
  /// <summary>
  /// This is the ViewModel for CompuMethod
  /// </summary>
  [EntityType(typeof(ICompuMethod))]
  [License(torneTec.SystemDesk.Components.LicenseType.AnyValid)]
  public class CompuMethodViewModel : NamedEntityPropertyViewModel<ICompuMethod, CompuMethodView>
  {
    #region fields

    /// <summary>
    /// The control model for unit reference
    /// </summary>
    private ORPropertyDescriptorViewModel<IUnit> unitRef;

    /// <summary>
    /// The selected scaling direction
    /// </summary>
    private ScalingDirection selectedScalingDirection;

    /// <summary>
    /// The <see cref="TextScales"/> displayed in the gridControl for programming text in view.
    /// </summary>
    private OwnerCheckingGridCollectionViewModel<ICompuScale, TextScalesElementWrapper> textScales;

    /// <summary>
    /// The <see cref="TableScales"/> displayed in the gridControl for programming no interpolation in view.
    /// </summary>
    private OwnerCheckingGridCollectionViewModel<ICompuScale, TableScalesElementWrapper> tableScales;

    /// <summary>
    /// The command which create default structure for this category on either phystoInternal or internalToPhy side
    /// </summary>
    private RelayCommand createStructure;

    /// <summary>
    /// The command to reset the structure
    /// </summary>
    private RelayCommand repairStructure;

    /// <summary>
    /// The command to clear the structure
    /// </summary>
    private RelayCommand clearStructure;

    /// <summary>
    /// The viewModel collection of the rationalFunction
    /// </summary>
    private RationalFunctionViewModel rationalFunctionViewModel;

    /// <summary>
    /// The bitfieldTextScales which is displayed in the BitfieldTextScale gridControl for Bitfield Texttable
    /// </summary>
    private OwnerCheckingGridCollectionViewModel<ICompuScale, BitfieldTextScalesElementWrapper> bitfieldTextScales;

    #endregion

    /// <summary>
    /// Constructor
    /// </summary>
    public CompuMethodViewModel()
    {
      MainModuleNumber = 0x65;
      SubModuleNumber = 0x2C6;
      GeneralContextId = 0x348;
      SpecialDataContextId = 0x66;
      AdvancedContextId = 0x64;
      DialogMinHeight = 640;
      DialogHeight = 660;
    }

    #region view model element properties
    /// <summary>
    /// The unit reference
    /// </summary>
    public ORPropertyDescriptorViewModel<IUnit> UnitRef
    {
      get
      {
        // Created on first access and disposed when the dialog closes.
        return unitRef ?? (unitRef = new ORPropertyDescriptorViewModel<IUnit>(Element.UnitRef, this, "UnitRef"));
      }
    }

    /// <summary>
    /// The valid categories
    /// </summary>
    public object Categories
    {
      get
      {
        return Element.GetValidCategories();
      }
    }


    /// <summary>
    /// The property for category
    /// </summary>
    public string SelectedCategory
    {
      get
      {
        // Category changes made outside this dialog reach the view through the handler attached in
        // BeforeOpeningDialog.
        return Element.Category.Value;
      }

      set
      {
        // A null value, for instance when the combo box is cleared, leaves the category untouched.
        if (value != null)
        {
          Element.TrySetCategory(value);
          // The scale grids depend on category, so they are rebound to the new conversion or
          // emptied. The empty property name then refreshes every binding, including the Show*
          // flags.
          ResetTextScales();
          ResetTableScales();
          ResetBitfieldTextScales();
          OnPropertyChanged("");
        }
      }
    }


    /// <summary>
    /// The property for offset of linear and texttable when they combine
    /// </summary>
    public double? OffsetLinearAndTexttablePhysical
    {
      get
      {
        // Null when the phys-to-internal side is not a combined linear-and-texttable conversion,
        // which leaves the field empty.
        return (Element.CompuPhysToInternalProxy as ILinearAndTexttableConversion)?.LinearPart.Offset;
      }

      set
      {
        // Setters write through GetLinear, so they act on the currently selected direction, not on
        // the side named by the property. The view is expected to show only the tab matching that
        // direction.
        GetLinear().TrySetOffset(value);
        OnPropertyChanged("OffsetLinearAndTexttablePhysical");
      }
    }

    /// <summary>
    /// The property for Offset in linear phystoInternal
    /// </summary>
    public double? OffsetLinearPhysical
    {
      get
      {
        return (Element.CompuPhysToInternalProxy as ILinearConversion)?.Offset;
      }

      set
      {
        GetLinear().TrySetOffset(value);
        OnPropertyChanged("OffsetLinearPhysical");
      }
    }

    /// <summary>
    /// The property for Lsb in linear PhysToInternal
    /// </summary>
    public double? LsbLinearPhysical
    {
      get
      {
        return (Element.CompuPhysToInternalProxy as ILinearConversion)?.Lsb;
      }

      set
      {
        GetLinear().TrySetLsb(value);
        OnPropertyChanged("LsbLinearPhysical");
      }
    }

    /// <summary>
    /// The property for the lsb of linear and texttable when combine
    /// </summary>
    public double? LsbLinearAndTexttablePhysical
    {
      get
      {
        return (Element.CompuPhysToInternalProxy as ILinearAndTexttableConversion)?.LinearPart.Lsb;
      }

      set
      {
        GetLinear().TrySetLsb(value);
        OnPropertyChanged("LsbLinearAndTexttablePhysical");
      }
    }


    /// <summary>
    /// The property for scale phys limit lower of linear and Texttable
    /// </summary>
    public double? LowerLimitLinearAndTexttablePhysical
    {
      get
      {
        return (Element.CompuPhysToInternalProxy as ILinearAndTexttableConversion)?.LinearPart.LowerLimit;
      }

      set
      {
        GetLinear().TrySetLowerLimit(value);
        OnPropertyChanged("LowerLimitLinearAndTexttablePhysical");
      }
    }

    /// <summary>
    /// The property for scale phys linear and text table upper limit
    /// </summary>
    public double? UpperLimitLinearAndTexttablePhysical
    {
      get
      {
        return (Element.CompuPhysToInternalProxy as ILinearAndTexttableConversion)?.LinearPart.UpperLimit;
      }

      set
      {
        GetLinear().TrySetUpperLimit(value);
        OnPropertyChanged("UpperLimitLinearAndTexttablePhysical");
      }
    }

    /// <summary>
    /// The property for internal Offset in linear and texttable while they combine
    /// </summary>
    public double? OffsetLinearAndTexttableInternal
    {
      get
      {
        return (Element.CompuInternalToPhysProxy as ILinearAndTexttableConversion)?.LinearPart.Offset;
      }

      set
      {
        GetLinear().TrySetOffset(value);
        OnPropertyChanged("OffsetLinearAndTexttableInternal");
      }
    }

    /// <summary>
    /// The property for internal Offset in linear category
    /// </summary>
    public double? OffsetLinearInternal
    {
      get
      {
        return (Element.CompuInternalToPhysProxy as ILinearConversion)?.Offset;
      }

      set
      {
        GetLinear().TrySetOffset(value);
        OnPropertyChanged("OffsetLinearInternal");
      }
    }

    /// <summary>
    /// The property for internal Lsb in linear category
    /// </summary>
    public double? LsbLinearInternal
    {
      get
      {
        return (Element.CompuInternalToPhysProxy as ILinearConversion)?.Lsb;
      }

      set
      {
        GetLinear().TrySetLsb(value);
        OnPropertyChanged("LsbLinearInternal");
      }
    }

    /// <summary>
    /// The property for Lsb in linear and texttable when they combine
    /// </summary>
    public double? LsbLinearAndTexttableInternal
    {
      get
      {
        return (Element.CompuInternalToPhysProxy as ILinearAndTexttableConversion)?.LinearPart.Lsb;
      }

      set
      {
        GetLinear().TrySetLsb(value);
        OnPropertyChanged("LsbLinearAndTexttableInternal");
      }
    }

    private ILinearConversion GetLinear()
    {
      // For the combined category the linear values live in LinearPart. Otherwise a plain linear
      // conversion is expected, and the "as" cast yields null for any other kind.
      if (Element.Category.Value == "SCALE_LINEAR_AND_TEXTTABLE")
      {
        var linearscalingTexttable = SelectedScalingDirection == ScalingDirection.PhysToInternal ? Element.CompuPhysToInternalProxy as ILinearAndTexttableConversion
                : (Element.CompuInternalToPhysProxy as ILinearAndTexttableConversion);
        if (linearscalingTexttable != null)
        {
          return linearscalingTexttable.LinearPart;
        }
      }

      return SelectedScalingDirection == ScalingDirection.PhysToInternal ? Element.CompuPhysToInternalProxy as ILinearConversion
               : Element.CompuInternalToPhysProxy as ILinearConversion;
    }

    /// <summary>
    /// The property for lower limit in internal for linear and texttable category
    /// </summary>
    public double? LowerLimitLinearAndTexttableInternal
    {
      get
      {
        return (Element.CompuInternalToPhysProxy as ILinearAndTexttableConversion)?.LinearPart.LowerLimit;
      }

      set
      {
        GetLinear().TrySetLowerLimit(value);
        OnPropertyChanged("LowerLimitLinearAndTexttableInternal");
      }
    }

    /// <summary>
    /// The property for upper limit in internal for linear and texttable category
    /// </summary>
    public double? UpperLimitLinearAndTexttableInternal
    {
      get
      {
        return (Element.CompuInternalToPhysProxy as ILinearAndTexttableConversion)?.LinearPart.UpperLimit;
      }

      set
      {
        GetLinear().TrySetUpperLimit(value);
        OnPropertyChanged("UpperLimitLinearAndTexttableInternal");
      }
    }

    /// <summary>
    /// The property for phys scale linear and text table
    /// </summary>
    public OwnerCheckingGridCollectionViewModel<ICompuScale, TextScalesElementWrapper> TextScales
    {
      get
      {
        if (!IsUnsupported
            && !(IsFailedStructure && ShowTexttable)
            && !IsEmpty
            && (ShowTexttable || ShowLinearAndTexttable || ShowRationalAndTexttable)
            && textScales == null)
        {
          // The grid is built lazily and only once. Later category or direction changes rebind it
          // through ResetTextScales instead of recreating it.
          textScales = new OwnerCheckingGridCollectionViewModel<ICompuScale, TextScalesElementWrapper>(GetTexttable().Scales,
                                                                                              DeleteTextScale,
                                                                                              DeleteTextScales, () =>
                                                                                              {
                                                                                                // Rebinding after adding makes the grid show the
                                                                                                // element that was just created.
                                                                                                var newElement = GetTexttable().AddNewTextScale();
                                                                                                ResetTextScales();
                                                                                                return newElement;
                                                                                              }, () => GetTexttable().CheckStructure(), this);
        }

        return textScales;
      }
    }

    /// <summary>
    /// Method to reset <see cref="TextScales"/> collection view model
    /// </summary>
    private void ResetTextScales()
    {
      if (textScales != null)
      {
        // GetTexttable is null when no texttable part exists for the current category and
        // direction. An empty sequence keeps the grid bound but blank.
        if (GetTexttable() != null)
        {
          textScales.ReInitializeAndRefreshInnerCollection(GetTexttable().Scales);
        }
        else
        {
          textScales.ReInitializeAndRefreshInnerCollection(Enumerable.Empty<ICompuScale>());
        }
      }
    }

    /// <summary>
    /// Method to delete scale in <see cref="TextScales"/> collection view model
    /// </summary>
    /// <param name="compuScale">the Element in the TextScales collection view model which will be deleted</param>
    /// <returns>the bool represents the success of operation</returns>
    private bool DeleteTextScale(ICompuScale compuScale)
    {
      GetTexttable().DeleteScale(compuScale);
      ResetTextScales();
      return true;
    }

    /// <summary>
    /// Method to delete muilitiple scale in <see cref="TextScales"/> collection view model
    /// </summary>
    /// <param name="compuScales">the Elements in the TextScales collection view model which will be deleted</param>
    /// <returns>the bool represents the success of operation</returns>
    private bool DeleteTextScales(IEnumerable<ICompuScale> compuScales)
    {
      // Returns false only when the input sequence is empty.
      bool result = false;
      foreach (ICompuScale element in compuScales)
      {
        GetTexttable().DeleteScale(element);
        result = true;
      }

      ResetTextScales();
      return result;
    }

    /// <summary>
    /// The property for compuDefaultText
    /// </summary>
    public string CompuDefaultTextValue
    {
      get
      {
        if (!IsUnsupported && !(IsFailedStructure && ShowTexttable) && !IsEmpty &&
            (ShowTexttable || ShowLinearAndTexttable || ShowRationalAndTexttable))
        {
          return GetTexttable().CompuDefaultTextValue;
        }

        // An empty string is shown whenever no texttable part applies, so the getter never
        // dereferences a null conversion.
        return string.Empty;
      }

      set
      {
        GetTexttable().TrySetCompuDefaultTextValue(value);
        OnPropertyChanged("CompuDefaultValue");
      }
    }

    private ITexttableConversion GetTexttable()
    {
      // All kind checks read the internal-to-phys proxy even when the phys-to-internal side is
      // selected. This assumes both sides share one kind. The direct casts below throw if the
      // selected side has another kind.
      if (Element.CompuInternalToPhysProxy == null)
      {
        return null;
      }

      // The !IsEmpty checks make this return null right after a clear, which the Reset* methods
      // turn into an empty grid.
      if (Element.CompuInternalToPhysProxy.Kind() == ConversionKind.FromTables && !IsEmpty)
      {
        return
          SelectedScalingDirection == ScalingDirection.PhysToInternal ? (ITexttableConversion)Element.CompuPhysToInternalProxy
          : (ITexttableConversion)Element.CompuInternalToPhysProxy;
      }
      else if (Element.CompuInternalToPhysProxy.Kind() == ConversionKind.LinearAndTexttable && !IsEmpty)
      {
        return
          SelectedScalingDirection == ScalingDirection.PhysToInternal ? ((ILinearAndTexttableConversion)(Element.CompuPhysToInternalProxy)).TextPart
          : ((ILinearAndTexttableConversion)(Element.CompuInternalToPhysProxy)).TextPart;

      }
      else if (Element.CompuInternalToPhysProxy.Kind() == ConversionKind.RationalAndTexttable && !IsEmpty)
      {
        return
          SelectedScalingDirection == ScalingDirection.PhysToInternal ? ((IRationalAndTexttableConversion)(Element.CompuPhysToInternalProxy)).TextPart
          : ((IRationalAndTexttableConversion)(Element.CompuInternalToPhysProxy)).TextPart;
      }

      return null;
    }

    /// <summary>
    /// The property for phys scale for no interpolation
    /// </summary>
    public OwnerCheckingGridCollectionViewModel<ICompuScale, TableScalesElementWrapper> TableScales
    {
      get
      {
        // The lazily built grid exists only for a table-without-interpolation conversion on the
        // internal-to-phys side.
        if (!IsUnsupported
            && !(IsFailedStructure && ShowTabNointp)
            && !IsEmpty
            && Element.CompuInternalToPhysProxy.Kind() == ConversionKind.TableNoInterpretation
            && tableScales == null)
        {
          tableScales = new OwnerCheckingGridCollectionViewModel<ICompuScale, TableScalesElementWrapper>(TableConversion.Scales, DeleteTableScale, DeleteTableScales, () =>
                                                                                                                {
                                                                                                                  var newElement = TableConversion.AddNewScale();
                                                                                                                  ResetTableScales();
                                                                                                                  return newElement;
                                                                                                                }, () => TableConversion.CheckStructure(), this);
        }

        return tableScales;
      }
    }

    /// <summary>
    /// Method to reset <see cref="TableScales"/> collection view model
    /// </summary>
    private void ResetTableScales()
    {
      if (tableScales != null)
      {
        var table = TableConversion;
        if (table != null)
        {
          tableScales.ReInitializeAndRefreshInnerCollection(table.Scales);
        }
        else
        {
          tableScales.ReInitializeAndRefreshInnerCollection(Enumerable.Empty<ICompuScale>());
        }
      }
    }

    /// <summary>
    /// Method to delete scale in <see cref="TableScales"/> collection view model
    /// </summary>
    /// <param name="compuScale">the Element in the TableScales collection view model which will be deleted</param>
    /// <returns>the bool represents the success of operation</returns>
    private bool DeleteTableScale(ICompuScale compuScale)
    {
      TableConversion.DeleteScale(compuScale);
      ResetTableScales();
      return true;
    }

    /// <summary>
    /// Method to delete multiple scale in <see cref="TableScales"/> collection view model
    /// </summary>
    /// <param name="compuScales">the Elements in the TableScales collection view model which will be deleted</param>
    /// <returns>the bool represents the success of operation</returns>
    private bool DeleteTableScales(IEnumerable<ICompuScale> compuScales)
    {
      bool result = false;
      foreach (ICompuScale element in compuScales)
      {
        TableConversion.DeleteScale(element);
        result = true;
      }

      ResetTableScales();
      return result;
    }

    /// <summary>
    /// The property for compu default value in TableNointp conversion
    /// </summary>
    public string CompuDefaultValue
    {
      get
      {
        // A missing default value shows as an empty string rather than null.
        if (!IsUnsupported && !IsFailedStructure && !IsEmpty && ShowTabNointp && TableConversion.CompuDefaultValue != null)
        {
          return TableConversion.CompuDefaultValue;
        }

        return string.Empty;
      }

      set
      {
        TableConversion.TrySetCompuDefaultValue(value);
        OnPropertyChanged("CompuDefaultValue");
      }
    }

    /// <summary>
    /// This is null when there is no internal-to-phys proxy, when the kind is not a table, or when
    /// the side is empty.
    /// </summary>
    private ITableConversion TableConversion
    {
      get
      {
        if (Element.CompuInternalToPhysProxy == null)
        {
          return null;
        }

        if (Element.CompuInternalToPhysProxy.Kind() == ConversionKind.TableNoInterpretation && !IsEmpty)
        {
          return
           SelectedScalingDirection == ScalingDirection.PhysToInternal ? (ITableConversion)Element.CompuPhysToInternalProxy
           : (ITableConversion)Element.CompuInternalToPhysProxy;
        }

        return null;
      }
    }

    /// <summary>
    /// The viewModel for the RationalFunction
    /// </summary>
    public RationalFunctionViewModel RationalFunctionViewModel
    {
      get
      {
        return rationalFunctionViewModel;
      }
    }

    /// <summary>
    /// The conversion for different direction rational function
    /// </summary>
    /// <returns>the rational conversion corresponding to the selectedScalingDirection</returns>
    internal IRationalConversion GetRational()
    {
      // The rational part is taken from the combined conversion when the internal-to-phys kind is
      // RationalAndTexttable. Otherwise the selected proxy is cast, which gives null for other
      // kinds.
      if (Element.CompuInternalToPhysProxy != null && Element.CompuInternalToPhysProxy.Kind() == ConversionKind.RationalAndTexttable)
      {
        return SelectedScalingDirection == ScalingDirection.PhysToInternal ? ((IRationalAndTexttableConversion)(Element.CompuPhysToInternalProxy)).RationalPart
               : ((IRationalAndTexttableConversion)(Element.CompuInternalToPhysProxy)).RationalPart;
      }
      else
      {
        return SelectedScalingDirection == ScalingDirection.PhysToInternal ? Element.CompuPhysToInternalProxy as IRationalConversion
             : Element.CompuInternalToPhysProxy as IRationalConversion;
      }
    }

    /// <summary>
    /// The property for physical lowerlimit for rational function when it combine
    /// </summary>
    public double? LowerLimitRationalAndTexttablePhysical
    {
      get
      {
        return (Element.CompuPhysToInternalProxy as IRationalAndTexttableConversion)?.RationalPart.LowerLimit;
      }

      set
      {
        GetRational().TrySetLowerLimit(value);
        OnPropertyChanged("LowerLimitRationalAndTexttablePhysical");
      }
    }

    /// <summary>
    /// The property for physical upperlimit for rational function when it combine
    /// </summary>
    public double? UpperLimitRationalAndTexttablePhysical
    {
      get
      {
        return (Element.CompuPhysToInternalProxy as IRationalAndTexttableConversion)?.RationalPart.UpperLimit;
      }

      set
      {
        GetRational().TrySetUpperLimit(value);
        OnPropertyChanged("UpperLimitRationalAndTexttablePhysical");
      }
    }

    /// <summary>
    /// The property for internal lowerlimit for rational function when it combine
    /// </summary>
    public double? LowerLimitRationalAndTexttableInternal
    {
      get
      {
        return (Element.CompuInternalToPhysProxy as IRationalAndTexttableConversion)?.RationalPart.LowerLimit;
      }

      set
      {
        GetRational().TrySetLowerLimit(value);
        OnPropertyChanged("LowerLimitRationalAndTexttableInternal");
      }
    }

    /// <summary>
    /// The property for the internal upperlimit for rational function when it combine
    /// </summary>
    public double? UpperLimitRationalAndTexttableInternal
    {
      get
      {
        return (Element.CompuInternalToPhysProxy as IRationalAndTexttableConversion)?.RationalPart.UpperLimit;
      }

      set
      {
        GetRational().TrySetUpperLimit(value);
        OnPropertyChanged("UpperLimitRationalAndTexttableInternal");
      }
    }

    /// <summary>
    /// The property for the selected Tab index in the tabControl
    /// </summary>
    public int SelectedTabIndex
    {
      // The tab order in the view must match the ScalingDirection values, because the index is a
      // plain cast of the enum.
      get { return ((int)SelectedScalingDirection); }
      set
      {
        // Setting the direction already raises a refresh. The grids are then rebound to the newly
        // selected side.
        SelectedScalingDirection = (ScalingDirection)value;
        ResetTextScales();
        ResetTableScales();
        ResetBitfieldTextScales();
      }
    }

    /// <summary>
    /// The property for selected scaling direction
    /// </summary>
    public ScalingDirection SelectedScalingDirection
    {
      // The stored direction is only a preference. The getter falls back to a side whose proxy
      // exists. Example: stored PhysToInternal, phys-to-internal proxy null, internal-to-phys
      // proxy present gives InternalToPhys. If both proxies are null it also gives InternalToPhys.
      get
      {
        if (Element.CompuInternalToPhysProxy != null)
        {
          // Any stored value other than PhysToInternal, including the default, resolves to
          // InternalToPhys while that proxy exists.
          if (selectedScalingDirection != ScalingDirection.PhysToInternal)
          {
            return ScalingDirection.InternalToPhys;
          }
        }

        if (Element.CompuPhysToInternalProxy != null)
        {
          if (selectedScalingDirection != ScalingDirection.InternalToPhys)
          {
            return ScalingDirection.PhysToInternal;
          }
        }

        return ScalingDirection.InternalToPhys;
      }

      // Values outside the two known directions leave the stored direction unchanged.
      // OnPropertyChanged("") still runs, so every binding re-reads anyway.
      set
      {
        if (value == ScalingDirection.InternalToPhys)
        {
          selectedScalingDirection = ScalingDirection.InternalToPhys;
        }
        else if (value == ScalingDirection.PhysToInternal)
        {
          selectedScalingDirection = ScalingDirection.PhysToInternal;
        }

        OnPropertyChanged("");
      }
    }

    /// <summary>
    /// The property to detect whether the structure is supported
    /// </summary>
    public bool IsUnsupported
    {
      get
      {
        // For these categories, "unsupported" means the proxy for the current direction is
        // missing. Any category not listed here, other than IDENTICAL, always counts as
        // unsupported.
        if (SelectedCategory == "LINEAR"
            || SelectedCategory == "TEXTTABLE"
            || SelectedCategory == "TAB_NOINTP"
            || SelectedCategory == "BITFIELD_TEXTTABLE"
            || SelectedCategory == "RAT_FUNC"
            || SelectedCategory == "SCALE_RATIONAL_AND_TEXTTABLE"
            || SelectedCategory == "SCALE_LINEAR_AND_TEXTTABLE")
        {
          if (SelectedScalingDirection == ScalingDirection.InternalToPhys)
          {
            return Element.CompuInternalToPhysProxy == null;
          }
          else if (SelectedScalingDirection == ScalingDirection.PhysToInternal)
          {
            return Element.CompuPhysToInternalProxy == null;
          }
        }

        // IDENTICAL is the only category outside the list above that is treated as supported.
        return SelectedCategory != "IDENTICAL";
      }
    }

    /// <summary>
    /// The property to detect whether the structure is failed
    /// </summary>
    public bool IsFailedStructure
    {
      get
      {
        // When the category is unsupported or IDENTICAL, this reports true, which hides every
        // Show* editor. Only messages of Error severity or higher count as failed; warnings leave
        // the structure usable.
        if (!IsUnsupported && IsNotIdentical)
        {
          if (SelectedScalingDirection == ScalingDirection.InternalToPhys)
          {
            ElementCheckResult checkResult = Element.CompuInternalToPhysProxy.CheckStructure();
            return !checkResult && checkResult.Message.Severity >= ISeverityChecker.Severity.Error;
          }
          else if (SelectedScalingDirection == ScalingDirection.PhysToInternal)
          {
            ElementCheckResult checkResult = Element.CompuPhysToInternalProxy.CheckStructure();
            return !checkResult && checkResult.Message.Severity >= ISeverityChecker.Severity.Error;
          }
        }

        return true;
      }
    }

    /// <summary>
    /// The property to detect whether the conversion is empty
    /// </summary>
    public bool IsEmpty
    {
      get
      {
        // Unsupported and IDENTICAL also report empty, so the create command's CanExecute is true
        // there.
        if (!IsUnsupported && IsNotIdentical)
        {
          if (SelectedScalingDirection == ScalingDirection.InternalToPhys)
          {
            return Element.CompuInternalToPhysProxy.IsEmpty();
          }
          else if (SelectedScalingDirection == ScalingDirection.PhysToInternal)
          {
            return Element.CompuPhysToInternalProxy.IsEmpty();
          }
        }

        return true;
      }
    }

    /// <summary>
    /// The property to decide whether the createStructure and repairStructure command shows
    /// </summary>
    public bool ShowAddRepairControl
    {
      get
      {
        switch (SelectedCategory)
        {
          // Identical has no valid structure at all
          case "IDENTICAL":
            return false;

          case "LINEAR":
            return !ShowLinear &&
                   !IsUnsupported;

          case "SCALE_LINEAR":
            return !ShowScaleLinear &&
                   !IsUnsupported;

          case "SCALE_LINEAR_AND_TEXTTABLE":
            return !ShowLinearAndTexttable &&
                   !IsUnsupported;

          case "RAT_FUNC":
            return !ShowRatFunc &&
                   !IsUnsupported;

          case "SCALE_RAT_FUNC":
            return !ShowRatFunc &&
                   !IsUnsupported;

          case "SCALE_RATIONAL_AND_TEXTTABLE":
            return !ShowRationalAndTexttable &&
                   !IsUnsupported;

          case "TEXTTABLE":
            return !ShowTexttable &&
                   !IsUnsupported;

          case "TAB_NOINTP":
            return !ShowTabNointp &&
                   !IsUnsupported;

          // Only the bitfield category adds a direction condition, so creating and repairing are
          // offered on the internal-to-phys tab alone.
          case "BITFIELD_TEXTTABLE":
            // Bitfield Texttable structure can be added only by Internal to physical direction
            return !ShowBitfieldTexttable &&
                   !IsUnsupported &&
                   SelectedScalingDirection == ScalingDirection.InternalToPhys;

          default:
            return false;
        }
      }
    }

    /// <summary>
    /// The property to decide whether the clear command shoudl show
    /// </summary>
    public bool ShowClearControl
    {
      get
      {
        // The bitfield case reads the raw CompuInternalToPhys value, so clearing is still offered
        // when a structure exists but fails validation.
        return ShowLinear ||
               ShowRatFunc ||
               ShowLinearAndTexttable ||
               ShowRationalAndTexttable ||
               ShowTabNointp ||
               ShowTexttable ||
               (Element.CompuInternalToPhys.Value != null && SelectedCategory == "BITFIELD_TEXTTABLE" && SelectedScalingDirection == ScalingDirection.InternalToPhys);
      }
    }

    /// <summary>
    /// The property to decide whether the no structure warning will be shown for
    /// the bitfield texttable conversion
    /// </summary>
    public bool ShowNotApplicableInfo
    {
      get
      {
        // This flags the bitfield category when no phys-to-internal structure is present.
        return Element.CompuPhysToInternal.Value == null &&
               SelectedCategory == "BITFIELD_TEXTTABLE";
      }
    }

    /// <summary>
    /// The property to decide whether the clear warning will be shown for
    /// the bitfield texttable conversion
    /// </summary>
    public bool ShowNotApplicableClearWarning
    {
      get
      {
        // This flags an existing phys-to-internal structure under the bitfield category while that
        // tab is selected.
        return Element.CompuPhysToInternal.Value != null &&
               SelectedCategory == "BITFIELD_TEXTTABLE" && SelectedScalingDirection == ScalingDirection.PhysToInternal;
      }
    }

    /// <summary>
    /// The property to decide whether the selected conversion category is identical
    /// </summary>
    public bool IsNotIdentical
    {
      get
      {
        return SelectedCategory != "IDENTICAL";
      }
    }

    /// <summary>
    /// The property to decide whether the linear ui should be shown
    /// </summary>
    public bool ShowLinear
    {
      get
      {
        return !IsFailedStructure &&
               !IsUnsupported &&
                !IsEmpty &&
               Element.CompuInternalToPhysProxy.Kind() == ConversionKind.FromLinear &&
               SelectedCategory == "LINEAR";
      }
    }

    /// <summary>
    /// The property to decide whether the scalelinear ui should be shown
    /// </summary>
    public bool ShowScaleLinear
    {
      get
      {
        return IsNotIdentical &&
               !IsFailedStructure &&
               !IsUnsupported &&
               !IsEmpty &&
               Element.CompuInternalToPhysProxy.Kind() == ConversionKind.ExtendedLinear &&
               SelectedCategory == "SCALE_LINEAR";
      }
    }

    /// <summary>
    /// The property to decide whether the linear and texttable ui should be shown
    /// </summary>
    public bool ShowLinearAndTexttable
    {
      get
      {
        return IsNotIdentical &&
               !IsEmpty &&
               Element.CompuInternalToPhysProxy != null &&
               Element.CompuInternalToPhysProxy.Kind() == ConversionKind.LinearAndTexttable &&
               SelectedCategory == "SCALE_LINEAR_AND_TEXTTABLE" &&
               !IsFailedStructure;
      }
    }

    /// <summary>
    /// The property for the rational function show
    /// </summary>
    public bool ShowRatFunc
    {
      get
      {
        return IsNotIdentical &&
               !IsUnsupported &&
               !IsFailedStructure &&
               !IsEmpty &&
               SelectedCategory == "RAT_FUNC";
      }
    }

    /// <summary>
    /// The property to decide whether the rational and texttable ui should be shown or not
    /// </summary>
    public bool ShowRationalAndTexttable
    {
      get
      {
        // This is the only Show* flag without an IsUnsupported check. The category and kind checks
        // keep it false for other categories.
        return !IsEmpty &&
               Element.CompuInternalToPhysProxy != null &&
               !IsFailedStructure &&
               Element.CompuInternalToPhysProxy.Kind() == ConversionKind.RationalAndTexttable &&
               SelectedCategory == "SCALE_RATIONAL_AND_TEXTTABLE";
      }
    }

    /// <summary>
    /// The property to decide whether texttable ui should be shown or not
    /// </summary>
    public bool ShowTexttable
    {
      get
      {
        return !IsUnsupported &&
               !IsFailedStructure &&
               !IsEmpty &&
               Element.CompuInternalToPhysProxy != null &&
               Element.CompuInternalToPhysProxy.Kind() == ConversionKind.FromTables &&
               SelectedCategory == "TEXTTABLE";
      }
    }

    /// <summary>
    /// The property to decide whether the No interpolation ui should be shown or not
    /// </summary>
    public bool ShowTabNointp
    {
      get
      {
        // There is no kind check here, unlike ShowTexttable. The category alone selects this
        // editor once the structure is valid and non-empty.
        return !IsFailedStructure &&
               !IsUnsupported &&
               !IsEmpty &&
               SelectedCategory == "TAB_NOINTP";
      }
    }

    /// <summary>
    /// The property to decide whether the Bitfield texttable ui should be shown or not
    /// </summary>
    public bool ShowBitfieldTexttable
    {
      get
      {
        return !IsUnsupported &&
                     !IsFailedStructure &&
                     !IsEmpty &&
                     Element.CompuInternalToPhysProxy != null &&
                     Element.CompuInternalToPhysProxy.Kind() == ConversionKind.BitfieldTexttable &&
                     SelectedCategory == "BITFIELD_TEXTTABLE";
      }
    }

    /// <summary>
    /// The bitfieldTextScales collection view model
    /// </summary>
    public OwnerCheckingGridCollectionViewModel<ICompuScale, BitfieldTextScalesElementWrapper> BitfieldTextScales
    {
      get
      {
        if (!IsUnsupported &&
           !IsFailedStructure &&
           !IsEmpty &&
            ShowBitfieldTexttable &&
            bitfieldTextScales == null)
        {
          // Bitfield scales are edited only when the structure is valid and non-empty. The grid is
          // built once and then rebound.
          bitfieldTextScales = new OwnerCheckingGridCollectionViewModel<ICompuScale, BitfieldTextScalesElementWrapper>(GetBitfieldTexttable().Scales,
                                                                                              DeleteBitfieldTextScale,
                                                                                              DeleteBitfieldTextScales, () =>
                                                                                              {
                                                                                                var newElement = GetBitfieldTexttable().AddNewScale();
                                                                                                ResetBitfieldTextScales();
                                                                                                return newElement;
                                                                                              }, () => GetBitfieldTexttable().CheckStructure(), this);
        }

        return bitfieldTextScales;
      }
    }

    /// <summary>
    /// Method to reset the <see cref="BitfieldTextScales"/> collection view model
    /// </summary>
    private void ResetBitfieldTextScales()
    {
      if (bitfieldTextScales != null)
      {
        if (GetBitfieldTexttable() != null)
        {
          bitfieldTextScales.ReInitializeAndRefreshInnerCollection(GetBitfieldTexttable().Scales);
        }
        else
        {
          bitfieldTextScales.ReInitializeAndRefreshInnerCollection(Enumerable.Empty<ICompuScale>());
        }
      }
    }

    /// <summary>
    /// Method to delete scale in <see cref="BitfieldTextScales"/> collection view model
    /// </summary>
    /// <param name="compuScale">the Element in the BitfieldTextScales collection view model which will be deleted</param>
    /// <returns>the bool represents the success of operation</returns>
    private bool DeleteBitfieldTextScale(ICompuScale compuScale)
    {
      // Deletion goes through the conversion of the selected direction. The grid is rebound
      // afterwards so it matches the model.
      GetBitfieldTexttable().DeleteScale(compuScale);
      ResetBitfieldTextScales();
      return true;
    }

    /// <summary>
    /// Method to delete multiple scale in <see cref="BitfieldTextScales"/> collection view model
    /// </summary>
    /// <param name="compuScales">the Elements in the BitfieldTextScales collection view model which will be deleted</param>
    /// <returns>the bool represents the success of operation</returns>
    private bool DeleteBitfieldTextScales(IEnumerable<ICompuScale> compuScales)
    {
      bool result = false;
      foreach (ICompuScale element in compuScales)
      {
        GetBitfieldTexttable().DeleteScale(element);
        result = true;
      }

      ResetBitfieldTextScales();
      return result;
    }

    /// <summary>
    /// The behaviour matches GetTexttable: the kind is taken from the internal-to-phys side, and
    /// the cast throws if the selected side has another kind.
    /// </summary>
    private IBitfieldTexttableConversion GetBitfieldTexttable()
    {
      if (Element.CompuInternalToPhysProxy == null)
      {
        return null;
      }

      if (Element.CompuInternalToPhysProxy.Kind() == ConversionKind.BitfieldTexttable && !IsEmpty)
      {
        return
          SelectedScalingDirection == ScalingDirection.PhysToInternal ? (IBitfieldTexttableConversion)Element.CompuPhysToInternalProxy
          : (IBitfieldTexttableConversion)Element.CompuInternalToPhysProxy;
      }

      return null;
    }

    /// <summary>
    /// The property to decide whether the coeffs limit info will show
    /// </summary>
    public bool ShowCoeffsLimitInfo
    {
      get
      {
        // The coefficient limit note applies to both plain rational and rational-with-texttable
        // editors.
        return ShowRatFunc || ShowRationalAndTexttable;
      }
    }

    /// <summary>
    /// Gets the command create structure
    /// </summary>
    public ICommand CreateStructure
    {
      get
      {
        if (createStructure == null)
        {
          createStructure = new RelayCommand(
                              new Action<object>(CreateDefaultStructure),
                              delegate(object can)
                              {
                                // CanExecute is re-evaluated from IsEmpty, so creating is possible
                                // only on an empty, unsupported or IDENTICAL side.
                                return this.IsEmpty;
                              });
        }

        return createStructure;
      }
    }

    /// <summary>
    /// Gets the command repair structure
    /// </summary>
    public ICommand RepairStructure
    {
      get
      {
        if (repairStructure == null)
        {
          repairStructure = new RelayCommand(
                              new Action<object>(RepairStructureToDefault),
                              delegate(object can)
                              {
                                // Repair is enabled only while IsFailedStructure is true,
                                // including the unsupported and IDENTICAL cases it reports.
                                return this.IsFailedStructure;
                              });
        }

        return repairStructure;
      }
    }

    /// <summary>
    /// Gets the command clear structure
    /// </summary>
    public ICommand ClearStructure
    {
      get
      {
        if (clearStructure == null)
        {
          clearStructure = new RelayCommand(
                              new Action<object>(ClearStructureToEmpty));

        }

        return clearStructure;
      }
    }

    #endregion

    #region Overrides BaseViewModel methods
    /// <summary>
    /// Called before the dialog opens.
    /// </summary>
    public override void BeforeOpeningDialog()
    {
      // The handlers are attached before the base call so that category and unit changes made
      // while the dialog is open refresh the bindings.
      Element.Category.PropertyChanged += OnPropertyChanged;
      Element.UnitRef.PropertyChanged += OnPropertyChanged;
      base.BeforeOpeningDialog();
      // The rational view model is created only after the base opening step and stays null until
      // then.
      rationalFunctionViewModel = new RationalFunctionViewModel(this);
    }

    /// <summary>
    /// Called before the dialog closes
    /// </summary>
    public override void BeforeClosingDialog()
    {
      if (createStructure != null)
      {
        createStructure.Dispose();
      }

      if (repairStructure != null)
      {
        repairStructure.Dispose();
      }

      if (clearStructure != null)
      {
        clearStructure.Dispose();
      }

      unitRef?.Dispose();
      // The same handler instances are detached here as were attached on opening, so the element
      // no longer refers to this view model.
      Element.Category.PropertyChanged -= OnPropertyChanged;
      Element.UnitRef.PropertyChanged -= OnPropertyChanged;
      if (textScales != null)
      {
        textScales.Dispose();
        // The field is cleared so a later access builds a new grid instead of using a disposed
        // one.
        textScales = null;
      }

      if (tableScales != null)
      {
        tableScales.Dispose();
        tableScales = null;
      }

      base.BeforeClosingDialog();
    }

    /// <summary>
    /// Called when the <see cref="SelectedTabIndex"/> has changed.
    /// </summary>
    protected override void OnSelectedTabChange()
    {
      // A tab change can switch the direction, so the grids are rebound before the base handling.
      ResetTextScales();
      ResetTableScales();
      ResetBitfieldTextScales();
      base.OnSelectedTabChange();
    }


    /// <summary>
    /// Called when the OK button is clicked
    /// </summary>
    protected override void OnOkButtonClicked()
    {
      // Limit errors from an earlier OK click are removed first, so pressing OK again does not
      // pile up stale entries.
      foreach (var keyVale in errorList.Keys.ToList())
      {
        if (keyVale.Contains("LowerLimit_") ||
            keyVale.Contains("Upper_"))
        {
          base.DeleteError(keyVale);
        }
      }

      // Running counters give each error its own key. Example: two rows with bad lower limits
      // become LowerLimit_0 and LowerLimit_1.
      int lowerLimitErrorIdentity = 0;
      int upperErrorIdentity = 0;
      if (TextScales != null)
      {
        foreach (TextScalesElementWrapper scale in TextScales)
        {
          // Only rows with a non-empty limit and a recorded error for that field are reported.
          if (!string.IsNullOrEmpty(scale.LowerLimit) && scale.HasError &&
              scale.ErrorList.ContainsKey("LowerLimit"))
          {
            this.AddError(("LowerLimit_" + lowerLimitErrorIdentity++), scale.ErrorList["LowerLimit"],
             Core.Severity.Error);
          }

          if (!string.IsNullOrEmpty(scale.UpperLimit) && scale.HasError &&
              scale.ErrorList.ContainsKey("UpperLimit"))
          {
            this.AddError(("Upper_" + upperErrorIdentity++), scale.ErrorList["UpperLimit"],
              Core.Severity.Error);
          }
        }
      }

      // The base call runs after the errors are registered, so the errors found here are already
      // present for it.
      base.OnOkButtonClicked();
    }

    /// <summary>
    /// Create the default structure on the selected scaling direction
    /// </summary>
    /// <param name="dummy">the dummy param to bypass the method signature requirement</param>
    private void CreateDefaultStructure(object dummy)
    {
      // Only the selected direction gets a new default structure. The other side stays as it is.
      if (SelectedScalingDirection == ScalingDirection.InternalToPhys)
      {
        Element.CompuInternalToPhysProxy.TrySetNew();
      }

      if (SelectedScalingDirection == ScalingDirection.PhysToInternal)
      {
        Element.CompuPhysToInternalProxy.TrySetNew();
      }

      OnPropertyChanged("");
    }

    /// <summary>
    /// Repairs the structure to default as new structure
    /// </summary>
    /// <param name="dummy">the dummy param to bypass the method signature requirement</param>
    private void RepairStructureToDefault(object dummy)
    {
      // Repair replaces the current scales, so it runs only after the user confirms the delete
      // warning.
      if (MessageBoxService.ShowDialogClearWarningPropertiesDialog(Resources.MessageboxDeleteCompuScaleStructure))
      {
        CreateDefaultStructure(dummy);
        // After the new structure is in place the grids are rebound to the fresh scale
        // collections.
        ResetTextScales();
        ResetTableScales();
        ResetBitfieldTextScales();
      }
    }

    /// <summary>
    /// Clears the structure to empty
    /// </summary>
    /// <param name="dummy">the dummy param to bypass the method signature requirement</param>
    private void ClearStructureToEmpty(object dummy)
    {
      if (SelectedScalingDirection == ScalingDirection.InternalToPhys)
      {
        // After a clear, IsEmpty becomes true and the table accessors return null, so the resets
        // below empty the grids.
        Element.CompuInternalToPhysProxy.TryClear();
        if (bitfieldTextScales != null)
        {
          bitfieldTextScales.ReInitializeAndRefreshInnerCollection(Enumerable.Empty<ICompuScale>());
        }
      }

      if (SelectedScalingDirection == ScalingDirection.PhysToInternal)
      {
        Element.CompuPhysToInternalProxy.TryClear();
      }

      ResetTextScales();
      ResetTableScales();
      ResetBitfieldTextScales();
      // The empty name refreshes all flags, so the create control shows again for the now empty
      // side.
      OnPropertyChanged("");
    }

    /// <summary>
    /// The onPropertyChanged method
    /// </summary>
    /// <param name="sender">the sender for property changed</param>
    /// <param name="e">the propertyChanged event argument</param>
    public void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      // Matches the PropertyChangedEventHandler signature so the element's property events can be
      // forwarded to the base handler.
      base.OnPropertyChanged(sender, e);
    }
    #endregion
  }
}
