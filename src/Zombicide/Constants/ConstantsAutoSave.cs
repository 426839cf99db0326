/*
 * Storage names and key strings for the auto-save record, which holds data, an md5 entry and a
 * format version, here 1.0.
 */
using System;
using UnityEngine;

namespace Selrolor.Zombicide.Constants
{
    public static class ConstantsAutoSave
    {
        public const string STORAGE_FILE = "AutoSave";

        public const string STORAGE_NESTED_STORAGE_KEY = "autosave";

        public const string KEY_FOR_DATA = "data";
        public const string KEY_FOR_MD5 = "md5";
        public const string KEY_FOR_VERSION = "version";

        public static readonly Version FORMAT_VERSION = new Version("1.0");
    }
}
