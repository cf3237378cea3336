// Stand-in for the BazaarIsMyHaven mod: its registries, the section base and its own set-up of the bazaar.
using RoR2;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;

namespace BazaarIsMyHaven
{
    public class DirectorCard
    {
        public Func<int> Cost;
        public Func<float> Weight;
        public Func<int> MaxCount;
        public int Count;

        public DirectorCard(string name, Func<int> cost, Func<float> weight, Func<int> maxCount)
        {
            Cost = cost;
            Weight = weight;
            MaxCount = maxCount;
        }
    }

    public abstract class BazaarBase
    {
        public abstract void Preload();

        public abstract void AddDirectorCards(List<DirectorCard> cards);

        public abstract void SetupBazaar();
    }

    public static class BazaarAPI
    {
        public static readonly Dictionary<DirectorCard, Func<SpawnCard>> Printers = new Dictionary<DirectorCard, Func<SpawnCard>>();
        public static readonly List<BazaarBase> Sections = new List<BazaarBase>();

        public static void AddPrinter(string name, Func<SpawnCard> spawnCard, Func<int> cost, Func<float> weight)
        {
            Printers.Add(new DirectorCard(name, cost, weight, () => int.MaxValue), spawnCard);
        }

        public static void AddSection(BazaarBase section) => Sections.Add(section);

        /// <summary>
        /// The director spends the credits on affordable cards picked by weight, then the picked
        /// printers spawn and each section sets its own part up.
        /// </summary>
        public static void SetupBazaar(int credits, System.Random random)
        {
            var cards = Printers.Keys.ToList();
            cards.ForEach(card => card.Count = 0);
            Sections.ForEach(section => { section.Preload(); section.AddDirectorCards(cards); });
            List<DirectorCard> open;
            while ((open = cards.Where(card => card.Cost() <= credits && card.Count < card.MaxCount() && card.Weight() > 0f).ToList()).Count > 0)
            {
                double roll = random.NextDouble() * open.Sum(card => card.Weight());
                DirectorCard pick = open.FirstOrDefault(card => (roll -= card.Weight()) < 0) ?? open.Last();
                credits -= pick.Cost();
                pick.Count++;
            }
            foreach (var printer in Printers)
            {
                for (int i = 0; i < printer.Key.Count; i++)
                {
                    NetworkServer.Spawn(UnityEngine.Object.Instantiate(printer.Value().prefab, new Vector3(), Quaternion.identity));
                }
            }
            Sections.ForEach(section => section.SetupBazaar());
        }
    }
}
