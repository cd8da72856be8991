/*
 * Animator state behaviour with no overrides; it adds nothing to its state.
 */
using UnityEngine;

public class PlayerPlaceMineSB : StateMachineBehaviour {
}
