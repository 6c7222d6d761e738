using System;

namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Indicates how the members of an enum are translated.
    /// </summary>
    public class ScriptConstants : Attribute
    {
        /// <summary>
        /// Translates the members as their names rather than their numeric values.
        /// </summary>
        public bool UseNames { get; set; }
    }
}
