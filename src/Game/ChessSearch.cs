/*
 * Iterative-deepening alpha-beta search over a ChessPosition that returns a chosen move.
 * searchMain first tries a book move, then rebuilds the transposition, killer and history tables
 * and calls searchRoot at depths 1, 2, 3 and so on until time runs out, a mate-range score
 * appears, or searchUnique finds no rival move. searchRoot and searchFull recurse with
 * principal-variation windows and null-move pruning, and depth 0 hands off to searchQuiesc.
 * probeHash and recordHash share one table slot per zobristKey & hashMask, and setBestMove feeds
 * the killer and history tables that MoveSort reads for ordering. Every successful makeMove is
 * paired with UndoMakeMove, and nullMove with undoNullMove, so pos is back where it started after
 * each call.
 */
using System.Collections.Generic;
using UnityEngine;
using UI;

namespace Game
{
    public class ChessSearch
    {
        /// <summary>
        /// Gaps for shellSort, each 3 times the previous plus 1. Index 0 is never used as a gap,
        /// because the descending loop stops at stepLevel &gt; 0.
        /// </summary>
        public static int[] SHELL_STEP = new int[] { 0, 1, 4, 13, 40, 121, 364, 1093 };//希尔分组步长，可改变数组获取效率
        /// <summary>
        /// Also the number of killer slots, one per ply. When pos.distance reaches it, searchFull
        /// and searchQuiesc return pos.evaluate() instead of recursing.
        /// </summary>
        public static int LIMIT_DEPTH = 64;//最大搜索深度
        /// <summary>
        /// The null-move search runs at depth - NULL_DEPTH - 1 and its verification at depth -
        /// NULL_DEPTH. For example, depth 6 gives searches at 3 and 4.
        /// </summary>
        public static int NULL_DEPTH = 2;//空步裁剪的深度
        /// <summary>
        /// searchRoot adds the difference of two Random.Range(0, RANDOMNESS) draws to non-mate
        /// scores, so with 8 the noise lies in -7..+7.
        /// </summary>
        public static int RANDOMNESS = 8;//搜索结果随机性

        /// <summary>
        /// Bound kinds stored with each hash entry. HASH_BETA is a lower bound, used only when it
        /// reaches beta. HASH_ALPHA is an upper bound, used only when it is at or below alpha.
        /// HASH_PV is an exact value, always used.
        /// </summary>
        public static int HASH_ALPHA = 1, HASH_BETA = 2, HASH_PV = 3;

        ChessPosition pos;
        /// <summary>
        /// Empty until searchMain fills it with hashMask + 1 entries, so probing before searchMain
        /// has run would index an empty list.
        /// </summary>
        List<HashData> hashTable = new List<HashData>();//置换表
        /// <summary>
        /// Equals 2^hashLevel - 1; for example, hashLevel 16 gives 65535 and a table of 65536
        /// slots.
        /// </summary>
        int hashMask;
        /// <summary>
        /// One two-entry list per ply, indexed by pos.distance. Slot 0 holds the newest killer.
        /// </summary>
        List<List<int>> killerTable = new List<List<int>>();//杀手表
        /// <summary>
        /// Sized to 4096 by searchMain and indexed through pos.historyIndex(mv).
        /// </summary>
        List<int> historyTable = new List<int>();//历史表
        /// <summary>
        /// Carries the best root move from one deepening iteration to the next, so searchRoot and
        /// searchUnique pass it to MoveSort as the first move to try.
        /// </summary>
        int mvResult;
        /// <summary>
        /// Counts nodes entered in searchQuiesc and in searchFull when depth &gt; 0. Divided by
        /// allMillis in getKNPS.
        /// </summary>
        int allNodes;
        int allMillis;

