/*
 * An animator state behaviour that overrides no callbacks, so it adds no logic to its state.
 */
using UnityEngine;

public class GirlWounded : StateMachineBehaviour {
}
