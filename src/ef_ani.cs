/*
 * Returns the assigned destroy_target transform to the Pooly pool when ani_destory is called.
 */
using UnityEngine;

public class ef_ani : MonoBehaviour
{
    public Transform destroy_target;

    public void ani_destory()
    {
        Ez.Pooly.Pooly.Despawn(destroy_target);
    }

}
