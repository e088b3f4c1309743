/*
 * Replaces the scene's lightmaps with a single entry whose far map is loaded from Resources; this
 * also runs in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LightingMappingAdd : MonoBehaviour {
	void Awake()
	{
		LightmapData[] LightmapDataList = new LightmapData[1];
		LightmapDataList[0] = new LightmapData();
		LightmapDataList[0].lightmapFar = Resources.Load("LightmapFar-0") as Texture2D; 
		LightmapSettings.lightmaps = LightmapDataList;
	}
}
