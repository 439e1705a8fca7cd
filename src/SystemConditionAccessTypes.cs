/*
 * Gives fixed display labels for system condition accesses. One overload picks a label by testing
 * which value variation point interface the argument implements. The other overload returns the
 * condition access label for formula conditions.
 */
using System;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.VariantHandling;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.
  Autosar403.SWComponentTemplate.IB.SystemConditions {
  static class SystemConditionAccessTypes {
    internal const string ConditionAccess = "Condition Access";
    
    internal const string BooleanValueAccess = "Value Access (Boolean)";
    
    internal const string FloatValueAccess = "Value Access (Float)";
    
    internal const string IntegerValueAccess = "Value Access (Integer)";
    
    internal const string LimitValueAccess = "Value Access (Limit)";
    
    internal const string NumericalValueAccess = "Value Access (Numerical)";
    
    internal const string PositiveIntegerValueAccess = "Value Access (Positive Integer)";
    
    internal const string UnlimitedIntegerValueAccess = "Value Access (Unlimited Integer)";
    
    /// <summary>
    /// Interfaces are tested in a fixed order and the first match wins, so an object implementing
    /// several of them gets the earliest label listed. A null argument, or a type matching none of
    /// the seven interfaces, falls through to an empty string.
    /// </summary>
    internal static string GetDisplayName(IAttributeValueVariationPoint 
                                            variationPoint) {
      if (variationPoint != null) {
        if (variationPoint is IBooleanValueVariationPoint) {
          return BooleanValueAccess;
        }
        else if (variationPoint is IFloatValueVariationPoint) {
          return FloatValueAccess;
        }
        else if (variationPoint is IIntegerValueVariationPoint) {
          return IntegerValueAccess;
        }
        else if (variationPoint is ILimitValueVariationPoint) {
          return LimitValueAccess;
        }
        else if (variationPoint is INumericalValueVariationPoint) {
          return NumericalValueAccess;
        }
        else if (variationPoint is IPositiveIntegerValueVariationPoint) {
          return PositiveIntegerValueAccess;
        }
        else if (variationPoint is IUnlimitedIntegerValueVariationPoint) {
          return UnlimitedIntegerValueAccess;
        }
      }
      return string.Empty;
    }
    
    /// <summary>
    /// The argument is never inspected, so every call, including one with null, yields the same
    /// condition access label.
    /// </summary>
    internal static string GetDisplayName(IConditionByFormula conditionAccess) {
      return SystemConditionAccessTypes.ConditionAccess;
    }
  }
}
