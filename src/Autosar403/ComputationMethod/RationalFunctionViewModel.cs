/*
 * Presents the coefficients of a rational conversion, and the rows of table and text scales, as
 * bindable values. RationalFunctionViewModel fetches the owner's current rational conversion on
 * every access and forwards reads and writes of three numerator and three denominator entries to
 * it by index. The scale wrappers' ConstV, TextValue and Symbol setters share one pattern. Each
 * tries to write the model. On rejection it keeps the typed input in a temp field, sets an invalid
 * flag and records an error under the property's name. The getter then keeps returning that input
 * until a write succeeds or the error entry is gone. Each setter finally raises PropertyChanged
 * with the element as sender.
 */
using System;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainModel.SoftwareSystemHelper.CompuMethods;
using torneTec.SystemDesk.GuiFoundation.Helper.PropertyChanged;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.ComputationMethod
{
    public class RationalFunctionViewModel : BasePropertyChanged
    {

        /// <summary>
        /// Source of the active conversion. It is not cached here, so a different conversion chosen
        /// in the owner is seen on the next access.
        /// </summary>
        private readonly CompuMethodViewModel ownerView;

        public RationalFunctionViewModel(CompuMethodViewModel ownerView)
        {
            this.ownerView = ownerView;
        }

        private IRationalConversion ActiveConversion()
        {
            return ownerView.GetRational();
        }

        /// <summary>
        /// The getter yields null when the owner has no rational conversion, and otherwise the
        /// readable numerator entry at index 0. The setter hands the text to
        /// TrySetReadableNumerator, which decides whether it is accepted.
        /// </summary>
        public string nX0
        {
            set
            {
                ActiveConversion().TrySetReadableNumerator(value, index: 0);
            }
            get
            {
                if (ActiveConversion() == null)
                    return null;
                return ActiveConversion().GetReadableNumerator(0);
            }
        }
        public string nX1
        {
            set
            {
                ActiveConversion().TrySetReadableNumerator(value, index: 1);
            }
            get
            {
                if (ActiveConversion() == null)
                    return null;
                return ActiveConversion().GetReadableNumerator(1);
            }
        }
        public string nX2
        {
            set
            {
                ActiveConversion().TrySetReadableNumerator(value, index: 2);
            }
            get
            {
                if (ActiveConversion() == null)
                    return null;
                return ActiveConversion().GetReadableNumerator(2);
            }
        }
        /// <summary>
        /// Same pattern as the numerator properties, but on denominator entries: dX0 through dX2
        /// map to indices 0 to 2.
        /// </summary>
        public string dX0
        {
            set
            {
                ActiveConversion().TrySetReadableDenominator(value, index: 0);
            }
            get
            {
                if (ActiveConversion() == null)
                    return null;
                return ActiveConversion().GetReadableDenominator(0);
            }
        }
        public string dX1
        {
            set
            {
                ActiveConversion().TrySetReadableDenominator(value, index: 1);
            }
            get
            {
                if (ActiveConversion() == null)
                    return null;
                return ActiveConversion().GetReadableDenominator(1);
            }
        }
        public string dX2
        {
            set
            {
                ActiveConversion().TrySetReadableDenominator(value, index: 2);
            }
            get
            {
                if (ActiveConversion() == null)
                    return null;
                return ActiveConversion().GetReadableDenominator(2);
            }
        }
    }

    public class TableScalesElementWrapper : CompuMethodElementWrapper
    {
        /// <summary>
        /// Holds the last rejected ConstV input; it is only read while hasInvalidConstV is set.
        /// </summary>
        double? tempConstV;
        bool hasInvalidConstV;

        public TableScalesElementWrapper() { }

        public TableScalesElementWrapper(Func<DomainModel.EntityFoundation.Core.ElementCheckResult> checkOwnerElement) : base(checkOwnerElement) { }

        /// <summary>
        /// Re-declared only to carry WrapperPropertyAttribute; get and set pass straight through to
        /// the base.
        /// </summary>
        [WrapperPropertyAttribute]
        public override string LowerLimit
        {
            get
            {
                return base.LowerLimit;
            }
            set
            {
                base.LowerLimit = value;
            }
        }

        [WrapperPropertyAttribute]
        public override string UpperLimit
        {
            get
            {
                return base.UpperLimit;
            }
            set
            {
                base.UpperLimit = value;
            }
        }

        [WrapperPropertyAttribute]
        public double? ConstV
        {

            get
            {
                // Both conditions are needed. If the error entry was removed elsewhere, the model
                // value is shown again even though the flag is still set.
                if (hasInvalidConstV && ErrorList.ContainsKey("ConstV"))
                {
                    return tempConstV;
                }

                // Null when there is no element or no CompuConst yet.
                return Element?.CompuConst.Value?.V.Value;
            }

            set
            {
                // Creates the CompuConst on first write so TrySet has a target; an existing one is
                // reused.
                if (Element.CompuConst.Value == null)
                {
                    Element.CompuConst.SetNew(true);
                }
                var result = Element.CompuConst.Value.V.TrySet(value);
                if (result == true)
                {
                    // On success the temp value is reset and the error cleared. For example, a
                    // rejected input of 5.0 stays visible with its message until a value the model
                    // accepts replaces it.
                    tempConstV = 0;
                    hasInvalidConstV = false;
                    base.DeleteError("ConstV");
                }
                else
                {
                    tempConstV = value;
                    hasInvalidConstV = true;
                    base.AddError("ConstV", result.MessageText);
                }
                // Raised in both branches so the view re-reads ConstV, which yields either the
                // stored model value or the rejected input.
                OnPropertyChanged(Element, new System.ComponentModel.PropertyChangedEventArgs("ConstV"));
            }
        }

        [WrapperPropertyAttribute]
        public override string Desc
        {
            get
            {
                return base.Desc;
            }
            set
            {
                base.Desc = value;
            }
        }

    }


    public class TextScalesElementWrapper : CompuMethodElementWrapper
    {
        /// <summary>
        /// Rejected TextValue input, kept together with hasInvalidShortLabel. The field names
        /// differ from the property, but the error key is "TextValue".
        /// </summary>
        string tempShortLabel;
        bool hasInvalidShortLabel;

        /// <summary>
        /// Rejected Symbol input, paired with hasInvalidSymbol and the "Symbol" error key.
        /// </summary>
        string tempSymbol;
        bool hasInvalidSymbol;



        public TextScalesElementWrapper() { }

        public TextScalesElementWrapper(Func<DomainModel.EntityFoundation.Core.ElementCheckResult> checkOwnerElement) : base(checkOwnerElement) { }

        [WrapperPropertyAttribute]
        public override string LowerLimit
        {
            get
            {
                return base.LowerLimit;
            }
            set
            {
                base.LowerLimit = value;
            }
        }

        [WrapperPropertyAttribute]
        public override string UpperLimit
        {
            get
            {
                return base.UpperLimit;
            }
            set
            {
                base.UpperLimit = value;
            }
        }


        [WrapperPropertyAttribute]
        public string TextValue
        {

            get
            {
                if (hasInvalidShortLabel && ErrorList.ContainsKey("TextValue"))
                {
                    return tempShortLabel;
                }

                // Empty string rather than null when there is no element or no CompuConst, unlike
                // ConstV, which yields null.
                if ((Element == null) || (Element.CompuConst.Value == null))
                {
                    return string.Empty;
                }

                return Element.CompuConst.Value.Vt.Value;
            }

            set
            {
                // As with ConstV, the CompuConst is created on first write so the Vt text has
                // somewhere to go.
                if (Element.CompuConst.Value == null)
                {
                    Element.CompuConst.SetNew(true);
                }

                var result = Element.CompuConst.Value.Vt.TrySet(value);
                if (result == true)
                {
                    tempShortLabel = string.Empty;
                    hasInvalidShortLabel = false;
                    base.DeleteError("TextValue");
                }
                else
                {
                    tempShortLabel = value;
                    hasInvalidShortLabel = true;
                    base.AddError("TextValue", result.MessageText);
                }
                OnPropertyChanged(Element, new System.ComponentModel.PropertyChangedEventArgs("TextValue"));
            }
        }


        [WrapperPropertyAttribute]
        public string Symbol
        {

            get
            {
                if (hasInvalidSymbol && ErrorList.ContainsKey("Symbol"))
                {
                    return tempSymbol;
                }

                if ((Element == null) || (Element.Symbol.Value == null))
                {
                    return string.Empty;
                }

                return Element.Symbol.Value;
            }

            set
            {
                // Symbol lives on the element itself, so no CompuConst is created; validation is
                // left to TrySetSymbol.
                var result = Element.TrySetSymbol(value);
                if (result == true)
                {
                    tempSymbol = string.Empty;
                    hasInvalidSymbol = false;
                    base.DeleteError("Symbol");
                }
                else
                {
                    tempSymbol = value;
                    hasInvalidSymbol = true;
                    base.AddError("Symbol", result.MessageText);
                }
                OnPropertyChanged(Element, new System.ComponentModel.PropertyChangedEventArgs("Symbol"));
            }
        }

        [WrapperPropertyAttribute]
        public override string Desc
        {
            get
            {
                return base.Desc;
            }
            set
            {
                base.Desc = value;
            }
        }
    }
}
