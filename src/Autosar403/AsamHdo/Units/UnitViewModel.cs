/*
 * Dialog view model for a unit element that exposes its SI conversion factor and offset, its
 * display name and the seven exponents of its referenced physical dimension as properties for XAML
 * binding. Setters write through TrySet on the model properties and then raise change
 * notifications, both for the edited property and for the visibility flags derived from it. The
 * exponent properties read and write through the physical dimension the unit references, and they
 * return null or ignore input when no dimension is referenced. The reference editor view model is
 * created on first access and disposed in BeforeClosingDialog, which also calls
 * AddEntityPropertyChangedEvent with true, while BeforeOpeningDialog calls it with false.
 */
using System;
using torneTec.SystemDesk.Components;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AsamHdo.Units;
using torneTec.SystemDesk.DomainModel.AUTOSAR.Documentation.TextModel;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;
using torneTec.SystemDesk.GuiFoundation.ViewModels.DescriptorViewModels;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.AsamHdo.Units
{
    /// <summary>
    /// Class representing the ViewModel for the single instance of the element.
    /// It connects a view with a model and implements the properties that are bound to XAML.
    /// </summary>
    [EntityType(typeof(IUnit))]
    [License(LicenseType.ProductionCode)]
    public class UnitViewModel : NamedEntityPropertyViewModel<IUnit, UnitView>
    {
        #region Properties and Fields

        /// <summary>
        /// Property for UI: IsReadOnly of Unit Control
        /// </summary>
        public bool IsReadOnlyUnitControl
        {
            // The getter mirrors IsReadOnly; the setter discards the assigned value and only
            // raises a notification, so any assignment makes bindings re-read IsReadOnly.
            get { return IsReadOnly; }
            set { OnPropertyChanged(nameof(IsReadOnlyUnitControl)); }
        }

        #region PhysicalDimension

        /// <summary>
        /// Stays null until PhysicalDimensionRef is first read, which is why BeforeClosingDialog
        /// checks it before disposing.
        /// </summary>
        private ORPropertyDescriptorViewModel<IPhysicalDimension> physicalDimensionRef;

        public ORPropertyDescriptorViewModel<IPhysicalDimension> PhysicalDimensionRef
        {
            // Created lazily with ?? on first read and reused afterwards; it receives the unit's
            // reference property, this view model and the property name, and the last two
            // arguments are null.
            get { return physicalDimensionRef ?? (physicalDimensionRef = new ORPropertyDescriptorViewModel<IPhysicalDimension>(Element.PhysicalDimensionRef, this, nameof(Element.PhysicalDimensionRef), null, null)); }
        }

        /// <summary>
        /// Simplification for UI Binding
        /// </summary>
        private IPhysicalDimension PhysicalDimensionRefValue
        {
            // Null when the unit references no physical dimension; every exponent property checks
            // HasPhysicalDimension before dereferencing this.
            get { return Element.PhysicalDimensionRef.Value; }
        }

        /// <summary>
        /// Simplification for UI Binding
        /// </summary>
        public bool HasPhysicalDimension
        {
            get { return PhysicalDimensionRefValue != null; }
        }

        #endregion

        #region Factor To SI

        /// <summary>
        /// Nullable double value for UI Binding
        /// </summary>
        public double? FactorSiToUnit
        {
            get
            {
                // The cast hands the binding a nullable double instead of the model's own value
                // property.
                return (double?)Element.FactorSiToUnit.Value;
            }

            set
            {
                // Notifications are raised whether or not TrySet accepted the value, so the UI
                // re-reads whatever the model now holds.
                Element.FactorSiToUnit.TrySet(value);
                OnPropertyChanged(nameof(FactorSiToUnit));
                // IsVisibleFactor derives from the same value and has to be refreshed along with
                // it.
                OnPropertyChanged(nameof(IsVisibleFactor));
            }
        }

        /// <summary>
        /// hide factor
        /// </summary>
        public bool IsVisibleFactor
        {
            get
            {
                if (Element != null)
                {
                    // Exact comparison with 1.0: a factor of 1.0 hides the factor, while 1000 or
                    // 0.001 shows it.
                    return !(Element.FactorSiToUnit.Value == 1.0d);
                }

                return false;
            }
        }

        #endregion

        #region Offset To SI

        /// <summary>
        /// Nullable double value for UI Binding
        /// </summary>
        public double? OffsetSiToUnit
        {
            get
            {
                // Guards against a missing element here, while IsVisibleOffsetSubToken has no such
                // guard.
                if (Element == null)
                {
                    return null;
                }

                return (double?)Element.OffsetSiToUnit.Value;
            }

            set
            {
                // TrySet may reject the value; the four notifications below are raised either way.
                Element.OffsetSiToUnit.TrySet(value);
                OnPropertyChanged(nameof(OffsetSiToUnit));
                // All three flags derive from the offset's sign. For example, -273.15 gives
                // IsVisibleOffset true, IsVisibleOffsetAddToken false and IsVisibleOffsetSubToken
                // true.
                OnPropertyChanged(nameof(IsVisibleOffset));
                OnPropertyChanged(nameof(IsVisibleOffsetAddToken));
                OnPropertyChanged(nameof(IsVisibleOffsetSubToken));
            }
        }

        /// <summary>
        /// make the group visible if the value is not 0
        /// </summary>
        public bool IsVisibleOffset
        {
            get
            {
                if (Element != null)
                {
                    // A zero offset hides the offset group entirely.
                    return !(Element.OffsetSiToUnit.Value == 0);
                }

                return false;
            }
        }

        /// <summary>
        /// show plus or not
        /// </summary>
        public bool IsVisibleOffsetAddToken
        {
            get
            {
                if (Element != null)
                {
                    // Only strictly positive offsets show the plus sign, so zero shows neither
                    // sign.
                    return Element.OffsetSiToUnit.Value > 0;
                }

                return false;
            }
        }

        /// <summary>
        /// show minus or not
        /// </summary>
        public bool IsVisibleOffsetSubToken
        {
            get
            {
                // Dereferences Element without the null check that the other flags perform.
                return Element.OffsetSiToUnit.Value < 0;
            }
        }

        #endregion Offset To SI

        #region Exponent

        /// <summary>
        /// Nullable double value for UI Binding
        /// </summary>
        public double? LengthExp
        {
            get
            {
                // With no referenced dimension the field binds to null; with a dimension whose
                // length exponent is 1, it shows 1.
                if (!HasPhysicalDimension)
                {
                    return null;
                }

                return PhysicalDimensionRefValue.LengthExp.Value;
            }

            set
            {
                // Without a referenced dimension the input is dropped and no notification is
                // raised, so the UI keeps showing null.
                if (HasPhysicalDimension)
                {
                    // Writes into the referenced physical dimension element rather than into the
                    // unit itself.
                    PhysicalDimensionRefValue.LengthExp.TrySet(value);
                    OnPropertyChanged(nameof(LengthExp));
                }
            }
        }

        /// <summary>
        /// Nullable double value for UI Binding
        /// </summary>
        public double? MassExp
        {
            get
            {
                if (!HasPhysicalDimension)
                {
                    return null;
                }

                return PhysicalDimensionRefValue.MassExp.Value;
            }

            set
            {
                // Same pattern as LengthExp: the value is ignored silently when no dimension is
                // referenced.
                if (HasPhysicalDimension)
                {
                    PhysicalDimensionRefValue.MassExp.TrySet(value);
                    OnPropertyChanged(nameof(MassExp));
                }
            }
        }

        /// <summary>
        /// Nullable double value for UI Binding
        /// </summary>
        public double? TimeExp
        {
            get
            {
                if (!HasPhysicalDimension)
                {
                    return null;
                }

                return PhysicalDimensionRefValue.TimeExp.Value;
            }

            set
            {
                // Same guard as the other exponent setters; the write goes to the referenced
                // dimension.
                if (HasPhysicalDimension)
                {
                    PhysicalDimensionRefValue.TimeExp.TrySet(value);
                    OnPropertyChanged(nameof(TimeExp));
                }
            }
        }

        /// <summary>
        /// Nullable double value for UI Binding
        /// </summary>
        public double? CurrentExp
        {
            get
            {
                if (!HasPhysicalDimension)
                {
                    return null;
                }

                return PhysicalDimensionRefValue.CurrentExp.Value;
            }

            set
            {
                // Same guard as the other exponent setters; the write goes to the referenced
                // dimension.
                if (HasPhysicalDimension)
                {
                    PhysicalDimensionRefValue.CurrentExp.TrySet(value);
                    OnPropertyChanged(nameof(CurrentExp));
                }
            }
        }

        /// <summary>
        /// Nullable double value for UI Binding
        /// </summary>
        public double? TemperatureExp
        {
            get
            {
                if (!HasPhysicalDimension)
                {
                    return null;
                }

                return PhysicalDimensionRefValue.TemperatureExp.Value;
            }

            set
            {
                // Same guard as the other exponent setters; the write goes to the referenced
                // dimension.
                if (HasPhysicalDimension)
                {
                    PhysicalDimensionRefValue.TemperatureExp.TrySet(value);
                    OnPropertyChanged(nameof(TemperatureExp));
                }
            }
        }

        /// <summary>
        /// Nullable double value for UI Binding
        /// </summary>
        public double? MolarAmountExp
        {
            get
            {
                if (!HasPhysicalDimension)
                {
                    return null;
                }

                return PhysicalDimensionRefValue.MolarAmountExp.Value;
            }

            set
            {
                // Same guard as the other exponent setters; the write goes to the referenced
                // dimension.
                if (HasPhysicalDimension)
                {
                    PhysicalDimensionRefValue.MolarAmountExp.TrySet(value);
                    OnPropertyChanged(nameof(MolarAmountExp));
                }
            }
        }

        /// <summary>
        /// Nullable double value for UI Binding
        /// </summary>
        public double? LuminousIntensityExp
        {
            get
            {
                if (!HasPhysicalDimension)
                {
                    return null;
                }

                return PhysicalDimensionRefValue.LuminousIntensityExp.Value;
            }

            set
            {
                // Same guard as the other exponent setters; the write goes to the referenced
                // dimension.
                if (HasPhysicalDimension)
                {
                    PhysicalDimensionRefValue.LuminousIntensityExp.TrySet(value);
                    OnPropertyChanged(nameof(LuminousIntensityExp));
                }
            }
        }

        #endregion Exponent

        #region Short Desc

        /// <summary>
        /// Creates a new binding to the property value to get the display name of a given unit
        /// </summary>
        public string DisplayName
        {
            get
            {
                // Both the property wrapper and its value are checked, so a missing name binds as
                // an empty string rather than null.
                if (Element.DisplayName == null || Element.DisplayName.Value == null)
                {
                    return string.Empty;
                }

                // The name's mixed content is joined into a single string for the text box.
                return Element.DisplayName.Value.MixedContent.ConcateToString();
            }

            set
            {
                ISingleLanguageUnitNames singleLanguageUnitNames;

                // A missing display-name object is created on demand through TrySetNew; an
                // existing one is edited in place.
                if (Element.DisplayName.Value == null)
                {
                    Element.DisplayName.TrySetNew(out singleLanguageUnitNames, true);
                }
                else
                {
                    singleLanguageUnitNames = Element.DisplayName.Value;
                }

                // If creation failed, the out variable is null, and the setter returns without
                // raising a notification.
                if (singleLanguageUnitNames == null)
                {
                    return;
                }

                // Clearing first makes the new text replace the old string content instead of
                // being appended to it.
                singleLanguageUnitNames.MixedContent.ClearStringContent();
                singleLanguageUnitNames.MixedContent.AddStringContent(value);
                OnPropertyChanged(nameof(DisplayName));
            }
        }

        #endregion Short Desc

        #endregion Properties and Fields

        public UnitViewModel()
        {
            // Module and context numbers and the minimum height for the base dialog;
            // TriggerViewModel uses the same module numbers with a different general context and
            // height.
            MainModuleNumber = 101;
            SubModuleNumber = 710;
            GeneralContextId = 380;
            SpecialDataContextId = 102;
            AdvancedContextId = 100;
            DialogMinHeight = 495d;
        }

        #region Attach Event Handler

        /// <summary>
        /// optional method which is called by the AddIn to trigger some task before the dialog is opened
        /// </summary>
        public override void BeforeOpeningDialog()
        {
            // Called with false here and with true in BeforeClosingDialog.
            AddEntityPropertyChangedEvent(false);

            base.BeforeOpeningDialog();
        }

        /// <summary>
        /// optional method which is called by the AddIn to trigger some task before the dialog is closed
        /// </summary>
        public override void BeforeClosingDialog()
        {
            // The reference view model exists only if PhysicalDimensionRef was read while the
            // dialog was open.
            if (physicalDimensionRef != null)
            {
                physicalDimensionRef.Dispose();
            }

            // Runs after the reference view model is disposed and before the base close logic.
            AddEntityPropertyChangedEvent(true);

            base.BeforeClosingDialog();
        }

        /// <summary>
        /// Unlike TriggerViewModel, this override raises no refresh of all properties on a tab
        /// change and only runs the base behaviour.
        /// </summary>
        protected override void OnSelectedTabChange()
        {
            base.OnSelectedTabChange();
        }

        #endregion
    }
}
