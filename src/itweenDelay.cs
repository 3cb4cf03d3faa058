/*
 * At Start, moves target under map.instance.box_target, then waits delayTime plus 0.1 seconds
 * before starting the iTween animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class itweenDelay : MonoBehaviour {

    public float delayTime;
    public iTweenAnimation ita;

    public Transform target;
    private IEnumerator Start()
    {
        target.parent = map.instance.box_target;
        yield return new WaitForSeconds(delayTime+0.1f);
        ita.iTweenStart();

    }
}
