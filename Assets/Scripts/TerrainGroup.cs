/*
 * Copies GroupID onto every active Terrain on this object and its children, or destroys the game
 * objects that hold those terrains.
 */
using System;
using UnityEngine;

[Serializable]
public partial class TerrainGroup : MonoBehaviour
{
    public TerrainGroup()
    {
        GroupID = 0;
    }

    public void UpdateChildTerrains()
    {
        Terrain[] terrains = GetComponentsInChildren<Terrain>();
        foreach (Terrain t in terrains)
        {
            t.groupingID = GroupID;
        }
    }

    public void DestroyChildTerrains()
    {
        Terrain[] terrains = GetComponentsInChildren<Terrain>();
        foreach (Terrain t in terrains)
        {
            // DestroyImmediate removes each object at once, not at the end of the frame.
            DestroyImmediate(t.gameObject);
        }
    }
}
