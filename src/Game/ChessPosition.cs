using System;
using System.Collections.Generic;
using UI;

namespace Game
{
    /// <summary>
    /// A xiangqi position: the board, the side to move and the moves made, with the piece rules,
    /// check and repetition tests and a static evaluation for ChessSearch. Piece codes are the
    /// type (帅0 仕1 相2 马3 车4 炮5 兵6) plus 8 for red or 16 for black; 0 is an empty square.
    /// mvList, pcList and the key and check lists hold a sentinel at index 0.
    /// </summary>
    public class ChessPosition
    {
        const int KING = 0, ADVISOR = 1, ELEPHANT = 2, HORSE = 3, ROOK = 4, CANNON = 5, PAWN = 6;
        const int MATE_VALUE = 10000;
        const int BAN_VALUE = 9850;//长将判负的分值，落在9801..9900之间
        const int DRAW_VALUE = 20;//和棋对当前搜索方略为不利
        const int ADVANCED_VALUE = 3;//先行之利
        const int NULL_OKAY_MARGIN = 200;
        const int NULL_SAFE_MARGIN = 400;

        static readonly int[] KING_DELTA = { -16, -1, 1, 16 };
        static readonly int[] ADVISOR_DELTA = { -17, -15, 15, 17 };
        // 马走日：HORSE_DELTA[i]的马腿是HORSE_LEG[i]
        static readonly int[] HORSE_DELTA = { -33, -31, -18, 14, -14, 18, 31, 33 };
        static readonly int[] HORSE_LEG = { -16, -16, -1, -1, 1, 1, 16, 16 };
        // 吃子估值用的子力：帅 仕 相 马 车 炮 兵(过河再加10)
        static readonly int[] CAPTURE_WORTH = { 50, 10, 10, 30, 50, 30, 10 };

        static readonly int[,] zobristKeyTable = new int[23, 256];
        static readonly int[,] zobristLockTable = new int[23, 256];
        static readonly int zobristKeyPlayer, zobristLockPlayer;
        static readonly Random random = new Random();
        static Dictionary<long, string[]> bookTable;

        public int[] squares = new int[256];
        public int sdPlayer;
        public int zobristKey;
        public int zobristLock;
        public int distance;
        public List<int> mvList = new List<int>() { 0 };
        public List<int> pcList = new List<int>() { 0 };
        List<int> keyList = new List<int>() { 0 };//每步之后的zobristKey
        List<bool> chkList = new List<bool>() { false };//每步之后走棋方是否被将军
        int vlRed, vlBlack;

        static ChessPosition()
        {
            // 固定种子，每次运行的键值相同
            Random r = new Random(20240501);
            for (int pc = 8; pc < 23; pc++)
            {
                for (int sq = 0; sq < 256; sq++)
                {
                    zobristKeyTable[pc, sq] = r.Next() ^ (r.Next() << 16);
                    zobristLockTable[pc, sq] = r.Next() ^ (r.Next() << 16);
                }
            }
            zobristKeyPlayer = r.Next() ^ (r.Next() << 16);
            zobristLockPlayer = r.Next() ^ (r.Next() << 16);
        }

        /// <summary>
        /// Loads the board field as ManualBoardManager does (upper case red, lower case black,
        /// ranks from the top) and the side field ("b" is black, anything else red), clearing
        /// all history.
        /// </summary>
        public void ParseFen(string fen)
        {
            squares = new int[256];
            sdPlayer = 0;
            zobristKey = zobristLock = vlRed = vlBlack = distance = 0;
            int x = CChess.FILE_LEFT;
            int y = CChess.RANK_TOP;
            int index = 0;
            for (; index < fen.Length && fen[index] != ' '; index++)
            {
                char c = fen[index];
                if (c == '/')
                {
                    x = CChess.FILE_LEFT;
                    y++;
                }
                else if (c >= '1' && c <= '9')
                {
                    x += c - '0';
                }
                else
                {
                    int pt = CChess.CHAR_TO_PIECE(char.ToUpper(c));
                    if (pt >= 0 && x <= CChess.FILE_RIGHT && y <= CChess.RANK_BOTTOM)
                    {
                        addPiece(CChess.COORD_XY(x, y), pt + (char.IsUpper(c) ? 8 : 16));
                    }
                    x++;
                }
            }
            if (index + 1 < fen.Length && fen[index + 1] == 'b')
            {
                changeSide();
            }
            mvList = new List<int>() { 0 };
            pcList = new List<int>() { 0 };
            keyList = new List<int>() { zobristKey };
            chkList = new List<bool>() { Checked() };
        }

