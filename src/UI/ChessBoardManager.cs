/*
 * Runs one xiangqi game scene as a Unity singleton. Taps from ClickSquare, moves from
 * AddMoveByServer and most AI moves from TurnAI go through addMove, which checks the move on the
 * shared ChessPosition, scores it with EvaluateMoveResult and starts MoveChess. The animation
 * callback then plays sounds, updates move counts and the turn, and either shows the game-over
 * dialog or starts the next AI turn. The isBusy flag is shared state that blocks taps during
 * setup, animations, AI search, retraction and the game-over delay. RestartGame must run before
 * play, because it builds a fresh position and resets the counters. Display squares differ from
 * position squares when computer is 0, so conversions between them go through flipped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Game;
using GameClient;
using UI;
using UnityEngine;

namespace UI
{
    public class ChessBoardManager : MonoBehaviour
    {
        /// <summary>
        /// Awake stores this component here, so other scripts reach the board through
        /// ChessBoardManager.instance.
        /// </summary>
        public static ChessBoardManager instance;

        /// <summary>
        /// flipped mirrors squares only when this is 0; with -1 or 1, display squares and position
        /// squares are the same.
        /// </summary>
        private int computer = -1; // The computer's side (value 0 = red,  1 = black, -1 = no computer)
        [HideInInspector] public ChessPosition pos;

        private ChessSearch search; // The AI that searches moves
        /// <summary>
        /// Holds a position square that has already been passed through flipped, and 0 means
        /// nothing is selected; ClickSquare tries a move only when it is above 0.
        /// </summary>
        private int sqSelected; // The currently selected square
        private int mvLast; // The last move
        /// <summary>
        /// This is passed as the time limit to searchMain. InitDefaultData resets it to 10, and
        /// SetAiLevel replaces it with a power of 10.
        /// </summary>
        private int millis; // The millisecond clocks
        private bool busy;
        /// <summary>
        /// The outcome from the local side's view. It stays RESULT_UNKNOWN while play continues,
        /// and any other value blocks ClickSquare and disables undo and draw.
        /// </summary>
        private GAMESTATU result;
        private AILEVEL aiLevel;
        /// <summary>
        /// Set by preGetAiMoveResult or by the move animation callback, and passed to
        /// ConvertToCapGameStatu when a move is reported online.
        /// </summary>
        private bool isChecked;

        [HideInInspector] public int currentChessState = 0;

        /// <summary>
        /// False during the first OnEnable, because Unity calls OnEnable before Start; Start sets
        /// it, so later re-enables rebuild the board themselves.
        /// </summary>
        private bool isStart;

        /// <summary>
        /// Blocks ClickSquare and is exposed through CanOperation; it is set during setup, move
        /// animations, AI thinking, retraction and the game-over delay.
        /// </summary>
        private bool isBusy;
        /// <summary>
        /// The remaining undos. Change it only through the UndoCount property, so that undoEvent
        /// listeners are told.
        /// </summary>
        private int undoCount = 3;

        public System.Action<int> undoEvent;
        private int drawnCount = 3;

        public System.Action<int> drawnEvent;

        /// <summary>
        /// Handle of the running TurnAI coroutine, kept so that a restart or an online exit can
        /// stop a pending AI move.
        /// </summary>
        private Coroutine aiCoroutine;


        private void Awake()
        {
            instance = this;
        }

        /// <summary>
        /// On the first enable Start has not yet run, so only later re-enables clear and
        /// reinitialize the board here. The ad banner is requested half a second after every
        /// enable.
        /// </summary>
        private void OnEnable()
        {
            if (isStart)
            {
                ClearBoard();
                InitGame();
            }

            StartCoroutine(ShowAds());
        }

        IEnumerator ShowAds()
        {
            yield return new WaitForSeconds(0.5f);
            Client.ModAds.ShowBanner();
        }

        private void Start()
        {
            isStart = true;
            StartCoroutine(FirstStartGame());
        }

        IEnumerator FirstStartGame()
        {
            InitGame();
            yield return 0;
        }

        private void InitGame()
        {
            RestartGame();
            AudioController.Instance.SetBKMusic(MenuType.GamePlay);
        }

        /// <summary>
        /// Resets per-game state and creates an empty ChessPosition. isBusy is left true, and
        /// StartGame clears it after drawing the board. Setting UndoCount and DrawnCount through
        /// their properties fires undoEvent and drawnEvent only if the counts were not already 3.
        /// </summary>
        public void InitDefaultData()
        {
            isChecked = false;
            // The search is dropped here, so no AI plays until setSearch is called with a nonzero
            // hash level.
            search = null; // The AI that searches moves
            sqSelected = 0; // The currently selected square
            mvLast = 0; // The last move
            millis = 10; // The millisecond clocks
            result = GAMESTATU.RESULT_UNKNOWN;
            UndoCount = 3;
            DrawnCount = 3;
            pos = new ChessPosition();
            isBusy = true;
        }

        public void StartGame()
        {
            CreateBoard();
            isBusy = false;
        }

        /// <summary>
        /// Resets state first, then stops any pending AI coroutine so that a move from the previous
        /// game cannot land on the new position. It then hands control to the mode's own starter
        /// and logs analytics; ONLINE and NONE start nothing here.
        /// </summary>
        public void RestartGame()
        {
            InitDefaultData();
            if (aiCoroutine != null)
            {
                StopCoroutine(aiCoroutine);
            }

            switch (Client.ModGame.GameMode)
            {
                case GAMEMODE.NONE:
                    break;
                case GAMEMODE.PLAYER_AI:
                    SingleGame.instance.StartPlayerWithAi();
                    Client.ModPlugin.AnalyticsManager.StartLevel(AnalyticsEventId.SG_Level);
                    if (Client.ModGame.AiLevel == AILEVEL.SIMPLE)
                    {
                        Client.ModPlugin.AnalyticsManager.Event(AnalyticsEventId.Game_AI_Easy);
                    }
                    else if (Client.ModGame.AiLevel == AILEVEL.NORMAL)
                    {
                        Client.ModPlugin.AnalyticsManager.Event(AnalyticsEventId.Game_AI_Normal);
                    }
                    else if (Client.ModGame.AiLevel == AILEVEL.HARD)
                    {
                        Client.ModPlugin.AnalyticsManager.Event(AnalyticsEventId.Game_AI_Hard);
                    }

                    break;
                case GAMEMODE.PLAYER_PALYER:
                    SingleGame.instance.StartPlayeWithPLayer();
                    Client.ModPlugin.AnalyticsManager.StartLevel(AnalyticsEventId.MG_Level);
                    break;
                case GAMEMODE.ENDGAME:
                    EndGame.instance.StartEndGame();
                    Client.ModPlugin.AnalyticsManager.StartLevel(
                        AnalyticsEventId.EG_Level + string.Format("{0:D3}", Client.ModEndGame.SelectIndex));
                    break;
                case GAMEMODE.ONLINE:
                    break;
                default:
                    break;
            }
        }

        public void OnlineGameRunAway()
        {
            if (aiCoroutine != null)
            {
                StopCoroutine(aiCoroutine);
            }
        }

        /// <summary>
        /// Loads the FEN from gameInfo into pos and spawns a piece object for every occupied board
        /// square, after ClearBoard removes the previous pieces. The loop walks display squares and
        /// reads the position at flipped(sq). When computer is 0, the piece shown at a display
        /// square is therefore the one on the mirrored position square.
        /// </summary>
        public void CreateBoard()
        {
            ClearBoard();
            pos.ParseFen(Client.ModGame.gameInfo.Fen);
            for (var sq = 0; sq < pos.squares.Length; sq++)
            {
                if (CChess.IN_BOARD(sq))
                {
                    int lsq = flipped(sq);
                    int pc = pos.squares[lsq];
                    if (pc != 0)
                    {
                        int x = CChess.FILE_X(sq);
                        int y = CChess.RANK_Y(sq);
                        PieceManager.instance.CreatePiece(x, y, sq, pc);
                    }
                }
            }
        }

        public void ClearBoard()
        {
            PieceManager.instance.RemoveAllPiece();
            PieceSelectManager.instance.ClearAllSelect();
        }

        /// <summary>
        /// Ends play: isBusy stops further taps, the result is published to gameStatu, and
        /// ShowGameOver runs 0.8 seconds later.
        /// </summary>
        public void alertDelay()
        {
            isBusy = true;
            Client.ModGame.gameStatu = result;
            var delay = 0.8f;
            StartCoroutine(ShowGameOver(delay));
        }

        /// <summary>
        /// After the delay, grants coins and reports analytics according to the mode and result,
        /// then opens the GameOver dialog in every case. Player-versus-player only reports a level
        /// finish, whatever the result.
        /// </summary>
        private IEnumerator ShowGameOver(float delay)
        {
            yield return new WaitForSeconds(delay);
            if (Client.ModGame.GameMode == GAMEMODE.PLAYER_AI)
            {
                if (result == GAMESTATU.RESULT_WIN)
                {
                    // A win against the AI pays a flat 800 coins, which are also stored in
                    // UIInfo.rewardCount.
                    UIInfo.rewardCount = Convert.ToInt32("800");
                    Client.ModPlayer.CoinNum += UIInfo.rewardCount;
                    Client.ModPlugin.AnalyticsManager.OnReward(UIInfo.rewardCount, "单机奖励");
                    Client.ModPlugin.AnalyticsManager.FinishLevel(AnalyticsEventId.SG_Level);
                }
                else if (result == GAMESTATU.RESULT_LOSS)
                {
                    Client.ModPlugin.AnalyticsManager.FailLevel(AnalyticsEventId.SG_Level);
                }
                else if (result == GAMESTATU.RESULT_DRAW)
                {
                    Client.ModPlugin.AnalyticsManager.Event(AnalyticsEventId.SG_Tie);
                }
            }
            else if (Client.ModGame.GameMode == GAMEMODE.ENDGAME)
            {
                if (result == GAMESTATU.RESULT_WIN)
                {
                    // Coins and progress are granted only while the level is in the unlocked,
                    // unfinished state. The status is then set to finished, so a later win on the
                    // same level pays nothing.
                    if (Client.ModEndGame.GetEndGameIndexStatu(Client.ModEndGame.SelectIndex) ==
                        EndingItemStatu.Ending_UnLock)
                    {
                        int baseCoin = Convert.ToInt32("500");
                        // Winning without having viewed the manual multiplies the base by 10, so
                        // 500 becomes 5000.
                        if (!Client.ModEndGame.IsViewManual(Client.ModEndGame.SelectIndex))
                        {
                            baseCoin *= Convert.ToInt32("10");
                        }

                        UIInfo.rewardCount = baseCoin;
                        Client.ModPlayer.CoinNum += UIInfo.rewardCount;
                        Client.ModPlugin.AnalyticsManager.OnReward(UIInfo.rewardCount, "残局奖励");
                        Client.ModEndGame.SetEndGameIndexStatu(Client.ModEndGame.SelectIndex,
                            EndingItemStatu.Ending_Finish);
                        // Only a win on the newest unlocked level advances progress; winning an
                        // earlier level leaves UnlockCount as it is.
                        if (Client.ModEndGame.SelectIndex == Client.ModEndGame.UnlockCount)
                        {
                            if (Client.ModEndGame.UnlockCount < Client.ModEndGame.EndGameCount - 1)
                            {
                                Client.ModEndGame.UnlockCount++;
                                Client.ModEndGame.SetEndGameIndexStatu(Client.ModEndGame.UnlockCount,
                                    EndingItemStatu.Ending_UnLock);

                                // A chapter is unlocked each time UnlockCount reaches a multiple
                                // of 50. For example, going from 49 to 50 unlocks SelectSection +
                                // 1.
                                if (Client.ModEndGame.UnlockCount % 50 == 0 && Client.ModEndGame.SelectSection <=
                                    Client.ModEndGame.EndGameCount - 1)
                                {
                                    if (Client.ModEndGame.SelectSection != Client.ModEndGame.EndGameCount - 1)
                                    {
                                        Client.ModEndGame.SelectSection++;
                                        Client.ModEndGame.SetChapterUnlock(Client.ModEndGame.SelectSection);
                                    }
                                    else
                                    {
                                        Client.ModEndGame.SetChapterUnlock(Client.ModEndGame.SelectSection + 1);
                                    }
                                }
                            }
                            else
                            {
                                // When UnlockCount is already at EndGameCount - 1 there is no next
                                // level, and a persistent flag is set once to record that every
                                // level is done.
                                if (!CommonUtil.GetBool("finishAllEndGame", false))
                                {
                                    CommonUtil.SetBool("finishAllEndGame", true);
                                    Debug.LogError("解锁下一关");
                                }
                            }
                        }


                        Client.ModEndGame.CheckChapterFinish(Client.ModEndGame.SelectIndex);
                    }

                    Client.ModPlugin.AnalyticsManager.FinishLevel(AnalyticsEventId.EG_Level +
                                                                  string.Format("{0:D3}",
                                                                      Client.ModEndGame.SelectIndex));
                }
                else if (result == GAMESTATU.RESULT_LOSS)
                {
                    Client.ModPlugin.AnalyticsManager.FailLevel(
                        AnalyticsEventId.EG_Level + string.Format("{0:D3}", Client.ModEndGame.SelectIndex));
                }
                else if (result == GAMESTATU.RESULT_DRAW)
                {
                    Client.ModPlugin.AnalyticsManager.Event(AnalyticsEventId.EG_Tie);
                }
            }
            else if (Client.ModGame.GameMode == GAMEMODE.PLAYER_PALYER)
            {
                Client.ModPlugin.AnalyticsManager.FinishLevel(AnalyticsEventId.MG_Level);
            }

            MainUIController.Instance.Show(DialogType.GameOver);
        }

        /// <summary>
        /// Converts a level id into the search time limit as 10 to the power of levelId, floored:
        /// level 0 gives 1, level 2 gives 100 and level 3 gives 1000.
        /// </summary>
        public void SetAiLevel(int levelId)
        {
            millis = Mathf.FloorToInt(Mathf.Pow(10, levelId));
        }


        /// <summary>
        /// Acts only once the game has a result. With pointer fixed at 0, it calls UndoMakeMove num
        /// - 1 times on the position; for example, 5 recorded moves lead to 4 calls. No piece
        /// objects on screen are touched here.
        /// </summary>
        public void moveList_change()
        {
            if (result == GAMESTATU.RESULT_UNKNOWN)
            {
                return;
            }

            int num = pos.mvList.Count;
            int pointer = 0;
            if (num == pointer + 1)
            {
                return;
            }

            if (num > pointer + 1)
            {
                int n;
                for (n = pointer + 1; n < num; n++)
                {
                    pos.UndoMakeMove();
                }
            }
        }

        /// <summary>
        /// A hash level of 0 means no AI, and startExecuteAI then returns at once. Any other level
        /// builds a new ChessSearch over the current pos.
        /// </summary>
        public void setSearch(int hashLevel)
        {
            search = hashLevel == 0 ? null : new ChessSearch(pos, hashLevel);
        }


        // If the board is upside down, we have to flip the output
        public int flipped(int sq)
        {
            return computer == 0 ? CChess.SQUARE_FLIP(sq) : sq;
        }

        /// <summary>
        /// True when the side to move equals the computer's side number; with computer at -1,
        /// neither side 0 nor side 1 matches.
        /// </summary>
        public bool ComputerMove()
        {
            return pos.sdPlayer == computer;
        }

        /// <summary>
        /// True when the computer made the previous move: with sides numbered 0 and 1, 1 - sdPlayer
        /// is the side that just moved.
        /// </summary>
        public bool computerLastMove()
        {
            return 1 - pos.sdPlayer == computer;
        }


        /// <summary>
        /// Handles a tap on display square sq_. Tapping a piece of the side to move selects it and
        /// highlights its destinations, converted back to display squares. Tapping anything else
        /// while a piece is selected tries the move from the selected square. Taps are ignored
        /// while busy, after the game ends, or online when it is not the local turn.
        /// </summary>
        public void ClickSquare(int sq_)
        {
            if (isBusy || result != GAMESTATU.RESULT_UNKNOWN)
            {
                return;
            }

            if (Client.ModGame.GameMode == GAMEMODE.ONLINE && !Client.ModPlayer.localPlayer.IsSelfTurn)
            {
                return;
            }

            var sq = flipped(sq_);
            int pc = pos.squares[sq];
            if ((pc & CChess.SIDE_TAG(pos.sdPlayer)) != 0)
            {
                AudioController.Instance.SetAudio(AudioName.Audio_Click, AudioState.Play);
                List<int> mvs = new List<int>();
                List<int> selectedPieces = new List<int>();
                pos.GeneratePieceMove(null, mvs, pc, sq, CChess.SIDE_TAG(pos.sdPlayer), CChess.OPP_SIDE_TAG(pos.sdPlayer));
                foreach (var mv in mvs)
                {
                    selectedPieces.Add(flipped(CChess.DST(mv)));
                }

                PieceSelectManager.instance.SelectPiece(sq_, selectedPieces);
                sqSelected = sq;
            }
            else if (sqSelected > 0)
            {
                var mv = CChess.MOVE(sqSelected, sq);
                // In player-versus-player mode, a move by the side stored in computer is passed as
                // computerMove. Counts, the turn and win or loss are then attributed to the second
                // player.
                addMove(mv, Client.ModGame.GameMode == GAMEMODE.PLAYER_PALYER && ComputerMove());
            }
        }

        /// <summary>
        /// Server coordinates run over files 0 to 8 and ranks 0 to 9. Outside self-play they are
        /// mirrored when the local side number is 1, so (0,0) becomes (8,9). They are then offset
        /// by 3 to form position squares, which matches the minus 3 in PutChess.
        /// </summary>
        public void AddMoveByServer(int fromX, int fromY, int tox, int toy, bool computerMove)
        {
            if (!OnlineGame.instance.IsPlayWithSelf && computer == 1)
            {
                fromX = 8 - fromX;
                fromY = 9 - fromY;
                tox = 8 - tox;
                toy = 9 - toy;
            }

            var fromSq = CChess.COORD_XY(fromX + 3, fromY + 3);
            var toSq = CChess.COORD_XY(tox + 3, toy + 3);
            var mv = CChess.MOVE(fromSq, toSq);
            addMove(mv, computerMove);
        }


        /// <summary>
        /// The common entry for every move applied locally. Illegal moves are ignored. A move that
        /// makeMove refuses plays the check sound and lightning instead and changes no fields here.
        /// Otherwise it updates the endgame manual tracking, records the move, scores the outcome
        /// and starts the animation, whose callback finishes the turn.
        /// </summary>
        public void addMove(int mv, bool computerMove)
        {
            if (!pos.legalMove(mv))
            {
                return;
            }

            int sourceSq = CChess.SRC(mv);
            int targetSq = CChess.DST(mv);
            if (!pos.makeMove(mv))
            {
                AudioController.Instance.SetAudio(AudioName.Audio_Check, AudioState.Play);
                EffectManager.instance.PlayEffect(Client.ModPlayer.localPlayer.ChessColor == ServerInfoData.BLACKCHESS
                    ? EffectType.RedLightning
                    : EffectType.BlackLightning);
                return;
            }

            // For computer moves, the source square is selected with no destination list, which
            // marks where the moved piece came from.
            if (computerMove)
            {
                PieceSelectManager.instance.SelectPiece(flipped(CChess.SRC(mv)), null);
            }

            // While the local player is following the endgame manual, the first move that differs
            // from the manual entry at MoveCount marks the game as off-manual. The tip appears
            // only if the manual was viewed for this level.
            if (Client.ModGame.GameMode == GAMEMODE.ENDGAME && Client.ModPlayer.localPlayer.IsSelfTurn &&
                EndGame.instance.InMannal &&
                EndGame.instance.MoveCount < Client.ModEndGame.levelInfo.moveList.Count)
            {
                if (mv != CChess.ConvertMV(Client.ModEndGame.levelInfo.moveList[EndGame.instance.MoveCount].value))
                {
                    Debug.Log("mv : " + mv + " mannal mv = " +
                              CChess.ConvertMV(
                                  Client.ModEndGame.levelInfo.moveList[EndGame.instance.MoveCount].value) + " tt : " +
                              Client.ModEndGame.levelInfo.moveList[EndGame.instance.MoveCount].value);
                    EndGame.instance.InMannal = false;
                    Debug.Log("已脱谱");
                    if (Client.ModEndGame.IsViewManual(Client.ModEndGame.SelectIndex))
                    {
                        TipRootController.instance.ShowTip(TipType.OutOfEndGame);
                    }
                }
            }

            mvLast = mv;
            isChecked = false;
            // result must be set before MoveChess, because its animation callback reads it to
            // choose sounds, effects and game over.
            result = EvaluateMoveResult(mv, computerMove);
            MoveChess(mv, computerMove);
        }

        // 判断移子的局面是不决出胜负
        public GAMESTATU EvaluateMoveResult(int mv, bool computerMove)
        {
            var result = GAMESTATU.RESULT_UNKNOWN;
            int vlRep = pos.repStatus(3);
            if (pos.isMate())
            {
                result = computerMove ? GAMESTATU.RESULT_LOSS : GAMESTATU.RESULT_WIN;
            }
            else if (vlRep > 0)
            {
                // A repetition score strictly between -9800 and 9800 is a draw; otherwise the sign
                // decides. With computerMove true, a vlRep of -9900 gives LOSS and 9900 gives WIN,
                // and human moves get the opposite.
                vlRep = pos.repValue(vlRep);
                // 如果作闲循环判断，那么红方作闲，黑方作杀，则红方胜，反之，红方作杀，黑方作闲，则黑方胜
                if (vlRep > -9800 && vlRep < 9800)
                {
                    result = GAMESTATU.RESULT_DRAW;
                }
                else if (computerMove == (vlRep < 0))
                {
                    result = GAMESTATU.RESULT_LOSS;
                }
                else
                {
                    result = GAMESTATU.RESULT_WIN;
                }
            }
            else if (pos.captured())
            {
                bool hasMaterial = false;
                // Scans all 256 indices but counts only board squares; a single piece with low
                // three bits above 2 is enough for play to continue.
                for (int i = 0; i < 256; i++)
                {
                    if (CChess.IN_BOARD(i) && (pos.squares[i] & 7) > 2)
                    {
                        hasMaterial = true;
                        break;
                    }
                }

                if (!hasMaterial)
                {
                    result = GAMESTATU.RESULT_DRAW;
                }
            }
            else if (pos.pcList.Count > 100)
            {
                // With more than 100 entries in pcList, this looks at the 99 entries before the
                // newest one (indices Count-2 down to Count-100). If none of them is positive, the
                // game is a draw.
                bool long_ = false;
                for (int i = 2; i <= 100; i++)
                {
                    if (pos.pcList[pos.pcList.Count - i] > 0)
                    {
                        long_ = true;
                        break;
                    }
                }

                if (!long_)
                {
                    result = GAMESTATU.RESULT_DRAW;
                }
            }

            return result;
        }

        /// <summary>
        /// Blocks input and lets PieceSelectManager animate the piece to its display square.
        /// Everything after the move runs in the callback, so game over, turn switches and the AI
        /// start all wait for the animation to finish.
        /// </summary>
        private void MoveChess(int mv, bool computerMove)
        {
            isBusy = true;
            PieceSelectManager.instance.MoveChess(flipped(CChess.DST(mv)), () =>
            {
                sqSelected = 0;
                isBusy = false;
                switch (result)
                {
                    case GAMESTATU.RESULT_UNKNOWN:
                        // Only an unresolved move gets a sound here: check, capture or plain move,
                        // in that order of priority.
                        if (pos.inCheck())
                        {
                            //播放将军音效
                            isChecked = true;
                            AudioController.Instance.SetAudio(AudioName.Audio_Check, AudioState.Play);
                            EffectManager.instance.PlayEffect(
                                Client.ModPlayer.localPlayer.ChessColor == ServerInfoData.BLACKCHESS
                                    ? EffectType.RedLightning
                                    : EffectType.BlackLightning);
                        }
                        else if (pos.captured())
                        {
                            //播放吃子音效
                            AudioController.Instance.SetAudio(AudioName.Audio_Eat, AudioState.Play);
                        }
                        else
                        {
                            //播放走子音效
                            AudioController.Instance.SetAudio(AudioName.Audio_Move, AudioState.Play);
                        }

                        break;
                    case GAMESTATU.RESULT_WIN:
                        //播放胜利音效
                        AudioController.Instance.SetAudio(AudioName.Audio_Win, AudioState.Play);
                        // The fireworks colour follows computer: with computer at 1, a win shows
                        // red fireworks and a loss shows black.
                        EffectManager.instance.PlayEffect(computer == 1
                            ? EffectType.RedFireworks
                            : EffectType.BlackFireworks);
                        break;
                    case GAMESTATU.RESULT_LOSS:
                        AudioController.Instance.SetAudio(AudioName.Audio_Lose, AudioState.Play);
                        EffectManager.instance.PlayEffect(computer == 1
                            ? EffectType.BlackFireworks
                            : EffectType.RedFireworks);
                        break;
                    case GAMESTATU.RESULT_DRAW:
                        break;
                    default:
                        break;
                }

                if (!computerMove)
                {
                    Client.ModPlayer.localPlayer.PutChessCount++;
                }
                else
                {
                    Client.ModPlayer.remotePlayer.PutChessCount++;
                }

                if (Client.ModGame.GameMode == GAMEMODE.ENDGAME)
                {
                    EndGame.instance.MoveCount++;
                }

                // In player-versus-player mode, the local turn flag becomes true after a
                // computerMove and false after a local one. A finished game returns early, so
                // undoEvent is not raised.
                if (Client.ModGame.GameMode == GAMEMODE.PLAYER_PALYER)
                {
                    Client.ModPlayer.localPlayer.IsSelfTurn = computerMove ? true : false;
                    if (result != GAMESTATU.RESULT_UNKNOWN)
                    {
                        alertDelay();
                        return;
                    }
                }
                else if (Client.ModGame.GameMode == GAMEMODE.ONLINE)
                {
                    // Online, the move is sent to the server only when it is the local turn and
                    // the move was not flagged as computerMove.
                    if (Client.ModPlayer.localPlayer.IsSelfTurn && !computerMove)
                    {
                        PutChess(mv, computerMove);
                    }
                }
                else
                {
                    Client.ModPlayer.localPlayer.IsSelfTurn = computerMove ? true : false;
                    if (result != GAMESTATU.RESULT_UNKNOWN)
                    {
                        alertDelay();
                        return;
                    }
                    else
                    {
                        // The other modes, NONE included, start the AI after each unresolved move.
                        // startExecuteAI itself returns unless a search exists and the computer is
                        // to move.
                        startExecuteAI();
                    }
                }

                // Outside online play, undo listeners receive the current count after each
                // unresolved move, provided undos remain.
                if (!(Client.ModGame.GameMode == GAMEMODE.ONLINE))
                {
                    if (UndoCount > 0 && undoEvent != null)
                    {
                        undoEvent.Invoke(UndoCount);
                    }
                }
            });
        }

        /// <summary>
        /// Converts position squares back to server coordinates by subtracting 3. Outside self-play
        /// it mirrors them with 8 - x and 9 - y when the local side number is 0, then sends them
        /// with the converted status code. It does nothing for a computerMove.
        /// </summary>
        public void PutChess(int mv, bool computerMove)
        {
            int sourceSq = CChess.SRC(mv);
            int targetSq = CChess.DST(mv);
            if (!computerMove)
            {
                CAPGAMESTATU capStatu = Client.ModGame.ConvertToCapGameStatu(result, isChecked, false);
                var source = new Vector2(CChess.FILE_X(sourceSq) - 3, CChess.RANK_Y(sourceSq) - 3);
                var target = new Vector2(CChess.FILE_X(targetSq) - 3, CChess.RANK_Y(targetSq) - 3);
                if (!OnlineGame.instance.IsPlayWithSelf && computer == 0)
                {
                    source.x = 8 - source.x;
                    source.y = 9 - source.y;
                    target.x = 8 - target.x;
                    target.y = 9 - target.y;
                }


                OnlineGame.instance.tryPutChess((int)source.x, (int)source.y, (int)target.x, (int)target.y, (int)capStatu);
            }
        }


        /// <summary>
        /// Starts TurnAI only when a search exists and the side to move is the computer's. isBusy
        /// is set first, so taps are ignored while the search runs.
        /// </summary>
        public void startExecuteAI()
        {
            if (search == null || !ComputerMove())
            {
                return;
            }

            isBusy = true;
            aiCoroutine = StartCoroutine(TurnAI());
        }

        /// <summary>
        /// Predicts the outcome of mv without keeping it: it makes the move, evaluates it, stores
        /// pos.Checked() in isChecked, then undoes the move. An illegal or refused move returns
        /// RESULT_UNKNOWN and leaves isChecked unchanged.
        /// </summary>
        private GAMESTATU preGetAiMoveResult(int mv, bool computerMove)
        {
            GAMESTATU result = GAMESTATU.RESULT_UNKNOWN;
            if (!pos.legalMove(mv))
            {
                return result;
            }

            int sourceSq = CChess.SRC(mv);
            int targetSq = CChess.DST(mv);
            if (!pos.makeMove(mv))
            {
                return result;
            }

            isChecked = false;
            result = EvaluateMoveResult(mv, computerMove);
            isChecked = pos.Checked();
            pos.UndoMakeMove();
            return result;
        }

        /// <summary>
        /// After a 0.2 second pause, picks the move. While an endgame is still on-manual it takes
        /// the next manual entry, if one remains; otherwise it searches with LIMIT_DEPTH and
        /// millis.
        /// </summary>
        private IEnumerator TurnAI()
        {
            yield return new WaitForSeconds(0.2f);
            int mv;
            if (Client.ModGame.GameMode == GAMEMODE.ENDGAME && EndGame.instance.InMannal)
            {
                if (EndGame.instance.MoveCount < Client.ModEndGame.levelInfo.moveList.Count)
                {
                    mv = CChess.ConvertMV(Client.ModEndGame.levelInfo.moveList[EndGame.instance.MoveCount].value);
                }
                else
                {
                    mv = search.searchMain(ChessSearch.LIMIT_DEPTH, millis);
                }
            }
            else
            {
                mv = search.searchMain(ChessSearch.LIMIT_DEPTH, millis);
            }

            // In online self-play the AI's move is not applied here but sent through tryPutChess.
            // preGetAiMoveResult scores it as a computer move, so WIN and LOSS are swapped before
            // conversion, while DRAW and UNKNOWN pass through.
            if (Client.ModGame.GameMode == GAMEMODE.ONLINE && OnlineGame.instance.IsPlayWithSelf)
            {
                int source = CChess.SRC(mv);
                int dest = CChess.DST(mv);
                var statu = preGetAiMoveResult(mv, true);
                if (statu == GAMESTATU.RESULT_LOSS)
                {
                    statu = GAMESTATU.RESULT_WIN;
                }
                else if (statu == GAMESTATU.RESULT_WIN)
                {
                    statu = GAMESTATU.RESULT_LOSS;
                }

                // Waits a random 2 to 5 seconds: Next(2, 5) gives 2, 3 or 4, and Next(0, 2) gives
                // 0 or 1.
                float delayTime = new System.Random().Next(2, 5) + new System.Random().Next(0, 2);
                yield return new WaitForSeconds(delayTime);
                CAPGAMESTATU capStatu = Client.ModGame.ConvertToCapGameStatu(statu, isChecked, true);
                OnlineGame.instance.tryPutChess(CChess.FILE_X(source) - 3, CChess.RANK_Y(source) - 3,
                    CChess.FILE_X(dest) - 3, CChess.RANK_Y(dest) - 3, (int)capStatu);
            }
            else
            {
                // In every other case the move is applied as a computer move, which animates it
                // and continues the game through the MoveChess callback.
                addMove(mv, true);
            }
        }

        /// <summary>
        /// Takes back the last move and, if more than one move still remains, the one before it.
        /// Each move is undone on the position first and then animated back on screen. Nothing
        /// happens unless at least two moves are recorded. RetractFinish runs after the last
        /// animation.
        /// </summary>
        public void Retract()
        {
            if (pos.mvList.Count > 1)
            {
                isBusy = true;
                int mv = pos.mvList[pos.mvList.Count - 1];
                int pc = pos.pcList[pos.pcList.Count - 1];
                // Read before UndoMakeMove, while the moved piece still sits on the destination; a
                // piece code of 14 or less counts as red below.
                int targetPc = pos.squares[CChess.DST(mv)];
                pos.UndoMakeMove();
                PieceSelectManager.instance.UndoMoveChess(flipped(CChess.SRC(mv)), flipped(CChess.DST(mv)),
                    pc, () =>
                    {
                        if (Client.ModGame.GameMode == GAMEMODE.PLAYER_AI)
                        {
                            Client.ModPlugin.AnalyticsManager.Event(AnalyticsEventId.Btn_SG_Retract);
                        }
                        else if (Client.ModGame.GameMode == GAMEMODE.ONLINE)
                        {
                            Client.ModPlugin.AnalyticsManager.Event(AnalyticsEventId.OG_Undo_Success);
                        }

                        bool sourceRed = targetPc <= 14;
                        // The move count of the side that owns the moved piece is lowered, but
                        // never below 0.
                        if (Client.ModPlayer.localPlayer.ChessColor == ServerInfoData.REDCHESS && sourceRed ||
                            Client.ModPlayer.localPlayer.ChessColor == ServerInfoData.BLACKCHESS && !sourceRed)
                        {
                            if (Client.ModPlayer.localPlayer.PutChessCount >= 1)
                            {
                                Client.ModPlayer.localPlayer.PutChessCount--;
                            }
                        }
                        else
                        {
                            if (Client.ModPlayer.remotePlayer.PutChessCount >= 1)
                            {
                                Client.ModPlayer.remotePlayer.PutChessCount--;
                            }
                        }


                        if (pos.mvList.Count > 1)
                        {
                            int mv2 = pos.mvList[pos.mvList.Count - 1];
                            int pc2 = pos.pcList[pos.pcList.Count - 1];
                            int targetPc2 = pos.squares[CChess.DST(mv2)];
                            pos.UndoMakeMove();
                            PieceSelectManager.instance.UndoMoveChess(flipped(CChess.SRC(mv2)), flipped(CChess.DST(mv2)),
                                pc2, () =>
                                {
                                    sourceRed = targetPc2 <= 14;
                                    if (Client.ModPlayer.localPlayer.ChessColor == ServerInfoData.REDCHESS &&
                                        sourceRed ||
                                        Client.ModPlayer.localPlayer.ChessColor == ServerInfoData.BLACKCHESS &&
                                        !sourceRed)
                                    {
                                        if (Client.ModPlayer.localPlayer.PutChessCount >= 1)
                                        {
                                            Client.ModPlayer.localPlayer.PutChessCount--;
                                        }
                                    }
                                    else
                                    {
                                        if (Client.ModPlayer.remotePlayer.PutChessCount >= 1)
                                        {
                                            Client.ModPlayer.remotePlayer.PutChessCount--;
                                        }
                                    }

                                    isBusy = false;
                                    RetractFinish();
                                });
                        }
                        else
                        {
                            isBusy = false;
                            RetractFinish();
                        }
                    });
            }
        }

        /// <summary>
        /// Re-syncs the endgame move counter with the shortened move list. If it is now the local
        /// turn, it spends one undo outside online play and starts the AI again in AI and endgame
        /// modes; player-versus-player does nothing more.
        /// </summary>
        private void RetractFinish()
        {
            if (Client.ModGame.GameMode == GAMEMODE.ENDGAME)
            {
                EndGame.instance.MoveCount = pos.mvList.Count;
            }

            if (Client.ModPlayer.localPlayer.IsSelfTurn)
            {
                if (Client.ModGame.GameMode != GAMEMODE.ONLINE)
                {
                    UndoCount--;
                }
                if (Client.ModGame.GameMode == GAMEMODE.PLAYER_PALYER)
                {
                }
                else if (Client.ModGame.GameMode == GAMEMODE.PLAYER_AI)
                {
                    startExecuteAI();
                }
                else if (Client.ModGame.GameMode == GAMEMODE.ONLINE)
                {
                    if (OnlineGame.instance.IsPlayWithSelf && !Client.ModPlayer.localPlayer.IsSelfTurn)
                    {
                        startExecuteAI();
                    }
                }
                else if (Client.ModGame.GameMode == GAMEMODE.ENDGAME)
                {
                    startExecuteAI();
                }
            }
        }

        /// <summary>
        /// Decides whether an endgame still follows the manual by comparing the first MoveCount
        /// recorded moves with the converted manual moves. Any mismatch clears InMannal; no
        /// mismatch, including a MoveCount of 0, sets it. MoveCount must not exceed either list's
        /// length.
        /// </summary>
        public void CheckMannalStatu()
        {
            var pointer = EndGame.instance.MoveCount;
            for (int n = 0; n < pointer; n++)
            {
                if (CChess.ConvertMV(Client.ModEndGame.levelInfo.moveList[n].value) != pos.mvList[n])
                {
                    EndGame.instance.InMannal = false;
                    return;
                }
            }

            EndGame.instance.InMannal = true;
        }

        public int Computer
        {
            get { return computer; }
            set { computer = value; }
        }

        /// <summary>
        /// Raises undoEvent only when the value actually changes, so assigning the current count
        /// does nothing.
        /// </summary>
        public int UndoCount
        {
            get { return undoCount; }
            set
            {
                if (undoCount != value)
                {
                    undoCount = value;
                    if (undoEvent != null)
                    {
                        undoEvent.Invoke(undoCount);
                    }
                }
            }
        }

        public int DrawnCount
        {
            get { return drawnCount; }
            set
            {
                if (drawnCount != value)
                {
                    drawnCount = value;
                    if (drawnEvent != null)
                    {
                        drawnEvent.Invoke(drawnCount);
                    }
                }
            }
        }

        /// <summary>
        /// Undo is unavailable after the game ends, and every mode needs UndoCount above 0.
        /// Player-versus-player allows it when either player has made more than one move. AI and
        /// endgame modes need the local turn and at least one local move. Online, it is allowed
        /// only during the opponent's turn and when OnlineGame permits requests.
        /// </summary>
        public bool UndoEnable
        {
            get
            {
                if (result != GAMESTATU.RESULT_UNKNOWN)
                {
                    return false;
                }

                if (Client.ModGame.GameMode == GAMEMODE.PLAYER_PALYER)
                {
                    return (Client.ModPlayer.localPlayer.PutChessCount > 1 ||
                            Client.ModPlayer.remotePlayer.PutChessCount > 1) && UndoCount > 0;
                }
                else if (Client.ModGame.GameMode == GAMEMODE.PLAYER_AI)
                {
                    return Client.ModPlayer.localPlayer.IsSelfTurn && UndoCount > 0 &&
                           Client.ModPlayer.localPlayer.PutChessCount > 0;
                }
                else if (Client.ModGame.GameMode == GAMEMODE.ENDGAME)
                {
                    return Client.ModPlayer.localPlayer.IsSelfTurn && UndoCount > 0 &&
                           Client.ModPlayer.localPlayer.PutChessCount > 0;
                }
                else if (Client.ModGame.GameMode == GAMEMODE.ONLINE)
                {
                    return !Client.ModPlayer.localPlayer.IsSelfTurn && UndoCount > 0 && OnlineGame.instance.RequestOnlineOptEnable;
                }

                return false;
            }
        }

        /// <summary>
        /// Draw offers exist only online, with the same conditions as an online undo except that
        /// DrawnCount is checked instead.
        /// </summary>
        public bool DrawnEnable
        {
            get
            {
                if (result != GAMESTATU.RESULT_UNKNOWN)
                {
                    return false;
                }

                if (Client.ModGame.GameMode == GAMEMODE.ONLINE)
                {
                    return !Client.ModPlayer.localPlayer.IsSelfTurn && DrawnCount > 0 && OnlineGame.instance.RequestOnlineOptEnable;
                }

                return false;
            }
        }

        public bool CanOperation
        {
            get { return !isBusy; }
        }

        /// <summary>
        /// True while a piece is selected, that is, while sqSelected is not 0.
        /// </summary>
        public bool SelectPiece
        {
            get { return sqSelected != 0; }
        }

        /// <summary>
        /// Write-only. A value other than RESULT_UNKNOWN blocks ClickSquare and makes both Enable
        /// properties return false.
        /// </summary>
        public GAMESTATU Result
        {
            set { result = value; }
        }

        /// <summary>
        /// Ends the game with a result decided elsewhere, going through alertDelay in endgame, AI
        /// and player-versus-player modes. In online or NONE mode the call has no effect.
        /// </summary>
        public void EndGameGameOver(GAMESTATU statu)
        {
            if (Client.ModGame.GameMode == GAMEMODE.ENDGAME)
            {
                result = statu;
                alertDelay();
            }
            else if (Client.ModGame.GameMode == GAMEMODE.PLAYER_AI ||
                     Client.ModGame.GameMode == GAMEMODE.PLAYER_PALYER)
            {
                result = statu;
                alertDelay();
            }
        }
    }
}
