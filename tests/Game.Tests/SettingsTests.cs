using System;
using System.IO;
using GameClient;
using TorleLia.Data.Json;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The saved settings, the shipped GameConfig and the JSON defaults the game relies on.</summary>
    [Collection("Engine")]
    public class SettingsTests
    {
        [Fact]
        public void SavedSettingSurvivesReload()
        {
            Launch.Fresh();

            var modPlayer = new GameObject("ModPlayer").AddComponent<ModPlayer>();
            Assert.Equal(10000, modPlayer.CoinNum);
            modPlayer.CoinNum = 8500;
            var modEndGame = new GameObject("ModEndGame").AddComponent<ModEndGame>();
            modEndGame.SetViewManual(7, true);
            EngineHost.Reset();

            modPlayer = new GameObject("ModPlayer").AddComponent<ModPlayer>();
            Assert.Equal(8500, modPlayer.CoinNum);
            modEndGame = new GameObject("ModEndGame").AddComponent<ModEndGame>();
            Assert.True(modEndGame.IsViewManual(7));
            Assert.False(modEndGame.IsViewManual(8));
        }

        [Fact]
        public void LocalStageHostComesFromShippedConfig()
        {
            EngineHost.Reset();
            var go = new GameObject("Client");
            go.SetActive(false);
            var client = go.AddComponent<Client>();
            Assert.Equal(ReleaseState.Local, client.ReleaseState);
            Assert.Equal("127.0.0.1", client.Host);
            Assert.Equal(9627, client.Port);
        }

        [Fact]
        public void AbsentJsonKeyReadsItsDefault()
        {
            var json = JObject.Parse("{\"Version\": 12, \"Info\": null}");
            Assert.Equal(12, json["Version"].OptInt(3));
            Assert.Equal(3, json["URL"].OptInt(3));
            Assert.Equal(3, json["Info"].OptInt(3));
            Assert.Null(json["URL"].OptString());
            Assert.Equal(JType.None, json["URL"].Type);
        }
    }
}
