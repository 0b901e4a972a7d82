/*
 * Forwards each string passed to AnimationTrigger to OnAnimationTrigger subscribers; with none
 * attached the call does nothing.
 */
using System;
using UnityEngine;

namespace PinAway.Animations
{
    public class AnimatorEventDispatcher : MonoBehaviour
    {
        public event Action<string> OnAnimationTrigger;

        public void AnimationTrigger(string triggerName)
        {
            OnAnimationTrigger?.Invoke(triggerName);
        }
    }
}
