/*
 * Maintains one runtime NavMesh built from the chunks registered with it. Start fills in the build
 * settings and adds an empty NavMeshData to the navigation system. RegistTarget and RemoveTarget
 * only edit the target list and set a dirty flag; Update turns that flag into one rebuild
 * coroutine, so several changes in one frame lead to a single bake. The coroutine collects mesh
 * and terrain sources from every target and updates the same NavMeshData asynchronously, within a
 * box around the player.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class GiiNavMeshSurfaceManager : MonoBehaviour
{
    /// <summary>
    /// Rebuilt from scratch on every bake.
    /// </summary>
    public List<NavMeshBuildSource> _sources = new List<NavMeshBuildSource>();
    public Transform _playerTransform;
    private NavMeshData _navMeshData;
    public NavMeshBuildSettings _buildSettings = new NavMeshBuildSettings();

    public float _playerRadius = 0.3f;
    public float _playerHeight = 1.6f;

    private List<GameObject> _bakeTarget = new List<GameObject>();
    private bool _bakeTargetChanged;

    void Start()
    {
        // Derived sizes follow the radius: with the default 0.3, both climb and voxel size come to
        // 0.1. The voxel size is used only because overrideVoxelSize is set.
        _buildSettings.agentRadius = _playerRadius;
        _buildSettings.agentHeight = _playerHeight;
        _buildSettings.agentClimb = _playerRadius / 3;
        _buildSettings.agentSlope = 60;
        _buildSettings.overrideVoxelSize = true;
        _buildSettings.voxelSize = _playerRadius / 3;
        _buildSettings.overrideTileSize = true;
        _buildSettings.tileSize = 256;
        _buildSettings.minRegionArea = 5.0f;
        _buildSettings.buildHeightMesh = true;


        _navMeshData = new NavMeshData();
        // Registered once here; every bake updates this same object in place.
        NavMesh.AddNavMeshData(_navMeshData);
    }

    void Update()
    {
        if (_bakeTargetChanged)
        {
            // Cleared before the rebuild starts, so a change made while a bake runs sets the flag
            // again and triggers another rebuild.
            _bakeTargetChanged = false;
            StartCoroutine(UpdateNavMeshRoutine());
        }
    }

    public void RegistTarget(GameObject chunk)
    {
        // Duplicates are ignored, so registering the same chunk again does not mark the mesh
        // dirty.
        if (_bakeTarget.Contains(chunk) == false)
        {
            _bakeTarget.Add(chunk);
            _bakeTargetChanged = true;
        }

    }

    public void RemoveTarget(GameObject chunk)
    {
        if (_bakeTarget.Contains(chunk) == true)
        {
            _bakeTarget.Remove(chunk);
            _bakeTargetChanged = true;
        }
    }


    System.Collections.IEnumerator UpdateNavMeshRoutine()
    {
        // NameToLayer returns -1 when no "Water" layer exists; no object has layer -1, so in that
        // case nothing is skipped as water.
        int waterLayer = LayerMask.NameToLayer("Water");

        _sources.Clear();
        int walkableArea = NavMesh.GetAreaFromName("Walkable");

        foreach (var chunk in _bakeTarget)
        {
            // --- Mesh系（Terrain以外の地形、オブジェクト）を収集 ---
            var meshFilters = chunk.GetComponentsInChildren<MeshFilter>();
            foreach (var mf in meshFilters)
            {
                // 水レイヤーの場合はスキップする
                if (mf.gameObject.layer == waterLayer) continue;

                if (mf.sharedMesh == null) continue;
                // Meshes whose data is not readable on the CPU cannot be baked at runtime, so they
                // are skipped rather than passed to the builder.
                if (mf.sharedMesh.isReadable == false) continue;
                if (mf.sharedMesh.vertexCount == 0) continue;
                if (mf.sharedMesh.triangles.Length == 0) continue;

                var source = new NavMeshBuildSource
                {
                    shape = NavMeshBuildSourceShape.Mesh,
                    sourceObject = mf.sharedMesh,
                    transform = mf.transform.localToWorldMatrix,
                    area = walkableArea,
                    size = mf.sharedMesh.bounds.size,
                    component = mf
                };
                _sources.Add(source);
            }

            // --- Terrainを収集 ---
            var terrains = chunk.GetComponentsInChildren<Terrain>();
            foreach (var terrain in terrains)
            {
                if (terrain.terrainData == null) continue;

                // The terrain transform uses position and rotation only; the terrain's extent
                // comes from terrainData.size.
                var source = new NavMeshBuildSource
                {
                    shape = NavMeshBuildSourceShape.Terrain,
                    sourceObject = terrain.terrainData,
                    transform = Matrix4x4.TRS(terrain.transform.position, terrain.transform.rotation, Vector3.one),
                    area = walkableArea,
                    size = terrain.terrainData.size,
                    component = terrain
                };
                _sources.Add(source);
            }
        }

        // Without a player transform, the bake is centred on (150, 0, 150). Either way only
        // geometry inside the 300×100×300 box is baked, which is as wide as a 3×3 block of
        // 100-unit chunks.
        var searchCenter = _playerTransform == null ? new Vector3(150, 0f, 150) : _playerTransform.position;
        var searchBounds = new Bounds(searchCenter, new Vector3(300f, 100f, 300f));

        // 生成
        AsyncOperation op = NavMeshBuilder.UpdateNavMeshDataAsync(
            _navMeshData, _buildSettings, _sources, searchBounds);

        // Waiting on the AsyncOperation lets frames continue while the build runs; the
        // triangulation that follows is used only for the log.
        yield return op;
        var triangulation = NavMesh.CalculateTriangulation();
        Debug.Log($"Baked. NavMeshの頂点数: {triangulation.vertices.Length}");
    }
}
