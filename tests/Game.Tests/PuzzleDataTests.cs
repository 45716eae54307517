using System.Collections.Generic;
using GameClient;
using TorleLia.Data.Json;
using UI;
using Update;
using Xunit;

namespace Game.Tests
{
    public class PuzzleDataTests
    {
        [Fact]
        public void EveryPuzzleLineIsLegalAndEndsInMate()
        {
            // The index and the puzzles are read as ModEndGame reads them; the moves are decoded
            // with CChess.ConvertMV as ChessBoardManager does.
            var qipus = new SortedSet<int>();
            foreach (var item in JArray.Parse(UpdateResManager.ReqRootPathObject("fileName", string.Empty)))
            {
                qipus.Add(new EndingData((JObject)item).qipu_index);
            }
            Assert.True(qipus.Count >= 5);
            foreach (int qipu in qipus)
            {
                var level = new LevelInfo(JObject.Parse(UpdateResManager.ReqQipu(string.Format("qipu-{0}", qipu.ToString("000")))));
                var pos = new ChessPosition();
                pos.ParseFen(level.FEN);
                // Red to move, black not left in check, and the start placeholder matches the
                // sentinel mvList[0] as CheckMannalStatu compares them.
                pos.nullMove();
                Assert.False(pos.Checked(), "qipu " + qipu);
                pos.undoNullMove();
                Assert.Equal(0, pos.sdPlayer);
                Assert.Equal(pos.mvList[0], CChess.ConvertMV(level.moveList[0].value));
                for (int i = 1; i < level.moveList.Count; i++)
                {
                    int mv = CChess.ConvertMV(level.moveList[i].value);
                    Assert.True(pos.legalMove(mv) && pos.makeMove(mv), "qipu " + qipu + " move " + i);
                }
                Assert.True(pos.isMate() && pos.sdPlayer == 1, "qipu " + qipu);
            }
        }
    }
}
