/*
 * Builds one level's scene from the level data that XmlIO loads under the name Levels.
 * GenerateItems removes any earlier Yarn-Level, Mask-Points and Background-Objects containers and
 * creates new ones. It resolves each item and background prefab from Resources/Prefabs/, caching
 * each by name, converts the text coordinates to floats, and collects the entries into lists. It
 * then instantiates the entries under their containers, places a MaskPoint prefab at each outline
 * point, and finally calls the MaskGenerator.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;

/// <summary>
/// Level builder.
/// </summary>
[ExecuteInEditMode] public class LevelBuilder : MonoBehaviour {


	private DeserializedLevels deserializedLevels;					// Levels read from file

	private Dictionary<string, GameObject> prefabPool;				// Pool of already loaded prefabs

	private List<LevelObject.ItemStruct> sceneItemsList;			// Holds list of items to be instantiated for the level
	private List<LevelObject.PointStruct> scenePointsList;
    private List<LevelObject.BackgroundObjectStruct> backgroundObjectsList;

    private string prefabsFolder;									// Resources folders should follow unity path : Resources/Prefabs folder/Prefab Name
																	// i.e. "Prefabs/" to let it read from Asset/Resources/Prefabs/ folder.

	public const string xmlItemsGOName = "Yarn-Level";				// Game object name. Will create a game object to attach items instantiated to it
    public const string maskPointsGOName = "Mask-Points";
    public const string backgroundObjectsGOName = "Background-Objects";
    public const string maskPointPrefabName = "MaskPoint";
    Transform parentOfXmlItems;										// Vars on which holds reference to mentioned gameobjects
    Transform maskPoints;
    Transform parentOfBackgroundObjects;


    public MaskGenerator mg;
    public DigitalRuby.FastLineRenderer.FastLineRenderer LineRenderer;

    /// <summary>
    /// Returns false without touching the scene when the index is past the last level; otherwise it
    /// rebuilds and returns true. Example: with 10 levels, startLevel 10 fails because 9 &lt; 10,
    /// while 9 loads the last level. The pool and lists are recreated on each call, so nothing
    /// carries over between builds.
    /// </summary>
    public bool GenerateItems (int startLevel)
	{
        Debug.Log("Building Level " + startLevel);
        int levelToLoad = startLevel;
		
		deserializedLevels = XmlIO.LoadXml<DeserializedLevels> ("Levels");
        if (deserializedLevels.levels.Length - 1 < startLevel)
        {
            Debug.LogError("Level " + startLevel + " is not available!!");
            return false;
        }
        prefabPool = new Dictionary<string, GameObject>();
		sceneItemsList = new List<LevelObject.ItemStruct>();
		scenePointsList = new List<LevelObject.PointStruct>();
        backgroundObjectsList = new List<LevelObject.BackgroundObjectStruct>();
        prefabsFolder = "Prefabs/";

        // Remove old child objects if any
        GameObject xmlItemsGO = GameObject.Find (xmlItemsGOName);
        // Old containers are destroyed immediately rather than at frame end, so the new containers
        // created with the same names take their place before the level is filled.
        DestroyImmediate(xmlItemsGO);

        GameObject maskPointsGO = GameObject.Find(maskPointsGOName);
        DestroyImmediate(maskPointsGO);

        GameObject backgroundObjectsGO = GameObject.Find(backgroundObjectsGOName);
        DestroyImmediate(backgroundObjectsGO);

        // Create game objects and adjust references
        parentOfXmlItems = new GameObject(xmlItemsGOName).transform;
        maskPoints = new GameObject(maskPointsGOName).transform;
        parentOfBackgroundObjects = new GameObject(backgroundObjectsGOName).transform;
        // The mask-point container gets a MeshPoints component wired to the shared line renderer.
        // Its children are the MaskPoint objects placed further down.
        maskPoints.gameObject.AddComponent<MeshPoints>();
        maskPoints.gameObject.GetComponent<MeshPoints>().LineRenderer = LineRenderer;

        DeserializedLevels.Level levelToRender;
        if (levelToLoad > deserializedLevels.levels.Length - 1)
		{
            levelToRender = deserializedLevels.levels[(deserializedLevels.levels.Length - 1)];
		}
        else
		{
            levelToRender = deserializedLevels.levels[levelToLoad];
		}
			

		if (levelToRender == null){
			Debug.LogError("Level null");
		}

        foreach (DeserializedLevels.Item item in levelToRender.items)
        {
			// Each prefab name is loaded from Resources once per build, and later entries with the
			// same name reuse the pooled prefab.
			if (!prefabPool.ContainsKey(item.prefab))
			{
                GameObject currentPrefab = Resources.Load(prefabsFolder + item.prefab, typeof(GameObject)) as GameObject;
				if (currentPrefab == null){
					Debug.LogError("Prefab \"" + item.prefab + "\" does not exists.");
					// An item whose prefab cannot be loaded is logged and left out, so the rest of
					// the level still builds.
					continue;
				}
				prefabPool.Add(item.prefab, currentPrefab);
			}

			LevelObject.ItemStruct itemToSpawn = new LevelObject.ItemStruct();
			itemToSpawn.prefab = prefabPool[item.prefab];
			// A missing x, y or rot value becomes 0, so an item with no attributes lands at the
			// origin, unrotated.
			itemToSpawn.x = toFloatZeroIfNull (item.x);
			itemToSpawn.y = toFloatZeroIfNull (item.y);
			itemToSpawn.rot = toFloatZeroIfNull (item.rot);

			sceneItemsList.Add(itemToSpawn);
        }

        // Outline points carry only coordinates; they become MaskPoint instances after all items
        // are spawned.
        foreach (DeserializedLevels.Point point in levelToRender.points)
        {
            LevelObject.PointStruct pointToSpawn = new LevelObject.PointStruct();
            pointToSpawn.x = toFloatZeroIfNull(point.x);
            pointToSpawn.y = toFloatZeroIfNull(point.y);
            scenePointsList.Add(pointToSpawn);
        }

        // A level may omit background objects, in which case this list stays empty and nothing is
        // spawned for them.
        if (levelToRender.backgroundObjects != null)
        {
            foreach (DeserializedLevels.BackgroundObject bgObject in levelToRender.backgroundObjects)
            {
                if (!prefabPool.ContainsKey(bgObject.prefab))
                {
                    GameObject currentPrefab = Resources.Load(prefabsFolder + bgObject.prefab, typeof(GameObject)) as GameObject;
                    if (currentPrefab == null)
                    {
                        Debug.LogError("Prefab \"" + bgObject.prefab + "\" does not exists.");
                        continue;
                    }
                    prefabPool.Add(bgObject.prefab, currentPrefab);
                }

                LevelObject.BackgroundObjectStruct bgObjectItem = new LevelObject.BackgroundObjectStruct();
                bgObjectItem.prefab = prefabPool[bgObject.prefab];
                bgObjectItem.x = toFloatZeroIfNull(bgObject.x);
                bgObjectItem.y = toFloatZeroIfNull(bgObject.y);
                bgObjectItem.rot = toFloatZeroIfNull(bgObject.rot);

                backgroundObjectsList.Add(bgObjectItem);
            }
        }

        foreach (LevelObject.ItemStruct sceneItem in sceneItemsList)
        {
            // Unity's bool conversion of the object reference skips any entry whose prefab is null
            // or destroyed.
            if (sceneItem.prefab)
            {
                GameObject itm = Instantiate(sceneItem.prefab);
                setPos2D(itm, new Vector2(sceneItem.x, sceneItem.y));
				setRot2D(itm, sceneItem.rot);
                itm.transform.parent = parentOfXmlItems;
            }
        }


        foreach (LevelObject.BackgroundObjectStruct bgObject in backgroundObjectsList)
        {
            GameObject bgItem = Instantiate(bgObject.prefab);
            setPos2D(bgItem, new Vector2(bgObject.x, bgObject.y));
            setRot2D(bgItem, bgObject.rot);
            bgItem.transform.SetParent(parentOfBackgroundObjects);
        }


        // Loaded once, then instantiated once for every outline point.
        GameObject maskPointPrefab = Resources.Load(prefabsFolder + maskPointPrefabName, typeof(GameObject)) as GameObject;
        foreach (LevelObject.PointStruct scenePoint in scenePointsList)
        {
            GameObject sp = Instantiate(maskPointPrefab);
            setPos2D(sp, new Vector2(scenePoint.x, scenePoint.y));
            sp.transform.SetParent(maskPoints);
        }

        // Called last, once every item, background object and mask point is in place.
        mg.GenerateMask();

        return true;
    }

	/// <summary>
	/// A null value means the attribute was absent and yields 0. A present but non-numeric value
	/// makes float.Parse throw.
	/// </summary>
	private float toFloatZeroIfNull(string value){
		// The XML always uses a decimal point, whatever the device's locale.
		return (value != null) ? float.Parse (value, CultureInfo.InvariantCulture) : 0f;
	}
	private bool toFalseIfNull(bool value){
		return value;
	}
	/// <summary>
	/// Parses the same way, but an absent value yields 1 instead of 0.
	/// </summary>
	private float toFloatOneIfNull(string value){
		return (value != null) ? float.Parse (value, CultureInfo.InvariantCulture) : 1f;
	}
	/// <summary>
	/// Keeps the object's own z, so any depth set on the prefab survives placement.
	/// </summary>
	private void setPos2D(GameObject g, Vector2 pos){
		g.transform.position = new Vector3(pos.x, pos.y, g.transform.position.z);
	}
	/// <summary>
	/// The angle is in degrees about the z axis. It is applied before the object is parented, when
	/// local and world rotation are the same.
	/// </summary>
	private void setRot2D(GameObject g, float rot){
		Quaternion quat = Quaternion.identity;
		quat.eulerAngles = new Vector3 (0, 0, rot);
		g.transform.localRotation = quat;
	}
		
}
