/*
 * Pairs a string path with a Unity object reference.
 */
using System;
using UnityEngine;

namespace Selrolor.Zombicide.AssetBundles
{
    /// <summary>
    /// [Serializable] lets Unity store this struct in serialized fields.
    /// </summary>
    [Serializable]
    public struct AssetEntry
    {
        public string Path;
        public UnityEngine.Object Asset;
    }
}
