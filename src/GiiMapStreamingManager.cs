/*
 * Streams map chunks around a player as Addressable prefabs laid out on a square grid of cells.
 * LoadChunk must be called first: it installs the URL rewrite, initializes Addressables and runs a
 * first pass that shows a progress caption for each cell. After that, Update works out the
 * player's cell each frame; when the cell changes, it runs UpdateChunks, which loads the missing
 * cells in view and releases loaded cells outside it. Loaded instances are kept in _loadedChunks
 * under "x_z" keys. Each one is also registered with the GiiNavMeshSurfaceManager that Start finds
 * or adds on the same object, so the nav mesh follows the streamed terrain.
 */
using MessagePack;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.AI;

public class GiiMapStreamingManager : MonoBehaviour
{
    public Transform playerTransform;
    public float chunkSize = 100f;
    public int viewDistance = 1;

    private GiiNavMeshSurfaceManager _surfaceManager;
    /// <summary>
    /// Instances currently in the scene, keyed "x_z" by grid cell; an entry is added only after
    /// InstantiateAsync returns an object.
    /// </summary>
    private Dictionary<string, GameObject> _loadedChunks = new Dictionary<string, GameObject>();
    /// <summary>
    /// Keys whose load is still in flight, so an overlapping pass started by a later Update skips
    /// them instead of instantiating a second copy.
    /// </summary>
    private HashSet<string> _loadingChunks = new HashSet<string>();
    /// <summary>
    /// Starts at a cell a real position is unlikely to map to, so the first Update with a player
    /// sees a change and triggers a pass.
    /// </summary>
    private Vector2Int _currentGrid = new Vector2Int(-999, -999);

    public async Task LoadChunk()
    {
        Addressables.InternalIdTransformFunc = location =>
        {
            // GetServerUrl を使って、基底URLを取得して https://dummy を置換
            var addr = GiiSystem.GiiAvatarsManager.getInstance().GetServerUrl("");
            return location.InternalId.Replace("https://dummy", addr);
        };

        // Addressablesの初期化
        await Addressables.InitializeAsync().Task;

        await UpdateChunks(true);
    }

    /// <summary>
    /// Releases each loaded instance and removes it from the nav mesh targets; the dictionary is
    /// cleared only after the loop, because changing it while enumerating Keys would throw. Loads
    /// still in flight finish and add their chunks afterwards.
    /// </summary>
    public void UnloadChunk()
    {
        // チャンクの破棄
        foreach (var key in _loadedChunks.Keys)
        {
            var chunk = _loadedChunks[key];
            _surfaceManager.RemoveTarget(chunk);
            Addressables.ReleaseInstance(chunk);
            Debug.Log("チャンク削除: " + key);
        }
        _loadedChunks.Clear();
    }

    void Start()
    {
        _surfaceManager = GetComponent<GiiNavMeshSurfaceManager>();
        if (_surfaceManager == null)
        {
            _surfaceManager = gameObject.AddComponent<GiiNavMeshSurfaceManager>();
        }
    }

    /// <summary>
    /// Because this is async void, later frames keep running while a pass awaits, so passes can
    /// overlap; _loadingChunks and the cell re-check in UpdateChunks handle that.
    /// </summary>
    async void Update()
    {
        if (playerTransform == null) return;

        // Floor rather than truncation keeps negative positions in the right cell: with chunkSize
        // 100, x = -30 gives -0.3, which floors to -1, and z = 250 gives 2, so the key is "-1_2".
        int gridX = Mathf.FloorToInt(playerTransform.position.x / chunkSize);
        int gridZ = Mathf.FloorToInt(playerTransform.position.z / chunkSize);

        if (gridX != _currentGrid.x || gridZ != _currentGrid.y)
        {
            _currentGrid = new Vector2Int(gridX, gridZ);
            await UpdateChunks(false);
        }
    }

