// Stand-in for the host application's domain model helpers: not part of this project.
using System;

namespace torneTec.SystemDesk.DomainModel.SoftwareSystemHelper
{
    /// <summary>What the host knows of software base types.</summary>
    public static class SwBaseTypeInfo
    {
        public static readonly string[] ValidEncodings = { "NONE", "1C", "2C", "BCD-P", "BCD-UP", "DSP-FRACTIONAL", "SM", "IEEE754", "ISO-8859-1", "ISO-8859-2", "WINDOWS-1252", "UTF-8", "UTF-16", "UCS-2", "BOOLEAN", "VOID" };
    }
}

namespace torneTec.SystemDesk.DomainModel.Exceptions
{
    /// <summary>Thrown when the user cancels a model change he was asked to confirm.</summary>
    public class UserCanceledOperationException : Exception
    {
    }
}
