// Stand-in for the Unity engine: the frame loop that the engine runs, as a call that the host makes.
// Not part of the engine's own interface.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroyQueue = new List<GameObject>();

        /// <summary>
        /// Runs one frame with the given touches: Start for each behaviour that has not started,
        /// then Update, both only on objects that are active in the hierarchy; then the objects
        /// destroyed during the frame go.
        /// </summary>
        public static void RunFrame(params Touch[] touches)
        {
            Input.touches = touches;
            var behaviours = new List<MonoBehaviour>();
            foreach (var gameObject in objects.ToArray())
            {
                foreach (var component in gameObject.components)
                {
                    if (component is MonoBehaviour behaviour && gameObject.activeInHierarchy)
                    {
                        behaviours.Add(behaviour);
                    }
                }
            }
            foreach (var behaviour in behaviours)
            {
                if (!behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            foreach (var behaviour in behaviours)
            {
                if (behaviour.gameObject.activeInHierarchy)
                {
                    Call(behaviour, "Update");
                }
            }
            foreach (var gameObject in destroyQueue)
            {
                gameObject.transform.SetParent(null);
                MarkDestroyed(gameObject);
            }
            destroyQueue.Clear();
            Input.touches = new Touch[0];
        }

        /// <summary>
        /// Drops every object, as loading another scene does.
        /// </summary>
        public static void Unload()
        {
            foreach (var gameObject in objects.ToArray())
            {
                MarkDestroyed(gameObject);
            }
            destroyQueue.Clear();
        }

        /// <summary>
        /// Runs Awake once for each behaviour in the object's tree that is active in the hierarchy.
        /// </summary>
        internal static void Awaken(GameObject gameObject)
        {
            if (!gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (var component in gameObject.components.ToArray())
            {
                if (component is MonoBehaviour behaviour && !behaviour.awoken)
                {
                    behaviour.awoken = true;
                    Call(behaviour, "Awake");
                }
            }
            foreach (var child in gameObject.transform.children.ToArray())
            {
                Awaken(child.gameObject);
            }
        }

        static void MarkDestroyed(GameObject gameObject)
        {
            gameObject.destroyed = true;
            objects.Remove(gameObject);
            foreach (var component in gameObject.components)
            {
                component.destroyed = true;
            }
            foreach (var child in gameObject.transform.children)
            {
                MarkDestroyed(child.gameObject);
            }
        }

        static void Call(MonoBehaviour behaviour, string method)
        {
            var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            behaviour.GetType().GetMethod(method, flags, null, new System.Type[0], null)?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}
