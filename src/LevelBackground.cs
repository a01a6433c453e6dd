/*
 * At start, places the four wall objects half a unit outside the visible screen edges.
 */
using UnityEngine;

public class LevelBackground : MonoBehaviour {

    public GameObject TopWall;
    public GameObject BottomWall;
    public GameObject LeftWall;
    public GameObject RightWall;
    // Use this for initialization
    void Start () {

        // Converts the top-right screen corner, at depth 10, to world space. Negating it gives the
        // opposite edges when the view is centred on the world origin.
        Vector3 worldPos = Camera.main.ScreenToWorldPoint (new Vector3(Screen.width, Screen.height, 10));

        float wallPadding = 0.5f;

        TopWall.transform.position = new Vector3 (0, worldPos.y+wallPadding, 0);
        BottomWall.transform.position = new Vector3 (0, -worldPos.y-wallPadding, 0);
        RightWall.transform.position = new Vector3 (worldPos.x+wallPadding, 0, 0);
        LeftWall.transform.position = new Vector3 (-worldPos.x-wallPadding, 0, 0);

    }
}
