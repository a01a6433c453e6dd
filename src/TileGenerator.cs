/*
 * Fills this object with an 8 by 14 grid of TileButton copies and gives each one its column and
 * row, starting at the top row and filling left to right.
 */
using UnityEngine;
using System.Collections.Generic;

public class TileGenerator : MonoBehaviour {

    public TileButton tileButton;

	// Use this for initialization
	void Start () {
        
        int verticalCells = 8;
        int horizontalCells = 14;

        int vSpot = verticalCells-1;
        int hSpot = 0;
        List<Vector2> availableSpots = new List<Vector2>();
        for(int i = 0; i < verticalCells*horizontalCells; i++)
        {
            Vector2 bSpot = new Vector2(hSpot,vSpot);
            availableSpots.Add(bSpot);
            TileButton t = Instantiate(tileButton);
            t.tilePosition = bSpot;
            t.transform.SetParent(transform);
            
            hSpot++;
            // After every 14 tiles the column resets and the row drops by one; for example, tile
            // 14 gets (0, 6) and the last tile, 111, gets (13, 0).
            if(hSpot%horizontalCells==0 && hSpot!=0)
            {
                hSpot = 0;
                vSpot--;
            }
            
        }
	}
	
	// Update is called once per frame
	void Update () {
	    
	}
}
