/*
 * Spawns one random prefab from theCats at this position, under this object's parent. An empty
 * array throws, because the integer Random.Range excludes Length.
 */
using UnityEngine;

public class Cats : MonoBehaviour {

	public GameObject[] theCats;

	void Start () {
		int index = Random.Range( 0, theCats.Length );

		GameObject chosenCat = theCats[index];

		GameObject newCat = Instantiate(chosenCat, transform.position, Quaternion.identity);

		newCat.transform.SetParent(transform.parent);
	}
	
}
