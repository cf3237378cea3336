/*
 * Registers a bazaar mod's extra interactables: four quality-tier printers and, if enabled, a
 * quality scrapper placed in the bazaar. Awake binds every config entry first, then hands
 * BazaarAPI.AddPrinter delegates that read those entries, so each value is read when a delegate
 * runs, not copied at startup. With the scrapper toggle on, a QualityScrapperSection is
 * registered. Its AddDirectorCards stores and contributes a card, and SetupBazaar later spawns
 * that card's Count of scrappers on the server.
 */
using BepInEx;
using BepInEx.Configuration;
using BazaarIsMyHaven;
using ItemQualities;
using RoR2;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;


#pragma warning disable CS0618

namespace BazaarHavenQualityAddon
{
    [BepInPlugin("quadeno.BazaarHavenQualityAddon", "BazaarHavenQualityAddon", "1.1.0")]
    public class BazaarHavenQualityAddon : BaseUnityPlugin
    {
        public ConfigEntry<int> NormalCost;
        public ConfigEntry<int> LargeCost;
        public ConfigEntry<int> MilitaryCost;
        public ConfigEntry<int> WildCost;

        public ConfigEntry<float> NormalWeight;
        public ConfigEntry<float> LargeWeight;
        public ConfigEntry<float> MilitaryWeight;
        public ConfigEntry<float> WildWeight;

        /// <summary>
        /// Only read once, in Awake, so a change takes effect only after the game restarts.
        /// </summary>
        public ConfigEntry<bool> SScrapperEnabled;
        /// <summary>
        /// Static so the section's lambdas can reach them through the class name without a plugin
        /// instance. They stay null until Awake binds them, which happens before the section is
        /// created.
        /// </summary>
        public static ConfigEntry<int> SScrapperCost;
        public static ConfigEntry<float> SScrapperWeight;
        private void Awake()
        {
            NormalCost = Config.Bind<int>("Costs", "DirectorCostQualityWhite", 15, "Director credits a printer for quality white (Tier 1) items costs. Costs 3x the non-quality printer price by default to try and keep quality items elusive as intended. Requires Restart.");
            LargeCost = Config.Bind<int>("Costs", "DirectorCostQualityGreen", 30, "Director credits a printer for quality green (Tier 2) items costs. Costs 3x the non-quality printer price by default to try and keep quality items elusive as intended. Requires Restart.");
            MilitaryCost = Config.Bind<int>("Costs", "DirectorCostQualityRed", 45, "Director credits a printer for quality red (Tier 3) items costs. Costs 3x the non-quality printer price by default to try and keep quality items elusive as intended. Requires Restart.");
            WildCost = Config.Bind<int>("Costs", "DirectorCostQualityBoss", 30, "Director credits a printer for quality Boss items costs. Costs 3x the non-quality printer price by default to try and keep quality items elusive as intended. Requires Restart.");

            // Defaults work out to 0.125 for white, 0.0625 for green, 0.0425 for red and 0.01 for
            // boss printers, so each tier is less likely than the one before.
            NormalWeight = Config.Bind<float>("Weights", "Tier1QualityWeight", 1f / 8f, "Weight for Tier 1 (white) items. Weighs a quater as must as the non-quality printer by default to try and keep quality items elusive as intended. Requires Restart.");
            LargeWeight = Config.Bind<float>("Weights", "Tier2QualityWeight", 1f / 16f, "Weight for Tier 2 (green) items. Weighs a quater as must as the non-quality printer by default to try and keep quality items elusive as intended. Requires Restart.");
            MilitaryWeight = Config.Bind<float>("Weights", "Tier3QualityWeight", 0.0425f, "Weight for Tier 3 (red) items. Weighs a quater as must as the non-quality printer by default to try and keep quality items elusive as intended. Requires Restart.");
            WildWeight = Config.Bind<float>("Weights", "BossQualityWeight", 1f / 100f, "Weight for Boss-tier items. Weighs a quater as must as the non-quality printer by default to try and keep quality items elusive as intended. Requires Restart.");

            SScrapperEnabled = Config.Bind<bool>("Scrap Scrapper", "Enabled", true, "Enables or disables the Scrap Scrapper section. Requires Restart.");
            // No restart note: the section's delegates read these two whenever they are invoked.
            SScrapperCost = Config.Bind<int>("Scrap Scrapper", "DirectorCost", 3, "Director credits the Scrap Scrapper costs.");
            SScrapperWeight = Config.Bind<float>("Scrap Scrapper", "DirectorWeight", 1f, "How likely the director picks the Scrap Scrapper, compared to the DirectorWeight of the other interactables in BazaarIsMyHaven.");

            // The spawn card is wrapped in a lambda too, so ItemQualitiesContent.SpawnCards is
            // read when the delegate is invoked rather than during Awake.
            BazaarAPI.AddPrinter("Quality white printer", () => ItemQualitiesContent.SpawnCards.QualityDuplicator, () => NormalCost.Value, () => NormalWeight.Value);
            BazaarAPI.AddPrinter("Quality green printer", () => ItemQualitiesContent.SpawnCards.QualityDuplicatorLarge, () => LargeCost.Value, () => LargeWeight.Value);
            BazaarAPI.AddPrinter("Quality red printer", () => ItemQualitiesContent.SpawnCards.QualityDuplicatorMilitary, () => MilitaryCost.Value, () => MilitaryWeight.Value);
            BazaarAPI.AddPrinter("Quality boss printer", () => ItemQualitiesContent.SpawnCards.QualityDuplicatorWild, () => WildCost.Value, () => WildWeight.Value);

            // When disabled, the section is never registered, so neither its director card nor its
            // spawning code runs.
            if (SScrapperEnabled.Value)
            {
                BazaarAPI.AddSection(new QualityScrapperSection());
            }
        }
    }

    public class QualityScrapperSection : BazaarBase
    {
        /// <summary>
        /// Set by AddDirectorCards and read by SetupBazaar. If SetupBazaar ran before any
        /// AddDirectorCards call, card would be null and reading Count would throw.
        /// </summary>
        private DirectorCard card;

        /// <summary>
        /// Empty because the scrapper prefab comes from ItemQualitiesContent and nothing else needs
        /// loading here.
        /// </summary>
        public override void Preload()
        {

        }

        public override void AddDirectorCards(List<DirectorCard> cards)
        {
            // A new card is built on every call and replaces the field, so SetupBazaar always
            // counts the card from the most recent call.
            card = new DirectorCard("Scrap Scrapper", () => BazaarHavenQualityAddon.SScrapperCost.Value, () => BazaarHavenQualityAddon.SScrapperWeight.Value, () => 1);
            cards.Add(card);
        }

        public override void SetupBazaar()
        {
            // Spawns one scrapper per unit of card.Count. With a Count of zero, the loop body
            // never runs and no scrapper appears.
            for ( int i = 0; i < card.Count; i++ )
            {
                // Every copy goes to the same fixed position and identity rotation, so a Count
                // above one stacks scrappers on the same spot.
                // Instantiate only creates a local object; NetworkServer.Spawn is what makes the
                // scrapper exist on clients, so this must run on the server after Instantiate.
                NetworkServer.Spawn(UnityEngine.Object.Instantiate(ItemQualitiesContent.NetworkedPrefabs.QualityScrapper, new Vector3(-93.714f, -25f, -42.43222f), Quaternion.identity));
            }
        }
    }
}
