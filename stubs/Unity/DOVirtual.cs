// Stand-in for DOTween's DOVirtual: calls back after the delay on the stand-in's frame loop.
namespace DG.Tweening
{
    using System;
    using System.Collections;
    using UnityEngine;

    public static class DOVirtual
    {
        public static void DelayedCall(float delay, Action callback, bool ignoreTimeScale = true)
        {
            Engine.StartCoroutine(Wait(delay, callback));
        }

        static IEnumerator Wait(float delay, Action callback)
        {
            yield return new WaitForSeconds(delay);
            callback();
        }
    }
}
