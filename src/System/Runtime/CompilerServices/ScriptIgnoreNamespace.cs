using System;

namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Indicates that the namespace of a type should be left out of its translated name.
    /// </summary>
    public class ScriptIgnoreNamespace : Attribute
    {
    }
}
