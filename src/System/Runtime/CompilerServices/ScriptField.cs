using System;

namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Indicates that a property should be translated as a plain field.
    /// </summary>
    public class ScriptField : Attribute
    {
    }
}
