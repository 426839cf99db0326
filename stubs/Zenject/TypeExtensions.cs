// Replacement for Zenject's ModestTree utilities: the type helper the game calls.
using System;

namespace ModestTree
{
    public static class TypeExtensions
    {
        // as written in code, generic arguments included
        public static string Name(this Type type)
        {
            return Zenject.ZenUtil.TypeName(type);
        }
    }
}
