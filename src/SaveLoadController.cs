/*
 * Keeps level progress as a static list of Level records and stores it as XML under
 * persistentDataPath. Load replaces the list from the file when the file exists, and Save
 * overwrites the file with the list. Reset, Update and UnlockLevels each rebuild or change the
 * list and then save it; Update and UnlockLevels load the stored copy first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

public static class SaveLoadController
{
	/// <summary>
	/// Part of the file name: 1.0f formats as "1", giving "Yarn1.gd".
	/// </summary>
	private static float Version = 1.0f;
	public static List<Level> savedLevels = new List<Level>();
	public static int NumberOfLevels = 40;

	public static void Save () 
	{
		XmlSerializer serializer = new XmlSerializer(typeof(List<Level>));
		// File.Create truncates any existing file, so each save rewrites the whole list.
		FileStream file = File.Create(Application.persistentDataPath + "/Yarn" + Version + ".gd");
		serializer.Serialize(file, savedLevels);
		file.Close();
	}

	public static void Load() 
	{
		Debug.Log("Loading");
		// When there is no file, savedLevels keeps whatever it already holds.
		if(File.Exists(Application.persistentDataPath + "/Yarn" + Version + ".gd"))
		{
			XmlSerializer serializer = new XmlSerializer(typeof(List<Level>));
			FileStream file = File.Open(Application.persistentDataPath + "/Yarn" + Version + ".gd", FileMode.Open);

			try
			{
				XmlReader reader = XmlReader.Create(file);
				savedLevels = (List<Level>)serializer.Deserialize(reader);
			}
			catch (InvalidOperationException)
			{
				Debug.Log("Saved levels could not be read");
			}
			catch (XmlException)
			{
				Debug.Log("Saved levels could not be read");
			}

			file.Close();

			Debug.Log("Loaded Levels: " + savedLevels.Count);
		}
	}

	public static void Reset()
	{
		Debug.Log("RESET");

		// New levels are numbered 0 to 39, matching their positions in the list.
		List<Level> newList = new List<Level>();

		for(int i=0;i<NumberOfLevels;i++)
		{
			Level newLevel = new Level();
			newLevel.levelNumber = i;

			newList.Add(newLevel);
		}
		
		savedLevels = newList;
		
		Save ();
	}

	public static void Update()
	{
		Debug.Log("Update");
		
		Load ();
		
		// newList is the same list object, so new levels are appended in place.
		List<Level> newList = savedLevels;
		
		// Pads a shorter saved list up to NumberOfLevels: 30 saved levels gain new levels 30–39.
		// Longer lists are left as they are.
		for(int i = savedLevels.Count; i < NumberOfLevels; i++)
		{
			Level newLevel = new Level();
			newLevel.levelNumber = i;
			
			newList.Add(newLevel);
		}
		
		savedLevels = newList;
		
		Save ();
	}

	public static void UnlockLevels()
	{
		Debug.Log("UNLOCKING LEVELS");
		
		Load ();

		
		// Clears the lock flag on every saved level, then writes the list back.
		foreach(Level currentLevel in savedLevels)
		{
			currentLevel.isLocked = false;
		}
		
		Save ();	
	}
}