        public ChessSearch(ChessPosition pos, int hashLevel)
        {
            // Only the mask is fixed here; the table it indexes is allocated in searchMain.
            hashMask = (1 << hashLevel) - 1;
            this.pos = pos;
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="mvs"></param>
        /// <param name="vls"></param>
        public static void shellSort(List<int> mvs, List<int> vls)
        {
            // Sorts mvs and vls together by descending vls. The loop picks the largest gap below
            // the list size. For example, with 10 moves it stops at SHELL_STEP[3] = 13, steps back
            // to 2, and sorts with gap 4 and then gap 1.
            int stepLevel = 1;
            for (; SHELL_STEP[stepLevel] < mvs.Count; stepLevel++);
            stepLevel--;
            for (; stepLevel > 0; stepLevel--)
            {
                int step = SHELL_STEP[stepLevel];
                for (int i = step; i < mvs.Count; i++)
                {
                    int mv = mvs[i];
                    int vl = vls[i];
                    int j = i - step;
                    // The strict comparison leaves entries with equal values in place rather than
                    // shifting them.
                    while (j >= 0 && vl > vls[j])
                    {
                        mvs[j + step] = mvs[j];
                        vls[j + step] = vls[j];
                        j -= step;
                    }
                    mvs[j + step] = mv;
                    vls[j + step] = vl;
                }
            }
        }

        /// <summary>
        /// 获取哈希项
        /// </summary>
        /// <returns></returns>
        public HashData getHashItem()
        {
            // Different positions can share a slot through their low key bits, which is why
            // probeHash compares zobristLock before trusting an entry.
            return hashTable[pos.zobristKey & hashMask];
        }

        /// <summary>
        /// 探测哈希表
        /// </summary>
        /// <param name="vlAlpha"></param>
        /// <param name="vlBeta"></param>
        /// <param name="depth"></param>
        /// <param name="mv"></param>
        /// <returns></returns>
        public int probeHash(int vlAlpha, int vlBeta, int depth, ref int mv)
        {
            // Returns -10000 to mean "no usable value". When the lock matches, mv still receives
            // the stored move even if the value is rejected, so searchFull can order that move
            // first.
            HashData hash = getHashItem();
            if (hash.zobristLock != pos.zobristLock)
            {
                mv = 0;
                return -10000;
            }
            mv = (int)hash.mv;
            int vl = hash.vl;
            bool mate = false;
            // Mate-range values are stored offset by the distance of the node that recorded them
            // and are re-based to the current distance here. For example, 9947 recorded at
            // distance 3 is stored as 9950 and read back at distance 5 as 9945. Stored values in
            // 9801..9900 are never returned.
            if (hash.vl > 9800)
            {
                if (hash.vl <= 9900)
                {
                    return -10000;
                }
                vl -= pos.distance;
                mate = true;
            }
            else if (hash.vl < -9800)
            {
                if (hash.vl >= -9900)
                {
                    return -10000;
                }
                vl += pos.distance;
                mate = true;
            }
            else if (hash.vl == pos.drawValue())
            {
                return -10000;
            }
            // Mate-range values skip the depth requirement; any other entry must come from at
            // least the requested depth.
            if (hash.depth < depth && !mate)
            {
                return -10000;
            }
            if (hash.flag == HASH_BETA)
            {
                return vl >= vlBeta ? vl : -10000;
            }
            else if (hash.flag == HASH_ALPHA)
            {
                return vl <= vlAlpha ? vl : -10000;
            }
            return vl;
        }

        /// <summary>
        /// 记录哈希项
        /// </summary>
        /// <param name="flag"></param>
        /// <param name="vl"></param>
        /// <param name="depth"></param>
        /// <param name="mv"></param>
        public void recordHash(int flag, int vl, int depth, int mv)
        {
            HashData hash = getHashItem();
            // Depth-preferred replacement: a shallower result never overwrites a deeper entry,
            // even when that entry belongs to another position, while an equal depth overwrites
            // it.
            if (hash.depth > depth)
            {
                return;
            }
            if (vl > 9800)
            {
                // A mate-range value in 9801..9900 with no move is not stored; with a move, it is
                // stored like any other mate value.
                if (mv == 0 && vl <= 9900)
                {
                    return;
                }
                hash.vl = vl + pos.distance;
            }
            else if (vl < -9800)
            {
                if (mv == 0 && vl >= -9900)
                {
                    return;
                }
                hash.vl = vl - pos.distance;
            }
            else if (vl == pos.drawValue() && mv == 0)
            {
                return;
            }
            else
            {
                hash.vl = vl;
            }
            hash.flag = flag;
            hash.depth = depth;
            hash.mv = mv;
            hash.zobristLock = pos.zobristLock;
        }

        /// <summary>
        /// 设置最佳着法
        /// </summary>
        /// <param name="mv"></param>
        /// <param name="depth"></param>
        public void setBestMove(int mv, int depth)
        {
            // The history bonus grows with depth squared; a cutoff at depth 4 adds 16.
            historyTable[pos.historyIndex(mv)] += depth * depth;
            List<int> killers = killerTable[pos.distance];
            // The old first killer moves to slot 1 unless mv is already first, so the two slots
            // never hold the same move after this update.
            if (killers[0] != mv)
            {
                killers[1] = killers[0];
                killers[0] = mv;
            }
        }

        /// <summary>
        /// 静态搜索
        /// </summary>
        /// <param name="vlAlpha_"></param>
        /// <param name="vlBeta"></param>
        /// <returns></returns>
        public int searchQuiesc(int vlAlpha_, int vlBeta)
        {
            // Alpha is raised on a local copy so the caller's bound is untouched.
            int vlAlpha = vlAlpha_;
            allNodes++;

            // If the score reported by pos.mateValue() already reaches beta, the node is cut
            // before any move generation.
            int vl = pos.mateValue();
            if (vl >= vlBeta)
            {
                return vl;
            }
            // A repetition seen by repStatus(1) ends the node with the repetition score.
            int rep = pos.repStatus(1);
            if (rep > 0)
            {
                return pos.repValue(rep);
            }
            if (pos.distance == LIMIT_DEPTH)
            {
                return pos.evaluate();
            }
            int vlBest = -10000;
            List<int> mvs = new List<int>();
            List<int> vls = new List<int>();
            // In check there is no stand-pat: every move is tried, ordered by history score.
            if (pos.inCheck())
            {
                mvs = pos.GenerateMoves(null);
                for (int i = 0; i < mvs.Count; i++)
                {
                    vls.Add(historyTable[pos.historyIndex(mvs[i])]);
                }
                shellSort(mvs, vls);
            }
            else
            {
                // Stand-pat: the static evaluation is a lower bound, so it can cut at once or
                // raise alpha before any capture is tried.
                vl = pos.evaluate();
                if (vl > vlBest)
                {
                    if (vl >= vlBeta)
                    {
                        return vl;
                    }
                    vlBest = vl;
                    vlAlpha = Mathf.Max(vl, vlAlpha);
                }
                // Passing vls has GenerateMoves fill scores parallel to the moves, which shellSort
                // then orders together.
                mvs = pos.GenerateMoves(vls);
                shellSort(mvs, vls);
                for (int i = 0; i < mvs.Count; i++)
                {
                    // Because && binds tighter than ||, the list is cut at the first move scoring
                    // below 10, or below 20 when its destination lies on the mover's home half.
                    // Everything after that index is dropped, even later moves that would pass the
                    // test.
                    if (vls[i] < 10 || vls[i] < 20 && CChess.HOME_HALF(CChess.DST(mvs[i]), pos.sdPlayer))
                    {
                        mvs.RemoveRange(i, mvs.Count - i);
                        break;
                    }
                }
            }
            for (int i = 0; i < mvs.Count; i++)
            {
                // A false return skips the move with no UndoMakeMove, so the code relies on
                // makeMove having left the position unchanged.
                if (!pos.makeMove(mvs[i]))
                {
                    continue;
                }
                vl = -searchQuiesc(-vlBeta, -vlAlpha);
                pos.UndoMakeMove();
                if (vl > vlBest)
                {
                    if (vl >= vlBeta)
                    {
                        return vl;
                    }
                    vlBest = vl;
                    vlAlpha = Mathf.Max(vl, vlAlpha);
                }
            }
            // vlBest stays -10000 only when no move was searched and there was no stand-pat, which
            // means the side in check had no legal reply.
            return vlBest == -10000 ? pos.mateValue() : vlBest;
        }

        /// <summary>
        /// 搜索
        /// </summary>
        /// <param name="vlAlpha_"></param>
        /// <param name="vlBeta"></param>
        /// <param name="depth"></param>
        /// <param name="noNull"></param>
        /// <returns></returns>
        public int searchFull(int vlAlpha_, int vlBeta, int depth, bool noNull)
        {
            int vlAlpha = vlAlpha_;
            // The quiescence call counts its own node, so allNodes is incremented only after this
            // return.
            if (depth <= 0)
            {
                return searchQuiesc(vlAlpha, vlBeta);
            }
            allNodes++;

            int vl = pos.mateValue();
            if (vl >= vlBeta)
            {
                return vl;
            }
            int rep = pos.repStatus(1);
            if (rep > 0)
            {
                return pos.repValue(rep);
            }
            int mvHash = 0;
            // mvHash keeps the stored move for MoveSort even when probeHash returns -10000.
            vl = probeHash(vlAlpha, vlBeta, depth, ref mvHash);
            if (vl > -10000)
            {
                return vl;
            }
            if (pos.distance == LIMIT_DEPTH)
            {
                return pos.evaluate();
            }
            // Null move is skipped right after another null move or a verification search (both
            // pass noNull = true), when in check, or when pos.nullOkay() refuses it. The null
            // search uses the window (-vlBeta, 1 - vlBeta), which only tests whether the score
            // reaches beta.
            if (!noNull && !pos.inCheck() && pos.nullOkay())
            {
                pos.nullMove();
                vl = -searchFull(-vlBeta, 1 - vlBeta, depth - NULL_DEPTH - 1, true);
                pos.undoNullMove();
                if (vl >= vlBeta)
                {
                    // When pos.nullSafe() is false, the cutoff is confirmed by a real search at
                    // depth - NULL_DEPTH with null moves disabled.
                    if (pos.nullSafe() || searchFull(vlAlpha, vlBeta, depth - NULL_DEPTH, true) >= vlBeta)
                    {
                        return vl;
                    }
                }
            }
            int hashFlag = HASH_ALPHA;
            int vlBest = -10000;
            int mvBest = 0;
            MoveSort sort = new MoveSort(mvHash, pos, killerTable, historyTable);
            int mv;
            while ((mv = sort.next()) > 0)
            {
                if (!pos.makeMove(mv))
                {
                    continue;
                }

                // A move that gives check, or a position with a single legal reply, keeps the full
                // depth instead of losing a ply.
                var dep = pos.inCheck() || sort.singleReply ? depth : depth - 1;
                // The first legal move gets the full window. Later moves first get a zero-width
                // window at alpha and are searched again with the full window only if they land
                // strictly between alpha and beta.
                if (vlBest == -10000)
                {
                    vl = -searchFull(-vlBeta, -vlAlpha, dep, false);
                }
                else
                {
                    vl = -searchFull(-vlAlpha - 1, -vlAlpha, dep, false);
                    if (vl > vlAlpha && vl < vlBeta)
                    {
                        vl = -searchFull(-vlBeta, -vlAlpha, dep, false);
                    }
                }
                pos.UndoMakeMove();
                if (vl > vlBest)
                {
                    vlBest = vl;
                    // On a cutoff the remaining moves are skipped and the entry is stored as a
                    // lower bound.
                    if (vl >= vlBeta)
                    {
                        hashFlag = HASH_BETA;
                        mvBest = mv;
                        break;
                    }
                    if (vl > vlAlpha)
                    {
                        vlAlpha = vl;
                        hashFlag = HASH_PV;
                        mvBest = mv;
                    }
                }
            }
            // No legal move was found, so nothing is stored and pos.mateValue() is returned.
            if (vlBest == -10000)
            {
                return pos.mateValue();
            }
            // If no move raised alpha, the entry is stored as HASH_ALPHA with move 0.
            recordHash(hashFlag, vlBest, depth, mvBest);
            // Killers and history are updated only when a move raised alpha or caused a cutoff.
            if (mvBest > 0)
            {
                setBestMove(mvBest, depth);
            }
            return vlBest;
        }

        /// <summary>
        /// 搜索起始着法
        /// </summary>
        /// <param name="depth"></param>
        /// <returns></returns>
        public int searchRoot(int depth)
        {
            // vlBest also serves as the root alpha: the first move is searched with the full
            // -10000..10000 window, and each later move with a zero-width window at vlBest.
            int vlBest = -10000;
            MoveSort sort = new MoveSort(mvResult, pos, killerTable, historyTable);
            int mv;
            while ((mv = sort.next()) > 0)
            {
                if (!pos.makeMove(mv))
                {
                    continue;
                }

                var dep = pos.inCheck() ? depth : depth - 1;
                int vl;
                if (vlBest == -10000)
                {
                    vl = -searchFull(-10000, 10000, dep, true);
                }
                else
                {
                    vl = -searchFull(-vlBest - 1, -vlBest, dep, false);
                    // A later move that beats vlBest is searched again with beta fixed at the
                    // maximum, so its exact score replaces vlBest.
                    if (vl > vlBest)
                    {
                        vl = -searchFull(-10000, -vlBest, dep, true);
                    }
                }
                pos.UndoMakeMove();
                if (vl > vlBest)
                {
                    vlBest = vl;
                    mvResult = mv;
                    if (vlBest > -9800 && vlBest < 9800)
                    {
                        // Noise is applied only to non-mate scores, and the noisy value becomes
                        // the bound for the remaining root moves.
                        vlBest += Mathf.FloorToInt(Random.Range(0, RANDOMNESS)) - Mathf.FloorToInt(Random.Range(0, RANDOMNESS));
                        // Shifting by 1 keeps the returned score from ever equalling
                        // pos.drawValue().
                        vlBest = vlBest == pos.drawValue() ? vlBest - 1 : vlBest;
                    }
                }
            }
            // Records the root move at distance 0, even when no move improved on -10000 and
            // mvResult is left unchanged.
            setBestMove(mvResult, depth);
            return vlBest;
        }

        /// <summary>
        /// 如果nullwindow搜索结果大于vlBeta返回false
        /// </summary>
        /// <param name="vlBeta"></param>
        /// <param name="depth"></param>
        /// <returns></returns>
        public bool searchUnique(int vlBeta, int depth)
        {
            // The first move MoveSort yields is discarded so that only the alternatives to
            // mvResult are tested.
            MoveSort sort = new MoveSort(mvResult, pos, killerTable, historyTable);
            sort.next();
            int mv;
            while ((mv = sort.next()) > 0)
            {
                if (!pos.makeMove(mv))
                {
                    continue;
                }

                // A null-window test at vlBeta: any single alternative reaching it makes the
                // method return false.
                int vl = -searchFull(-vlBeta, 1 - vlBeta, pos.inCheck() ? depth : depth - 1, false);
                pos.UndoMakeMove();
                if (vl >= vlBeta)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 搜索主控制
        /// </summary>
        /// <param name="depth"></param>
        /// <param name="millis"></param>
        /// <returns></returns>
        public int searchMain(int depth, int millis)
        {
            // A book move is played only if, after making it, repStatus(3) reports no repetition;
            // otherwise the search runs.
            mvResult = pos.bookMove();
            if (mvResult > 0)
            {
                pos.makeMove(mvResult);
                if (pos.repStatus(3) == 0)
                {
                    pos.UndoMakeMove();
                    return mvResult;
                }
                pos.UndoMakeMove();
            }
            // All three tables are rebuilt on every call, so no hash, killer or history data
            // carries over from a previous search.
            hashTable = new List<HashData>();
            for (int hashLevel = 0; hashLevel <= hashMask; hashLevel++)
            {
                hashTable.Add(new HashData());
            }
            killerTable = new List<List<int>>();
            int i;
            for (i = 0; i < LIMIT_DEPTH; i++)
            {
                killerTable.Add(new List<int>() { 0, 0 });
            }
            historyTable = new List<int>();
            for (i = 0; i < 4096; i++)
            {
                historyTable.Add(0);
            }
            // Reset after the book check so the first searchRoot orders moves without a previous
            // best.
            mvResult = 0;
            allNodes = 0;
            pos.distance = 0;
            long startTime = GetCurrentTime();
            // The time limit is checked only after a whole iteration finishes, so a deep iteration
            // can run past millis. The loop also stops on a mate-range score, or when
            // searchUnique(-9799, curDepth) reports that every other move scores below -9799.
            for (int curDepth = 1; curDepth <= depth; curDepth++)
            {
                int vl = searchRoot(curDepth);
                allMillis = (int)(GetCurrentTime() - startTime);
                if (allMillis > millis)
                {
                    break;
                }
                if (vl > 9800)
                {
                    break;
                }
                if (vl < -9800)
                {
                    break;
                }
                if (searchUnique(-9799, curDepth))
                {
                    break;
                }
            }

            return mvResult;
        }

        public long GetCurrentTime()
        {
            // Milliseconds since 1970-01-01 UTC, rounded by adding 0.5 before truncating. Only
            // differences between two calls are used.
            long time = 0;
            System.DateTime epoch = new System.DateTime(1970, 1, 1);
            System.TimeSpan span = System.DateTime.Now.ToUniversalTime() - epoch;
            time = (long)(span.TotalMilliseconds + 0.5);
            return time;
        }

        public int getKNPS()
        {
            // Nodes per millisecond, which equals thousands of nodes per second. Returns 0 when
            // allMillis is 0, and keeps the previous search's values after a book-move return.
            return allMillis > 0 ? allNodes / allMillis : 0;
        }
    }
}
