/*
 * Exposes the SwDataDefProps content of an owner object as bindable values and commands for a
 * property editor. Value getters read through GetSwDataDefProps, which may return null, and then
 * fall back to an empty, null or undefined value. Most writes go through
 * CreateOrGetSwDataDefProps, so the first edit creates the content object. After each change,
 * OnPropertyChanged is called with an empty name, which under the INotifyPropertyChanged
 * convention means every property may have changed, so derived enable and error flags are read
 * again. Messages from the model's TrySet and TryClear calls go through error overrides that copy
 * them into the owning view, and commands are built on first access and released in Dispose.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Windows.Input;

using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AsamHdo.BaseTypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AsamHdo.ComputationMethod;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AsamHdo.Constraints;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AsamHdo.Units;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Constants;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ImplementationDataTypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.DataDictionary;
using torneTec.SystemDesk.DomainModel.AUTOSAR.DataDictionary.SwDataDefPropsContentSubtypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.FormulaLanguage;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.VariantHandling;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.DomainModel.SoftwareSystemHelper;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using torneTec.SystemDesk.GuiFoundation.Helper.PropertyChanged;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.DataDictionary
{
    /// <summary>
    /// A view model over the SwDataDefProps content of a single owner. It holds no copy of the
    /// values: each getter reads the current model state, so the view model needs no
    /// synchronisation beyond change notifications.
    /// </summary>
    public class SwDataDefPropsControlViewModel : BasePropertyChanged
    {
        /// <summary>
        /// The model object whose SwDataDefProps content is read and edited. It is assigned once in
        /// the constructor, and all values and multiplicity limits come from it.
        /// </summary>
        readonly IHasSwDataDefProps defPropOwner;
        /// <summary>
        /// The hosting property view. It supplies the read-only flag and the dialog manager, and it
        /// receives a copy of every error this view model records or deletes.
        /// </summary>
        readonly IPropertyViewModel ownerView;

        /// <summary>
        /// Command backing fields. Each one stays null until its public property is first read,
        /// which creates it, and Dispose releases only the ones that exist.
        /// </summary>
        private RelayCommand selectCommandBaseType;
        private RelayCommand clearCommandBaseType;
        private RelayCommand selectCommandCompuMethod;
        private RelayCommand clearCommandCompuMethod;
        private RelayCommand selectCommandDataConstr;
        private RelayCommand clearCommandDataConstr;
        private RelayCommand selectCommandImplementationDataType;
        private RelayCommand clearCommandImplementationDataType;
        private RelayCommand selectCommandSwAddrMethod;
        private RelayCommand clearCommandSwAddrMethod;
        private RelayCommand createCommandSwBitRepresentation;
        private RelayCommand propertiesCommandSwBitRepresentation;
        private RelayCommand clearCommandSwBitRepresentation;
        private RelayCommand createCommandSwCalprmAxisSet;
        private RelayCommand propertiesCommandSwCalprmAxisSet;
        private RelayCommand clearCommandSwCalprmAxisSet;
        private RelayCommand createCommandSwDataDependency;
        private RelayCommand propertiesCommandSwDataDependency;
        private RelayCommand clearCommandSwDataDependency;
        private RelayCommand createCommandSwHostVariable;
        private RelayCommand propertiesCommandSwHostVariable;
        private RelayCommand clearCommandSwHostVariable;
        private RelayCommand createCommandSwPointerTargetProps;
        private RelayCommand propertiesCommandSwPointerTargetProps;
        private RelayCommand clearCommandSwPointerTargetProps;
        private RelayCommand selectCommandSwRecordLayout;
        private RelayCommand clearCommandSwRecordLayout;
        private RelayCommand selectCommandUnit;
        private RelayCommand clearCommandUnit;
        private RelayCommand selectCommandValueAxisDataType;
        private RelayCommand clearCommandValueAxisDataType;

        #region DataProperty
        //------------------------------------------------------------------------

        public bool IsReadOnly
        {
            get
            {
                // The read-only state belongs to the owning view. Reading or writing it here acts
                // on that view's flag, not on a copy.
                return ownerView.IsReadOnly;
            }

            set
            {
                ownerView.IsReadOnly = value;
            }
        }

        internal string Category
        {
            // The assigned value is not stored anywhere. Setting Category only raises a change for
            // all properties, so values and enable flags that depend on the owner are evaluated
            // again.
            set
            {
                OnPropertyChanged("");
            }
        }

        public string AdditionalNativeTypeQualifier
        {
            get
            {
                // GetSwDataDefProps does not create content. With no content this getter returns
                // null, while DisplayFormat and most other string getters return string.Empty in
                // the same case.
                ISwDataDefPropsContent content = defPropOwner.GetSwDataDefProps();
                if (content != null)
                {
                    return content.AdditionalNativeTypeQualifier.Value;
                }
                return null;
            }
            set
            {
                // CreateOrGet makes sure content exists before the write, so entering a value into
                // an empty editor brings the content object into being. The check result's message
                // is recorded against this property, and the change is raised whether or not the
                // set succeeded.
                ElementCheckResult result = defPropOwner.CreateOrGetSwDataDefProps().TrySetAdditionalNativeTypeQualifier(value);
                UpdateErrorState(result.MessageText, () => AdditionalNativeTypeQualifier);

                OnPropertyChanged("");
            }
        }

        public bool IsEnabledAdditionalNativeTypeQualifier
        {
            get
            {
                ISwDataDefPropsContent content = defPropOwner.GetSwDataDefProps();
                // Enabled when the owner permits the attribute (Max above 0), or when a non-empty
                // value is already stored, so a value the owner no longer permits can still be
                // seen and removed. Because && binds tighter than ||, the null test guards only
                // the second operand.
                return defPropOwner.AdditionalNativeTypeQualifierMultiplicity.Max > 0 || content != null && !(string.IsNullOrEmpty(content.AdditionalNativeTypeQualifier.Value));
            }
        }

        public string DisplayFormat
        {
            get
            {
                ISwDataDefPropsContent content = defPropOwner.GetSwDataDefProps();
                if (content != null)
                {
                    return content.DisplayFormat.Value;
                }
                return string.Empty;
            }
            set
            {
                // Validation happens in the model. This setter only forwards the text and reports
                // the returned message.
                ElementCheckResult result = defPropOwner.CreateOrGetSwDataDefProps().TrySetDisplayFormat(value);
                UpdateErrorState(result.MessageText, () => DisplayFormat);

                // Only a successful set raises the change notification. On failure the error state
                // is still updated, but the other bindings are not refreshed.
                if (result)
                {
                    OnPropertyChanged("");
                }
            }
        }

        public bool IsEnabledDisplayFormat
        {
            get
            {
                ISwDataDefPropsContent content = defPropOwner.GetSwDataDefProps();
                // Same rule as the other text attributes: allowed by the owner, or a non-empty
                // value already present.
                return defPropOwner.DisplayFormatMultiplicity.Max > 0 || content != null && !string.IsNullOrEmpty(content.DisplayFormat.Value);
            }
        }

        public string InvalidValue
        {
            get
            {
                ISwDataDefPropsContent content = defPropOwner.GetSwDataDefProps();
                // A value object must exist before it is rendered. ReadableString is called only
                // on a non-null InvalidValue.
                if (content != null && content.InvalidValue.Value != null)
                {
                    string invalidValue = content.InvalidValue.Value.ReadableString();
                    // When the owner allows no invalid value (Max 0), a stored value whose
                    // readable form is empty is returned as a single space. This keeps it apart
                    // from the absent case, which returns string.Empty. Example: Max 0 and
                    // ReadableString() returning "" gives " ", while no stored value gives "".
                    if (defPropOwner.InvalidValueMultiplicity.Max == 0 && string.IsNullOrEmpty(invalidValue))
                    {
                        return " ";
                    }

                    return invalidValue;
                }
                return string.Empty;
            }
            set
            {
                // The text goes to TrySetInvalidValue, which interprets it. Its message is
                // recorded against InvalidValue and all bindings are refreshed even on failure.
                ElementCheckResult result = defPropOwner.CreateOrGetSwDataDefProps().TrySetInvalidValue(value);
                UpdateErrorState(result.MessageText, () => InvalidValue);

                OnPropertyChanged("");
            }
        }

        public bool IsEnabledInvalidValue
        {
            get
            {
                ISwDataDefPropsContent content = defPropOwner.GetSwDataDefProps();
                // Unlike the string attributes, any non-null value object counts as existing here,
                // even one whose readable form is empty.
                return defPropOwner.InvalidValueMultiplicity.Max > 0 || content != null && content.InvalidValue.Value != null;
            }
        }

        public uint? SwAlignment
        {
            get
            {
                ISwDataDefPropsContent content = defPropOwner.GetSwDataDefProps();
                if (content != null)
                {
                    // Null means no alignment is set. HasSwAlignment relies on this.
                    return content.SwAlignment.Value;
                }
                return null;
            }
            set
            {
                // The result of TrySetSwAlignment is not inspected, so no message is recorded from
                // this setter. HasErrorSwAlignment reports what CheckSwAlignment finds afterwards.
                defPropOwner.CreateOrGetSwDataDefProps().TrySetSwAlignment(value);
                OnPropertyChanged("");
            }
        }

        public bool HasSwAlignment
        {
            get
            {
                return SwAlignment != null;
            }
        }

        public bool HasErrorSwAlignment
        {
            get
            {
                ISwDataDefPropsContent content = defPropOwner.GetSwDataDefProps();
                // Without content there is nothing to check, so this reports no error.
                return content != null && !content.CheckSwAlignment();
            }
        }

        public bool IsEnabledSwAlignment
        {
            get
            {
                // A failing alignment keeps the editor enabled even when the owner allows none
                // (Max 0), so the value can be corrected or removed.
                return defPropOwner.SwAlignmentMultiplicity.Max != 0 || HasErrorSwAlignment;
            }
        }

        public SwCalibrationAccessEnum SwCalibrationAccess
        {
            get
            {
                ISwDataDefPropsContent content = defPropOwner.GetSwDataDefProps();
                if (content != null)
                {
                    // Absent content and a null enum holder both map to undefined, so this
                    // property never returns a missing value.
                    return content.SwCalibrationAccess == null ? SwCalibrationAccessEnum.undefined : content.SwCalibrationAccess.Value;
                }
                return SwCalibrationAccessEnum.undefined;
            }
            set
            {
                // The chosen enum value is written without inspecting the result. Choosing
                // undefined is passed on to the model like any other member.
                defPropOwner.CreateOrGetSwDataDefProps().TrySetSwCalibrationAccess(value);
                OnPropertyChanged("");
            }
        }

        public bool IsEnabledSwCalibrationAccess
        {
            get
            {
                // Only the owner's multiplicity decides here. An existing value does not enable
                // the editor, unlike most attributes in this class.
                return defPropOwner.SwCalibrationAccessMultiplicity.Max != 0;
            }
        }

        public SwImplPolicyEnum SwImplPolicy
        {
            get
            {
                ISwDataDefPropsContent content = defPropOwner.GetSwDataDefProps();
                if (content != null)
                {
                    // As with calibration access, a missing holder is shown as undefined.
                    return content.SwImplPolicy == null ? SwImplPolicyEnum.undefined : content.SwImplPolicy.Value;
                }
                return SwImplPolicyEnum.undefined;
            }
            set
            {
                defPropOwner.CreateOrGetSwDataDefProps().TrySetSwImplPolicy(value);
                OnPropertyChanged("");
            }
        }

        public bool IsEnabledSwImplPolicy
        {
            get
            {
                // Like SwCalibrationAccess, only the multiplicity counts, so a stored policy stays
                // visible but not editable when Max is 0.
                return defPropOwner.SwImplPolicyMultiplicity.Max != 0;
            }
        }

        public double? SwIntendedResolution
        {
            get
            {
                ISwDataDefPropsContent content = defPropOwner.GetSwDataDefProps();
                if (content != null)
                {
                    // The nullable double is returned as stored. Absent content also gives null,
                    // so a binding cannot tell the two cases apart.
                    return content.SwIntendedResolution.Value;
                }
                return null;
            }
            set
            {
                defPropOwner.CreateOrGetSwDataDefProps().TrySetSwIntendedResolution(value);
                OnPropertyChanged("");
            }
        }

        public bool IsEnabledSwIntendedResolution
        {
            get
            {
                ISwDataDefPropsContent content = defPropOwner.GetSwDataDefProps();
                // HasValue is the existence test for the stored resolution. A stored 0.0 still
                // counts as present.
                return defPropOwner.SwIntendedResolutionMultiplicity.Max > 0 || content != null && content.SwIntendedResolution.Value.HasValue;
            }
        }

        public string SwInterpolationMethod
        {
            get
            {
                ISwDataDefPropsContent content = defPropOwner.GetSwDataDefProps();
                if (content != null)
                {
                    return content.SwInterpolationMethod.Value;
                }
                return string.Empty;
            }
            set
            {
                ElementCheckResult result = defPropOwner.CreateOrGetSwDataDefProps().TrySetSwInterpolationMethod(value);
                UpdateErrorState(result.MessageText, () => SwInterpolationMethod);

                OnPropertyChanged("");
            }
        }

        public bool IsEnabledSwInterpolationMethod
        {
            get
            {
                ISwDataDefPropsContent content = defPropOwner.GetSwDataDefProps();
                return defPropOwner.SwInterpolationMethodMultiplicity.Max > 0 || content != null && !string.IsNullOrEmpty(content.SwInterpolationMethod.Value);
            }
        }

        public bool? SwIsVirtual
        {
            get
            {
                ISwDataDefPropsContent content = defPropOwner.GetSwDataDefProps();
                if (content != null)
                {
                    // With content present, the nullable value is passed through, so null is
                    // possible. Without content the getter returns false instead of null.
                    return content.SwIsVirtual.Value;
                }
                return false;
            }
            set
            {
                defPropOwner.CreateOrGetSwDataDefProps().TrySetSwIsVirtual(value);
                OnPropertyChanged("");
            }
        }

        public bool IsEnabledSwIsVirtual
        {
            get
            {
                // Enabled when the owner allows the flag, or when a value, true or false, is
                // stored. Only a null value counts as absent.
                return defPropOwner.SwIsVirtualMultiplicity.Max > 0 || (defPropOwner.GetSwDataDefProps() != null && defPropOwner.GetSwDataDefProps().SwIsVirtual.Value != null);
            }
        }

        public IMultidimensionalTime SwRefreshTiming
        {
            get
            {
                ISwDataDefPropsContent content = defPropOwner.GetSwDataDefProps();
                if (content != null)
                {
                    // The refresh timing object itself is read-only here. Its CseCode and
                    // CseCodeFactor parts are edited through the properties below.
                    return content.SwRefreshTiming.Value;
                }
                return null;
            }
        }

        public int? CseCodeFactor
        {
            get
            {
                ISwDataDefPropsContent content = defPropOwner.GetSwDataDefProps();
                if (content != null)
                {
                    // The null-conditional yields null when no refresh timing exists. Otherwise it
                    // yields the factor's own nullable value.
                    return content.SwRefreshTiming.Value?.CseCodeFactor.Value;
                }
                return null;
            }
            set
            {
                // The result is not inspected. HasErrorCseCodeFactor reflects CheckCseCodeFactor
                // once the bindings are re-read.
                defPropOwner.CreateOrGetSwDataDefProps().TrySetCseCodeFactor(value);
                OnPropertyChanged("");
            }
        }

        public bool HasErrorCseCodeFactor
        {
            get
            {
                ISwDataDefPropsContent content = defPropOwner.GetSwDataDefProps();
                // Without content there is no timing to check, so this reports no error.
                return content != null && !content.CheckCseCodeFactor();
            }
        }

        public bool IsEnabledCseCodeFactor
        {
            get
            {
                ISwDataDefPropsContent content = defPropOwner.GetSwDataDefProps();
                // Governed by the refresh timing multiplicity, which the factor and the code
                // share. A stored factor or a failing check also enables the editor.
                return defPropOwner.SwRefreshTimingMultiplicity.Max > 0 || (content != null && content.SwRefreshTiming.Value != null && content.SwRefreshTiming.Value.CseCodeFactor.Value != null) || HasErrorCseCodeFactor;
            }
        }

        public uint? CseCode
        {
            get
            {
                ISwDataDefPropsContent content = defPropOwner.GetSwDataDefProps();

                if (content != null)
                {
                    // Same shape as the factor getter: null when there is no content or no timing.
                    return content.SwRefreshTiming.Value?.CseCode.Value;
                }
                return null;
            }
            set
            {
                ISwDataDefPropsContent content = defPropOwner.GetSwDataDefProps();
                // Comparing a uint? with an int promotes both sides to long, so only a code equal
                // to int.MaxValue (2147483647) takes this branch. That branch clears the whole
                // refresh timing, factor included, instead of storing the code. Without existing
                // content or timing, even that value goes to TrySetCseCode.
                if (content != null && content.SwRefreshTiming.Value != null && value == int.MaxValue)
                {
                    // Clearing the holder removes the timing object, so CseCode and CseCodeFactor
                    // both read null afterwards.
                    content.SwRefreshTiming.Clear();
                }
                else
                {
                    defPropOwner.CreateOrGetSwDataDefProps().TrySetCseCode(value);
                }
                OnPropertyChanged("");
            }
        }

        public bool IsEnabledCseCode
        {
            get
            {
                ISwDataDefPropsContent content = defPropOwner.GetSwDataDefProps();
                // A stored code equal to int.MaxValue does not count as an existing code for
                // enabling, which matches how the setter treats that value. Example: a code of 5
                // enables the editor, while 2147483647 needs Max other than 0.
                return (content != null && content.SwRefreshTiming.Value != null
                    && (content.SwRefreshTiming.Value.CseCode.Value != null
                        && content.SwRefreshTiming.Value.CseCode.Value != int.MaxValue))
                    || defPropOwner.SwRefreshTimingMultiplicity.Max != 0;
            }
        }

        public ISwTextProps SwTextProps
        {
            get
            {
                ISwDataDefPropsContent content = defPropOwner.GetSwDataDefProps();
                if (content != null)
                {
                    // Exposed so that SwMaxTextSize and ArraySizeSemantics can reach the text
                    // props without fetching the content again.
                    return content.SwTextProps.Value;
                }
                return null;
            }
        }

        public bool IsEnabledSwTextProps
        {
            get
            {
                ISwDataDefPropsContent content = defPropOwner.GetSwDataDefProps();
                // Enabled when text props are allowed, or when the stored text props carry a size
                // proxy with non-empty readable content.
                return defPropOwner.SwTextPropsMultiplicity.Max > 0 || (content != null && content.SwTextProps.Value != null
                    && content.SwTextProps.Value.SwMaxTextSizeProxy != null
                    && !string.IsNullOrEmpty(content.SwTextProps.Value.SwMaxTextSizeProxy.ReadableContent));
            }
        }

        public string SwMaxTextSize
        {
            get
            {
                ISwDataDefPropsContent content = defPropOwner.GetSwDataDefProps();
                if (content != null)
                {
                    // Both the text props and the size proxy can be missing. Each missing one
                    // yields an empty string instead of a null dereference.
                    if (content.SwTextProps.Value == null || content.SwTextProps.Value.SwMaxTextSizeProxy == null)
                    {
                        return string.Empty;
                    }
                    // This reads through the SwTextProps property, which fetches the content
                    // again. The checks above already ensured both objects exist.
                    return SwTextProps.SwMaxTextSizeProxy.ReadableContent;
                }
                return string.Empty;
            }
            set
            {
                // The text is handed to TrySetSwMaxTextSize. Any failure message is attached to
                // SwMaxTextSize and all bindings are refreshed.
                ElementCheckResult result = defPropOwner.CreateOrGetSwDataDefProps().TrySetSwMaxTextSize(value);
                UpdateErrorState(result.MessageText, () => SwMaxTextSize);

                OnPropertyChanged("");
            }
        }

        public ArraySizeSemanticsEnum ArraySizeSemantics
        {
            get
            {
                ISwDataDefPropsContent content = defPropOwner.GetSwDataDefProps();
                if (content != null)
                {
                    // Missing text props and a missing enum holder both read as UNDEFINED.
                    if (content.SwTextProps.Value == null || content.SwTextProps.Value.ArraySizeSemantics == null)
                    {
                        return ArraySizeSemanticsEnum.UNDEFINED;
                    }
                    return SwTextProps.ArraySizeSemantics.Value;
                }
                return ArraySizeSemanticsEnum.UNDEFINED;
            }
            set
            {
                // This setter does not create text props. If none exist, nothing is set, no error
                // is recorded and no change is raised.
                ISwDataDefPropsContent content = defPropOwner.CreateOrGetSwDataDefProps();
                if (content != null && content.SwTextProps.Value != null)
                {
                    // The enum is set directly on the text props' holder. A failed set records its
                    // message but skips the refresh.
                    ElementCheckResult result = content.SwTextProps.Value.ArraySizeSemantics.TrySet(value);
                    UpdateErrorState(result.MessageText, () => ArraySizeSemantics);

                    if (result)
                    {
                        OnPropertyChanged("");
                    }
                }
            }
        }

        public bool HasErrorArraySizeSemantics
        {
            get
            {
                ISwDataDefPropsContent content = defPropOwner.GetSwDataDefProps();
                // Delegates to CheckArraySizeSemantics. Without content there is nothing to flag.
                return content != null && !content.CheckArraySizeSemantics();
            }
        }

        public bool IsEnabledArraySizeSemantics
        {
            get
            {
                ISwDataDefPropsContent content = defPropOwner.GetSwDataDefProps();
                // Enabled when text props are allowed, when a value other than UNDEFINED is
                // stored, or when CheckArraySizeSemantics fails.
                return defPropOwner.SwTextPropsMultiplicity.Max > 0 || (content != null && content.SwTextProps.Value != null
                    && (content.SwTextProps.Value.ArraySizeSemantics.Value != ArraySizeSemanticsEnum.UNDEFINED))
                    || HasErrorArraySizeSemantics;
            }
        }

        public string SwValueBlockSize
        {
            get
            {
                ISwDataDefPropsContent content = defPropOwner.GetSwDataDefProps();
                if (content != null)
                {
                    if (content.SwValueBlockSize.Value != null)
                    {
                        // The block size is an object and is shown through its ReadableContent
                        // text form.
                        return content.SwValueBlockSize.Value.ReadableContent();
                    }
                    return string.Empty;
                }
                return string.Empty;
            }
            set
            {
                ISwDataDefPropsContent content = defPropOwner.CreateOrGetSwDataDefProps();
                if (content != null)
                {
                    // The proxy parses the text itself. Its message becomes the error for
                    // SwValueBlockSize, and the refresh follows in every case.
                    ElementCheckResult result = content.SwValueBlockSizeProxy.TrySetReadableContent(value);
                    UpdateErrorState(result.MessageText, () => SwValueBlockSize);

                    OnPropertyChanged("");
                }
            }
        }

        public bool IsEnabledSwValueBlockSize
        {
            get
            {
                ISwDataDefPropsContent content = defPropOwner.GetSwDataDefProps();
                // Enabled when allowed, or when a stored block size renders to non-empty text.
                return defPropOwner.SwValueBlockSizeMultiplicity.Max > 0 || (content != null && content.SwValueBlockSize.Value != null
                    && !string.IsNullOrEmpty(content.SwValueBlockSize.Value.ReadableContent()));
            }
        }

        public SwDataDefPropsControlViewModel(IHasSwDataDefProps relatedData, IPropertyViewModel ownerView)
        {
            // Both arguments are kept as given and nothing is read yet. Every value is fetched
            // when a binding asks for it.
            defPropOwner = relatedData;
            this.ownerView = ownerView;
        }

        //--------------------------------------------------------------------------------------------------------------------------

        public string BaseType
        {
            get
            {
                // Reference properties show the referenced element's short name. They are empty
                // when there is no content or no reference.
                ISwDataDefPropsContent content = defPropOwner.GetSwDataDefProps();
                if (content != null)
                {
                    if (content.BaseTypeRef.Value == null)
                    {
                        return string.Empty;
                    }
                    return content.BaseTypeRef.Value.ShortName.Value;
                }
                return string.Empty;
            }
        }

        public bool HasBaseType
        {
            get
            {
                // Existence is judged from the displayed name, so a referenced base type whose
                // short name is empty counts as absent for clearing and enabling.
                return !string.IsNullOrEmpty(BaseType);
            }
        }

        public ICommand SelectCommandBaseType
        {
            get
            {
                if (selectCommandBaseType == null)
                {
                    // The first delegate runs the selection. The second is the can-execute test
                    // that decides whether the command is available.
                    selectCommandBaseType =
                        new RelayCommand(sender => SelectBaseType(),
                            sender => CanSelectBaseType);
                }
                return selectCommandBaseType;
            }
        }

        private void SelectBaseType()
        {
            ISwDataDefPropsContent content = defPropOwner.GetSwDataDefProps();
            // The current reference, if any, is handed to the dialog as the preselection.
            ISwBaseType selectedElement = content == null ? null : content.BaseTypeRef.Value;

            // A cancelled dialog or an empty selection writes nothing and raises no change.
            if (OpenSelectionDialog(ref selectedElement))
            {
                // The chosen base type is written through CreateOrGet, so selecting on an owner
                // without content creates that content. The result of TrySetBaseTypeRef is not
                // used.
                defPropOwner.CreateOrGetSwDataDefProps().TrySetBaseTypeRef(selectedElement);
                OnPropertyChanged("");
            }
        }

        public bool CanSelectBaseType
        {
            get
            {
                // Only the multiplicity matters here. An existing reference does not enable
                // selection, unlike the other select commands, which use their IsEnabled
                // properties.
                return defPropOwner.BaseTypeMultiplicity.Max != 0;
            }
        }

        public ICommand ClearCommandBaseType
        {
            get
            {
                if (clearCommandBaseType == null)
                {
                    clearCommandBaseType =
                        new RelayCommand(ClearBaseType,
                            sender => CanClearBaseType);
                }
                return clearCommandBaseType;
            }
        }

        private void ClearBaseType(object dummy)
        {
            // TryClear's message is recorded under the name BaseType, so a refused clear appears
            // as an error on that property.
            UpdateErrorState(defPropOwner.CreateOrGetSwDataDefProps().BaseTypeRef.TryClear().MessageText, nameof(BaseType));

            OnPropertyChanged("");
        }

        public bool IsBaseTypeEnabled
        {
            get
            {
                // The enable rule used for display: allowed by the owner, or a reference already
                // stored.
                return defPropOwner.BaseTypeMultiplicity.Max > 0 || (defPropOwner.GetSwDataDefProps() != null && defPropOwner.GetSwDataDefProps().BaseTypeRef.Value != null);
            }
        }

        public bool CanClearBaseType
        {
            get
            {
                // Clearing is possible for a shown reference the owner permits, or whenever
                // CheckBaseTypeRef fails, even with no name displayed, so a failing reference can
                // be reset.
                return (defPropOwner.BaseTypeMultiplicity.Max != 0
                     && HasBaseType)
                    || HasErrorBaseType;
            }
        }

        public bool HasErrorBaseType
        {
            get
            {
                ISwDataDefPropsContent content = defPropOwner.GetSwDataDefProps();
                // Without content there is no reference to check, so no error is reported.
                return content != null && !content.CheckBaseTypeRef();
            }
        }

        public string CompuMethod
        {
            get
            {
                ISwDataDefPropsContent content = defPropOwner.GetSwDataDefProps();
                // Unlike the sibling getters, this one returns early on missing content and then
                // on a missing reference.
                if (content == null)
                {
                    return string.Empty;
                }

                ICompuMethod compuMethodRef = content.CompuMethodRef.Value;
                if (compuMethodRef == null)
                {
                    return string.Empty;
                }
                return compuMethodRef.ShortName.Value;
            }
        }

        public bool IsEnabledCompuMethod
        {
            get
            {
                return defPropOwner.CompuMethodMultiplicity.Max > 0 || (defPropOwner.GetSwDataDefProps() != null && defPropOwner.GetSwDataDefProps().CompuMethodRef.Value != null);
            }
        }

        public ICommand SelectCommandCompuMethod
        {
            get
            {
                if (selectCommandCompuMethod == null)
                {
                    selectCommandCompuMethod =
                        new RelayCommand(dummy => SelectCompuMethod(),
                            sender => IsEnabledCompuMethod);
                }
                return selectCommandCompuMethod;
            }
        }

        private void SelectCompuMethod()
        {
            ISwDataDefPropsContent content = defPropOwner.GetSwDataDefProps();
            ICompuMethod selectedElement = content == null ? null : content.CompuMethodRef.Value;

            if (OpenSelectionDialog(ref selectedElement))
            {
                // The check result of TrySetCompuMethodRef is not recorded. Only TryClear messages
                // reach the error state for this reference.
                defPropOwner.CreateOrGetSwDataDefProps().TrySetCompuMethodRef(selectedElement);
                OnPropertyChanged("");
            }
        }

        public ICommand ClearCommandCompuMethod
        {
            get
            {
                if (clearCommandCompuMethod == null)
                {
                    clearCommandCompuMethod =
                        new RelayCommand(ClearCompuMethod,
                            sender => !string.IsNullOrEmpty(CompuMethod));
                }
                return clearCommandCompuMethod;
            }
        }

        private void ClearCompuMethod(object dummy)
        {
            // CreateOrGet gives TryClear a holder even when no content existed. Its message is
            // recorded under CompuMethod.
            UpdateErrorState(defPropOwner.CreateOrGetSwDataDefProps().CompuMethodRef.TryClear().MessageText, nameof(CompuMethod));

            OnPropertyChanged("");
        }

        public string DataConstr
        {
            get
            {
                ISwDataDefPropsContent content = defPropOwner.GetSwDataDefProps();
                if (content != null)
                {
                    if (content.DataConstrRef.Value == null)
                    {
                        return string.Empty;
                    }
                    return content.DataConstrRef.Value.ShortName.Value;
                }
                return string.Empty;
            }
        }

        public bool IsEnabledDataConstr
        {
            get
            {
                // Enabled when allowed by the owner, or when a constraint is already referenced.
                return defPropOwner.DataConstrMultiplicity.Max > 0 || (defPropOwner.GetSwDataDefProps() != null && defPropOwner.GetSwDataDefProps().DataConstrRef.Value != null);
            }
        }

        public ICommand SelectCommandDataConstr
        {
            get
            {
                if (selectCommandDataConstr == null)
                {
                    selectCommandDataConstr =
                        new RelayCommand(SelectDataConstr,
                            sender => IsEnabledDataConstr);
                }
                return selectCommandDataConstr;
            }
        }

        public ICommand ClearCommandDataConstr
        {
            get
            {
                if (clearCommandDataConstr == null)
                {
                    clearCommandDataConstr =
                        new RelayCommand(ClearDataConstr,
                            sender => !string.IsNullOrEmpty(DataConstr));
                }
                return clearCommandDataConstr;
            }
        }

        private void SelectDataConstr(object dummy)
        {
            ISwDataDefPropsContent content = defPropOwner.GetSwDataDefProps();
            IDataConstr selectedDataConstr = content == null ? null : content.DataConstrRef.Value;

            if (OpenSelectionDialog(ref selectedDataConstr))
            {
                // The chosen constraint is written through CreateOrGet. The result is not
                // inspected.
                defPropOwner.CreateOrGetSwDataDefProps().TrySetDataConstrRef(selectedDataConstr);
                OnPropertyChanged("");
            }
        }

        private void ClearDataConstr(object dummy)
        {
            // Removal is delegated to DataConstrHelper with the owner, not done by clearing the
            // reference here. This view model records no message for it.
            DataConstrHelper.ClearDataConstr(this.defPropOwner);
            OnPropertyChanged("");
        }

        public string ImplementationDataType
        {
            get
            {
                ISwDataDefPropsContent content = defPropOwner.GetSwDataDefProps();
                if (content != null)
                {
                    if (content.ImplementationDataTypeRef.Value == null)
                    {
                        return string.Empty;
                    }

                    return content.ImplementationDataTypeRef.Value.ShortName.Value;
                }
                return string.Empty;
            }
        }

        public bool IsEnabledImplementationDataType
        {
            get
            {
                // Enabled when allowed by the owner, or when a type is already referenced.
                return defPropOwner.ImplementationDataTypeMultiplicity.Max > 0 || (defPropOwner.GetSwDataDefProps() != null && defPropOwner.GetSwDataDefProps().ImplementationDataTypeRef.Value != null);
            }
        }

        public ICommand SelectCommandImplementationDataType
        {
            get
            {
                if (selectCommandImplementationDataType == null)
                {
                    selectCommandImplementationDataType =
                        new RelayCommand(dummy => SelectImplementationDataType(),
                            sender => IsEnabledImplementationDataType);
                }
                return selectCommandImplementationDataType;
            }
        }

        private void SelectImplementationDataType()
        {
            ISwDataDefPropsContent content = defPropOwner.GetSwDataDefProps();
            // The stored reference is cast with as. If it is not an IImplementationDataType, the
            // dialog opens with no preselection.
            IImplementationDataType selectedElement = content == null ? null : content.ImplementationDataTypeRef.Value as IImplementationDataType;

            if (OpenSelectionDialog(ref selectedElement))
            {
                // The reference holder is set directly, with two null extra arguments. The check
                // result is not used.
                defPropOwner.CreateOrGetSwDataDefProps().ImplementationDataTypeRef.TrySet(selectedElement, null, null);
                OnPropertyChanged("");
            }
        }

        public ICommand ClearCommandImplementationDataType
        {
            get
            {
                if (clearCommandImplementationDataType == null)
                {
                    clearCommandImplementationDataType =
                        new RelayCommand(ClearImplementationDataType,
                            sender => CanClearImplementationDataType);
                }
                return clearCommandImplementationDataType;
            }
        }

        private void ClearImplementationDataType(object dummy)
        {
            // The TryClear result is discarded, so a refused clear leaves no error message, unlike
            // the other reference clears.
            defPropOwner.CreateOrGetSwDataDefProps().ImplementationDataTypeRef.TryClear();
            OnPropertyChanged("");
        }

        public bool CanClearImplementationDataType
        {
            get
            {
                ISwDataDefPropsContent content = defPropOwner.GetSwDataDefProps();
                // Clearing depends on a stored reference, not on its short name, and ignores the
                // owner's multiplicity.
                return content != null && content.ImplementationDataTypeRef.Value != null;
            }
        }

        public string SwAddrMethod
        {
            get
            {
                ISwDataDefPropsContent content = defPropOwner.GetSwDataDefProps();
                if (content != null)
                {
                    if (content.SwAddrMethodRef.Value == null)
                    {
                        return string.Empty;
                    }
                    return content.SwAddrMethodRef.Value.ShortName.Value;
                }
                return string.Empty;
            }
        }

        public bool IsEnabledSwAddrMethod
        {
            get
            {
                // Enabled when allowed by the owner, or when an addressing method is already
                // referenced.
                return defPropOwner.SwAddrMethodMultiplicity.Max > 0 || (defPropOwner.GetSwDataDefProps() != null && defPropOwner.GetSwDataDefProps().SwAddrMethodRef.Value != null);
            }
        }

        public ICommand SelectCommandSwAddrMethod
        {
            get
            {
                if (selectCommandSwAddrMethod == null)
                {
                    selectCommandSwAddrMethod =
                        new RelayCommand(dummy => SelectSwAddrMethod(),
                            sender => IsEnabledSwAddrMethod);
                }
                return selectCommandSwAddrMethod;
            }
        }

        private void SelectSwAddrMethod()
        {
            ISwDataDefPropsContent content = defPropOwner.GetSwDataDefProps();
            ISwAddrMethod selectedSwAddrMethod = content == null ? null : content.SwAddrMethodRef.Value;

            if (OpenSelectionDialog(ref selectedSwAddrMethod))
            {
                // The selected method is stored through CreateOrGet. A rejected set leaves no
                // message.
                defPropOwner.CreateOrGetSwDataDefProps().TrySetSwAddrMethodRef(selectedSwAddrMethod);
                OnPropertyChanged("");
            }
        }

        public ICommand ClearCommandSwAddrMethod
        {
            get
            {
                if (clearCommandSwAddrMethod == null)
                {
                    clearCommandSwAddrMethod =
                        new RelayCommand(ClearSwAddrMethod,
                            sender => !string.IsNullOrEmpty(SwAddrMethod));
                }
                return clearCommandSwAddrMethod;
            }
        }

        private void ClearSwAddrMethod(object dummy)
        {
            // The clear message is recorded under SwAddrMethod, and the refresh follows in every
            // case.
            UpdateErrorState(defPropOwner.CreateOrGetSwDataDefProps().SwAddrMethodRef.TryClear().MessageText, nameof(SwAddrMethod));

            OnPropertyChanged("");
        }

        public string SwBitRepresentation
        {
            get
            {
                ISwDataDefPropsContent content = defPropOwner.GetSwDataDefProps();
                if (content != null)
                {
                    // For aggregated sub-objects the displayed text is the slot's PropertyName,
                    // not a name taken from the object. It is shown only while an object is
                    // stored.
                    if (content.SwBitRepresentation.Value == null)
                    {
                        return string.Empty;
                    }
                    return content.SwBitRepresentation.PropertyName;
                }
                return string.Empty;
            }
        }

        public bool HasSwBitRepresentation
        {
            get
            {
                // HasSwBitRepresentation therefore needs both a stored object and a non-empty
                // PropertyName.
                return !string.IsNullOrEmpty(SwBitRepresentation);
            }
        }

        public bool HasErrorSwBitRepresentation
        {
            get
            {
                ISwDataDefPropsContent content = defPropOwner.GetSwDataDefProps();
                // Delegates to CheckSwBitRepresentation. This error flag gates both creating and
                // clearing.
                return content != null && !content.CheckSwBitRepresentation();
            }
        }

        public bool IsSwBitRepresentationEnabled
        {
            get
            {
                // The editor is enabled exactly when clearing is possible, so an empty slot shows
                // as disabled even when creation is allowed.
                return CanClearSwBitRepresentation;
            }
        }

        public ICommand PropertiesCommandSwBitRepresentation
        {
            get
            {
                if (propertiesCommandSwBitRepresentation == null)
                {
                    // Opens the stored object's own property dialog. The can-execute test requires
                    // both content and object, so the action's dereferences are covered when it
                    // runs through the command.
                    propertiesCommandSwBitRepresentation =
                        new RelayCommand(sender => ownerView.DialogManager.ShowDialog(defPropOwner.GetSwDataDefProps().SwBitRepresentation.Value, ownerView),
                            sender => defPropOwner.GetSwDataDefProps() != null && defPropOwner.GetSwDataDefProps().SwBitRepresentation.Value != null);
                }
                return propertiesCommandSwBitRepresentation;
            }
        }

        public ICommand CreateCommandSwBitRepresentation
        {
            get
            {
                if (createCommandSwBitRepresentation == null)
                {
                    createCommandSwBitRepresentation =
                        new RelayCommand(CreateSwBitRepresentation,
                        sender => CanCreateSwBitRepresentation);
                }
                return createCommandSwBitRepresentation;
            }
        }

        private void CreateSwBitRepresentation(object dummy)
        {
            // The result of TrySetNewSwBitRepresentation is used as a bool. Only on success is the
            // new object's dialog opened, and the change is raised either way.
            if (defPropOwner.CreateOrGetSwDataDefProps().TrySetNewSwBitRepresentation())
            {
                ownerView.DialogManager.ShowDialog(defPropOwner.CreateOrGetSwDataDefProps().SwBitRepresentation.Value, ownerView);
            }
            OnPropertyChanged("");
        }

        public bool CanCreateSwBitRepresentation
        {
            get
            {
                // Creation needs an allowed multiplicity, no failing check and no existing object.
                // Because clearing needs an existing object, create and clear are never enabled at
                // the same time.
                return defPropOwner.SwBitRepresentationMultiplicity.Max != 0
                    && !HasErrorSwBitRepresentation
                    && !HasSwBitRepresentation;
            }
        }

        public ICommand ClearCommandSwBitRepresentation
        {
            get
            {
                if (clearCommandSwBitRepresentation == null)
                {
                    clearCommandSwBitRepresentation =
                        new RelayCommand(ClearSwBitRepresentation,
                        sender => CanClearSwBitRepresentation);
                }
                return clearCommandSwBitRepresentation;
            }
        }

        private void ClearSwBitRepresentation(object dummy)
        {
            // The stored object must first accept its own removal through
            // DeleteForComfortableAccess. If that returns false, the slot keeps it and nothing is
            // raised. Unlike the other aggregated clears, this one starts with CreateOrGet instead
            // of a GetSwDataDefProps null test.
            if (defPropOwner.CreateOrGetSwDataDefProps().SwBitRepresentation.Value != null
                && defPropOwner.CreateOrGetSwDataDefProps().SwBitRepresentation.Value.DeleteForComfortableAccess())
            {
                // This runs only after the object agreed to be deleted. The slot is then emptied
                // and its message is recorded under SwBitRepresentation.
                UpdateErrorState(defPropOwner.CreateOrGetSwDataDefProps().SwBitRepresentation.TryClear().MessageText,
                                    nameof(SwBitRepresentation));
                OnPropertyChanged("");
            }
        }

        public bool CanClearSwBitRepresentation
        {
            get
            {
                // An existing object is clearable if the owner allows the slot or if its check
                // fails. With no object there is nothing to clear.
                return (defPropOwner.SwBitRepresentationMultiplicity.Max != 0 || HasErrorSwBitRepresentation) && HasSwBitRepresentation;
            }
        }

        public string SwCalprmAxisSet
        {
            get
            {
                ISwDataDefPropsContent content = defPropOwner.GetSwDataDefProps();
                if (content != null)
                {
                    if (content.SwCalprmAxisSet.Value == null)
                    {
                        return string.Empty;
                    }
                    // As with the bit representation, the slot's PropertyName is shown only while
                    // an axis set object exists.
                    return content.SwCalprmAxisSet.PropertyName;
                }
                return string.Empty;
            }
        }

        public bool HasSwCalprmAxisSet
        {
            get
            {
                return !string.IsNullOrEmpty(SwCalprmAxisSet);
            }
        }

        public bool HasErrorSwCalprmAxisSet
        {
            get
            {
                ISwDataDefPropsContent content = defPropOwner.GetSwDataDefProps();
                return content != null && !content.CheckSwCalprmAxisSet();
            }
        }

        public bool IsSwCalprmAxisSetEnabled
        {
            get
            {
                // The editor enable follows the clear rule, so it is off while the slot is empty.
                return CanClearSwCalprmAxisSet;
            }
        }

        public ICommand PropertiesCommandSwCalprmAxisSet
        {
            get
            {
                if (propertiesCommandSwCalprmAxisSet == null)
                {
                    // Opens the existing axis set's dialog. The can-execute test ensures content
                    // and object exist first.
                    propertiesCommandSwCalprmAxisSet =
                        new RelayCommand(sender => ownerView.DialogManager.ShowDialog(defPropOwner.GetSwDataDefProps().SwCalprmAxisSet.Value, ownerView),
                            sender => defPropOwner.GetSwDataDefProps() != null && defPropOwner.GetSwDataDefProps().SwCalprmAxisSet.Value != null);
                }
                return propertiesCommandSwCalprmAxisSet;
            }
        }

        public ICommand CreateCommandSwCalprmAxisSet
        {
            get
            {
                if (createCommandSwCalprmAxisSet == null)
                {
                    createCommandSwCalprmAxisSet =
                        new RelayCommand(CreateSwCalprmAxisSet,
                        sender => CanCreateSwCalprmAxisSet);
                }
                return createCommandSwCalprmAxisSet;
            }
        }

        private void CreateSwCalprmAxisSet(object dummy)
        {
            // The content is fetched once and reused for creating the object and for opening its
            // dialog.
            var content = defPropOwner.CreateOrGetSwDataDefProps();
            if (content.TrySetNewSwCalprmAxisSet())
            {
                ownerView.DialogManager.ShowDialog(content.SwCalprmAxisSet.Value, ownerView);
            }
            OnPropertyChanged("");
        }

        public bool CanCreateSwCalprmAxisSet
        {
            get
            {
                // The same three conditions as for the bit representation: allowed, no failing
                // check, no existing object.
                return defPropOwner.SwCalprmAxisSetMultiplicity.Max != 0
                    && !HasErrorSwCalprmAxisSet
                    && !HasSwCalprmAxisSet;
            }
        }

        public ICommand ClearCommandSwCalprmAxisSet
        {
            get
            {
                if (clearCommandSwCalprmAxisSet == null)
                {
                    clearCommandSwCalprmAxisSet =
                        new RelayCommand(ClearSwCalprmAxisSet,
                        sender => CanClearSwCalprmAxisSet);
                }
                return clearCommandSwCalprmAxisSet;
            }
        }

        private void ClearSwCalprmAxisSet(object dummy)
        {
            // GetSwDataDefProps is tested first, and && short-circuits, so a clear on an owner
            // without content never reaches CreateOrGet and creates nothing.
            if (defPropOwner.GetSwDataDefProps() != null
                && defPropOwner.CreateOrGetSwDataDefProps().SwCalprmAxisSet.Value != null
                && defPropOwner.CreateOrGetSwDataDefProps().SwCalprmAxisSet.Value.DeleteForComfortableAccess())
            {
                // The slot is emptied only after the object's own deletion succeeded. The message
                // goes to the SwCalprmAxisSet error entry.
                UpdateErrorState(defPropOwner.CreateOrGetSwDataDefProps().SwCalprmAxisSet.TryClear().MessageText,
                                    nameof(SwCalprmAxisSet));
                OnPropertyChanged("");
            }
        }

        public bool CanClearSwCalprmAxisSet
        {
            get
            {
                // Clearable when an axis set exists and either the owner allows it or its check
                // fails.
                return (defPropOwner.SwCalprmAxisSetMultiplicity.Max != 0 || HasErrorSwCalprmAxisSet) && HasSwCalprmAxisSet;
            }
        }

        public string SwDataDependency
        {
            get
            {
                ISwDataDefPropsContent content = defPropOwner.GetSwDataDefProps();
                if (content != null)
                {
                    if (content.SwDataDependency.Value == null)
                    {
                        return string.Empty;
                    }
                    // Shows the slot's PropertyName while a data dependency object is stored,
                    // otherwise an empty string.
                    return content.SwDataDependency.PropertyName;
                }
                return string.Empty;
            }
        }

        public bool HasSwDataDependency
        {
            get
            {
                return !string.IsNullOrEmpty(SwDataDependency);
            }
        }

        public bool HasErrorSwDataDependency
        {
            get
            {
                ISwDataDefPropsContent content = defPropOwner.GetSwDataDefProps();
                return content != null && !content.CheckSwDataDependency();
            }
        }

        public bool IsSwDataDependencyEnabled
        {
            get
            {
                // Enable mirrors the clear rule, as for the other aggregated slots.
                return CanClearSwDataDependency;
            }
        }

        public ICommand PropertiesCommandSwDataDependency
        {
            get
            {
                if (propertiesCommandSwDataDependency == null)
                {
                    propertiesCommandSwDataDependency =
                        new RelayCommand(sender => ownerView.DialogManager.ShowDialog(defPropOwner.GetSwDataDefProps().SwDataDependency.Value, ownerView),
                            sender => defPropOwner.GetSwDataDefProps() != null && defPropOwner.GetSwDataDefProps().SwDataDependency.Value != null);
                }
                return propertiesCommandSwDataDependency;
            }
        }

        public ICommand CreateCommandSwDataDependency
        {
            get
            {
                if (createCommandSwDataDependency == null)
                {
                    createCommandSwDataDependency =
                        new RelayCommand(CreateSwDataDependency,
                        sender => CanCreateSwDataDependency);
                }
                return createCommandSwDataDependency;
            }
        }

        private void CreateSwDataDependency(object dummy)
        {
            var content = defPropOwner.CreateOrGetSwDataDefProps();
            // On successful creation the new dependency opens in its own dialog. The notification
            // is raised whether or not creation succeeded.
            if (content.TrySetNewSwDataDependency())
            {
                ownerView.DialogManager.ShowDialog(content.SwDataDependency.Value, ownerView);
            }
            OnPropertyChanged("");
        }

        public bool CanCreateSwDataDependency
        {
            get
            {
                // Creation is blocked by a failing dependency check as well as by an existing
                // object.
                return defPropOwner.SwDataDependencyMultiplicity.Max != 0
                    && !HasErrorSwDataDependency
                    && !HasSwDataDependency;
            }
        }

        public ICommand ClearCommandSwDataDependency
        {
            get
            {
                if (clearCommandSwDataDependency == null)
                {
                    clearCommandSwDataDependency =
                        new RelayCommand(ClearSwDataDependency,
                        sender => CanClearSwDataDependency);
                }
                return clearCommandSwDataDependency;
            }
        }

        private void ClearSwDataDependency(object dummy)
        {
            // Null test first so that no content is created, then the object's own deletion, then
            // the slot clear. Any failing step stops the chain with no change raised.
            if (defPropOwner.GetSwDataDefProps() != null
                && defPropOwner.CreateOrGetSwDataDefProps().SwDataDependency.Value != null
                && defPropOwner.CreateOrGetSwDataDefProps().SwDataDependency.Value.DeleteForComfortableAccess())
            {
                UpdateErrorState(defPropOwner.CreateOrGetSwDataDefProps().SwDataDependency.TryClear().MessageText,
                                    nameof(SwDataDependency));
                OnPropertyChanged("");
            }
        }

        public bool CanClearSwDataDependency
        {
            get
            {
                // Clearable when a dependency exists and either the owner allows it or its check
                // fails.
                return (defPropOwner.SwDataDependencyMultiplicity.Max != 0 || HasErrorSwDataDependency) && HasSwDataDependency;
            }
        }

        public string SwHostVariable
        {
            get
            {
                ISwDataDefPropsContent content = defPropOwner.GetSwDataDefProps();
                if (content != null)
                {
                    if (content.SwHostVariable.Value == null)
                    {
                        return string.Empty;
                    }
                    // Shows the slot's PropertyName while a host variable object is stored.
                    return content.SwHostVariable.PropertyName;
                }
                return string.Empty;
            }
        }

        public bool HasSwHostVariable
        {
            get
            {
                return !string.IsNullOrEmpty(SwHostVariable);
            }
        }

        public bool HasErrorSwHostVariable
        {
            get
            {
                ISwDataDefPropsContent content = defPropOwner.GetSwDataDefProps();
                // Delegates to CheckSwHostVariable. Without content there is nothing to flag.
                return content != null && !content.CheckSwHostVariable();
            }
        }

        public bool IsSwHostVariableEnabled
        {
            get
            {
                return CanClearSwHostVariable;
            }
        }

        public ICommand PropertiesCommandSwHostVariable
        {
            get
            {
                if (propertiesCommandSwHostVariable == null)
                {
                    propertiesCommandSwHostVariable =
                        new RelayCommand(sender => ownerView.DialogManager.ShowDialog(defPropOwner.GetSwDataDefProps().SwHostVariable.Value, ownerView),
                            sender => defPropOwner.GetSwDataDefProps() != null && defPropOwner.GetSwDataDefProps().SwHostVariable.Value != null);
                }
                return propertiesCommandSwHostVariable;
            }
        }

        public ICommand CreateCommandSwHostVariable
        {
            get
            {
                if (createCommandSwHostVariable == null)
                {
                    createCommandSwHostVariable =
                        new RelayCommand(CreateSwHostVariable,
                        sender => CanCreateSwHostVariable);
                }
                return createCommandSwHostVariable;
            }
        }

        private void CreateSwHostVariable(object dummy)
        {
            var content = defPropOwner.CreateOrGetSwDataDefProps();
            // The new host variable's dialog opens only if the creation call succeeded.
            if (content.TrySetNewSwHostVariable())
            {
                ownerView.DialogManager.ShowDialog(content.SwHostVariable.Value, ownerView);
            }
            OnPropertyChanged("");
        }

        public bool CanCreateSwHostVariable
        {
            get
            {
                // Allowed, not failing its check and not yet present are all required for
                // creation.
                return defPropOwner.SwHostVariableMultiplicity.Max != 0
                    && !HasErrorSwHostVariable
                    && !HasSwHostVariable;
            }
        }

        public ICommand ClearCommandSwHostVariable
        {
            get
            {
                if (clearCommandSwHostVariable == null)
                {
                    clearCommandSwHostVariable =
                        new RelayCommand(ClearSwHostVariable,
                        sender => CanClearSwHostVariable);
                }
                return clearCommandSwHostVariable;
            }
        }

        private void ClearSwHostVariable(object dummy)
        {
            // Same three-step guard as the other aggregated clears. A refused
            // DeleteForComfortableAccess leaves the host variable in place silently.
            if (defPropOwner.GetSwDataDefProps() != null
                && defPropOwner.CreateOrGetSwDataDefProps().SwHostVariable.Value != null
                && defPropOwner.CreateOrGetSwDataDefProps().SwHostVariable.Value.DeleteForComfortableAccess())
            {
                UpdateErrorState(defPropOwner.CreateOrGetSwDataDefProps().SwHostVariable.TryClear().MessageText,
                                    nameof(SwHostVariable));
                OnPropertyChanged("");
            }
        }

        public bool CanClearSwHostVariable
        {
            get
            {
                // Clearable when a host variable exists and either the owner allows it or its
                // check fails.
                return (defPropOwner.SwHostVariableMultiplicity.Max != 0 || HasErrorSwHostVariable) && HasSwHostVariable;
            }
        }

        public string SwPointerTargetProps
        {
            get
            {
                ISwDataDefPropsContent content = defPropOwner.GetSwDataDefProps();
                if (content != null)
                {
                    if (content.SwPointerTargetProps.Value == null)
                    {
                        return string.Empty;
                    }
                    // Shows the slot's PropertyName while pointer target props are stored.
                    return content.SwPointerTargetProps.PropertyName;
                }
                return string.Empty;
            }
        }

        public bool HasSwPointerTargetProps
        {
            get
            {
                return !string.IsNullOrEmpty(SwPointerTargetProps);
            }
        }

        public bool HasErrorSwPointerTargetProps
        {
            get
            {
                ISwDataDefPropsContent content = defPropOwner.GetSwDataDefProps();
                // This error flag feeds the clear rule only, because the create rule below does
                // not consult it.
                return content != null && !content.CheckSwPointerTargetProps();
            }
        }

        public bool IsSwPointerTargetPropsEnabled
        {
            get
            {
                return CanClearSwPointerTargetProps;
            }
        }

        public ICommand PropertiesCommandSwPointerTargetProps
        {
            get
            {
                if (propertiesCommandSwPointerTargetProps == null)
                {
                    propertiesCommandSwPointerTargetProps =
                        new RelayCommand(sender => ownerView.DialogManager.ShowDialog(defPropOwner.GetSwDataDefProps().SwPointerTargetProps.Value, ownerView),
                            sender => defPropOwner.GetSwDataDefProps() != null && defPropOwner.GetSwDataDefProps().SwPointerTargetProps.Value != null);
                }
                return propertiesCommandSwPointerTargetProps;
            }
        }

        public ICommand CreateCommandSwPointerTargetProps
        {
            get
            {
                if (createCommandSwPointerTargetProps == null)
                {
                    createCommandSwPointerTargetProps =
                        new RelayCommand(CreateSwPointerTargetProps,
                        sender => CanCreateSwPointerTargetProps);
                }
                return createCommandSwPointerTargetProps;
            }
        }

        private void CreateSwPointerTargetProps(object dummy)
        {
            var content = defPropOwner.CreateOrGetSwDataDefProps();
            // Opens the new pointer target props' dialog when the creation call succeeds.
            if (content.TrySetNewSwPointerTargetProps())
            {
                ownerView.DialogManager.ShowDialog(content.SwPointerTargetProps.Value, ownerView);
            }
            OnPropertyChanged("");
        }

        public bool CanCreateSwPointerTargetProps
        {
            get
            {
                // Unlike its siblings, this create test does not look at
                // HasErrorSwPointerTargetProps. Because it still requires that no object exists,
                // create and clear stay mutually exclusive.
                return defPropOwner.SwPointerTargetPropsMultiplicity.Max != 0 && !HasSwPointerTargetProps;
            }
        }

        public ICommand ClearCommandSwPointerTargetProps
        {
            get
            {
                if (clearCommandSwPointerTargetProps == null)
                {
                    clearCommandSwPointerTargetProps =
                        new RelayCommand(ClearSwPointerTargetProps,
                        sender => CanClearSwPointerTargetProps);
                }
                return clearCommandSwPointerTargetProps;
            }
        }

        private void ClearSwPointerTargetProps(object dummy)
        {
            // The content null test comes first so that clearing never creates content. The object
            // must accept deletion before the slot is emptied.
            if (defPropOwner.GetSwDataDefProps() != null
                && defPropOwner.CreateOrGetSwDataDefProps().SwPointerTargetProps.Value != null
                && defPropOwner.CreateOrGetSwDataDefProps().SwPointerTargetProps.Value.DeleteForComfortableAccess())
            {
                UpdateErrorState(defPropOwner.CreateOrGetSwDataDefProps().SwPointerTargetProps.TryClear().MessageText,
                                    nameof(SwPointerTargetProps));
                OnPropertyChanged("");
            }
        }

        public bool CanClearSwPointerTargetProps
        {
            get
            {
                // Clearable when pointer target props exist and either the owner allows them or
                // their check fails.
                return (defPropOwner.SwPointerTargetPropsMultiplicity.Max != 0 || HasErrorSwPointerTargetProps) && HasSwPointerTargetProps;
            }
        }

        public string SwRecordLayout
        {
            get
            {
                ISwDataDefPropsContent content = defPropOwner.GetSwDataDefProps();
                if (content != null)
                {
                    if (content.SwRecordLayoutRef.Value == null)
                    {
                        return string.Empty;
                    }
                    return content.SwRecordLayoutRef.Value.ShortName.Value;
                }
                return string.Empty;
            }
        }

        public bool IsEnabledSwRecordLayout
        {
            get
            {
                // Enabled when allowed by the owner, or when a record layout is already
                // referenced.
                return defPropOwner.SwRecordLayoutMultiplicity.Max > 0 || (defPropOwner.GetSwDataDefProps() != null && defPropOwner.GetSwDataDefProps().SwRecordLayoutRef.Value != null);
            }
        }

        public ICommand SelectCommandSwRecordLayout
        {
            get
            {
                if (selectCommandSwRecordLayout == null)
                {
                    selectCommandSwRecordLayout =
                        new RelayCommand(dummy => SelectSwRecordLayout(),
                            sender => IsEnabledSwRecordLayout);
                }
                return selectCommandSwRecordLayout;
            }
        }

        private void SelectSwRecordLayout()
        {
            ISwDataDefPropsContent content = defPropOwner.GetSwDataDefProps();
            ISwRecordLayout selectedElement = content == null ? null : content.SwRecordLayoutRef.Value;

            if (OpenSelectionDialog(ref selectedElement))
            {
                // The chosen record layout is stored through CreateOrGet without inspecting the
                // result.
                defPropOwner.CreateOrGetSwDataDefProps().TrySetSwRecordLayoutRef(selectedElement);
                OnPropertyChanged("");
            }
        }

        public ICommand ClearCommandSwRecordLayout
        {
            get
            {
                if (clearCommandSwRecordLayout == null)
                {
                    clearCommandSwRecordLayout =
                        new RelayCommand(ClearSwRecordLayout,
                            sender => !string.IsNullOrEmpty(SwRecordLayout));
                }
                return clearCommandSwRecordLayout;
            }
        }

        private void ClearSwRecordLayout(object dummy)
        {
            // The clear message is reported under SwRecordLayout.
            UpdateErrorState(defPropOwner.CreateOrGetSwDataDefProps().SwRecordLayoutRef.TryClear().MessageText, nameof(SwRecordLayout));

            OnPropertyChanged("");
        }

        public string Unit
        {
            get
            {
                ISwDataDefPropsContent content = defPropOwner.GetSwDataDefProps();
                if (content != null)
                {
                    if (content.UnitRef.Value == null)
                    {
                        return string.Empty;
                    }
                    return content.UnitRef.Value.ShortName.Value;
                }
                return string.Empty;
            }
        }

        public bool IsEnabledUnit
        {
            get
            {
                // Enabled when allowed, or when a unit is already referenced.
                return defPropOwner.UnitMultiplicity.Max > 0 || (defPropOwner.GetSwDataDefProps() != null && defPropOwner.GetSwDataDefProps().UnitRef.Value != null);
            }
        }

        public ICommand SelectCommandUnit
        {
            get
            {
                if (selectCommandUnit == null)
                {
                    selectCommandUnit =
                        new RelayCommand(dummy => SelectUnit(),
                            sender => IsEnabledUnit);
                }
                return selectCommandUnit;
            }
        }

        private void SelectUnit()
        {
            ISwDataDefPropsContent content = defPropOwner.GetSwDataDefProps();
            IUnit selectedElement = content == null ? null : content.UnitRef.Value;

            if (OpenSelectionDialog(ref selectedElement))
            {
                // The unit reference is written only after a confirmed selection, and the check
                // result is not used.
                defPropOwner.CreateOrGetSwDataDefProps().TrySetUnitRef(selectedElement);
                OnPropertyChanged("");
            }
        }

        public ICommand ClearCommandUnit
        {
            get
            {
                if (clearCommandUnit == null)
                {
                    clearCommandUnit =
                        new RelayCommand(ClearUnit,
                            sender => !string.IsNullOrEmpty(Unit));
                }
                return clearCommandUnit;
            }
        }

        private void ClearUnit(object dummy)
        {
            // The clear message is reported under Unit, so a refused clear shows on that field.
            UpdateErrorState(defPropOwner.CreateOrGetSwDataDefProps().UnitRef.TryClear().MessageText, nameof(Unit));

            OnPropertyChanged("");
        }

        public string ValueAxisDataType
        {
            get
            {
                ISwDataDefPropsContent content = defPropOwner.GetSwDataDefProps();
                if (content != null)
                {
                    if (content.ValueAxisDataTypeRef.Value == null)
                    {
                        return string.Empty;
                    }
                    return content.ValueAxisDataTypeRef.Value.ShortName.Value;
                }
                return string.Empty;
            }
        }

        public bool IsEnabledValueAxisDataType
        {
            get
            {
                // Enabled when allowed, or when a value axis data type is already referenced.
                return defPropOwner.ValueAxisDataTypeMultiplicity.Max > 0 || (defPropOwner.GetSwDataDefProps() != null && defPropOwner.GetSwDataDefProps().ValueAxisDataTypeRef.Value != null);
            }
        }

        public ICommand SelectCommandValueAxisDataType
        {
            get
            {
                if (selectCommandValueAxisDataType == null)
                {
                    selectCommandValueAxisDataType =
                        new RelayCommand(dummy => SelectValueAxisDataType(),
                            sender => IsEnabledValueAxisDataType);
                }
                return selectCommandValueAxisDataType;
            }
        }

        private void SelectValueAxisDataType()
        {
            ISwDataDefPropsContent content = defPropOwner.GetSwDataDefProps();
            // The reference is typed as IApplicationPrimitiveDataType, which also fixes the
            // element type the selection dialog is configured for.
            IApplicationPrimitiveDataType selectedElement = content == null ? null : content.ValueAxisDataTypeRef.Value;

            if (OpenSelectionDialog(ref selectedElement))
            {
                defPropOwner.CreateOrGetSwDataDefProps().TrySetValueAxisDataTypeRef(selectedElement);
                OnPropertyChanged("");
            }
        }

        public ICommand ClearCommandValueAxisDataType
        {
            get
            {
                if (clearCommandValueAxisDataType == null)
                {
                    clearCommandValueAxisDataType =
                        new RelayCommand(ClearValueAxisDataType,
                            sender => !string.IsNullOrEmpty(ValueAxisDataType));
                }
                return clearCommandValueAxisDataType;
            }
        }

        private void ClearValueAxisDataType(object dummy)
        {
            // The clear message is reported under ValueAxisDataType.
            UpdateErrorState(defPropOwner.CreateOrGetSwDataDefProps().ValueAxisDataTypeRef.TryClear().MessageText, nameof(ValueAxisDataType));

            OnPropertyChanged("");
        }

        /// <summary>
        /// Shared by every select method. T sets the element type of the selection dialog, and the
        /// ref parameter carries the preselection in and the choice out.
        /// </summary>
        private bool OpenSelectionDialog<T>(ref T selectedElement) where T : class, IReferrable
        {
            // The current element, possibly null, goes into the preselection array. With no
            // current element the array holds a single null entry.
            SelectionDialogConfiguration<T> selectionDialogConfiguration = new SelectionDialogConfiguration<T>
            {
                PreSelectedElements = new IBaseElement[]
                    {
                        selectedElement
                    }
            };

            // The dialog is shown through the owning view's dialog manager, so it belongs to that
            // view.
            SelectionDialogResult selectionDialogResult = ownerView.DialogManager.ShowSelectionDialog(selectionDialogConfiguration);

            // The result converts to bool for the dialog's confirmation. With several selected
            // elements only the first is used, and the cast to T throws if the dialog returned an
            // element of another type.
            if (selectionDialogResult && selectionDialogResult.GetSelectedElements().Any())
            {
                selectedElement = (T)selectionDialogResult.GetSelectedElements().First();
                return true;
            }

            // On cancel the ref argument is reset to null. Callers ignore it, because they write
            // only on a true return.
            selectedElement = null;
            return false;
        }
        #endregion //DataProperty

        /// <summary>
        /// Called from outside when the hosting tab changes. It drops every error this view model
        /// recorded and refreshes all bindings.
        /// </summary>
        public void OnSelectedTabChange()
        {
            DeleteError();
            OnPropertyChanged("");
        }

        #region IPropertyDialogResults

        public override void AddError(string propertyName, string message, Severity errorType = Severity.Error)
        {
            // Each error is recorded in this model's own list and in the owning view, so the
            // hosting dialog sees it too.
            base.AddError(propertyName, message, errorType);
            ownerView.AddError(propertyName, message, errorType);
        }

        public override void UpdateErrorState<T>(string message, Expression<Func<T>> propertyExpression, Severity errorType = Severity.Error)
        {
            // The expression form is forwarded unchanged to both the base and the owner.
            base.UpdateErrorState(message, propertyExpression, errorType);
            ownerView.UpdateErrorState(message, propertyExpression, errorType);
        }

        public override void UpdateErrorState(string message, string propertyName, Severity errorType = Severity.Error)
        {
            // The string form used by the clear handlers. It updates both this model and the owner
            // under the same property name.
            base.UpdateErrorState(message, propertyName, errorType);
            ownerView.UpdateErrorState(message, propertyName, errorType);
        }

        public override void DeleteError(string propertyName = null)
        {
            // With no name given, each key in errorList is removed from the owner first, while the
            // list still holds this model's keys. The base call with the null or empty name then
            // handles the local list.
            if (string.IsNullOrEmpty(propertyName))
            {
                foreach (var element in errorList)
                {
                    ownerView.DeleteError(element.Key);
                }
                base.DeleteError(propertyName);
            }
            else
            {
                // With a name, only that entry is removed, locally and in the owner.
                base.DeleteError(propertyName);
                ownerView.DeleteError(propertyName);
            }
        }

        public override void AddControlValidationError(string propertyName, string message, Severity errorType = Severity.Error)
        {
            // Control-level validation errors are mirrored to the owner the same way as model
            // errors.
            base.AddControlValidationError(propertyName, message, errorType);
            ownerView.AddControlValidationError(propertyName, message, errorType);
        }

        public override void DeleteControlValidationError(string propertyName)
        {
            // Removal is mirrored as well, so the owner's list stays in step with this one.
            base.DeleteControlValidationError(propertyName);
            ownerView.DeleteControlValidationError(propertyName);
        }

        #endregion IPropertyDialogResults

        #region IDisposable Support
        /// <summary>
        /// Releases the commands built so far. Commands whose property was never read are still
        /// null and are skipped.
        /// </summary>
        public void Dispose()
        {
            if (selectCommandBaseType != null) { selectCommandBaseType.Dispose(); }
            if (clearCommandBaseType != null) { clearCommandBaseType.Dispose(); }
            if (selectCommandCompuMethod != null) { selectCommandCompuMethod.Dispose(); }
            if (clearCommandCompuMethod != null) { clearCommandCompuMethod.Dispose(); }
            if (selectCommandDataConstr != null) { selectCommandDataConstr.Dispose(); }
            if (clearCommandDataConstr != null) { clearCommandDataConstr.Dispose(); }
            if (selectCommandImplementationDataType != null) { selectCommandImplementationDataType.Dispose(); }
            if (clearCommandImplementationDataType != null) { clearCommandImplementationDataType.Dispose(); }
            if (selectCommandSwAddrMethod != null) { selectCommandSwAddrMethod.Dispose(); }
            if (clearCommandSwAddrMethod != null) { clearCommandSwAddrMethod.Dispose(); }

            // The aggregated slots each have three commands: create, properties and clear.
            if (createCommandSwBitRepresentation != null) { createCommandSwBitRepresentation.Dispose(); }
            if (propertiesCommandSwBitRepresentation != null) { propertiesCommandSwBitRepresentation.Dispose(); }
            if (clearCommandSwBitRepresentation != null) { clearCommandSwBitRepresentation.Dispose(); }

            if (createCommandSwCalprmAxisSet != null) { createCommandSwCalprmAxisSet.Dispose(); }
            if (propertiesCommandSwCalprmAxisSet != null) { propertiesCommandSwCalprmAxisSet.Dispose(); }
            if (clearCommandSwCalprmAxisSet != null) { clearCommandSwCalprmAxisSet.Dispose(); }

            if (createCommandSwDataDependency != null) { createCommandSwDataDependency.Dispose(); }
            if (propertiesCommandSwDataDependency != null) { propertiesCommandSwDataDependency.Dispose(); }
            if (clearCommandSwDataDependency != null) { clearCommandSwDataDependency.Dispose(); }

            if (createCommandSwHostVariable != null) { createCommandSwHostVariable.Dispose(); }
            if (propertiesCommandSwHostVariable != null) { propertiesCommandSwHostVariable.Dispose(); }
            if (clearCommandSwHostVariable != null) { clearCommandSwHostVariable.Dispose(); }

            if (createCommandSwPointerTargetProps != null) { createCommandSwPointerTargetProps.Dispose(); }
            if (propertiesCommandSwPointerTargetProps != null) { propertiesCommandSwPointerTargetProps.Dispose(); }
            if (clearCommandSwPointerTargetProps != null) { clearCommandSwPointerTargetProps.Dispose(); }

            // The remaining reference slots have only select and clear commands.
            if (selectCommandSwRecordLayout != null) { selectCommandSwRecordLayout.Dispose(); }
            if (clearCommandSwRecordLayout != null) { clearCommandSwRecordLayout.Dispose(); }

            if (selectCommandUnit != null) { selectCommandUnit.Dispose(); }
            if (clearCommandUnit != null) { clearCommandUnit.Dispose(); }

            if (selectCommandValueAxisDataType != null) { selectCommandValueAxisDataType.Dispose(); }
            if (clearCommandValueAxisDataType != null) { clearCommandValueAxisDataType.Dispose(); }
        }
        
        #endregion IDisposable Support
    }
}
