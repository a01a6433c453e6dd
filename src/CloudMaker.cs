/*
 * Fills a UI rect with clouds. Four are placed at random inside the rect. The spawn area then
 * moves to a strip 400 to 500 units past the rect's right edge, where one cloud spawns at once and
 * another every 5 seconds. Each cloud is one of two prefabs, chosen with even odds.
 */
using UnityEngine;

public class CloudMaker : MonoBehaviour {

	public GameObject Cloud;
	public GameObject Cloud1;
	private Vector2 spawnPointMin;
	private Vector2 spawnPointMax;

	void Start () {

		RectTransform rectTransform = GetComponent<RectTransform>();

		spawnPointMin = new Vector2( rectTransform.rect.x, rectTransform.rect.y);
		spawnPointMax = new Vector2( rectTransform.rect.x + rectTransform.rect.width, rectTransform.rect.y + rectTransform.rect.height);

		SpawnCloud();
		SpawnCloud();
		SpawnCloud();
		SpawnCloud();

		spawnPointMin = new Vector2( rectTransform.rect.x + rectTransform.rect.width + 400, rectTransform.rect.y);
		spawnPointMax = new Vector2( rectTransform.rect.x + rectTransform.rect.width + 500, rectTransform.rect.y + rectTransform.rect.height);

		StartSpawningCloudsOffscreen();
	}

	void SpawnCloud()
	{

		float _x = Random.Range(spawnPointMin.x, spawnPointMax.x);
		float _y = Random.Range(spawnPointMin.y, spawnPointMax.y);

		// Applies in both phases, so every spawn position is 176 units left of the random pick.
		_x -= 176;

		GameObject cloudClone;
		if( Random.value >= 0.5 )
		{
			cloudClone = Instantiate(Cloud, new Vector3(_x,_y,0), Quaternion.identity);
		}
		else
		{
			cloudClone = Instantiate(Cloud1, new Vector3(_x,_y,0), Quaternion.identity);
		}
		
		// Passing false keeps _x and _y as local coordinates within this rect.
		cloudClone.transform.SetParent(transform, false);
	}

	void StartSpawningCloudsOffscreen()
	{
		InvokeRepeating("SpawnCloud",0,5f);
	}
	
}
