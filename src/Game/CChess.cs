using System;

namespace UI
{
    /// <summary>
    /// Board geometry and move encoding. The board is 16x16: sq = x + (y << 4), the play area is
    /// files 3..11 and ranks 3..12, rank 3 at the top (black) and rank 12 at the bottom (red).
    /// A move is src + (dst << 8), so every real move is above 0 and 0 means no move.
    /// </summary>
    public static class CChess
    {
        public const int FILE_LEFT = 3;
        public const int FILE_RIGHT = 11;
        public const int RANK_TOP = 3;
        public const int RANK_BOTTOM = 12;

        public static bool IN_BOARD(int sq)
        {
            return FILE_X(sq) >= FILE_LEFT && FILE_X(sq) <= FILE_RIGHT && RANK_Y(sq) >= RANK_TOP && RANK_Y(sq) <= RANK_BOTTOM;
        }

        public static int FILE_X(int sq)
        {
            return sq & 15;
        }

        public static int RANK_Y(int sq)
        {
            return sq >> 4;
        }

        public static int COORD_XY(int x, int y)
        {
            return x + (y << 4);
        }

        // 棋盘旋转180度，(x,y)变为(14-x,15-y)，两次翻转还原
        public static int SQUARE_FLIP(int sq)
        {
            return 254 - sq;
        }

        // 红方(0)棋子带8，黑方(1)棋子带16
        public static int SIDE_TAG(int sd)
        {
            return 8 + (sd << 3);
        }

        public static int OPP_SIDE_TAG(int sd)
        {
            return 16 - (sd << 3);
        }

        // 红方己方半场是第8..12行，黑方是第3..7行
        public static bool HOME_HALF(int sq, int sd)
        {
            return sd == 0 ? RANK_Y(sq) >= 8 : RANK_Y(sq) <= 7;
        }

        public static int MOVE(int sqSrc, int sqDst)
        {
            return sqSrc + (sqDst << 8);
        }

        public static int SRC(int mv)
        {
            return mv & 255;
        }

        public static int DST(int mv)
        {
            return mv >> 8;
        }

        public static int ASC(char c)
        {
            return c;
        }

        public static char CHR(int code)
        {
            return (char)code;
        }

        // FEN大写字母转棋子类型：帅0 仕1 相2 马3 车4 炮5 兵6，其他为-1
        public static int CHAR_TO_PIECE(char c)
        {
            return "KABNRCP".IndexOf(c);
        }

        /// <summary>
        /// Decodes a stored puzzle move "src-dest" as ManualBoardManager does: tens digit the file,
        /// units digit the rank, both plus 3. The start placeholder, a square to itself, gives 0, so
        /// it matches the sentinel at mvList[0].
        /// </summary>
        public static int ConvertMV(string value)
        {
            string[] arr = value.Split('-');
            int src = Convert.ToInt32(arr[0]);
            int dest = Convert.ToInt32(arr[1]);
            return src == dest ? 0 : MOVE(COORD_XY(src / 10 + 3, src % 10 + 3), COORD_XY(dest / 10 + 3, dest % 10 + 3));
        }
    }
}
