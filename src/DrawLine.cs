/*
 * On every OnGUI call, which can run several times a frame, draws a 5-wide cyan line from (-100.5,
 * 0) to (100.5, 0) and logs a message.
 */
using UnityEngine;

public class DrawLine : MonoBehaviour {

	void OnGUI()
	{
		Vector2 start = new Vector2(-100.5f, 0);
		Vector2 end = new Vector2(100.5f, 0);
		
		Drawing.DrawLine(start, end, Color.cyan, 5);

		Debug.Log("Line Drawn");
	}
}
