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
}
