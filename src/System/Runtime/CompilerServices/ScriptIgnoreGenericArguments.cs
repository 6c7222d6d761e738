using System;

namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Indicates that a method that has generic arguments should not be translated.
    /// This attribute should be set on methods that adds extra template code when
    /// some type is generic.
    /// </summary>
    public class ScriptIgnoreGenericArguments : Attribute
    {
    }
}
