/*
 * XmlSerializer target for a Levels document. It holds one Developer element carrying StartLevel,
 * and repeated Level elements with a levelNumber and Item, Point and BackgroundObject children.
 * Every value, including coordinates and rotations, stays a string for callers to parse.
 */
using System.Xml.Serialization;

[XmlRootAttribute("Levels")]
public class DeserializedLevels
{
 	[XmlElementAttribute("Developer")]
	public Developer developer;
	
	/// <summary>
	/// Because XmlElement is on an array, each repeated Level element becomes one entry directly,
	/// with no container element wrapping them.
	/// </summary>
	[XmlElementAttribute("Level")]
	public Level[] levels;
		
	public class Developer
	{
		[XmlAttributeAttribute("StartLevel")]
		public string startLevel;
	}
	
	public class Level
	{
		[XmlElementAttribute("Item")]
		public Item[] items;
		
		[XmlElementAttribute("Point")]
		public Point[] points;

		[XmlElementAttribute("BackgroundObject")]
		public BackgroundObject[] backgroundObjects;

		[XmlAttributeAttribute("levelNumber")]
		public string levelNumber;
	}
		
	public class Item
	{
		[XmlAttributeAttribute("prefab")]
		public string prefab;
		
		[XmlAttributeAttribute("x")]
		public string x;
		
		[XmlAttributeAttribute("y")]
		public string y;
		
		[XmlAttributeAttribute("rot")]
		public string rot;
	}

	/// <summary>
	/// Has the same attributes as Item but is read from separately named elements, so the two lists
	/// stay apart.
	/// </summary>
	public class BackgroundObject
	{
		[XmlAttributeAttribute("prefab")]
		public string prefab;
		
		[XmlAttributeAttribute("x")]
		public string x;
		
		[XmlAttributeAttribute("y")]
		public string y;
		
		[XmlAttributeAttribute("rot")]
		public string rot;
	}
	
	/// <summary>
	/// Holds only an x and a y, with no prefab or rotation.
	/// </summary>
	public class Point
	{
		[XmlAttributeAttribute("x")]
		public string x;
		
		[XmlAttributeAttribute("y")]
		public string y;
	}
	
}
