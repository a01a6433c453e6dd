/*
 * Spawns the background for the current world and destroys this object's first child.
 */
using UnityEngine;

public class WorldBackground : MonoBehaviour {

    public GameObject[] Backgrounds;

	void Awake () {
	    // Integer division gives ten levels per world; for example, level 23 picks index 2.
	    SetCurrentWorldBackground(GameController.Instance.CurrentLevel / 10);
        Destroy(transform.GetChild(0).gameObject);
	}

    void SetCurrentWorldBackground(int worldIndex)
    {
        GameObject prefab = Backgrounds[worldIndex];
        Instantiate(prefab);
    }
}