        void addPiece(int sq, int pc)
        {
            squares[sq] = pc;
            zobristKey ^= zobristKeyTable[pc, sq];
            zobristLock ^= zobristLockTable[pc, sq];
            if (pc < 16)
            {
                vlRed += pieceValue(pc, sq);
            }
            else
            {
                vlBlack += pieceValue(pc, sq);
            }
        }

        void delPiece(int sq)
        {
            int pc = squares[sq];
            squares[sq] = 0;
            zobristKey ^= zobristKeyTable[pc, sq];
            zobristLock ^= zobristLockTable[pc, sq];
            if (pc < 16)
            {
                vlRed -= pieceValue(pc, sq);
            }
            else
            {
                vlBlack -= pieceValue(pc, sq);
            }
        }

        void changeSide()
        {
            sdPlayer = 1 - sdPlayer;
            zobristKey ^= zobristKeyPlayer;
            zobristLock ^= zobristLockPlayer;
        }

        /// <summary>
        /// 子力和位置分：兵过河翻倍，中路加分；马、车越往前越好，马在边线减分；炮在中路加分。
        /// </summary>
        static int pieceValue(int pc, int sq)
        {
            int x = CChess.FILE_X(sq);
            int advance = pc < 16 ? CChess.RANK_BOTTOM - CChess.RANK_Y(sq) : CChess.RANK_Y(sq) - CChess.RANK_TOP;
            bool center = x >= 6 && x <= 8;
            switch (pc & 7)
            {
                case ADVISOR:
                case ELEPHANT:
                    return 20;
                case HORSE:
                    return 40 + Math.Min(advance, 6) * 2 - (x == CChess.FILE_LEFT || x == CChess.FILE_RIGHT ? 4 : 0);
                case ROOK:
                    return 90 + Math.Min(advance, 6);
                case CANNON:
                    return 45 + (x == 7 ? 4 : 0);
                case PAWN:
                    return advance < 5 ? 10 : 20 + (center && advance < 9 ? 5 : 0);
            }
            return 0;
        }

        static bool IN_PALACE(int sq, int sd)
        {
            int x = CChess.FILE_X(sq);
            int y = CChess.RANK_Y(sq) - (sd == 0 ? 7 : 0);
            return x >= 6 && x <= 8 && y >= 3 && y <= 5;
        }

