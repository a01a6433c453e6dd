/*
 * Moves the saw blade back and forth between the min and max markers at constant speed, taking
 * time seconds per direction.
 */
using UnityEngine;

public class TrackSaw : MonoBehaviour {

    public GameObject SawBlade;
    public GameObject minSpot;
    public GameObject maxSpot;

    public float time = 1.4f;
    
    void Start()
    {
        // Snapping to minSpot first makes every loop start from the same end.
        SawBlade.transform.position = minSpot.transform.position;
        iTween.MoveTo(SawBlade, iTween.Hash("position", maxSpot.transform.position, "time", time, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear));
    }
}
