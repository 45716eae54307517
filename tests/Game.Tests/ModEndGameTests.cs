/*
 * Checks that ModEndGame loads its data and keeps saved progress. Init builds the component on a
 * new GameObject with an empty chapter list and runs InitData, which fills the chapters, the count
 * and the puzzle content. The test reads the loaded data, changes the unlock count and two
 * statuses, resets the engine and inits again. The second half passes only if those changes were
 * saved to and read back from the data folder that Launch.Fresh set. The Engine collection keeps
 * this class from running in parallel with other classes in that collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GameClient;
using TorleLia.Data.Json;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The endgame list and a puzzle, read by ModEndGame on a GameObject and started as Client.InitData
    /// starts it, with progress saved and read back through the saved settings.
    /// </summary>
    [Collection("Engine")]
    public class ModEndGameTests
    {
        /// <summary>A ModEndGame as the scene holds it (chapterList serialized empty), then InitData.</summary>
        static ModEndGame Init()
        {
            var modEndGame = new GameObject("ModEndGame").AddComponent<ModEndGame>();
            // Set to an empty list, as the serialized scene leaves it, rather than null.
            modEndGame.chapterList = new List<string>();
            modEndGame.InitData();
            return modEndGame;
        }

        [Fact]
        public void ListAndPuzzleLoadAndProgressIsReadBack()
        {
            Launch.Fresh();

            var modEndGame = Init();
            Assert.True(modEndGame.EndGameCount >= 51);
            // 50 puzzles per chapter, rounded up: 51 puzzles give (51 - 1) / 50 + 1 = 2 chapters.
            Assert.Equal((modEndGame.EndGameCount - 1) / 50 + 1, modEndGame.chapterList.Count);
            Assert.Equal(0, modEndGame[0].index);
            // A fresh save unlocks indexes 0 to 4 and locks 5.
            Assert.Equal(EndingItemStatu.Ending_UnLock, modEndGame.GetEndGameIndexStatu(4));
            Assert.Equal(EndingItemStatu.Ending_Lock, modEndGame.GetEndGameIndexStatu(5));

            var level = new LevelInfo(JObject.Parse(modEndGame.EGStringContent));
            Assert.False(string.IsNullOrEmpty(level.FEN));
            Assert.NotEmpty(level.moveList);
            Assert.False(string.IsNullOrEmpty(level.moveList[0].value));

            modEndGame.UnlockCount = 6;
            modEndGame.SetEndGameIndexStatu(1, EndingItemStatu.Ending_Finish);
            modEndGame.SetEndGameIndexStatu(3, EndingItemStatu.Ending_Finish);
            // The reset drops the live state, so the next Init must read everything back from the
            // saved settings.
            EngineHost.Reset();

            modEndGame = Init();
            Assert.Equal(6, modEndGame.UnlockCount);
            Assert.Equal(EndingItemStatu.Ending_UnLock, modEndGame.GetEndGameIndexStatu(0));
            Assert.Equal(EndingItemStatu.Ending_Finish, modEndGame.GetEndGameIndexStatu(1));
            Assert.Equal(EndingItemStatu.Ending_Finish, modEndGame.GetEndGameIndexStatu(3));
            // With UnlockCount 6, index 6 is unlocked and 7 locked, which matches unlocked indexes
            // running from 0 to UnlockCount.
            Assert.Equal(EndingItemStatu.Ending_UnLock, modEndGame.GetEndGameIndexStatu(6));
            Assert.Equal(EndingItemStatu.Ending_Lock, modEndGame.GetEndGameIndexStatu(7));
        }
    }
}
