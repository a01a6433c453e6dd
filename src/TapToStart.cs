/*
 * Offers two ways to clear this object away: destroy it or only deactivate it.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;

public class TapToStart : MonoBehaviour {

    public void Destory()
    {
        Destroy(gameObject);
    }

    public void Deactivate()
    {
        gameObject.SetActive(false);
    }
}
