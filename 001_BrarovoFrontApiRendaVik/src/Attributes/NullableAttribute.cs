/*
 * Attribute that stores one name string, readable only within this assembly.
 */
using System;

namespace Brarovo.Front.Api.RendaVik.Attributes
{
    internal class NullableAttribute : Attribute
    {
        public NullableAttribute(string name)
        {
            Name = name;
        }
        internal string Name { get; private set; }
    }
}
