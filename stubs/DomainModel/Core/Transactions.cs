// Stand-in for the host application's undo transactions (torneTec.SystemDesk.Core): not part of this project.
using System;

namespace torneTec.SystemDesk.Core
{
    /// <summary>Groups model changes into one undoable user action; this stand-in has no undo stack.</summary>
    public static partial class UserTransactionManager
    {
        public static IDisposable CreateTransaction(string id, string displayText)
        {
            return new Transaction();
        }

        private sealed class Transaction : IDisposable
        {
            public void Dispose()
            {
            }
        }
    }
}
