/*
 * Yields the moves of a position one per call to next(), driven by a phase field that each case
 * advances before trying its move, so the next call resumes at the following phase; a case with
 * nothing to give falls through with goto case. Out of check, the hash move and the killers are
 * tried before any list is built, and the full list is generated and sorted by history score only
 * after them. In check, the constructor builds and sorts the list at once and starts in the last
 * phase.
 */
using System.Collections.Generic;

namespace Game
{
    /// <summary>
    /// Hands ChessSearch the moves of pos one by one: the hash move first, then the two killers of
    /// this ply, then the rest by history score. next() gives 0 when done. In check every reply is
    /// tried at once, so singleReply tells whether exactly one is legal.
    /// </summary>
    public class MoveSort
    {
        const int PHASE_HASH = 0, PHASE_KILLER_1 = 1, PHASE_KILLER_2 = 2, PHASE_GEN_MOVES = 3, PHASE_REST = 4;

        ChessPosition pos;
        List<int> historyTable;
        int mvHash, mvKiller1, mvKiller2;
        int phase;
        int index;
        List<int> mvs = new List<int>();
        public bool singleReply;

        public MoveSort(int mvHash, ChessPosition pos, List<List<int>> killerTable, List<int> historyTable)
        {
            this.pos = pos;
            this.historyTable = historyTable;
            if (pos.inCheck())
            {
                // 被将军时只留下能应将的着法，哈希着法排在最前
                phase = PHASE_REST;
                List<int> vls = new List<int>();
                foreach (int mv in pos.GenerateMoves(null))
                {
                    // A reply counts as legal when makeMove accepts it; it is undone at once, so
                    // pos is left as it was.
                    if (pos.makeMove(mv))
                    {
                        pos.UndoMakeMove();
                        mvs.Add(mv);
                        vls.Add(mv == mvHash ? int.MaxValue : historyTable[pos.historyIndex(mv)]);
                    }
                }
                ChessSearch.shellSort(mvs, vls);
                singleReply = mvs.Count == 1;
            }
            else
            {
                phase = PHASE_HASH;
                this.mvHash = mvHash;
                mvKiller1 = killerTable[pos.distance][0];
                mvKiller2 = killerTable[pos.distance][1];
            }
        }

        public int next()
        {
            switch (phase)
            {
                case PHASE_HASH:
                    phase = PHASE_KILLER_1;
                    // 0 stands for no move; a stored move is handed out only if legalMove accepts
                    // it in this position.
                    if (mvHash > 0 && pos.legalMove(mvHash))
                    {
                        return mvHash;
                    }
                    goto case PHASE_KILLER_1;
                case PHASE_KILLER_1:
                    phase = PHASE_KILLER_2;
                    // A killer equal to the hash move is skipped, so that move is not given twice.
                    if (mvKiller1 > 0 && mvKiller1 != mvHash && pos.legalMove(mvKiller1))
                    {
                        return mvKiller1;
                    }
                    goto case PHASE_KILLER_2;
                case PHASE_KILLER_2:
                    phase = PHASE_GEN_MOVES;
                    if (mvKiller2 > 0 && mvKiller2 != mvHash && pos.legalMove(mvKiller2))
                    {
                        return mvKiller2;
                    }
                    goto case PHASE_GEN_MOVES;
                case PHASE_GEN_MOVES:
                    phase = PHASE_REST;
                    mvs = pos.GenerateMoves(null);
                    List<int> vls = new List<int>();
                    foreach (int mv in mvs)
                    {
                        vls.Add(historyTable[pos.historyIndex(mv)]);
                    }
                    ChessSearch.shellSort(mvs, vls);
                    goto default;
                default:
                    // 已经给过的哈希着法和杀手着法不再给
                    while (index < mvs.Count)
                    {
                        int mv = mvs[index++];
                        // In check these three fields stay 0, so every sorted reply passes this
                        // test.
                        if (mv != mvHash && mv != mvKiller1 && mv != mvKiller2)
                        {
                            return mv;
                        }
                    }
                    // index stays at mvs.Count, so later calls keep returning 0.
                    return 0;
            }
        }
    }
}
