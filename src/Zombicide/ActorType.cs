/*
 * Distinguishes the two actor kinds; SURVIVOR is 0 and ZOMBIE is 1 by declaration order.
 */
using Selrolor.Zombicide.Constants;

namespace Selrolor.Zombicide {
    public enum ActorType {
        SURVIVOR,
        ZOMBIE
    };
}