        /// <summary>
        /// Appends the moves of piece pc on sq. With vls null every move not onto an own piece;
        /// with vls only captures, each valued in vls as the captured worth less the mover's worth
        /// when the target is defended, so ChessSearch drops captures under 10.
        /// </summary>
        public void GeneratePieceMove(List<int> vls, List<int> mvs, int pc, int sq, int selfSideTag, int oppSideTag)
        {
            int sd = selfSideTag == 8 ? 0 : 1;
            List<int> dsts = new List<int>();
            switch (pc & 7)
            {
                case KING:
                    foreach (int d in KING_DELTA)
                    {
                        if (IN_PALACE(sq + d, sd))
                        {
                            dsts.Add(sq + d);
                        }
                    }
                    break;
                case ADVISOR:
                    foreach (int d in ADVISOR_DELTA)
                    {
                        if (IN_PALACE(sq + d, sd))
                        {
                            dsts.Add(sq + d);
                        }
                    }
                    break;
                case ELEPHANT:
                    foreach (int d in ADVISOR_DELTA)
                    {
                        // 塞象眼不能走，象不过河
                        if (CChess.IN_BOARD(sq + 2 * d) && CChess.HOME_HALF(sq + 2 * d, sd) && squares[sq + d] == 0)
                        {
                            dsts.Add(sq + 2 * d);
                        }
                    }
                    break;
                case HORSE:
                    for (int i = 0; i < 8; i++)
                    {
                        // 蹩马腿不能走
                        if (CChess.IN_BOARD(sq + HORSE_DELTA[i]) && squares[sq + HORSE_LEG[i]] == 0)
                        {
                            dsts.Add(sq + HORSE_DELTA[i]);
                        }
                    }
                    break;
                case ROOK:
                case CANNON:
                    foreach (int d in KING_DELTA)
                    {
                        int dst = sq + d;
                        for (; CChess.IN_BOARD(dst) && squares[dst] == 0; dst += d)
                        {
                            dsts.Add(dst);
                        }
                        // 车吃第一个子，炮隔一个炮架吃子
                        if ((pc & 7) == CANNON && CChess.IN_BOARD(dst))
                        {
                            for (dst += d; CChess.IN_BOARD(dst) && squares[dst] == 0; dst += d) ;
                        }
                        if (CChess.IN_BOARD(dst))
                        {
                            dsts.Add(dst);
                        }
                    }
                    break;
                case PAWN:
                    int forward = sd == 0 ? -16 : 16;
                    if (CChess.IN_BOARD(sq + forward))
                    {
                        dsts.Add(sq + forward);
                    }
                    // 过河兵可以横走
                    if (!CChess.HOME_HALF(sq, sd))
                    {
                        foreach (int d in new int[] { -1, 1 })
                        {
                            if (CChess.IN_BOARD(sq + d))
                            {
                                dsts.Add(sq + d);
                            }
                        }
                    }
                    break;
            }
            foreach (int dst in dsts)
            {
                int pcDst = squares[dst];
                if ((pcDst & selfSideTag) != 0 || vls != null && (pcDst & oppSideTag) == 0)
                {
                    continue;
                }
                mvs.Add(CChess.MOVE(sq, dst));
                if (vls != null)
                {
                    int worth = CAPTURE_WORTH[pcDst & 7] + ((pcDst & 7) == PAWN && !CChess.HOME_HALF(dst, 1 - sd) ? 10 : 0);
                    squares[sq] = 0;
                    if (attacked(dst, 1 - sd))
                    {
                        worth -= CAPTURE_WORTH[pc & 7];
                    }
                    squares[sq] = pc;
                    vls.Add(worth);
                }
            }
        }

        /// <summary>
        /// All moves of the side to move (self-check not tested). With vls only captures, valued.
        /// </summary>
        public List<int> GenerateMoves(List<int> vls)
        {
            List<int> mvs = new List<int>();
            int selfSideTag = CChess.SIDE_TAG(sdPlayer);
            for (int sq = 0; sq < 256; sq++)
            {
                if ((squares[sq] & selfSideTag) != 0)
                {
                    GeneratePieceMove(vls, mvs, squares[sq], sq, selfSideTag, CChess.OPP_SIDE_TAG(sdPlayer));
                }
            }
            return mvs;
        }

        /// <summary>
        /// The piece on SRC belongs to the side to move and its rules allow the move. Self-check is
        /// left to makeMove.
        /// </summary>
        public bool legalMove(int mv)
        {
            int sqSrc = CChess.SRC(mv);
            if (!CChess.IN_BOARD(sqSrc) || !CChess.IN_BOARD(CChess.DST(mv)) || (squares[sqSrc] & CChess.SIDE_TAG(sdPlayer)) == 0)
            {
                return false;
            }
            List<int> mvs = new List<int>();
            GeneratePieceMove(null, mvs, squares[sqSrc], sqSrc, CChess.SIDE_TAG(sdPlayer), CChess.OPP_SIDE_TAG(sdPlayer));
            return mvs.Contains(mv);
        }

