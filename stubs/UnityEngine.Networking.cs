// Stand-in for Unity's networking server: it keeps what was spawned, so a run can list it.
using System.Collections.Generic;

namespace UnityEngine.Networking
{
    public static class NetworkServer
    {
        public static readonly List<GameObject> Spawned = new List<GameObject>();

        public static void Spawn(GameObject obj) => Spawned.Add(obj);
    }
}
