using System;

namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Indicates that a type is provided by the script environment and should not be translated.
    /// </summary>
    public class ScriptImport : Attribute
    {
    }
}
