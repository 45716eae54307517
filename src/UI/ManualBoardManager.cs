/*
 * Replays a fixed solution for the current endgame level stored in Client.ModEndGame.levelInfo.
 * InitEndGame turns the level's move strings into CChess moves in mvs, and CreateBoard fills
 * squares from the level FEN and creates the pieces through PieceManualManager. Forward, Back,
 * JumpToBegin, JumpToEnd and the AutoPlay coroutine move MoveIndex through mvs. The mvList and
 * pclist stacks record each applied move and what stood on its destination, so stepping back
 * restores squares exactly. Each step is mirrored on screen by PieceManualSelectManager, and
 * ManualBtnGroup's buttons follow the position. A restart must clear the board before parsing
 * again, because ParseFen writes into squares without clearing it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameClient;

namespace UI
{
    public class ManualBoardManager : MonoBehaviour
    {
        public static ManualBoardManager instance;

        /// <summary>
        /// 当前显示的的走棋序列
        /// </summary>
        List<int> mvs = new List<int>();

        /// <summary>
        /// 撤回栈
        /// </summary>
        Stack<int> mvList = new Stack<int>();

        /// <summary>
        /// 走棋序列
        /// </summary>
        public int moveIndex;

        /// <summary>
        /// 吃掉的棋子栈
        /// </summary>
        Stack<int> pclist = new Stack<int>();

        /// <summary>
        /// A 16x16 board indexed by CChess square. 0 marks an empty cell after ClearBoard, and
        /// ParseFen stores piece codes as type + 8 for uppercase letters and type + 16 for
        /// lowercase.
        /// </summary>
        int[] squares = new int[256];

        /// <summary>
        /// Holds the running Play enumerator so StopAutoPlay can stop that exact coroutine.
        /// </summary>
        IEnumerator coroutine;

        private void Awake()
        {
            instance = this;
        }

        void OnEnable()
        {
            // On first activation OnEnable runs before Start, so isStart is still false and Start
            // does the setup. Later enables rebuild only when a new level has been flagged.
            if (isStart && Client.ModEndGame.newLevel)
            {
                RestartGame();
                ManualBtnGroup.instance.Begin();
                Client.ModEndGame.newLevel = false;
            }
        }

        void OnDisable()
        {
            // Leaving auto-play running on a disabled object would leave the buttons disabled, so
            // it is stopped first.
            if (ManualBtnGroup.instance.IsAuto())
            {
                StopAutoPlay();
            }
        }
        bool isStart;
        // Use this for initialization
        void Start()
        {

            isStart = true;
            InitEndGame();
            CreateBoard();
            Client.ModEndGame.newLevel = false;
        }

        private void RestartGame()
        {
            ClearBoard();
            InitEndGame();
            CreateBoard();
        }

        private void InitEndGame()
        {
            // Assigning through the property also refreshes the tip for step 0.
            MoveIndex = 0;
            foreach (var moveInfo in Client.ModEndGame.levelInfo.moveList)
            {
                // Each entry is "src-dest" with two-digit squares: the tens digit is the column
                // and the units digit the row, both offset by 3 into CChess coordinates. For
                // example, 47 becomes COORD_XY(7, 10). Convert.ToInt32 throws on non-numeric text.
                string[] arr = moveInfo.value.Split('-');

                int src = Convert.ToInt32(arr[0]);
                int dest = Convert.ToInt32(arr[1]);
                int srcNew = CChess.COORD_XY(src / 10 + 3, src % 10 + 3);
                int destNew = CChess.COORD_XY(dest / 10 + 3, dest % 10 + 3);
                int mv = CChess.MOVE(srcNew, destNew);
                mvs.Add(mv);
            }
        }

        /// <summary>
        /// 当前走棋步数
        /// </summary>
        public int MoveIndex
        {
            // Shows the tip only when the level entry at the new index has a non-empty desc.
            // Indexes past the list hide it.
            get
            {
                return moveIndex;
            }
            set
            {
                moveIndex = value;
                if (moveIndex < Client.ModEndGame.levelInfo.moveList.Count)
                {
                    var desc = Client.ModEndGame.levelInfo.moveList[moveIndex].desc;
                    if (!string.IsNullOrEmpty(desc))
                    {
                        Debug.Log("moveIndex " + moveIndex);
                        Debug.LogError("显示提示");
                        EndGame.instance.ShowMannalMoveTip(true);
                    }
                    else
                    {
                        EndGame.instance.ShowMannalMoveTip(false);
                    }
                }
                else
                {
                    EndGame.instance.ShowMannalMoveTip(false);
                }
            }
        }

        /// <summary>
        /// 获取走棋
        /// </summary>
        /// <returns></returns>
        public string GetMannalTip()
        {
            // Reads the entry at MoveIndex directly, so it assumes MoveIndex is inside the level's
            // move list.
            return Client.ModEndGame.levelInfo.moveList[MoveIndex].desc;
        }

        /// <summary>
        /// 向前走棋
        /// </summary>
        /// <param name="action"></param>
        public void Forward(Action action)
        {
            // At the last index there is nothing to play, but the callback is still invoked so a
            // caller waiting on it continues.
            if (MoveIndex >= mvs.Count - 1)
            {
                if (action != null)
                    action();

                return;
            }
            //记录当前索引
            MoveIndex++;
            int mv = mvs[MoveIndex];
            //获取走棋
            int sqSrc = CChess.SRC(mv);
            int sqDst = CChess.DST(mv);
            // Pushing the move and the prior destination content, which is NONE or a captured
            // piece, keeps mvList.Count equal to MoveIndex.
            mvList.Push(mv);
            pclist.Push(squares[sqDst]);
            //移动棋子
            squares[sqDst] = squares[sqSrc];
            squares[sqSrc] = (int)NewPieceType.NONE;
            //选中棋子
            PieceManualSelectManager.instance.MoveChess(sqSrc, sqDst, action, true);
            //显示刷新
            if (MoveIndex >= mvs.Count - 1)
            {
                ManualBtnGroup.instance.End();
            }
            else
            {
                ManualBtnGroup.instance.Forward();
            }
        }

        /// <summary>
        /// 向后走棋
        /// </summary>
        public void Back(Action action)
        {
            // At the start the callback is still invoked even though nothing is undone.
            if (MoveIndex <= 0)
            {
                if (action != null)
                    action();
                return;
            }
            // Pops in the reverse order of Forward and puts back the captured content, or NONE, on
            // the destination.
            int mv = mvList.Pop();//得到走棋
            int pc = pclist.Pop();//得到被棋子
            //获取走棋
            int sqSrc = CChess.SRC(mv);
            int sqDst = CChess.DST(mv);
            squares[sqSrc] = squares[sqDst];
            squares[sqDst] = pc;
            //选中棋子
            PieceManualSelectManager.instance.UndoMoveChess(sqSrc, sqDst, pc, action, true);
            MoveIndex--;
            //显示刷新
            if (MoveIndex <= 0)
            {
                //棋盘已经在起始位置
                ManualBtnGroup.instance.Begin();
            }
            else
            {
                ManualBtnGroup.instance.Back();
            }
        }

        /// <summary>
        /// 跳转到开始位置
        /// </summary>
        public void JumpToBegin()
        {
            // Repeats Back's restoration for every played move without callbacks or animation,
            // then resets the buttons and selection once at the end.
            while (MoveIndex > 0)
            {
                int mv = mvList.Pop();//得到走棋
                int pc = pclist.Pop();//得到被棋子
                //获取走棋
                int sqSrc = CChess.SRC(mv);
                int sqDst = CChess.DST(mv);
                squares[sqSrc] = squares[sqDst];
                squares[sqDst] = pc;
                PieceManualSelectManager.instance.UndoMoveChess(sqSrc, sqDst, pc, null, false);
                MoveIndex--;
            }
            ManualBtnGroup.instance.Begin();
            PieceManualSelectManager.instance.ClearAllSelect();
        }

        /// <summary>
        /// 跳转到结尾位置
        /// </summary>
        public void JumpToEnd()
        {
            // Repeats Forward's bookkeeping up to the last index without callbacks or animation.
            while (MoveIndex < mvs.Count - 1)
            {
                //记录当前索引
                MoveIndex++;
                int mv = mvs[MoveIndex];
                //获取走棋
                int sqSrc = CChess.SRC(mv);
                int sqDst = CChess.DST(mv);
                mvList.Push(mv);
                pclist.Push(squares[sqDst]);
                //移动棋子
                squares[sqDst] = squares[sqSrc];
                squares[sqSrc] = (int)NewPieceType.NONE;
                //选中棋子
                PieceManualSelectManager.instance.MoveChess(sqSrc, sqDst, null, false);
            }
            ManualBtnGroup.instance.End();
            PieceManualSelectManager.instance.ClearAllSelect();
        }

        public void AutoPlay()
        {
            // Forward re-enables buttons through ManualBtnGroup, so Play disables them again after
            // every step.
            ManualBtnGroup.instance.DisAbleMoveBtn();
            coroutine = Play();
            StartCoroutine(coroutine);
        }

        IEnumerator Play()
        {
            while (MoveIndex < mvs.Count - 1)
            {
                // One move per second until the last index, then auto-play ends through
                // StopAutoPlay.
                yield return new WaitForSeconds(1f);
                Forward(null);
                ManualBtnGroup.instance.DisAbleMoveBtn();
            }

            StopAutoPlay();
        }

        public void StopAutoPlay()
        {
            if (coroutine != null)
                StopCoroutine(coroutine);

            // Chooses the button state from the position: End at the last index, Begin at 0,
            // otherwise all move buttons.
            if (MoveIndex >= mvs.Count - 1)
            {
                ManualBtnGroup.instance.End();
            }
            else if (MoveIndex == 0)
            {
                ManualBtnGroup.instance.Begin();
            }
            else
            {
                ManualBtnGroup.instance.ShowAllMoveBtn();
            }
        }

        public void CreateBoard()
        {
            // Walks all 256 indices but creates pieces only on in-board, non-empty squares,
            // passing CChess coordinates that PieceManualManager shifts back by 3.
            ParseFen(Client.ModEndGame.levelInfo.FEN);
            for (int index = 0; index < squares.Length; index++)
            {
                if (CChess.IN_BOARD(index))
                {
                    int sq = index;
                    int pc = squares[sq];
                    if (pc != (int)NewPieceType.NONE)
                    {
                        int x = CChess.FILE_X(index);
                        int y = CChess.RANK_Y(index);
                        PieceManualManager.instance.CreatePiece(x, y, index, pc);
                    }
                }
            }
        }

        /// <summary>
        /// 清除棋盘
        /// </summary>
        public void ClearBoard()
        {
            PieceManualManager.instance.RemoveAllPiece();
            PieceManualSelectManager.instance.ClearAllSelect();
            // Zeroes all 256 cells because ParseFen only writes occupied squares.
            for (int i = 0; i < 16 * 16; ++i)
            {
                squares[i] = 0;
            }
            mvs.Clear();
            mvList.Clear();
            pclist.Clear();
            MoveIndex = 0;
        }

        /// <summary>
        /// Reads only the piece-placement field, up to the first space or the end of the string.
        /// '/' starts the next rank and stops parsing after RANK_BOTTOM. A digit skips that many
        /// files but never past FILE_RIGHT. A letter places a piece only while x is within
        /// FILE_RIGHT. Characters that CHAR_TO_PIECE rejects still advance x.
        /// </summary>
        public void ParseFen(string fen)
        {
            int x = CChess.FILE_LEFT;
            int y = CChess.RANK_TOP;
            int index = 0;
            if (index == fen.Length)
            {
                return;
            }

            char c = fen[index];
            while (c != ' ')
            {
                if (c == '/')
                {
                    x = CChess.FILE_LEFT;
                    y = y + 1;
                    if (y > CChess.RANK_BOTTOM)
                    {
                        break;
                    }
                }
                else if (c >= '1' && c <= '9')
                {
                    for (int k = 0; k < (CChess.ASC(c) - CChess.ASC('0')); k++)
                    {
                        if (x >= CChess.FILE_RIGHT)
                        {
                            break;
                        }
                        x++;
                    }
                }
                else if (c >= 'A' && c <= 'Z')
                {
                    if (x <= CChess.FILE_RIGHT)
                    {
                        int pt = CChess.CHAR_TO_PIECE(c);
                        if (pt >= 0)
                        {
                            squares[CChess.COORD_XY(x, y)] = pt + 8;
                        }
                        x = x + 1;
                    }
                }
                else if (c >= 'a' && c <= 'z')
                {
                    if (x <= CChess.FILE_RIGHT)
                    {
                        // Lowercase letters are shifted to uppercase so one lookup serves both
                        // sides, and only the +16 code differs.
                        int pt = CChess.CHAR_TO_PIECE(CChess.CHR(CChess.ASC(c) + CChess.ASC('A') - CChess.ASC('a')));
                        if (pt >= 0)
                        {
                            squares[CChess.COORD_XY(x, y)] = pt + 16;
                        }
                        x = x + 1;
                    }
                }
                index++;
                if (index == fen.Length)
                {
                    return;
                }
                c = fen[index];
            }
            index++;
            if (index == fen.Length)
            {
                return;
            }
        }
    }
}
