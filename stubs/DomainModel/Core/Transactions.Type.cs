// Stand-in for the host application's undo transactions (torneTec.SystemDesk.Core): not part of this project.
using System;

namespace torneTec.SystemDesk.Core
{
    /// <summary>How a user action is undone.</summary>
    public enum UserTransactionType
    {
        UndoSteps,
    }

    public static partial class UserTransactionManager
    {
        public static IDisposable CreateTransaction(string id, string displayText, UserTransactionType type)
        {
            return CreateTransaction(id, displayText);
        }
    }
}
