using System.Collections.Generic;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Runnable
{
   /// <summary>
   /// Grid row wrapper for a runnable argument. It keeps an invalid symbol edit visible instead of
   /// losing it.
   /// </summary>
   public class ArgumentWrapper : ElementWrapperBase<IRunnableEntityArgument>
   {
      #region Attributes

      private string tempSymbol;
      private bool   hasInvalidSymbol;
      
      #endregion
      
      #region Properties

      /// <summary>
      /// Property for information about the assignment <see cref="IAutosarDataType"/> - <see cref="IARObject"/>
      /// needed for signature informations.
      /// </summary>
      public KeyValuePair<IAutosarDataType, IARObject> ArgumentInformation { get; set; }

      /// <summary>
      /// This attribute represents a string wrapper property for the symbol attribute of the <see cref="IRunnableEntityArgument"/>.
      /// </summary>
      [WrapperProperty]
      public string Symbol
      {
         get
         {
            // While the last edit was rejected, the grid shows the user's text rather than the
            // stored model value, so the input can be corrected.
            if (this.hasInvalidSymbol)
            {
               return this.tempSymbol;
            }
            if (this.Element.Symbol.Value != null)
            {
               return this.Element.Symbol.Value;
            }
            // A missing symbol shows as an empty cell instead of null.
            return string.Empty;
         }
         set
         {
            ElementCheckResult result = this.Element.Symbol.TrySet(value);

            // A successful set clears the pending text and the error; a failed one keeps the model
            // value unchanged and stores the rejected text.
            if (result)
            {
               this.tempSymbol         = string.Empty;
               this.hasInvalidSymbol   = false;
               this.DeleteError("Symbol");
            }
            else
            {
               this.tempSymbol         = value;
               this.hasInvalidSymbol   = true;
               this.AddError("Symbol", result.MessageText);
            }
            // Raised in both branches so the cell re-reads the getter and switches between the
            // stored and the pending text.
            this.OnPropertyChanged("Symbol");
         }
      }

      /// <summary>
      /// This attribute represents a string wrapper property for the data type of the <see cref="IRunnableEntityArgument"/>.
      /// </summary>
      [WrapperProperty]
      public string DataType
      {
         get
         {
            // "?" means the signature pairing is incomplete, for example when either the data type
            // or the prototype is missing.
            return this.ArgumentInformation.Key != null && this.ArgumentInformation.Value != null
                ? this.ArgumentInformation.Key.ShortName.Value
                : "?";
         }
      }

      /// <summary>
      /// This attribute represents a string wrapper property for the argument name of the <see cref="IRunnableEntityArgument"/>.
      /// </summary>
      [WrapperProperty]
      public string ArgumentName
      {
         get
         {
            if (this.ArgumentInformation.Value != null)
            {
               // An empty name means the prototype exists but is not an argument data prototype;
               // "?" means there is no prototype at all.
               if (this.ArgumentInformation.Value is IArgumentDataPrototype variable)
               {
                  return variable.ShortName.Value;
               }
               return string.Empty;
            }
            return "?";
         }
      }

      #endregion
   }
}