        /// <summary>
        /// Is square sq attacked by side sd? Kings facing each other on an open file count as an
        /// attack on the king.
        /// </summary>
        bool attacked(int sq, int sd)
        {
            int tag = CChess.SIDE_TAG(sd);
            foreach (int d in KING_DELTA)
            {
                int s = sq + d;
                for (; CChess.IN_BOARD(s) && squares[s] == 0; s += d) ;
                if (!CChess.IN_BOARD(s))
                {
                    continue;
                }
                if (squares[s] == tag + ROOK || squares[s] == tag + KING &&
                    (s == sq + d && IN_PALACE(sq, sd) || d * d == 256 && squares[sq] == CChess.OPP_SIDE_TAG(sd)))
                {
                    return true;
                }
                for (s += d; CChess.IN_BOARD(s) && squares[s] == 0; s += d) ;
                if (CChess.IN_BOARD(s) && squares[s] == tag + CANNON)
                {
                    return true;
                }
            }
            for (int i = 0; i < 8; i++)
            {
                int sqHorse = sq - HORSE_DELTA[i];
                if (squares[sqHorse] == tag + HORSE && squares[sqHorse + HORSE_LEG[i]] == 0)
                {
                    return true;
                }
            }
            if (squares[sq - (sd == 0 ? -16 : 16)] == tag + PAWN)
            {
                return true;
            }
            foreach (int d in new int[] { -1, 1 })
            {
                if (squares[sq + d] == tag + PAWN && !CChess.HOME_HALF(sq + d, sd))
                {
                    return true;
                }
            }
            foreach (int d in ADVISOR_DELTA)
            {
                if (squares[sq - d] == tag + ADVISOR && IN_PALACE(sq, sd) ||
                    squares[sq - 2 * d] == tag + ELEPHANT && squares[sq - d] == 0 && CChess.HOME_HALF(sq, sd))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Is the side to move in check now? Computed from the board.
        /// </summary>
        public bool Checked()
        {
            // 帅(将)只在九宫里
            int rankTop = sdPlayer == 0 ? 10 : 3;
            for (int sq = CChess.COORD_XY(6, rankTop); sq <= CChess.COORD_XY(8, rankTop + 2); sq++)
            {
                if (squares[sq] == CChess.SIDE_TAG(sdPlayer) + KING && IN_PALACE(sq, sdPlayer))
                {
                    return attacked(sq, 1 - sdPlayer);
                }
            }
            return false;
        }

        /// <summary>
        /// Is the side to move in check? Read from the value stored with the last move.
        /// </summary>
        public bool inCheck()
        {
            return chkList[chkList.Count - 1];
        }

        /// <summary>
        /// Plays mv. If the mover's king is then in check the move is taken back and false is
        /// returned, the position unchanged.
        /// </summary>
        public bool makeMove(int mv)
        {
            int sqSrc = CChess.SRC(mv);
            int sqDst = CChess.DST(mv);
            int pc = squares[sqSrc];
            int pcCaptured = squares[sqDst];
            if (pcCaptured > 0)
            {
                delPiece(sqDst);
            }
            delPiece(sqSrc);
            addPiece(sqDst, pc);
            if (Checked())
            {
                delPiece(sqDst);
                addPiece(sqSrc, pc);
                if (pcCaptured > 0)
                {
                    addPiece(sqDst, pcCaptured);
                }
                return false;
            }
            changeSide();
            mvList.Add(mv);
            pcList.Add(pcCaptured);
            keyList.Add(zobristKey);
            chkList.Add(Checked());
            distance++;
            return true;
        }

        public void UndoMakeMove()
        {
            int mv = mvList[mvList.Count - 1];
            int pcCaptured = pcList[pcList.Count - 1];
            undoNullMove();
            int pc = squares[CChess.DST(mv)];
            delPiece(CChess.DST(mv));
            addPiece(CChess.SRC(mv), pc);
            if (pcCaptured > 0)
            {
                addPiece(CChess.DST(mv), pcCaptured);
            }
        }

        /// <summary>
        /// 空着：走棋方让一步。mvList记0，重复检测到此为止。
        /// </summary>
        public void nullMove()
        {
            changeSide();
            mvList.Add(0);
            pcList.Add(0);
            keyList.Add(zobristKey);
            chkList.Add(false);
            distance++;
        }

        public void undoNullMove()
        {
            int last = mvList.Count - 1;
            mvList.RemoveAt(last);
            pcList.RemoveAt(last);
            keyList.RemoveAt(last);
            chkList.RemoveAt(last);
            distance--;
            changeSide();
        }

        int selfValue()
        {
            return sdPlayer == 0 ? vlRed : vlBlack;
        }

        public bool nullOkay()
        {
            return selfValue() > NULL_OKAY_MARGIN;
        }

        public bool nullSafe()
        {
            return selfValue() > NULL_SAFE_MARGIN;
        }

        /// <summary>
        /// No move of the side to move is accepted by makeMove: checkmate or stalemate, both lost.
        /// </summary>
        public bool isMate()
        {
            foreach (int mv in GenerateMoves(null))
            {
                if (makeMove(mv))
                {
                    UndoMakeMove();
                    return false;
                }
            }
            return true;
        }

        public bool captured()
        {
            return pcList[pcList.Count - 1] > 0;
        }

        /// <summary>
        /// Looks back through the moves since the last capture or null move for the current
        /// position with the same side to move, and returns 0 unless it occurred recur times
        /// before. Otherwise 1, plus 2 if every move of the side to move in the cycle gave check,
        /// plus 4 if every move of the opponent did.
        /// </summary>
        public int repStatus(int recur)
        {
            bool selfCheck = true, oppCheck = true;
            int last = mvList.Count - 1;
            for (int i = last; i > 0 && mvList[i] > 0 && pcList[i] == 0; i--)
            {
                // Move i was made by the opponent when (last - i) is even.
                bool byOpp = (last - i) % 2 == 0;
                if (byOpp)
                {
                    oppCheck &= chkList[i];
                }
                else
                {
                    selfCheck &= chkList[i];
                    if (keyList[i - 1] == zobristKey && --recur == 0)
                    {
                        return 1 + (selfCheck ? 2 : 0) + (oppCheck ? 4 : 0);
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Score of a repetition from the side to move's view: the side that checked all the way
        /// loses by BAN_VALUE, otherwise a draw.
        /// </summary>
        public int repValue(int status)
        {
            int vl = ((status & 2) != 0 ? -BAN_VALUE : 0) + ((status & 4) != 0 ? BAN_VALUE : 0);
            return vl == 0 ? drawValue() : vl;
        }

        public int mateValue()
        {
            return distance - MATE_VALUE;
        }

        public int drawValue()
        {
            return (distance & 1) == 0 ? -DRAW_VALUE : DRAW_VALUE;
        }

        public int evaluate()
        {
            return (sdPlayer == 0 ? vlRed - vlBlack : vlBlack - vlRed) + ADVANCED_VALUE;
        }

        /// <summary>
        /// Index into the 4096 history counters: moving piece code (low 4 bits) and destination.
        /// </summary>
        public int historyIndex(int mv)
        {
            return ((squares[CChess.SRC(mv)] & 15) << 8) + CChess.DST(mv);
        }

        /// <summary>
        /// A move from the opening book (Book.data) for this position, or 0. The book positions are
        /// built once by playing each line from the start position.
        /// </summary>
        public int bookMove()
        {
            if (bookTable == null)
            {
                bookTable = new Dictionary<long, string[]>();
                ChessPosition pos = new ChessPosition();
                for (int i = 0; i < Book.data.GetLength(0); i++)
                {
                    pos.ParseFen(GameClient.ClientData.GameFEN);
                    foreach (string value in Book.data[i, 0].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        pos.makeMove(CChess.ConvertMV(value));
                    }
                    bookTable[((long)pos.zobristKey << 32) + (uint)pos.zobristLock] = Book.data[i, 1].Split(' ');
                }
            }
            string[] values;
            if (!bookTable.TryGetValue(((long)zobristKey << 32) + (uint)zobristLock, out values))
            {
                return 0;
            }
            return CChess.ConvertMV(values[random.Next(values.Length)]);
        }
    }
}
