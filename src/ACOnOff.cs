/*
 * Switches a wire's force area and its look together: Off disables the AreaEffector2D, sets the
 * child sprite's tint and stops its animator, and On undoes all three.
 */
using UnityEngine;

public class ACOnOff : MonoBehaviour {

	public void Off()
	{
		// toggle ac wire effect
		GetComponent<AreaEffector2D>().enabled = false;

		GetComponentInChildren<tk2dSprite>().color = HexToColor("909090");
		GetComponentInChildren<tk2dSpriteAnimator>().enabled = false;
	}

	public void On()
	{
		// toggle ac wire effect
		GetComponent<AreaEffector2D>().enabled = true;

		GetComponentInChildren<tk2dSprite>().color = HexToColor("FFFFFF");
		GetComponentInChildren<tk2dSpriteAnimator>().enabled = true;
	}

	/// <summary>
	/// Reads the first six characters as red, green and blue hex pairs and always sets alpha to
	/// 255, so "FFFFFF" gives 255, 255, 255.
	/// </summary>
	Color HexToColor(string hex)
	{
	  byte r = byte.Parse(hex.Substring(0,2), System.Globalization.NumberStyles.HexNumber);
	  byte g = byte.Parse(hex.Substring(2,2), System.Globalization.NumberStyles.HexNumber);
	  byte b = byte.Parse(hex.Substring(4,2), System.Globalization.NumberStyles.HexNumber);
	  return new Color32(r,g,b,255);
	}
	
}
