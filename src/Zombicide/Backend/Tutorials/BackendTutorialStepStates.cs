/*
 * Flag states of a tutorial step. Finished includes Started, and Skipped includes Finished.
 */
using Selrolor.Zombicide.Backend.Generic;
using System;

namespace Selrolor.Zombicide.Backend.Tutorials
{
    [Flags]
    public enum BackendTutorialStepStates
    {
        Undefined = 0,
        Started = 1,
        Finished = 2 | Started,
        Skipped = 4 | Finished,
    }
}
