// The hosts' part: BepInEx loads the plug-in, then BazaarIsMyHaven sets the bazaar up.
using BazaarIsMyHaven;
using System;
using UnityEngine;
using UnityEngine.Networking;

new GameObject("BepInEx").AddComponent<BazaarHavenQualityAddon.BazaarHavenQualityAddon>();
BazaarAPI.SetupBazaar(args.Length > 0 ? int.Parse(args[0]) : 100, new System.Random());
foreach (GameObject obj in NetworkServer.Spawned)
{
    Console.WriteLine(obj.name + " at " + obj.position);
}
