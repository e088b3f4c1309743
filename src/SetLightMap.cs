/*
 * Replaces the scene's lightmaps with a single entry whose far lightmap is a chosen texture. Awake
 * stores the component in the static _instance and applies _lightmap at once; setLightmap applies
 * the current _lightmap again, for example after it has been changed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SetLightMap : MonoBehaviour {

	public List<Texture2D> list_lightmap;
	public int lightMapIdx = 0;
	public Texture2D _lightmap;
	public static SetLightMap _instance;
	// Use this for initialization
	void Awake () {
		_instance = this;
		SetCurLightMap (_lightmap);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void setLightmap(){
		SetCurLightMap (_lightmap);
	}

	/// <summary>
	/// Picks the texture by its position in list_lightmap; a null or empty list, or an index at or
	/// past Count, leaves the lightmaps unchanged.
	/// </summary>
	void SetCurLightMap(int _idx)
	{
		if (list_lightmap == null || list_lightmap.Count <= 0 || _idx >= list_lightmap.Count) {
			return;
		}

		// Assigning a one-element array drops any other lightmaps the scene had.
		LightmapData[] mapDatase = new LightmapData[1];
		for (int i = 0, imax = mapDatase.Length; i < imax; ++i)
		{
			LightmapData _data = new LightmapData();
			_data.lightmapFar = list_lightmap[_idx];
			mapDatase[i] = _data;
		}

		UnityEngine.LightmapSettings.lightmaps  = mapDatase;
	}

	void SetCurLightMap(Texture2D map)
	{
		// A null texture leaves the current lightmaps in place.
		if (map == null) {
			return;
		}

		LightmapData[] mapDatase = new LightmapData[1];
		for (int i = 0, imax = mapDatase.Length; i < imax; ++i)
		{
			LightmapData _data = new LightmapData();
			_data.lightmapFar = map;
			mapDatase[i] = _data;
		}

		UnityEngine.LightmapSettings.lightmaps  = mapDatase;
	}
}
