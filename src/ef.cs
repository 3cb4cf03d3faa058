/*
 * Returns a pooled effect to Pooly, either through a despawn() call or after destroyTime seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class ef : MonoBehaviour {
    public bool timeDestroy = true;

    public float destroyTime = 1f;


    /// <summary>
    /// Runs on every enable, so each respawn from the pool restarts the timer; with timeDestroy
    /// false the coroutine ends at once.
    /// </summary>
    private void OnEnable()
    {
        StartCoroutine(co_OnEnable());
    }

    IEnumerator co_OnEnable()
    {
        if (!timeDestroy) { yield break; }

        yield return new WaitForSeconds(destroyTime);
        Ez.Pooly.Pooly.Despawn(transform);
    }

    public void despawn()
    {
        Ez.Pooly.Pooly.Despawn(transform);
    }
}
