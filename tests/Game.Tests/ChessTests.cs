using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Game;
using UI;
using Xunit;

namespace Game.Tests
{
    public class ChessTests
    {
        const string START = GameClient.ClientData.GameFEN;

        static ChessPosition Load(string fen)
        {
            var pos = new ChessPosition();
            pos.ParseFen(fen);
            return pos;
        }

        // "ab-cd" as the puzzles write moves: file digit, rank digit from the top.
        static int Mv(string value)
        {
            return CChess.ConvertMV(value);
        }

        static List<int> Targets(ChessPosition pos, int x, int y)
        {
            int sq = CChess.COORD_XY(x + 3, y + 3);
            var mvs = new List<int>();
            pos.GeneratePieceMove(null, mvs, pos.squares[sq], sq, CChess.SIDE_TAG(pos.sdPlayer), CChess.OPP_SIDE_TAG(pos.sdPlayer));
            return mvs.Select(mv => (CChess.FILE_X(CChess.DST(mv)) - 3) * 10 + CChess.RANK_Y(CChess.DST(mv)) - 3).OrderBy(v => v).ToList();
        }

        [Fact]
        public void ComputerAnswersWithLegalMoveWithinItsTime()
        {
            // As ChessBoardManager: one position shared with a ChessSearch(pos, 16), hard level 100 ms.
            var pos = Load(START);
            var search = new ChessSearch(pos, 16);
            foreach (string played in new[] { null, "77-47", "70-62", "79-67", "80-81" })
            {
                if (played != null)
                {
                    Assert.True(pos.makeMove(Mv(played)));
                }
                var watch = Stopwatch.StartNew();
                int mv = search.searchMain(ChessSearch.LIMIT_DEPTH, 100);
                Assert.True(watch.ElapsedMilliseconds < 3000, played + " took " + watch.ElapsedMilliseconds);
                Assert.True(pos.legalMove(mv) && pos.makeMove(mv), played);
                pos.UndoMakeMove();
            }
            Assert.Equal(5, pos.mvList.Count);
        }

        [Fact]
        public void MateInOneIsFoundAndIsMate()
        {
            // A rook checks on rank 0 or file 3; the other rook holds the rest and the red king faces (4,0).
            var pos = Load("3k5/R7R/9/9/9/9/9/9/9/4K4 w");
            Assert.False(pos.isMate());
            int mv = new ChessSearch(pos, 16).searchMain(ChessSearch.LIMIT_DEPTH, 100);
            Assert.True(pos.makeMove(mv));
            Assert.True(pos.inCheck() && pos.Checked() && pos.isMate());
            // Stalemate also counts as mate: the black king has no move that is not into check.
            Assert.True(Load("3k5/R8/4R4/9/9/9/9/9/9/5K3 b").isMate());
        }

        [Fact]
        public void HashEntryReadsTheSameMateScoreEachProbeAndKeepsItOverAnUnstoredDraw()
        {
            var pos = Load("3k5/R7R/9/9/9/9/9/9/9/4K4 w");
            var search = new ChessSearch(pos, 16);
            search.searchMain(1, 100);
            Assert.True(pos.makeMove(Mv("01-02")));
            int mv = 0;
            search.recordHash(ChessSearch.HASH_PV, 9990, 10, 0);
            Assert.Equal(9990, search.probeHash(-10000, 10000, 10, ref mv));
            Assert.Equal(9990, search.probeHash(-10000, 10000, 10, ref mv));
            search.recordHash(ChessSearch.HASH_BETA, pos.drawValue(), 20, 0);
            Assert.Equal(9990, search.probeHash(-10000, 10000, 10, ref mv));
        }

        [Fact]
        public void PieceRules()
        {
            var pos = Load(START);
            // Cannon slides to empty squares and takes (1,0) over the screen at (1,2).
            Assert.Equal(new[] { 7, 10, 13, 14, 15, 16, 18, 27, 37, 47, 57, 67 }.ToList(), Targets(pos, 1, 7));
            Assert.True(pos.legalMove(Mv("17-10")));   // cannon takes over exactly one screen
            Assert.False(pos.legalMove(Mv("17-12")));  // not without a screen
            Assert.False(pos.legalMove(Mv("17-11")));  // nor to an empty square beyond it
            Assert.Equal(new[] { 7, 27 }.ToList(), Targets(pos, 1, 9));     // horse: leg at (2,9) blocks (3,8)
            Assert.Equal(new[] { 7, 47 }.ToList(), Targets(pos, 2, 9));     // elephant
            Assert.Equal(new[] { 48 }.ToList(), Targets(pos, 3, 9));        // advisor stays in the palace
            Assert.Equal(new[] { 48 }.ToList(), Targets(pos, 4, 9));        // king stays in the palace
            Assert.Equal(new[] { 25 }.ToList(), Targets(pos, 2, 6));        // pawn: forward only before the river
            Assert.Equal(new[] { 7, 8 }.ToList(), Targets(pos, 0, 9));      // rook stops before its own pieces
            Assert.False(pos.legalMove(Mv("10-22")));  // not the side to move
            Assert.False(pos.legalMove(CChess.MOVE(0, 255)));

            // Elephant: eye (3,6) blocked, never over the river; crossed pawn also sideways, never
            // back; king on the palace edge; cannon takes only the first piece past one screen.
            pos = Load("4k4/9/4b4/9/2P6/2B6/3n5/9/3K5/C1p2r1c1 w");
            Assert.Equal(new[] { 7 }.ToList(), Targets(pos, 2, 5));
            Assert.Equal(new[] { 14, 23, 34 }.ToList(), Targets(pos, 2, 4));
            Assert.Equal(new[] { 37, 39, 48 }.ToList(), Targets(pos, 3, 8));
            Assert.Equal(new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 19, 59 }.ToList(), Targets(pos, 0, 9));
        }

