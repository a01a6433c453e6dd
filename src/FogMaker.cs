/*
 * Fills this RectTransform's area with fog. It spawns one of two fog prefabs at a random local
 * position, once in Start and then every 0.2 seconds. Start computes the spawn bounds from the
 * rect's size, and Spawn reads them.
 */
using UnityEngine;

public class FogMaker : MonoBehaviour {
    public GameObject Fog;

    public GameObject Fog1;

    private Vector2 spawnPointMin;

    private Vector2 spawnPointMax;

    private void Start() {
        RectTransform rectTransform = GetComponent<RectTransform>();
        // The bounds are centred on the pivot, so a 400x200 rect gives x in [-200, 200] and y in
        // [-100, 100].
        float halfWidth = rectTransform.rect.width / 2f;
        float halfHeight = rectTransform.rect.height / 2f;

        this.spawnPointMin = new Vector2(-halfWidth, -halfHeight);
        this.spawnPointMax = new Vector2(halfWidth, halfHeight);
        // InvokeRepeating with a zero delay also calls Spawn at once, so two fogs appear at
        // startup.
        Spawn();
        StartSpawningFog();
    }

    private void Spawn() {
        float x = Random.Range(this.spawnPointMin.x, this.spawnPointMax.x);
        float y = Random.Range(this.spawnPointMin.y, this.spawnPointMax.y);
        GameObject fog;

        // Random.value lies in [0, 1], so each prefab is chosen about half the time.
        if (Random.value >= 0.5) {
            fog = Instantiate(Fog, new Vector3(x, y, 0f), Quaternion.identity);
        }
        else {
            fog = Instantiate(Fog1, new Vector3(x, y, 0f), Quaternion.identity);
        }
        // Passing false keeps the spawn coordinates as local positions inside this transform, not
        // world positions.
        fog.transform.SetParent(transform, false);
    }

    private void StartSpawningFog() {
        InvokeRepeating("Spawn", 0f, 0.2f);
    }
}
