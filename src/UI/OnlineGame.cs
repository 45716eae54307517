/*
 * Runs the client side of an online match screen: the try* methods send the player's actions
 * through Client.ModNetWork, and the Success*, Fail*, AutoRunAway and GameOver methods update the
 * portraits, ready marks, turn icons, clocks and buttons after each outcome. The flow goes init,
 * then loginServer, then SuccessLogin (start button shown), then matching, then
 * SuccessGetRemotePlayerInfo (ready timeout armed). StartGame runs only after both SuccessReady
 * and SuccessGameStart have arrived, in either order. During play, Update ticks the clock of the
 * side to move, and PutChess restores the per-step times captured in StartGame. ResetInfo puts the
 * shared flags, the remote player and the board back to their pre-match state, and most cancel and
 * leave paths call it.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using GameClient;

namespace UI
{
    public class OnlineGame : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake so that other components can reach the screen, for example
        /// PlayerInfoDialog, which reads clickPlayerType through it.
        /// </summary>
        public static OnlineGame instance;
        /// <summary>
        /// ResetInfo sets it to -1, and tryPlayWithSelf refuses to act while it is -1.
        /// </summary>
        int roomId;//房间ID
        bool _isGameStarted;//游戏开始状态
        bool _isWin;//玩家是否赢
        bool _isTie;//平局
        bool _isPlayWithSelf;//是否与自己对弈
        /// <summary>
        /// Set by SuccessReady and cleared by ResetInfo; ReadyStartGame polls it before it starts
        /// the game.
        /// </summary>
        bool _isGameReady;
        int gameOverReason;
        public GameObject startBtn;
        public GamePlayerInfo lpGamePlayerInfo;//本地玩家信息
        public GameObject lpReadyImage;//为准备图片
        public GamePlayerInfo rpGamePlayerInfo;//远程玩家信息
        public GameObject rpReadyImage;//远程玩家准备图片
        public TimeBoard timeBoard;//时间板
        public BtnChat btnChat;
        public BtnOnlineUndo btnOnlineUndo;
        public BtnDefent btnDefent;

        public BtnOnlineDraw btnOnlineDraw;

        /// <summary>
        /// Set to true by init; nothing else in this class reads it.
        /// </summary>
        bool isFirst;//是否第一次进入 与自己对弈
        /// <summary>
        /// Update counts this down only while it is zero or more; SuccessGetRemotePlayerInfo arms
        /// it with ConstReadyTimeOut, and SuccessGameStart, ResetInfo and the expiry branch put it
        /// back to ConstFlagForReadyTimeOut.
        /// </summary>
        float readyTimeOut = ServerInfoData.ConstFlagForReadyTimeOut;

        [HideInInspector]
        public bool playerInitiativeDisconnect = false;
        [HideInInspector]
        public PlayerType clickPlayerType;
        /// <summary>
        /// Real-time timestamp of the last clock tick; Update ticks once at least one second has
        /// passed since this value.
        /// </summary>
        float timer = 0;
        /// <summary>
        /// While true, Update skips the game clocks but still runs the ready timeout.
        /// </summary>
        bool timerStop = false;
        //下棋剩余时间
        int serverStepTime = 0;
        //倒计时剩余时间
        int serverCountDown = 0;
        int serverSetTime = 0;

        /// <summary>
        /// Overwrites instance on every Awake, so the most recently awakened OnlineGame is the one
        /// that others reach.
        /// </summary>
        public void Awake()
        {
            instance = this;
        }
        /// <summary>
        /// Unity calls OnEnable before Start on the first activation, while isStart is still false,
        /// so init runs once from Start; later re-enables run it from here.
        /// </summary>
        private void OnEnable()
        {
            if (isStart)
            {
                init();
            }
        }
        /// <summary>
        /// Removes the two handlers that init adds, so each enable and disable cycle leaves exactly
        /// one subscription on ChessBoardManager.
        /// </summary>
        private void OnDisable()
        {
            ChessBoardManager.instance.undoEvent -= btnOnlineUndo.UndoCountChange;
            ChessBoardManager.instance.drawnEvent -= btnOnlineDraw.DrawnCountChange;
        }
        bool isStart;
        // Use this for initialization
        public void Start()
        {
            init();
            isStart = true;
        }
        /// <summary>
        /// Clears self-play and logout flags, hides the general icons, syncs the undo and draw
        /// buttons with the board's counters, subscribes to their change events, resets the clocks
        /// and then starts the login.
        /// </summary>
        public void init()
        {
            IsPlayWithSelf = false;
            isFirst = true;
            startBtn.SetActive(false);
            lpGamePlayerInfo.SetCCIconShow(false);
            rpGamePlayerInfo.SetCCIconShow(false);
            playerInitiativeDisconnect = false;//主动登出复原
            btnOnlineUndo.UndoCountChange(ChessBoardManager.instance.UndoCount);
            btnOnlineDraw.DrawnCountChange(ChessBoardManager.instance.DrawnCount);
            ChessBoardManager.instance.undoEvent += btnOnlineUndo.UndoCountChange;
            ChessBoardManager.instance.drawnEvent += btnOnlineDraw.DrawnCountChange;
            timeBoard.ResetTimer();
            loginServer();
        }
        /// <summary>
        /// Defers loginServer by one frame.
        /// </summary>
        IEnumerator Login()
        {
            yield return 0;
            loginServer();
        }
        /// <summary>
        /// ResetInfo runs before the local info is filled, so a login that follows an earlier match
        /// starts with no opponent, an empty board and the in-game buttons disabled.
        /// </summary>
        public void SuccessLogin()
        {
            Client.ModPlugin.AnalyticsManager.FinishLevel(AnalyticsEventId.OG_LoginTime);
            ResetInfo();
            MainUIController.Instance.CloseDialogButton();
            SetLocalPlayerInfo();
            startBtn.SetActive(true);
            btnChat.EnableBtn(false);
            btnDefent.EnableBtn(false);
            btnOnlineDraw.EnableBtn(false);
            btnOnlineUndo.EnableBtn(false);
            timeBoard.ResetTimer();
            Client.ModPlugin.AnalyticsManager.Event(AnalyticsEventId.OG_LoginSuccess);

        }
        /// <summary>
        /// Ends the login-time analytics as failed and replaces any open dialog with the disconnect
        /// dialog.
        /// </summary>
        public void FailLogin()
        {
            Client.ModPlugin.AnalyticsManager.FailLevel(AnalyticsEventId.OG_LoginTime);
            MainUIController.Instance.CloseDialogButton();
            MainUIController.Instance.Show(DialogType.DisConnect);
            Client.ModPlugin.AnalyticsManager.Event(AnalyticsEventId.OG_Disconnect);
        }

        public void ServerMaintain()
        {
            MainUIController.Instance.CloseDialogButton();
            MainUIController.Instance.Show(DialogType.ServerMaintain);
        }
        /// <summary>
        /// An opponent has been found: the start button is hidden, both general icons and the
        /// remote ready mark are shown, and the ready timeout is armed; if no game starts before it
        /// expires, Update shows a waiting dialog and calls tryRunAway.
        /// </summary>
        public void SuccessGetRemotePlayerInfo()
        {
            startBtn.SetActive(false);
            MainUIController.Instance.CloseDialogButton();
            SetRemotePlayerInfo();
            ShowCCIconSprite(true);
            ShowRemoteReadyImage(true);
            MainUIController.Instance.Show(DialogType.WaitIngReady);
            readyTimeOut = ServerInfoData.ConstReadyTimeOut;
        }
        /// <summary>
        /// Besides showing the local ready mark, this releases ReadyStartGame when the start
        /// message has already arrived.
        /// </summary>
        public void SuccessReady()
        {
            ShowLocalReadyImage(true);
            _isGameReady = true;
        }
        public void SuccessLeaveRoom()
        {
            MainUIController.Instance.CloseDialogButton();
            ResetInfo();
        }
        /// <summary>
        /// Disarms the ready timeout first so that Update cannot trigger a run-away while
        /// ReadyStartGame is still waiting for SuccessReady.
        /// </summary>
        public void SuccessGameStart()
        {
            readyTimeOut = ServerInfoData.ConstFlagForReadyTimeOut;
            StartCoroutine(ReadyStartGame());
        }
        /// <summary>
        /// Yields one frame per loop until _isGameReady is true; if ResetInfo clears the flag
        /// first, the coroutine keeps waiting until a later SuccessReady.
        /// </summary>
        IEnumerator ReadyStartGame()
        {
            while (!_isGameReady)
            {
                yield return 0;
            }
            MainUIController.Instance.CloseDialogButton();
            StartGame();
            yield return 0;
        }

        public void SuccessReadyCancel()
        {
            ResetInfo();
            MainUIController.Instance.CloseDialogButton();
        }
        public void FailedReadyCancel()
        {
            ResetInfo();
            MainUIController.Instance.CloseDialogButton();
        }
        /// <summary>
        /// Clears IsGameStarted before ChessBoardManager handles the run-away, so that the try*
        /// methods are blocked from then on.
        /// </summary>
        public void AutoRunAway()
        {
            Debug.Log("auto ruan away  isgamestart: " + IsGameStarted);
            IsGameStarted = false;
            ChessBoardManager.instance.OnlineGameRunAway();
            MainUIController.Instance.CloseDialogButton();
        }
        /// <summary>
        /// Resets the board and the per-game counters, then starts the board with Computer set to
        /// the local player's colour. In self-play the search value is set to 16, and the AI moves
        /// at once when the first turn is not the local player's.
        /// </summary>
        public void StartOnlineGame()
        {
            ChessBoardManager.instance.InitDefaultData();
            Client.ModPlayer.localPlayer.PutChessCount = 0;
            Client.ModPlayer.remotePlayer.PutChessCount = 0;
            btnOnlineUndo.UndoCountChange(ChessBoardManager.instance.UndoCount);
            btnOnlineDraw.DrawnCountChange(ChessBoardManager.instance.DrawnCount);
            btnOnlineUndo.EnableBtn(false);
            btnOnlineDraw.EnableBtn(false);

            ChessBoardManager.instance.SetAiLevel((int)Client.ModGame.AiLevel);
            ChessBoardManager.instance.Computer = Client.ModPlayer.localPlayer.ChessColor;
            ChessBoardManager.instance.StartGame();
            Client.ModPlugin.AnalyticsManager.StartLevel(AnalyticsEventId.OG_Level);
            if (IsPlayWithSelf)
            {
                ChessBoardManager.instance.setSearch(16);
                if (!Client.ModPlayer.localPlayer.IsSelfTurn)
                {
                    ChessBoardManager.instance.startExecuteAI();
                }
                Client.ModPlugin.AnalyticsManager.Event(AnalyticsEventId.OG_PlayWithAi);
            }
            else
            {
                Client.ModPlugin.AnalyticsManager.Event(AnalyticsEventId.OG_PlayWithUser);
            }
        }
        /// <summary>
        /// Stamps timer so that the first clock tick comes one real second after the start, marks
        /// the game as started, and lights the turn icon of whichever side IsSelfTurn says is to
        /// move.
        /// </summary>
        public void StartGame()
        {
            timeBoard.UpdateTimer();
            timer = Time.realtimeSinceStartup;
            instance.IsGameStarted = true;
            ShowLocalReadyImage(false);
            ShowRemoteReadyImage(false);
            if (Client.ModPlayer.localPlayer.IsSelfTurn)
            {
                lpGamePlayerInfo.SetCCIconAction(true);
                rpGamePlayerInfo.SetCCIconAction(false);

            }
            else
            {
                lpGamePlayerInfo.SetCCIconAction(false);
                rpGamePlayerInfo.SetCCIconAction(true);
            }
            // These must be captured before StartOnlineGame and before any move, because PutChess
            // copies serverStepTime and serverCountDown back to both players after each move.
            serverSetTime = Client.ModPlayer.localPlayer.SetTime;
            serverStepTime = Client.ModPlayer.localPlayer.StepTime;
            serverCountDown = Client.ModPlayer.localPlayer.CountDown;
            StartOnlineGame();
            btnChat.EnableBtn(true);
            btnDefent.EnableBtn(true);
            AudioController.Instance.SetAudio(AudioName.Audio_GameStart, AudioState.Play);
        }

        /// <summary>
        /// Handles a move reported after either side has played. When IsSelfTurn is true, the move
        /// is applied with AddMoveByServer, the undo and draw buttons are refreshed and the local
        /// icon is lit. When it is false, only the icons switch, and in self-play the AI is started
        /// to answer.
        /// </summary>
        public void PutChess(int fromx, int fromy, int tox, int toy, int result)
        {
            //重置剩余时间 固定计时器
            Client.ModPlayer.localPlayer.StepTime = serverStepTime;
            Client.ModPlayer.localPlayer.CountDown = serverCountDown;
            Client.ModPlayer.remotePlayer.StepTime = serverStepTime;
            Client.ModPlayer.remotePlayer.CountDown = serverCountDown;
            // In self-play the opponent side is played by the local AI, so a turn that is not the
            // local player's starts startExecuteAI instead of waiting for a remote move.
            if (IsPlayWithSelf)
            {
                if (!Client.ModPlayer.localPlayer.IsSelfTurn)
                {
                    lpGamePlayerInfo.SetCCIconAction(false);
                    rpGamePlayerInfo.SetCCIconAction(true);
                    ChessBoardManager.instance.startExecuteAI();
                }
                else
                {
                    ChessBoardManager.instance.AddMoveByServer(fromx, fromy, tox, toy, true);
                    btnOnlineUndo.EnableBtn(ChessBoardManager.instance.UndoEnable);
                    btnOnlineDraw.EnableBtn(ChessBoardManager.instance.DrawnEnable);
                    lpGamePlayerInfo.SetCCIconAction(true);
                    rpGamePlayerInfo.SetCCIconAction(false);
                }
            }
            else
            {
                // The two checks test IsSelfTurn both ways, so only one of the two branches has an
                // effect for each call.
                if (!Client.ModPlayer.localPlayer.IsSelfTurn)
                {
                    lpGamePlayerInfo.SetCCIconAction(false);
                    rpGamePlayerInfo.SetCCIconAction(true);
                }
                if (Client.ModPlayer.localPlayer.IsSelfTurn)
                {
                    ChessBoardManager.instance.AddMoveByServer(fromx, fromy, tox, toy, true);
                    btnOnlineUndo.EnableBtn(ChessBoardManager.instance.UndoEnable);
                    btnOnlineDraw.EnableBtn(ChessBoardManager.instance.DrawnEnable);
                    lpGamePlayerInfo.SetCCIconAction(true);
                    rpGamePlayerInfo.SetCCIconAction(false);
                }
            }
        }
        /// <summary>
        /// The undo dialog is shown only when no piece is selected on the board.
        /// </summary>
        public void ShowUndo()
        {
            if (!ChessBoardManager.instance.SelectPiece)
            {
                MainUIController.Instance.Show(DialogType.OnlineUndo);
            }
        }
        /// <summary>
        /// Takes back the move on the board, then re-reads UndoEnable, since the retraction can
        /// change whether another undo is allowed.
        /// </summary>
        public void AgreeUndo()
        {
            ChessBoardManager.instance.Retract();
            btnOnlineUndo.EnableBtn(ChessBoardManager.instance.UndoEnable);
        }

        public void DisAgreeUndo()
        {
            MainUIController.Instance.CloseDialogButton();
        }
        public void ShowDraw()
        {
            MainUIController.Instance.Show(DialogType.Draw);
        }
        public void DisAgreeDraw()
        {
            MainUIController.Instance.CloseDialogButton();
        }


        /// <summary>
        /// chatIndex selects both the text in DataDef.chatInfo and the sound: index 3 plays the
        /// AudioName member parsed from "Chat_3", matched without regard to case. Enum.Parse throws
        /// if no such member exists, and an index outside chatInfo throws first.
        /// </summary>
        public void DealChat(bool isSelf, int chatIndex)
        {
            if (isSelf)
            {
                lpGamePlayerInfo.SetChatInfo(DataDef.chatInfo[chatIndex]);
            }
            else
            {
                rpGamePlayerInfo.SetChatInfo(DataDef.chatInfo[chatIndex]);
            }
            AudioController.Instance.SetAudio((AudioName)Enum.Parse(typeof(AudioName), "Chat_" + chatIndex, true), AudioState.Play);
        }

        /// <summary>
        /// Chooses the sound, the effect and the analytics from the reason and the local flags,
        /// then marks the game as stopped, stores the result on the board and shows the result
        /// dialog after a delay: 0.8 s for the normal and timeout reasons, 0.2 s for all others.
        /// </summary>
        public void GameOver(GAMESTATU gamestatu, int resultReason)
        {
            MainUIController.Instance.CloseDialogButton();
            float delay = 0.2f;
            if (resultReason == ServerInfoData.OVER_REASON_NORMAL)
            {
                if (IsWin)
                {
                    AudioController.Instance.SetAudio(AudioName.Audio_Draw, AudioState.Play);
                    Client.ModPlugin.AnalyticsManager.FinishLevel(AnalyticsEventId.OG_Level);
                }
                else if (IsTie)
                {
                    AudioController.Instance.SetAudio(AudioName.Audio_Draw, AudioState.Play);
                    // A tie is logged only for games against another user in which the local
                    // player holds REDCHESS.
                    if (!IsPlayWithSelf && Client.ModPlayer.localPlayer.ChessColor == ServerInfoData.REDCHESS)
                    {
                        Client.ModPlugin.AnalyticsManager.Event(AnalyticsEventId.OG_Tie);
                    }
                }
                else
                {
                    AudioController.Instance.SetAudio(AudioName.Audio_Fail, AudioState.Play);
                    Client.ModPlugin.AnalyticsManager.FailLevel(AnalyticsEventId.OG_Level);
                }
                delay = 0.8f;
            }
            else if (resultReason == ServerInfoData.OVER_REASON_TIMEOUT)
            {
                // On timeout the clock of the side that lost on time is cleared: the remote one
                // when the local player wins, the local one when the local player loses.
                if (gamestatu == GAMESTATU.RESULT_WIN)
                {
                    timeBoard.ClearRemotePlayerStepTime();
                }
                else if (gamestatu == GAMESTATU.RESULT_LOSS)
                {
                    Client.ModPlugin.AnalyticsManager.Event(AnalyticsEventId.OG_TimeOut);
                    timeBoard.ClearLocalPlayerStepTime();
                }
                AudioController.Instance.SetAudio(AudioName.Audio_TimeOut, AudioState.Play);
                // The side that ran out of time sees the lose effect, the other side the win effect.
                EffectManager.instance.PlayEffect(Client.ModPlayer.localPlayer.TimeOut ? EffectType.Lose : EffectType.Win);
                delay = 0.8f;
            }
            else if (resultReason == ServerInfoData.OVER_REASON_RUNAWAY)
            {
                if (Client.ModPlayer.localPlayer.IsRunAway)
                {
                    AudioController.Instance.SetAudio(AudioName.Audio_Fail, AudioState.Play);
                }
                else
                {
                    AudioController.Instance.SetAudio(AudioName.Audio_Draw, AudioState.Play);
                }
            }
            else if (resultReason == ServerInfoData.OVER_REASON_DEFEAT)
            {
                if (Client.ModPlayer.localPlayer.IsDefeat)
                {
                    AudioController.Instance.SetAudio(AudioName.Audio_Fail, AudioState.Play);
                }
                else
                {
                    AudioController.Instance.SetAudio(AudioName.Audio_Draw, AudioState.Play);
                }
            }
            else if (resultReason == ServerInfoData.OVER_REASON_DRAWN)
            {
                AudioController.Instance.SetAudio(AudioName.Audio_Draw, AudioState.Play);
            }
            // IsGameStarted is cleared here and not in ShowGameOver, so moves and requests are
            // blocked during the delay.
            IsGameStarted = false;
            ChessBoardManager.instance.Result = gamestatu;
            StartCoroutine(ShowGameOver(delay));
        }
        /// <summary>
        /// Waits two frames and then the delay, so after a timeout the dialog opens about 0.8 s
        /// plus two frames later. It then switches off both turn icons, zeroes the step and total
        /// times of both players and disables all the in-game buttons.
        /// </summary>
        IEnumerator ShowGameOver(float delay)
        {
            yield return null;
            yield return null;
            yield return new WaitForSeconds(delay);
            lpGamePlayerInfo.SetCCIconAction(false);
            rpGamePlayerInfo.SetCCIconAction(false);
            Client.ModPlayer.localPlayer.StepTime = 0;
            Client.ModPlayer.localPlayer.SetTime = 0;
            Client.ModPlayer.remotePlayer.StepTime = 0;
            Client.ModPlayer.remotePlayer.SetTime = 0;
            MainUIController.Instance.Show(DialogType.OnlineGameOver);
            btnChat.EnableBtn(false);
            btnDefent.EnableBtn(false);
            btnOnlineDraw.EnableBtn(false);
            btnOnlineUndo.EnableBtn(false);
        }
        /// <summary>
        /// The portrait is the Atlas_Menu sprite named by the icon number, so icon 5 loads sprite
        /// "5".
        /// </summary>
        public void SetLocalPlayerInfo()
        {
            lpGamePlayerInfo.SetPortraitImage(AtlasManager.GetSprite("Atlas_Menu", Client.ModPlayer.localPlayer.IconNum.ToString()));//设置头像
            lpGamePlayerInfo.SetName(Client.ModPlayer.localPlayer.NickName); //设置昵称
        }
        public void SetRemotePlayerInfo()
        {
            rpGamePlayerInfo.SetPortraitImage(AtlasManager.GetSprite("Atlas_Menu", Client.ModPlayer.remotePlayer.IconNum.ToString()));
            rpGamePlayerInfo.SetName(Client.ModPlayer.remotePlayer.NickName);
        }

        public void ShowLocalReadyImage(bool show)
        {
            lpReadyImage.SetActive(show);
        }

        public void ShowRemoteReadyImage(bool show)
        {
            rpReadyImage.SetActive(show);
        }

        public void UpdateLocalPlayerRank()
        {
            if (OnlineGameOverDialog.instance != null)
            {
                OnlineGameOverDialog.instance.UpdateLocalRank();
            }
        }
        public void UpdateRemotePlayerRank()
        {
            if (OnlineGameOverDialog.instance != null)
            {
                OnlineGameOverDialog.instance.UpdateRemotelRank();
            }
        }
        public void ShowStartButton(bool show)
        {
            startBtn.SetActive(show);
        }

        /// <summary>
        /// A ChessColor of 1 picks the "shuai" sprite and any other value picks "jiang", for each
        /// player separately.
        /// </summary>
        public void ShowCCIconSprite(bool show)
        {
            if (show)
            {
                lpGamePlayerInfo.SetCCIconShow(true);
                lpGamePlayerInfo.SetCCIon(AtlasManager.GetSprite("Atlas_Menu", Client.ModPlayer.localPlayer.ChessColor == 1 ? "shuai" : "jiang"));//设置将（帅）

                rpGamePlayerInfo.SetCCIconShow(true);
                rpGamePlayerInfo.SetCCIon(AtlasManager.GetSprite("Atlas_Menu", Client.ModPlayer.remotePlayer.ChessColor == 1 ? "shuai" : "jiang"));//设置将（帅）
            }
            else
            {
                lpGamePlayerInfo.SetCCIconShow(false);
                rpGamePlayerInfo.SetCCIconShow(false);
            }
        }
        /// <summary>
        /// Does two independent jobs each frame: it ticks the game clock of the side to move, and
        /// it counts down the ready timeout.
        /// </summary>
        void Update()
        {
            if (IsGameStarted && !timerStop)
            {
                // Both clocks use realtimeSinceStartup, which Time.timeScale does not affect. A
                // tick happens once at least one second has passed, and the elapsed time is
                // rounded, so a frame 1.4 s after the last tick takes off 1 and a frame 1.6 s
                // after takes off 2.
                if (Time.realtimeSinceStartup - timer >= 1)
                {
                    int delatTime = Mathf.RoundToInt(Time.realtimeSinceStartup - timer);
                    if (Client.ModPlayer.localPlayer.IsSelfTurn)
                    {
                        // With no total time left, the side runs on the per-step countdown. For
                        // example, with serverCountDown 30 and StepTime 20, CountDown is first set
                        // to 20 and then lowered by the elapsed seconds, never below 0.
                        if (Client.ModPlayer.localPlayer.SetTime == 0)
                        {
                            if (Client.ModPlayer.localPlayer.StepTime <= serverCountDown)
                            {
                                Client.ModPlayer.localPlayer.CountDown = Client.ModPlayer.localPlayer.StepTime;
                            }
                            Client.ModPlayer.localPlayer.CountDown = Client.ModPlayer.localPlayer.CountDown - delatTime;
                            if (Client.ModPlayer.localPlayer.CountDown < 0)
                            {
                                Client.ModPlayer.localPlayer.CountDown = 0;
                            }
                        }
                        else
                        {
                            // While total time remains, the step time and the total time both drop
                            // by the elapsed seconds and are each floored at 0; for example,
                            // SetTime 3 and StepTime 10 with one second elapsed become 2 and 9.
                            Client.ModPlayer.localPlayer.StepTime -= delatTime;
                            Client.ModPlayer.localPlayer.SetTime -= delatTime;
                            if (Client.ModPlayer.localPlayer.StepTime < 0)
                            {
                                Client.ModPlayer.localPlayer.StepTime = 0;
                            }

                            if (Client.ModPlayer.localPlayer.SetTime < 0)
                            {
                                Client.ModPlayer.localPlayer.SetTime = 0;
                            }
                        }
                    }

                    else
                    {
                        //setTimer
                        if (Client.ModPlayer.remotePlayer.SetTime == 0)
                        {
                            if (Client.ModPlayer.remotePlayer.StepTime <= serverCountDown)
                            {
                                Client.ModPlayer.remotePlayer.CountDown = Client.ModPlayer.remotePlayer.StepTime;
                            }
                            Client.ModPlayer.remotePlayer.CountDown = Client.ModPlayer.remotePlayer.CountDown - delatTime;
                            if (Client.ModPlayer.remotePlayer.CountDown < 0)
                            {
                                Client.ModPlayer.remotePlayer.CountDown = 0;
                            }
                        }
                        else
                        {
                            Client.ModPlayer.remotePlayer.StepTime -= delatTime;
                            Client.ModPlayer.remotePlayer.SetTime -= delatTime;
                            if (Client.ModPlayer.remotePlayer.StepTime < 0)
                            {
                                Client.ModPlayer.remotePlayer.StepTime = 0;
                            }

                            if (Client.ModPlayer.remotePlayer.SetTime < 0)
                            {
                                Client.ModPlayer.remotePlayer.SetTime = 0;
                            }
                        }

                    }
                    timeBoard.UpdateTimer();
                    // Resetting the timestamp after each tick means that the rounded remainder is
                    // dropped and not carried over to the next tick.
                    timer = Time.realtimeSinceStartup;
                }
            }
            if (readyTimeOut >= 0)
            {
                // This uses the scaled Time.deltaTime, unlike the game clock. When it expires it
                // is first disarmed, so it fires once, and with no game running tryRunAway falls
                // through to stopMatchRemotePlayer.
                readyTimeOut -= Time.deltaTime;
                if (readyTimeOut <= 0)
                {
                    readyTimeOut = ServerInfoData.ConstFlagForReadyTimeOut;
                    if (!IsGameStarted)
                    {
                        MainUIController.Instance.CloseDialogButton();
                        MainUIController.Instance.Show(DialogType.WaitIngResult);
                        tryRunAway();
                        Client.ModPlugin.AnalyticsManager.Event(AnalyticsEventId.Btn_OG_RunAway_OK);
                    }
                }
            }
        }

        public void Updatimer()
        {

        }
        //----------------------------------interactive function
        public void loginServer()
        {
            if (Client.ModNetWork.NetWorkReachable)
            {
                MainUIController.Instance.Show(DialogType.WaittingLogin);
                Client.ModPlugin.AnalyticsManager.StartLevel(AnalyticsEventId.OG_LoginTime);
                Client.ModNetWork.doLogin();
            }
            else
            {
                MainUIController.Instance.Show(DialogType.NetWorkError);
            }
        }
        public void stopLoginServer()
        {
            Client.ModNetWork.stopLogin();
        }

        /// <summary>
        /// ResetInfo runs before the match request, so leftovers from a previous opponent are
        /// cleared first.
        /// </summary>
        public void tryMatchRemotePlayer()
        {
            ResetInfo();
            MainUIController.Instance.Show(DialogType.Match);
            Client.ModNetWork.doMatch();
            Client.ModPlugin.AnalyticsManager.Event(AnalyticsEventId.OG_Match);
        }


        /// <summary>
        /// During a game or in self-play it only opens the leave-room confirmation and returns;
        /// otherwise it cancels the match and resets the screen.
        /// </summary>
        public void stopMatchRemotePlayer()
        {
            if (IsGameStarted || IsPlayWithSelf)
            {
                MainUIController.Instance.Show(DialogType.OnlineLeaveRoom);
                Client.ModPlugin.AnalyticsManager.Event(AnalyticsEventId.Btn_OG_RunAway);
                return;
            }
            Client.ModNetWork.stopMatch();
            Client.ModPlugin.AnalyticsManager.Event(AnalyticsEventId.OG_MatchCancel);
            ResetInfo();
        }

        public void tryReadyStart()
        {
            Client.ModNetWork.doReady();
        }
        /// <summary>
        /// The screen is reset locally before the cancel request is sent, so the UI does not wait
        /// for the reply.
        /// </summary>
        public void tryCancelReady()
        {
            ResetInfo();
            Client.ModNetWork.doReadyCancel();
        }
        /// <summary>
        /// Outside a game it returns to the main menu and marks the disconnect as chosen by the
        /// player with playerInitiativeDisconnect; init clears that flag on the next entry.
        /// </summary>
        public void leaveRoom()
        {
            if (IsGameStarted)
            {
                MainUIController.Instance.Show(DialogType.OnlineLeaveRoom);
                Client.ModPlugin.AnalyticsManager.Event(AnalyticsEventId.Btn_OG_RunAway);
            }
            else
            {
                MainUIController.Instance.Show(MenuType.Main);
                ResetInfo();
                playerInitiativeDisconnect = true;
                Client.ModNetWork.doLeave();
                Client.ModPlugin.AnalyticsManager.Event(AnalyticsEventId.OG_LoginOut);
            }
        }
        /// <summary>
        /// Self-play is requested only when no game is running, no remote player has a Udid and a
        /// room has been assigned.
        /// </summary>
        public void tryPlayWithSelf()
        {
            if (!IsGameStarted && string.IsNullOrEmpty(Client.ModPlayer.remotePlayer.Udid) && RoomId != -1)
            {
                Client.ModNetWork.doPlayWithSelf();
            }
        }
        //game
        public void tryPutChess(int fromX, int fromY, int toX, int toY, int result)
        {
            if (IsGameStarted)
            {
                Client.ModPlayer.localPlayer.IsSelfTurn = false;
                btnOnlineUndo.EnableBtn(ChessBoardManager.instance.UndoEnable);
                btnOnlineDraw.EnableBtn(ChessBoardManager.instance.DrawnEnable);
                Client.ModNetWork.doPutChess(fromX, fromY, toX, toY, result);
            }
        }
        public void tryRunAway()
        {
            if (IsGameStarted)
            {
                MainUIController.Instance.Show(DialogType.WaitIngResult);
                Client.ModNetWork.doRunAway();
                Client.ModPlugin.AnalyticsManager.Event(AnalyticsEventId.Btn_OG_RunAway_OK);
            }
            else
            {
                stopMatchRemotePlayer();
            }
        }
        public void tryDefeat()
        {
            if (IsGameStarted)
            {
                Client.ModNetWork.doDefeat();
                Client.ModPlugin.AnalyticsManager.Event(AnalyticsEventId.Btn_OG_Defeat_OK);
            }

        }
        /// <summary>
        /// A draw can be offered only while it is the opponent's turn. The counter is lowered but
        /// never below 0, and the button stays disabled until a later refresh enables it.
        /// </summary>
        public void tryDrawn()
        {
            if (!Client.ModPlayer.localPlayer.IsSelfTurn && IsGameStarted)
            {
                if (ChessBoardManager.instance.DrawnCount > 0)
                {
                    ChessBoardManager.instance.DrawnCount -= 1;
                }
                btnOnlineDraw.EnableBtn(false);
                Client.ModNetWork.doDrawn();
                Client.ModPlugin.AnalyticsManager.Event(AnalyticsEventId.Btn_OG_Draw_Ok);
            }
        }

        public void tryDrawnAgree()
        {
            if (IsGameStarted)
            {
                // Disables the local player's moves before the agreement is sent; tryUndoAgree
                // does the same.
                Client.ModPlayer.localPlayer.IsPutChessEnable = false;
                Client.ModNetWork.doDrawnAgree();
                Client.ModPlugin.AnalyticsManager.Event(AnalyticsEventId.Btn_OG_Draw_Agree);
            }

        }
        public void tryDrawnDisagree()
        {
            if (IsGameStarted)
            {
                Client.ModNetWork.doDrawnDisagree();
                Client.ModPlugin.AnalyticsManager.Event(AnalyticsEventId.Btn_OG_Draw_DisAgree);
            }

        }
        /// <summary>
        /// Lowers the undo counter but not below 0, then disables the button until UndoEnable is
        /// read again after the next move.
        /// </summary>
        public void tryUndo()
        {
            if (IsGameStarted)
            {
                if (ChessBoardManager.instance.UndoCount > 0)
                {
                    ChessBoardManager.instance.UndoCount -= 1;
                }
                btnOnlineUndo.EnableBtn(false);
                Client.ModNetWork.doUndo();
                Client.ModPlugin.AnalyticsManager.Event(AnalyticsEventId.Btn_OG_Undo_Ok);
            }
        }
        public void tryUndoAgree()
        {
            if (IsGameStarted)
            {
                Client.ModPlayer.localPlayer.IsPutChessEnable = false;
                Client.ModNetWork.doUndoAgree();
                Client.ModPlugin.AnalyticsManager.Event(AnalyticsEventId.Btn_OG_Undo_Agree);
            }
        }
        public void tryUndoDisagree()
        {
            if (IsGameStarted)
            {
                Client.ModNetWork.doUndoDisagree();
                Client.ModPlugin.AnalyticsManager.Event(AnalyticsEventId.Btn_OG_Undo_DisAgree);

            }
        }
        public void tryChat(int index)
        {
            if (IsGameStarted)
            {
                Client.ModNetWork.doChat(index);
            }
        }
        #region set、get
        public int RoomId
        {
            get { return roomId; }
            set { roomId = value; }
        }
        public bool IsGameStarted
        {
            get
            {
                return _isGameStarted;
            }
            set
            {
                _isGameStarted = value;
            }
        }
        public bool IsWin
        {
            get
            {
                return _isWin;
            }
            set
            {
                _isWin = value;
            }
        }
        public bool IsTie
        {
            get
            {
                return _isTie;
            }
            set
            {
                _isTie = value;
            }
        }
        public bool IsPlayWithSelf
        {
            get { return _isPlayWithSelf; }
            set { _isPlayWithSelf = value; }
        }

        /// <summary>
        /// True once the local player has placed at least two pieces in this game; StartOnlineGame
        /// sets the count back to 0.
        /// </summary>
        public bool RequestOnlineOptEnable
        {
            get { return Client.ModPlayer.localPlayer.PutChessCount >= 2; }
        }
        #endregion
        #region function 

        /// <summary>
        /// Puts all match state back to the pre-match defaults: the ready timeout is disarmed,
        /// every flag and server time is cleared, RoomId goes to -1, the remote player and its
        /// portrait are cleared, the buttons are disabled, the start button is shown and the board
        /// and clocks are reset.
        /// </summary>
        public void ResetInfo()
        {
            readyTimeOut = ServerInfoData.ConstFlagForReadyTimeOut;
            IsGameStarted = false;
            _isGameReady = false;
            gameOverReason = 0;
            IsWin = false;
            IsTie = false;
            IsPlayWithSelf = false;
            RoomId = -1;
            timer = 0;
            timerStop = false;
            serverSetTime = 0;
            serverStepTime = 0;
            serverCountDown = 0;
            Client.ModPlayer.remotePlayer.ClearPlayerInfo();
            rpGamePlayerInfo.SetPortraitImage(AtlasManager.GetSprite("Atlas_Menu", "0"));
            rpGamePlayerInfo.SetName(string.Empty);
            ShowCCIconSprite(false);
            btnChat.EnableBtn(false);
            btnDefent.EnableBtn(false);
            btnOnlineDraw.EnableBtn(false);
            btnOnlineUndo.EnableBtn(false);
            startBtn.SetActive(true);
            lpGamePlayerInfo.SetCCIconAction(false);
            rpGamePlayerInfo.SetCCIconAction(false);
            rpReadyImage.SetActive(false);
            lpReadyImage.SetActive(false);
            ChessBoardManager.instance.ClearBoard();
            timeBoard.ResetTimer();
        }
        /// <summary>
        /// Unlike ResetInfo, this changes only the ready marks and the start button and leaves all
        /// game state as it is.
        /// </summary>
        public void ResetUserInfo()
        {
            rpReadyImage.SetActive(false);
            lpReadyImage.SetActive(false);
            startBtn.SetActive(true);
        }
        #endregion
    }
}
