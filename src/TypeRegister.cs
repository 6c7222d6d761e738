using System;
using System.Collections.Generic;

namespace Ace
{
    /// <summary>
    /// Maps aliases to the types registered under them.
    /// </summary>
    public class TypeRegister : ITypeRegister
    {
        private readonly Dictionary<string, Type> _aliases = new Dictionary<string, Type>();

        /// <summary>
        /// Registers the type under the alias; throws ArgumentException when the alias is already
        /// registered.
        /// </summary>
        public void RegisterAlias(string alias, Type type)
        {
            _aliases.Add(alias, type);
        }

        /// <summary>
        /// Gives the type registered under the alias, or null when there is none.
        /// </summary>
        public Type ResolveAlias(string alias)
        {
            _aliases.TryGetValue(alias, out var type);
            return type;
        }
    }
}
