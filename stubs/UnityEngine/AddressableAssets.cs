// Stands in for Unity's Addressables (UnityEngine.AddressableAssets): the remote catalog is a text
// file, one line a chunk "map/chunk_X_Z x z size", and an instance is a placeholder chunk built
// from its line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace UnityEngine.AddressableAssets
{
    public class ResourceLocation
    {
        public string InternalId;
    }

    public class ResourceLocator
    {
        public IEnumerable<object> Keys;
    }

    public struct AsyncOperationHandle<T>
    {
        public Task<T> Task;
    }

    public static class Addressables
    {
        private const string CatalogLocation = "https://dummy/catalog.txt";
        private static Dictionary<string, string[]> catalog = new Dictionary<string, string[]>();

        public static Func<ResourceLocation, string> InternalIdTransformFunc;
        public static List<ResourceLocator> ResourceLocators = new List<ResourceLocator>();
        // Instances finish in a later frame, as the engine's do: EngineStandIn.Frame() runs these
        internal static List<Action> pending = new List<Action>();

        public static AsyncOperationHandle<ResourceLocator> InitializeAsync()
        {
            var location = new ResourceLocation { InternalId = CatalogLocation };
            var path = InternalIdTransformFunc == null ? CatalogLocation : InternalIdTransformFunc(location);
            try
            {
                var lines = File.ReadAllLines(path.StartsWith("file:") ? new Uri(path).LocalPath : path);
                catalog = lines.Select(l => l.Split(' ', StringSplitOptions.RemoveEmptyEntries)).Where(f => f.Length == 4).ToDictionary(f => f[0]);
            }
            catch (Exception e)
            {
                return new AsyncOperationHandle<ResourceLocator> { Task = Task.FromException<ResourceLocator>(e) };
            }
            var locator = new ResourceLocator { Keys = catalog.Keys.ToList() };
            ResourceLocators.Clear();
            ResourceLocators.Add(locator);
            return new AsyncOperationHandle<ResourceLocator> { Task = Task.FromResult(locator) };
        }

        // The root stands at position; its child carries the terrain at the catalog's x, z
        public static AsyncOperationHandle<GameObject> InstantiateAsync(string address, Vector3 position, Quaternion rotation)
        {
            if (!catalog.TryGetValue(address, out var f))
            {
                // An unknown address faults the task with KeyNotFoundException here, where Unity's
                // Addressables fails the operation with an InvalidKeyException.
                return new AsyncOperationHandle<GameObject> { Task = Task.FromException<GameObject>(new KeyNotFoundException(address)) };
            }
            var source = new TaskCompletionSource<GameObject>();
            pending.Add(() =>
            {
                var root = new GameObject(address);
                root.transform.position = position;
                root.transform.rotation = rotation;
                var ground = new GameObject("Terrain");
                ground.transform.SetParent(root.transform);
                ground.transform.position = new Vector3(float.Parse(f[1]), 0, float.Parse(f[2]));
                var terrain = ground.AddComponent<Terrain>();
                terrain.terrainData = new TerrainData { size = new Vector3(float.Parse(f[3]), 0, float.Parse(f[3])) };
                terrain.materialTemplate = new Material();
                source.SetResult(root);
            });
            return new AsyncOperationHandle<GameObject> { Task = source.Task };
        }

        /// <summary>
        /// Destroys whatever GameObject it is given and returns nothing, where Unity's
        /// ReleaseInstance returns a bool that is true only when it released an Addressables
        /// instance.
        /// </summary>
        public static void ReleaseInstance(GameObject instance) => Object.Destroy(instance);
    }
}
