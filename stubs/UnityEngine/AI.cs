// Stands in for Unity's navigation (UnityEngine.AI): no navigation mesh is built, the builder only
// keeps the world-space points of its sources that lie inside the bounds.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.AI
{
    public class NavMeshData : Object
    {
        internal List<Vector3> points = new List<Vector3>();
    }

    public struct NavMeshBuildSettings
    {
        public float agentRadius, agentHeight, agentClimb, agentSlope, voxelSize, minRegionArea;
        public bool overrideVoxelSize, overrideTileSize, buildHeightMesh;
        public int tileSize;
    }

    public enum NavMeshBuildSourceShape { Mesh, Terrain }

    public struct NavMeshBuildSource
    {
        public NavMeshBuildSourceShape shape;
        public Object sourceObject;
        public Matrix4x4 transform;
        public int area;
        public Vector3 size;
        public Component component;
    }

    public struct NavMeshTriangulation
    {
        public Vector3[] vertices;
    }

    public static class NavMesh
    {
        private static List<NavMeshData> added = new List<NavMeshData>();

        public static void AddNavMeshData(NavMeshData data) => added.Add(data);

        // Unity's built-in areas
        public static int GetAreaFromName(string areaName) => Array.IndexOf(new[] { "Walkable", "Not Walkable", "Jump" }, areaName);

        public static NavMeshTriangulation CalculateTriangulation()
        {
            // Unity gives triangles with indices and areas; this gives only the kept source
            // points.
            return new NavMeshTriangulation { vertices = added.SelectMany(d => d.points).ToArray() };
        }
    }

    public static class NavMeshBuilder
    {
        // A mesh gives each of its vertices, a terrain the four corners of its size
        public static AsyncOperation UpdateNavMeshDataAsync(NavMeshData data, NavMeshBuildSettings buildSettings, List<NavMeshBuildSource> sources, Bounds localBounds)
        {
            // Unity builds in the background using buildSettings; this stub ignores buildSettings
            // and fills the points before returning.
            data.points.Clear();
            foreach (var source in sources)
            {
                var points = source.shape == NavMeshBuildSourceShape.Mesh ? ((Mesh)source.sourceObject).vertices
                    : new[] { Vector3.zero, new Vector3(source.size.x, 0, 0), new Vector3(0, 0, source.size.z), new Vector3(source.size.x, 0, source.size.z) };
                data.points.AddRange(points.Select(source.transform.MultiplyPoint3x4).Where(localBounds.Contains));
            }
            return new AsyncOperation();
        }
    }
}
