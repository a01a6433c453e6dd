/*
 * Holds plain data structs for level content: prefab placements with position, rotation and
 * per-axis scale, and bare 2D points without any prefab.
 */
using UnityEngine;

public class LevelObject {

	public struct BackgroundObjectStruct {
		public GameObject prefab;
		public float x;
		public float y;
		public float rot;
		public float scale_x;
		public float scale_y;
	}
	public struct ItemStruct {
		public GameObject prefab;
		public float x;
		public float y;
		public float rot;
		public float scale_x;
		public float scale_y;
	}
	public struct PointStruct {
		public float x;
		public float y;
	}
}