        [Fact]
        public void SelfCheckIsRejectedAndPositionUnchanged()
        {
            // The rook is the only piece between the kings, so leaving the file lets them face; the
            // horse at (2,9) shields the king from the black rook.
            var pos = Load("4k4/9/9/9/9/4R4/9/9/9/r1N1K4 w");
            int[] before = (int[])pos.squares.Clone();
            int key = pos.zobristKey, lockValue = pos.zobristLock;
            Assert.True(pos.legalMove(Mv("45-05")));
            Assert.False(pos.makeMove(Mv("45-05")));
            Assert.True(pos.legalMove(Mv("29-37")));
            Assert.False(pos.makeMove(Mv("29-37")));
            Assert.True(pos.makeMove(Mv("45-44")));
            pos.UndoMakeMove();
            Assert.Equal(before, pos.squares);
            Assert.Equal(new[] { key, lockValue, 0, 1, 1 }, new[] { pos.zobristKey, pos.zobristLock, pos.sdPlayer, pos.mvList.Count, pos.pcList.Count });
            Assert.False(pos.inCheck());
            // The king may not step onto the open file facing the other king.
            Assert.False(Load("4k4/9/9/9/9/9/9/9/9/3K5 w").makeMove(Mv("39-49")));
        }

        [Fact]
        public void RepetitionAndPerpetualCheck()
        {
            // Red checks with every move; the position recurs and the checking side loses.
            var pos = Load("5k3/9/R8/9/9/9/9/9/9/3K5 w");
            Assert.True(pos.makeMove(Mv("02-00")));
            int n = 0;
            while (pos.repStatus(3) == 0 && n++ < 10)
            {
                foreach (string value in new[] { "50-51", "00-01", "51-50", "01-00" })
                {
                    Assert.True(pos.makeMove(Mv(value)));
                }
            }
            Assert.True(n < 10);
            Assert.InRange(pos.repValue(pos.repStatus(3)), 9801, 9900);    // black to move: red lost
            Assert.True(pos.makeMove(Mv("50-51")));
            Assert.InRange(pos.repValue(pos.repStatus(1)), -9900, -9801);  // red to move: red lost
            // Quiet shuffling on both sides is a draw.
            pos = Load("5k3/9/9/9/9/r8/9/9/9/3K4R w");
            foreach (string value in new[] { "89-88", "05-06", "88-89", "06-05" })
            {
                Assert.True(pos.makeMove(Mv(value)));
            }
            Assert.Equal(pos.drawValue(), pos.repValue(pos.repStatus(1)));
            Assert.Equal(0, pos.repStatus(2));
        }

        [Fact]
        public void FenRoundTripThroughSquares()
        {
            foreach (string fen in new[] { START, "2bak4/4a4/4b4/9/2P6/6C2/9/4B4/3nA4/3AK1r2 b" })
            {
                var pos = Load(fen);
                string board = "";
                for (int y = 3; y <= 12; y++)
                {
                    int empty = 0;
                    for (int x = 3; x <= 11; x++)
                    {
                        int pc = pos.squares[CChess.COORD_XY(x, y)];
                        if (pc == 0)
                        {
                            empty++;
                            continue;
                        }
                        board += (empty > 0 ? empty.ToString() : "") + (pc < 16 ? "KABNRCP"[pc - 8] : char.ToLower("KABNRCP"[pc - 16]));
                        empty = 0;
                    }
                    board += (empty > 0 ? empty.ToString() : "") + (y < 12 ? "/" : "");
                }
                Assert.Equal(fen.Split(' ')[0], board);
                Assert.Equal(fen.Split(' ')[1] == "b" ? 1 : 0, pos.sdPlayer);
            }
        }
    }
}
