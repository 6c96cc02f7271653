using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Scene transition: after delay, half of time passes before onHalfComplete and the other half
/// before onComplete; either may be null.
/// </summary>
public class Transition : MonoBehaviour
{
    public void ContinueLoad(Action onHalfComplete, float delay, float time, Action onComplete)
    {
        StartCoroutine(Load(onHalfComplete, delay, time, onComplete));
    }

    IEnumerator Load(Action onHalfComplete, float delay, float time, Action onComplete)
    {
        yield return new WaitForSeconds(delay + time / 2);
        if (onHalfComplete != null)
            onHalfComplete();
        yield return new WaitForSeconds(time / 2);
        if (onComplete != null)
            onComplete();
    }
}
