using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The engine is one static world: tests that run it go one at a time.</summary>
[CollectionDefinition("Engine", DisableParallelization = true)]
public class EngineCollection { }

[Collection("Engine")]
public class StartTests
{
    [Fact]
    public void StartRunsThroughDataInitializeToTheLoginWindow()
    {
        bool dataInitialized = false;
        AppState.AddListener(info => dataInitialized = true, EAppState._02_DataInitialize);
        string persistent = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        // Paced as the World tests are: unpaced, the client's game-time timeouts could run out before a refused
        // loopback connection came back on a busy machine, and the start stopped short of the data.
        var player = new GamePlayer(new Options { Persistent = persistent, Speed = World.Speed });

        player.Start();
        for (int i = 0; i < 60 && GameObject.Find("_UIRoot/Center/UILogin/UIUserXY") == null; i++) player.Wait(1);

        Assert.True(dataInitialized);
        GameObject login = GameObject.Find("_UIRoot/Center/UILogin");
        Assert.NotNull(login);
        Assert.NotNull(login.GetComponent<UILoginCtrl>());
        Assert.Contains("Toggle_XY", GamePlayer.Dump("_UIRoot/Center/UILogin"));
    }

    [Fact]
    public void AnAssetVersionWrittenUnderOneCultureIsComparedRightUnderAnother()
    {
        System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
        try
        {
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("en-US");
            AssetsXml list = new AssetsXml();
            AssetsData old = new AssetsData();
            old.Name = "da.first.unity3d";
            old.SetVersion(new DateTime(2024, 1, 2));
            list.AssetsList.Add(old);
            AssetsData newer = new AssetsData();
            newer.Name = "da.first.unity3d";
            newer.SetVersion(new DateTime(2024, 2, 1));

            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("en-GB");
            Assert.Equal(1, list.UpdateAsset(newer));
        }
        finally
        {
            System.Globalization.CultureInfo.CurrentCulture = culture;
        }
    }
}
