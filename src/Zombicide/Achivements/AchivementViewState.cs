/*
 * Holds the values shown for an achievement: text plus a progress count against a requirement.
 */
using Selrolor.Zombicide.Backend.Achivements;
using System;
using UnityEngine;

namespace Selrolor.Zombicide.Achivements
{
    public struct AchivementViewState
    {
        public string Description;
        public string Name;
        /// <summary>
        /// Progress and Requirement are plain ints with no enforced relation between them.
        /// </summary>
        public int Progress;
        public int Requirement;
    }
}
