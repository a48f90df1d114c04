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
        var player = new GamePlayer(new Options { Persistent = persistent, Speed = 0 });

        player.Start();
        player.Wait(60);

        Assert.True(dataInitialized);
        GameObject login = GameObject.Find("_UIRoot/Center/UILogin");
        Assert.NotNull(login);
        Assert.NotNull(login.GetComponent<UILoginCtrl>());
        Assert.Contains("Toggle_XY", GamePlayer.Dump("_UIRoot/Center/UILogin"));
    }
}
