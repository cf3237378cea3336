// Stand-in for the ItemQualities mod's content: blank placeholder prefabs named after their fields.
using RoR2;
using UnityEngine;

namespace ItemQualities
{
    public static class ItemQualitiesContent
    {
        public static class SpawnCards
        {
            public static SpawnCard QualityDuplicator = Card("QualityDuplicator");
            public static SpawnCard QualityDuplicatorLarge = Card("QualityDuplicatorLarge");
            public static SpawnCard QualityDuplicatorMilitary = Card("QualityDuplicatorMilitary");
            public static SpawnCard QualityDuplicatorWild = Card("QualityDuplicatorWild");
        }

        public static class NetworkedPrefabs
        {
            public static GameObject QualityScrapper = new GameObject("QualityScrapper");
        }

        private static SpawnCard Card(string name) => new SpawnCard { name = name, prefab = new GameObject(name) };
    }
}
