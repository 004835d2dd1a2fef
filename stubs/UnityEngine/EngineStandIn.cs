// Stands in for the engine's own loop and scene loading, which Unity does outside the scripts.
using System.Linq;
using System.Reflection;
using UnityEngine.AddressableAssets;

namespace UnityEngine
{
    public static class EngineStandIn
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        // One frame: the loads of earlier frames finish, then Start once and Update on each
        // MonoBehaviour of each active object
        public static void Frame()
        {
            var loads = Addressables.pending.ToList();
            Addressables.pending.Clear();
            loads.ForEach(finish => finish());
            var behaviours = GameObject.live.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.GetType().GetMethod("Start", Members)?.Invoke(behaviour, null);
            }
            foreach (var behaviour in behaviours)
            {
                behaviour.GetType().GetMethod("Update", Members)?.Invoke(behaviour, null);
            }
        }

        // Sets a [SerializeField] field as a loaded scene does
        public static void Serialize(object target, string fieldName, object value)
        {
            target.GetType().GetField(fieldName, Members).SetValue(target, value);
        }
    }
}
