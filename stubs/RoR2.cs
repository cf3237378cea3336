// Stand-in for the game's RoR2 library: a spawn card holds the prefab that it places.
namespace RoR2
{
    public class SpawnCard : UnityEngine.Object
    {
        public UnityEngine.GameObject prefab;
    }
}
