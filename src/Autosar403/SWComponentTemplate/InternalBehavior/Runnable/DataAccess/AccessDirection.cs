/*
 * Static lookup tables pair each data-access enum value with a display label and an RTE API
 * tooltip, plus the reverse tables from label back to value. Read and write accesses each have
 * their own enum, and so do the explicit and implicit variants. Each enum has a display table and
 * a string table, exposed through read-only properties that return the static dictionaries
 * themselves. A caller turns a value into a label through the display table and turns a selected
 * label back into a value through the string table. Empty appears in no table.
 */
using torneTec.SystemDesk.GuiFoundation.ViewModels.CellViewModels;
using System.Collections.Generic;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.Runnable.DataAccess
{
    public static class AccessDirection
    {
        #region Types
        /// <summary>
        /// The three categories of access; no table here is keyed by this enum.
        /// </summary>
        public enum AccessType
        {
            ReadAccess,
            WriteAccess,
            LocalAccess
        }

        #region Enumeration
        /// <summary>
        /// Empty is declared first, so it is 0 and default(ReadAccess) is Empty. The later members
        /// combine implicit Read with the by-argument and by-value receive forms.
        /// </summary>
        public enum ReadAccess{
            Empty,
            Read,
            ReceiveByArgument,
            ReadReceiveByArgument,
            ReceiveByValue,
            ReadReceiveByValue,
            ReceiveByArgumentAndValue,
            ReadReceiveByArgumentAndValue
        }
        /// <summary>
        /// Empty is 0, so it is the default; WriteSend combines implicit Write with explicit Send.
        /// </summary>
        public enum WriteAccess{
            Empty,
            Write,
            Send,
            WriteSend
        }

        /// <summary>
        /// Empty is 0 and has no entry in either explicit-access table.
        /// </summary>
        public enum ExplicitAccess
        {
            Empty,
            ExplicitRead,
            ExplicitWrite,
            ExplicitReadWrite
        }

        /// <summary>
        /// Empty is 0 and has no entry in either implicit-access table.
        /// </summary>
        public enum ImplicitAccess
        {
            Empty,
            ImplicitRead,
            ImplicitWrite,
            ImplicitReadWrite
        }
        #endregion
        #endregion
        #region Dictionaries
        #region Getter Dictionaries
        /// <summary>
        /// The property returns the static instance, so changes made through it are seen by every
        /// caller of the class.
        /// </summary>
        public static Dictionary<ReadAccess, ToolTipWrapper> ReadAccessDict
        {
            get { return readAccessDict; }
        }
        public static Dictionary<string, ReadAccess> StringToReadAccessDict
        {
            get { return stringToReadAccessDict; }
        }
        public static Dictionary<WriteAccess, ToolTipWrapper> WriteAccessDict
        {
            get { return writeAccessDict; }
        }

        public static Dictionary<string, WriteAccess> StringToWriteAccessDict
        {
            get { return stringToWriteAccessDict; }
        }

        public static Dictionary<ExplicitAccess, ToolTipWrapper> ExplicitAccessDict
        {
            get { return explicitAccessDict; }
        }

        public static Dictionary<string, ExplicitAccess> StringToExplicitAccessDict
        {
            get { return stringToExplicitAccessDict; }
        }

        public static Dictionary<ImplicitAccess, ToolTipWrapper> ImplicitAccessDict
        {
            get { return implicitAccessDict; }
        }

        public static Dictionary<string, ImplicitAccess> StringToImplicitAccessDict
        {
            get { return stringToImplicitAccessDict; }
        }
        #endregion

        /// <summary>
        /// Holds one entry for each non-Empty member; indexing with Empty or any other absent key
        /// throws KeyNotFoundException, and TryGetValue returns false. The first string of each
        /// wrapper is the label, and the second lists the RTE calls the access uses, one per bullet
        /// line.
        /// </summary>
        private static readonly Dictionary<ReadAccess, ToolTipWrapper> readAccessDict
            = new Dictionary<ReadAccess, ToolTipWrapper>()
        {
            {ReadAccess.Read, new ToolTipWrapper("Read", "Implicit Access. \nRTE API: \n• Rte_IRead")},
            {ReadAccess.ReceiveByArgument, new ToolTipWrapper("Receive by argument", "Explicit Access. \nRTE API: \n• Rte_Read/Rte_Receive")},
            {ReadAccess.ReadReceiveByArgument, new ToolTipWrapper("Read, Receive by argument", "Implicit and explicit Access. \nRTE API: \n• Rte_IRead \n• Rte_Read/Rte_Receive")},
            {ReadAccess.ReceiveByValue, new ToolTipWrapper("Receive by value", "Explicit Access. \nRTE API: \n• Rte_DRead")},
            {ReadAccess.ReadReceiveByValue, new ToolTipWrapper("Read, Receive by value", "Implicit and explicit Access. \nRTE API: \n• Rte_IRead \n• Rte_DRead")},
            {ReadAccess.ReceiveByArgumentAndValue, new ToolTipWrapper("Receive by argument & value","Explicit Access. \nRTE API: \n• Rte_Read/Rte_Receive \n• Rte_DRead")},
            {ReadAccess.ReadReceiveByArgumentAndValue, new ToolTipWrapper("Read, Receive by argument & value", "Implicit and explicit Access. \nRTE API: \n• Rte_IRead \n• Rte_Read/Rte_Receive \n• Rte_DRead")}
        };

        /// <summary>
        /// Reverses readAccessDict by label, so each key must stay the same text as the first
        /// ToolTipWrapper string. Example: "Read, Receive by value" maps to ReadReceiveByValue,
        /// whose wrapper in readAccessDict starts with the same text. The default string comparer
        /// makes matching case-sensitive.
        /// </summary>
        private static readonly Dictionary<string, ReadAccess> stringToReadAccessDict
            = new Dictionary<string, ReadAccess>()
        {
            {"Read", ReadAccess.Read},
            {"Receive by argument", ReadAccess.ReceiveByArgument},
            {"Read, Receive by argument", ReadAccess.ReadReceiveByArgument},
            {"Receive by value", ReadAccess.ReceiveByValue},
            {"Read, Receive by value", ReadAccess.ReadReceiveByValue},
            {"Receive by argument & value", ReadAccess.ReceiveByArgumentAndValue},
            {"Read, Receive by argument & value", ReadAccess.ReadReceiveByArgumentAndValue},
        };
        /// <summary>
        /// Holds one entry for each non-Empty WriteAccess member; the first wrapper string is the
        /// label that stringToWriteAccessDict uses as its key.
        /// </summary>
        private static readonly Dictionary<WriteAccess, ToolTipWrapper> writeAccessDict
            = new Dictionary<WriteAccess, ToolTipWrapper>()
        {
            {WriteAccess.Write, new ToolTipWrapper("Write", "Implicit Access. \nRTE API: \n• Rte_IWrite \n• Rte_IWriteRef")},
            {WriteAccess.Send, new ToolTipWrapper("Send", "Explicit Access. \nRTE API: \n• Rte_Write/Rte_Send")},
            {WriteAccess.WriteSend, new ToolTipWrapper("Write, Send","Implicit and explicit Access. \nRTE API: \n• Rte_IWrite \n• Rte_IWriteRef \n• Rte_Write") }
        };

        /// <summary>
        /// Works as the inverse of writeAccessDict; a label such as "Write, Send" must match the
        /// wrapper text exactly, because the comparison is case-sensitive.
        /// </summary>
        private static readonly Dictionary<string, WriteAccess> stringToWriteAccessDict
            = new Dictionary<string, WriteAccess>()
        {
            {"Write", WriteAccess.Write},
            {"Send", WriteAccess.Send},
            {"Write, Send", WriteAccess.WriteSend},
        };

        /// <summary>
        /// Covers the three non-Empty ExplicitAccess members; the labels here are the keys of
        /// stringToExplicitAccessDict.
        /// </summary>
        private static readonly Dictionary<ExplicitAccess, ToolTipWrapper> explicitAccessDict
            = new Dictionary<ExplicitAccess, ToolTipWrapper>()
        {
            {ExplicitAccess.ExplicitRead, new ToolTipWrapper("Explicit Read", "RTE API: \n• Rte_IrvRead")},
            {ExplicitAccess.ExplicitWrite, new ToolTipWrapper("Explicit Write", "RTE API: \n• Rte_IrvWrite")},
            {ExplicitAccess.ExplicitReadWrite, new ToolTipWrapper("Explicit Read, Write", "RTE API: \n• Rte_IrvRead \n• Rte_IrvWrite")}
        };

        private static readonly Dictionary<string, ExplicitAccess> stringToExplicitAccessDict
            = new Dictionary<string, ExplicitAccess>()
        {
            {"Explicit Read", ExplicitAccess.ExplicitRead},
            {"Explicit Write", ExplicitAccess.ExplicitWrite},
            {"Explicit Read, Write", ExplicitAccess.ExplicitReadWrite}
        };

        /// <summary>
        /// Covers the three non-Empty ImplicitAccess members; the labels here are the keys of
        /// stringToImplicitAccessDict.
        /// </summary>
        private static readonly Dictionary<ImplicitAccess, ToolTipWrapper> implicitAccessDict
            = new Dictionary<ImplicitAccess, ToolTipWrapper>()
        {
            {ImplicitAccess.ImplicitRead, new ToolTipWrapper("Implicit Read", "RTE API: \n• Rte_IrvIRead")},
            {ImplicitAccess.ImplicitWrite, new ToolTipWrapper("Implicit Write", "RTE API: \n• Rte_IrvIWrite")},
            {ImplicitAccess.ImplicitReadWrite, new ToolTipWrapper("Implicit Read, Write", "RTE API: \n• Rte_IrvIRead \n• Rte_IrvIWrite")}
        };

        private static readonly Dictionary<string, ImplicitAccess> stringToImplicitAccessDict
            = new Dictionary<string, ImplicitAccess>()
        {
            {"Implicit Read", ImplicitAccess.ImplicitRead},
            {"Implicit Write", ImplicitAccess.ImplicitWrite},
            {"Implicit Read, Write", ImplicitAccess.ImplicitReadWrite}
        };
        #endregion
    }
}
