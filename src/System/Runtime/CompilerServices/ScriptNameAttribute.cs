using System;

namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Gives the name a member or type takes when translated.
    /// </summary>
    public class ScriptNameAttribute : Attribute
    {
        public ScriptNameAttribute()
        {
        }

        public ScriptNameAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public bool PreserveCase { get; set; }

        public bool PreserveName { get; set; }
    }
}
