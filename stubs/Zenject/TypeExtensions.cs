// Replacement for Zenject's ModestTree utilities, written for this project: the type helper the game calls.
using System;

namespace ModestTree
{
    public static class TypeExtensions
    {
        /// <summary>The type's name as written in code (generic arguments included)</summary>
        public static string Name(this Type type)
        {
            return Zenject.ZenUtil.TypeName(type);
        }
    }
}
