// Stands in for Unity's engine (UnityEngine), which is not on this machine: only the members that
// the program calls, doing what the engine does with them in the plainest way.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Destroying an object also destroys its children
        public static void Destroy(Object obj)
        {
            // Removes the object and everything below it at once, where Unity waits until the end
            // of the current frame. A component passed here is left in place, which Unity would
            // remove.
            if (obj is GameObject go) GameObject.live.RemoveAll(o => o.transform.IsChildOf(go.transform));
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> live = new List<GameObject>();
        internal List<Component> components = new List<Component>();

        public Transform transform;
        public int layer;
        public bool activeSelf { private set; get; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            live.Add(this);
        }

        public static GameObject Find(string name)
        {
            // Matches the whole name, slashes included; Unity's Find treats a name containing '/'
            // as a path through the hierarchy.
            return live.FirstOrDefault(o => o.activeSelf && o.name == name);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        // Itself and every live object below it through transform parents
        public T[] GetComponentsInChildren<T>()
        {
            // Inactive objects are included, where Unity's GetComponentsInChildren without
            // arguments skips them.
            return live.Where(o => o.transform.IsChildOf(transform)).SelectMany(o => o.components.OfType<T>()).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return gameObject.GetComponentsInChildren<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        // Runs the routine to its end at once: every operation it waits on is already finished
        public void StartCoroutine(IEnumerator routine)
        {
            while (routine.MoveNext()) { }
        }
    }

    // position and rotation are world values; the parent only ties the hierarchy
    public class Transform : Component
    {
        private Transform parent;
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Matrix4x4 localToWorldMatrix => Matrix4x4.TRS(position, rotation, Vector3.one);

        public void SetParent(Transform parent)
        {
            this.parent = parent;
        }

        public bool IsChildOf(Transform ancestor)
        {
            for (var t = this; t != null; t = t.parent) if (t == ancestor) return true;
            return false;
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector2Int
    {
        public int x, y;
        public Vector2Int(int x, int y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    // Translation and scale only: every caller passes Quaternion.identity
    public struct Matrix4x4
    {
        private Vector3 t, s;

        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
        {
            return new Matrix4x4 { t = pos, s = s };
        }

        public Vector3 MultiplyPoint3x4(Vector3 p)
        {
            return new Vector3(p.x * s.x + t.x, p.y * s.y + t.y, p.z * s.z + t.z);
        }
    }

    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }

        public bool Contains(Vector3 p)
        {
            return Math.Abs(p.x - center.x) <= size.x / 2 && Math.Abs(p.y - center.y) <= size.y / 2 && Math.Abs(p.z - center.z) <= size.z / 2;
        }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

        public bool Contains(Vector2 p)
        {
            return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
        }
    }

    public static class Mathf
    {
        public static int FloorToInt(float f) => (int)Math.Floor(f);

        public static float MoveTowards(float current, float target, float maxDelta)
        {
            return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class LayerMask
    {
        // Unity's built-in layers
        public static int NameToLayer(string layerName)
        {
            return Array.IndexOf(new[] { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" }, layerName);
        }
    }

    public static class Application
    {
        /// <summary>
        /// Both paths are bare system folders, without the company and product subfolders Unity
        /// adds.
        /// </summary>
        public static string persistentDataPath => Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        public static string temporaryCachePath => Path.GetTempPath();
    }

    // Every operation of the stand-in is finished when it is handed out
    public class AsyncOperation { }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Animator : Component { }

    public class AudioSource : Component
    {
        public bool mute;
        public float volume = 1f;
    }

    public class Terrain : Component
    {
        public TerrainData terrainData;
        public Material materialTemplate;
    }

    public class TerrainData : Object
    {
        public Vector3 size;
    }

    // Nothing is rendered, so a keyword changes nothing
    public class Material : Object
    {
        public void EnableKeyword(string keyword) { }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];
        /// <summary>
        /// Settable here, while in Unity isReadable is a read-only property.
        /// </summary>
        public bool isReadable = true;
        public Bounds bounds;
        public int vertexCount => vertices.Length;
    }

    // Carries its rectangle in screen coordinates
    public class RectTransform : Component
    {
        public Rect rect;
    }

    public static class RectTransformUtility
    {
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint) => rect.rect.Contains(screenPoint);
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
    }
}

namespace UnityEngine.UI
{
    public class Button : Component
    {
        public bool interactable = true;
    }

    public class Text : Component
    {
        public string text;
    }
}
