// Stand-in for the Unity engine: only what the plug-in and the hosts' part call.
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        public Vector3 position;

        /// <summary>
        /// This stub ignores the rotation and makes only a shallow copy, unlike Unity, which
        /// applies the rotation and clones components and children.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = (T)original.MemberwiseClone();
            copy.position = position;
            return copy;
        }
    }

    public class GameObject : Object
    {
        public GameObject(string name = "GameObject")
        {
            this.name = name;
        }

        /// <summary>
        /// Creates the component and calls its Awake, as the engine does.
        /// </summary>
        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            T component = new T();
            typeof(T).GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
            return component;
        }
    }

    public class MonoBehaviour : Object
    {
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public override string ToString() => System.FormattableString.Invariant($"({x}, {y}, {z})");
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }
}
