/*
 * Declares an empty Animator state behaviour with no callbacks.
 */
using UnityEngine;

public class MyAnimationState:StateMachineBehaviour
{
}
