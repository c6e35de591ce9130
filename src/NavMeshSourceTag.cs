/*
 * Keeps static lists of every enabled MeshFilter and Terrain that carries this component, and
 * turns them into NavMesh build sources on demand. OnEnable and OnDisable add and remove entries,
 * and Collect rebuilds the caller's list from them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.AI;

/// <summary>
/// A negative order runs this script's OnEnable ahead of default-order scripts, so the lists are
/// filled early.
/// </summary>
[DefaultExecutionOrder(-200)]
public class NavMeshSourceTag : MonoBehaviour
{


    /// <summary>
    /// Static, so these lists are shared by all instances rather than held per object.
    /// </summary>
    public static List<MeshFilter> m_Meshes = new List<MeshFilter>();

    public static List<Terrain> m_Terrains = new List<Terrain>();

    void OnEnable()
    {
        var mf = GetComponent<MeshFilter>();
        if (mf != null)
        {
            m_Meshes.Add(mf);
        }
        var t = GetComponent<Terrain>();
        if (t != null)
        {
            m_Terrains.Add(t);
        }
    }

    void OnDisable()
    {
        var mf = GetComponent<MeshFilter>();
        if (mf != null)
        {
            m_Meshes.Remove(mf);
        }
        var t = GetComponent<Terrain>();
        if (t != null)
        {
            m_Terrains.Remove(t);
        }
    }

    public static void Collect(ref List<NavMeshBuildSource> sources)
    {
        // The list is cleared first, so the caller gets only current sources. Destroyed entries
        // and filters with no shared mesh are skipped, and every source uses area 0.
        sources.Clear();

        for (int i = 0; i < m_Meshes.Count; ++i)
        {
            var mf = m_Meshes[i];
            if (mf == null) continue;

            var m = mf.sharedMesh;

            if (m == null) continue;

            var s = new NavMeshBuildSource();
            s.shape = NavMeshBuildSourceShape.Mesh;
            s.sourceObject = m;
            s.transform = mf.transform.localToWorldMatrix;
            s.area = 0;
            sources.Add(s);
        }

        for (int i = 0; i < m_Terrains.Count; ++i)
        {
            var t = m_Terrains[i];
            if (t == null) continue;

            var s = new NavMeshBuildSource();
            s.shape = NavMeshBuildSourceShape.Terrain;
            s.sourceObject = t.terrainData;
            // Terrain pivot is lower/left corner - shift bounds accordingly
            s.transform = Matrix4x4.TRS(t.transform.position, Quaternion.identity, Vector3.one);
            s.area = 0;
            sources.Add(s);
        }
    }
}