    /// <summary>
    /// Awaits each missing cell within viewDistance of the snapshot cell one at a time, then
    /// releases loaded cells outside the view. With viewDistance 1 this covers a 3×3 block, so
    /// around (0,0) the keys run from "-1_-1" to "1_1".
    /// </summary>
    private async Task UpdateChunks(bool bInit)
    {
        var visibleChunkKeys = new HashSet<string>();
        // The cell this pass loads around. The player may cross into another while it awaits.
        var grid = _currentGrid;

        // 1. ロードの実行 
        for (int x = -viewDistance; x <= viewDistance; x++)
        {
            for (int z = -viewDistance; z <= viewDistance; z++)
            {
                int targetX = grid.x + x;
                int targetZ = grid.y + z;
                if (bInit)
                {
                    //Addressables初回ロード時はタイムアウトの恐れがあるため、UIを表示しておく
                    GiiUI.getInstance().ProgressStart($"Load\r\nChunk\r\n({targetX}-{targetZ})");
                }

                string key = $"{targetX}_{targetZ}";
                visibleChunkKeys.Add(key);

                // Cells that are already loaded, or are being loaded by another pass, are only
                // marked as visible.
                if (!_loadedChunks.ContainsKey(key) && !_loadingChunks.Contains(key))
                {
                    await LoadChunkAsync(targetX, targetZ, key);
                }

                if (bInit)
                {
                    GiiUI.getInstance().ProgressEnd();
                }
            }
        }

        // 2. 範囲外になったチャンクを探してリストに入れる
        // If the player crossed into another cell while this pass awaited, a newer pass loads
        // around that cell, so that cell decides what stays.
        if (_currentGrid.x != grid.x || _currentGrid.y != grid.y)
        {
            visibleChunkKeys.Clear();
            for (int x = -viewDistance; x <= viewDistance; x++)
            {
                for (int z = -viewDistance; z <= viewDistance; z++)
                {
                    visibleChunkKeys.Add($"{_currentGrid.x + x}_{_currentGrid.y + z}");
                }
            }
        }
        // Keys are collected first because removing entries from _loadedChunks while enumerating
        // its Keys would throw.
        List<string> keysToUnload = new List<string>();
        foreach (var key in _loadedChunks.Keys)
        {
            if (!visibleChunkKeys.Contains(key))
            {
                keysToUnload.Add(key);
            }
        }

        // 3. ループが終わった後に安全にアンロードする
        foreach (var key in keysToUnload)
        {
            var chunk = _loadedChunks[key];
            _surfaceManager.RemoveTarget(chunk);
            Addressables.ReleaseInstance(chunk);
            _loadedChunks.Remove(key);
            Debug.Log("チャンク削除: " + key);
        }
    }

    /// <summary>
    /// Only addresses listed by some resource locator are instantiated. An unregistered cell
    /// returns before it is marked as loading, so it is checked again on every later pass.
    /// </summary>
    private async Task LoadChunkAsync(int x, int z, string key)
    {
        Debug.Log("チャンクのロード開始: " + key);

        string address = $"map/chunk_{x}_{z}";
        Vector3 pos = Vector3.zero;

        bool bAddressable = false;
        foreach(var locator in Addressables.ResourceLocators)
        {
            if(locator.Keys.Any(k => k.ToString() == address))
            {
                bAddressable = true;
                break;
            }
        }

        if (!bAddressable)
        {
            //登録されていない座標のロードをしようとしている
            return;
        }


        // Marked before the first await so a concurrent pass sees the key; the finally block
        // clears it on success and failure alike.
        _loadingChunks.Add(key);
        try
        {
            // Chunks are instantiated at the origin with no rotation, so their placement comes
            // from the prefab's own content.
            var handle = Addressables.InstantiateAsync(address, pos, Quaternion.identity);
            GameObject newChunk = await handle.Task;

            if (newChunk != null)
            {
                _loadedChunks.Add(key, newChunk);
                _surfaceManager.RegistTarget(newChunk);

                Debug.Log("チャンクロード成功: " + key);
            }

            var terrain = newChunk.GetComponentInChildren<Terrain>();
            if (terrain != null && terrain.materialTemplate != null)
            {
                terrain.materialTemplate.EnableKeyword("_TERRAIN_NORMAL_MAP");
            }

            Debug.Log("★★★persistentDataPath = " + Application.persistentDataPath);
            Debug.Log("★★★temporaryCachePath = " + Application.temporaryCachePath);
        }
        catch (System.Exception e)
        {
            //通信マップとして未登録なチャンクを読もうとしている時
            Debug.Log($"チャンクのロード中にエラーが発生しました ({address}): {e.Message}");
        }
        finally
        {
            _loadingChunks.Remove(key);
        }
    }
}
