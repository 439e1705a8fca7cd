using System.Collections.Generic;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.Runnable.ExclusiveArea
{
    /// <summary>
    /// Class to check usage of exclusive areas in dialogs.
    /// </summary>
    public static class ExclusiveAreaUsage
    {
        /// <summary>
        /// Describes how an exclusive area is used within a certain context.
        /// </summary>
        public enum UsageType
        {
            /// <summary>
            /// The exclusive area is used to enter, but not to stay inside.
            /// </summary>
            CanEnter = 0,

            /// <summary>
            /// The exclusive area is used to enter and stay inside.
            /// </summary>
            RunsInside = 1
        }

        /// <summary>
        /// Dictionary to map a given exclusive area usage enum to a displayable string.
        /// </summary>
        private static readonly Dictionary<UsageType, string> usageDict = new Dictionary<UsageType, string>
        {
            {UsageType.CanEnter, "Can enter"},
            {UsageType.RunsInside, "Runs inside"}
        };

        /// <summary>
        /// Gets the usage dictionary.
        /// </summary>
        /// <value>The usage dictionary.</value>
        public static Dictionary<UsageType, string> UsageDict
        {
            // The same instance is always returned, so callers that change it change the mapping
            // for every user.
            get { return usageDict; }
        }

        /// <summary>
        /// Dictionary for mapping strings back to the usage.
        /// </summary>
        private static Dictionary<string, UsageType> stringToUsageDict;

        /// <summary>
        /// Gets a dictionary for mapping strings back to the usage.
        /// </summary>
        /// <value>The string to usage dict.</value>
        public static Dictionary<string, UsageType> StringToUsageDict
        {
            get
            {
                // The reverse map is built on first use from UsageDict, so display strings must
                // stay unique or Add throws.
                if (stringToUsageDict == null)
                {
                    stringToUsageDict = new Dictionary<string, UsageType>();

                    foreach (KeyValuePair<UsageType, string> pair in UsageDict)
                    {
                        // Example: "Runs inside" maps back to RunsInside.
                        stringToUsageDict.Add(pair.Value, pair.Key);
                    }
                }

                return stringToUsageDict;
            }
        }
    }

}
