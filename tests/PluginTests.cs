/*
 * Tests the add-on plug-in end to end over the stubs. Each test writes a config file, loads the
 * plug-in as a component, runs the bazaar set-up with a fixed seed and compares the names of what
 * was spawned. The constructor gives each test a fresh temporary working directory and empties the
 * static registries.
 */
using BazaarIsMyHaven;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;
using Plugin = BazaarHavenQualityAddon.BazaarHavenQualityAddon;

public class PluginTests
{
    private const string Cfg = "BepInEx/config/quadeno.BazaarHavenQualityAddon.cfg";

    public PluginTests()
    {
        Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory().FullName);
        Directory.CreateDirectory("BepInEx/config");
        // The registries are static and outlive each test, so without clearing them an earlier
        // test's printers would spawn as well.
        BazaarAPI.Printers.Clear();
        BazaarAPI.Sections.Clear();
    }

    private static Plugin Load(string cfg)
    {
        // The file is written first because the stubbed BaseUnityPlugin reads it while the plug-in
        // is being constructed.
        File.WriteAllText(Cfg, cfg);
        return new GameObject().AddComponent<Plugin>();
    }

    private static string[] SetupBazaar(int credits)
    {
        NetworkServer.Spawned.Clear();
        BazaarAPI.SetupBazaar(credits, new System.Random(1));
        return NetworkServer.Spawned.Select(obj => obj.name).ToArray();
    }

    [Fact]
    public void ConfigGivesTheUserValueAndWritesMissingDefaults()
    {
        Assert.Equal(7, Load("[Costs]\nDirectorCostQualityWhite = 7\n").NormalCost.Value);
        string written = File.ReadAllText(Cfg);
        Assert.Contains("DirectorCostQualityWhite = 7", written);
        Assert.Contains("Tier3QualityWeight = 0.0425", written);
    }

    [Fact]
    public void PrintersCostWhatTheConfigSaysWhenTheBazaarIsSetUp()
    {
        Plugin plugin = Load("[Scrap Scrapper]\nEnabled = false\n");

        Assert.Equal(new[] { "QualityDuplicator" }, SetupBazaar(15));
        // The change takes effect after loading because SetupBazaar calls each card's Cost func
        // anew. At 10 each, 20 credits buy two copies: 20 to 10 to 0.
        plugin.NormalCost.Value = 10;
        Assert.Equal(new[] { "QualityDuplicator", "QualityDuplicator" }, SetupBazaar(20));
    }

    [Fact]
    public void SwitchedOffScrapperNeverSpawns()
    {
        Load("[Scrap Scrapper]\nEnabled = false\n");

        Assert.Empty(SetupBazaar(6));
    }

    [Fact]
    public void ScrapperSpawnsOnTheServerAtItsSpot()
    {
        Load("");

        Assert.Equal(new[] { "QualityScrapper" }, SetupBazaar(6));
        Assert.Equal(new Vector3(-93.714f, -25f, -42.43222f), NetworkServer.Spawned[0].position);
    }
}
