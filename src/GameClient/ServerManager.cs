/*
 * Drives one Pomelo client session for online chess play: a gate-then-connector login chain, rank
 * and profile queries, room entry, in-game requests and server pushes. Login is a chain of
 * callbacks in which each reply sends the next request, from RequestGate through
 * queryEntryCallBack (which swaps the gate connection for the assigned connector) to
 * onLoginResultCallBack; a failure at any step tears down the client and reports FailLogin. Room
 * and game replies and pushes are not handled where they arrive: each on...CallBack hands the
 * payload to eventHandler, and a paired onQueue... method does the work. Player and UI updates are
 * posted to Unity's main thread through Loom.DispatchToMainThread. Push listeners are added and
 * removed in stages: remote-info and game-start during room entry, then the in-game set from game
 * start until game over.
 */
using System;
using Frankfort;
using Frankfort.Threading;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
namespace GameClient
{
    public class ServerManager
    {
        /// <summary>
        /// Single shared instance, built lazily by the Instance getter on first read, which also
        /// runs Init once.
        /// </summary>
        private static ServerManager _instance;

        /// <summary>
        /// The connection in use. It points first at the gate, then queryEntryCallBack replaces it
        /// with a new client for the connector the gate returns. It is null until RequestGate, and
        /// again after stop or a failed gate query.
        /// </summary>
        private Pomelo.DotNetClient.PomeloClient client;
        //连接服务器，登录成功即为true
        private bool isLogin;

        private bool isStop = true;

        //通知队列
        private ClientEventHandler eventHandler;

        public static ServerManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ServerManager();
                    _instance.Init();
                }

                return _instance;
            }
        }

        private void Init()
        {
        }

        /// <summary>
        /// Replaces the queue with a fresh ClientEventHandler whose error callback is
        /// EventListError, calling Clear on the old one first. Only requestGameEnterRoom calls
        /// this, so eventHandler stays null until the first room entry, and every callback that
        /// pushes to it depends on that call having happened.
        /// </summary>
        private void CreateNewClientEventHandler()
        {
            if (eventHandler != null)
            {
                eventHandler.Clear();
            }
            eventHandler = new ClientEventHandler(EventListError);
        }

        /// <summary>
        /// Does nothing when no client exists. The monitor is unhooked before disconnect, so a
        /// state change raised while closing does not reach NetworkStateMonitor and show an error.
        /// isLogin is reset so the next session starts in gate mode.
        /// </summary>
        public void stop()
        {
            if (client != null)
            {
                isStop = true;
                isLogin = false;
                client.NetWorkStateChangedEvent -= NetworkStateMonitor;
                client.disconnect();
                client = null;
            }
           
        }

        //进入房间后开启
        public void openGameListener()
        {
            // Registers eight in-game push routes, and closeGameListener removes the same eight.
            // onQueueGameStartCallBack opens them and onQueueGameOverCallBack closes them, so
            // these pushes are routed to the queue only while a match runs. client must be set,
            // since there is no null check.
            client.on(ServerInfoData.EVENT_PUT_CHESS, onGamePutChessCallBack);
            client.on(ServerInfoData.EVENT_GAME_OVER, onGameOverCallBack);
            client.on(ServerInfoData.EVENT_DRAWN, onGameDrawnCallBack);
            client.on(ServerInfoData.EVENT_DRAWN_DISAGREE, onGameDrawnDisagreeCallBack);
            client.on(ServerInfoData.EVENT_UNDO, onGameUndoCallBack);
            client.on(ServerInfoData.EVENT_UNDO_AGREE, onGameUndoAgreeCallBack);
            client.on(ServerInfoData.EVENT_UNDO_DISAGREE, onGameUndoDisagreeCallBack);
            client.on(ServerInfoData.EVENT_CHAT, onGameChatCallBack);

        }

        //退出房间后关闭
        public void closeGameListener()
        {
            // Routes are removed by name on the current client, so this must run on the same
            // connector client that registered them in openGameListener.
            client.removeEvent(ServerInfoData.EVENT_PUT_CHESS);
            client.removeEvent(ServerInfoData.EVENT_GAME_OVER);
            client.removeEvent(ServerInfoData.EVENT_DRAWN);
            client.removeEvent(ServerInfoData.EVENT_DRAWN_DISAGREE);
            client.removeEvent(ServerInfoData.EVENT_UNDO);
            client.removeEvent(ServerInfoData.EVENT_UNDO_AGREE);
            client.removeEvent(ServerInfoData.EVENT_UNDO_DISAGREE);
            client.removeEvent(ServerInfoData.EVENT_CHAT);

        }
        /// /////////////////////////////////////////////////// 用户登录
        ///
        //Http连接成功后请求连接服务器，通过网关的host和port，对应用户登录的第4步
        public void RequestGate(String host, int port)
        {
            // The previous client is stopped first, so the server sees its connection close.
            stop();
            // Gate phase. isLogin stays false here, so NetworkStateMonitor ignores DISCONNECTED
            // until the connector phase. connect is issued inside the callback given to
            // initClient, with an empty payload, and its reply goes to connectGateCallBack.
            client = new Pomelo.DotNetClient.PomeloClient();
            if (client != null)
            {
                isLogin = false;
                client.NetWorkStateChangedEvent += NetworkStateMonitor;
                client.initClient(host, port, () =>
                {
                    SimpleJson.JsonObject para = new SimpleJson.JsonObject();
                    client.connect(para, connectGateCallBack);
                });
            }
        }

        //连接网关的回调函数，对应用户登录的第5步
        private void connectGateCallBack(SimpleJson.JsonObject result)
        {
            // Login step 5. The gate's connect reply is not inspected; the local player's Udid is
            // sent to the query-entry route to obtain a connector address.
            SimpleJson.JsonObject enterGateJson = new SimpleJson.JsonObject();
            enterGateJson[ServerInfoData.UID] = Client.ModPlayer.localPlayer.Udid;
            client.request(ServerInfoData.ROUTE_GATE_QUERY_ENTRY, enterGateJson, queryEntryCallBack);
        }

        //网关分配服务器的回调函数，对应用户登录的第6步
        public void queryEntryCallBack(SimpleJson.JsonObject result)
        {
            // On success the gate client is unhooked from the monitor and disconnected, and a new
            // client opens on the returned host and port. isLogin is set true before that client
            // connects, so from here on a DISCONNECTED state brings up the network error UI. The
            // reply then leads to connectCallBack.
            if (Convert.ToInt32(result[ServerInfoData.CODE]) == ServerInfoData.CODE_SUCCESS)
            {
                client.NetWorkStateChangedEvent -= NetworkStateMonitor;
                client.disconnect();
                var host = result[ServerInfoData.HOST].ToString();
                var port = Convert.ToInt32(result[ServerInfoData.PORT]);
                client = null;
                client = new Pomelo.DotNetClient.PomeloClient();
                isLogin = true;
                client.NetWorkStateChangedEvent += NetworkStateMonitor;
                client.initClient(host, port, () =>
                {
                    SimpleJson.JsonObject para = new SimpleJson.JsonObject();
                    client.connect(para, connectCallBack);
                });
            }
            else
            {
                // Failure path: the gate client is disconnected and cleared, then FailLogin and an
                // analytics event run on the main thread.
                client.disconnect();
                client = null;
                Loom.DispatchToMainThread(() =>
                {
                    UI.OnlineGame.instance.FailLogin();
                    Client.ModPlugin.AnalyticsManager.Event(AnalyticsEventId.OG_EnterGate_Error);
                });
            }
        }


        /// <summary>
        /// Connector handshake finished. Its reply is not inspected, and the enter route is
        /// requested with the local Udid.
        /// </summary>
        private void connectCallBack(SimpleJson.JsonObject result)
        {
         
            SimpleJson.JsonObject enterJson = new SimpleJson.JsonObject();
            enterJson.Add(ServerInfoData.UID, Client.ModPlayer.localPlayer.Udid);
            client.request(ServerInfoData.ROUTE_CONNECTOR_ENTER, enterJson, connectEnterCallBack);
        }

        private void connectEnterCallBack(SimpleJson.JsonObject result)
        {
            // A reply without a code key counts as failure. Success moves on to the login request;
            // any other result ends the session through stop and reports FailLogin.
            if (result.ContainsKey(ServerInfoData.CODE) && Convert.ToInt32(result[ServerInfoData.CODE]) == ServerInfoData.CODE_SUCCESS)
            {
                requestLoginServer();
            }
            else
            {
                stop();
                Loom.DispatchToMainThread(() =>
                {
                    UI.OnlineGame.instance.FailLogin();
                    Client.ModPlugin.AnalyticsManager.Event(AnalyticsEventId.OG_EnterConn_Error);
                });
            }
        }

        /// //////////////////////////////////////////// 用户登录 end

        /// //////////////////////////////////////////// 获取排名

        //请求自己的资料和排名
        public void requestLoginServer()
        {
            // Sends Udid and NickName to the login route. onLoginServerCallBack then asks for the
            // stored profile with requestLoginResult.
            SimpleJson.JsonObject loginServerJson = new SimpleJson.JsonObject();
            loginServerJson[ServerInfoData.UID] = Client.ModPlayer.localPlayer.Udid;
            loginServerJson[ServerInfoData.NICKNAME] = Client.ModPlayer.localPlayer.NickName;
            client.request(ServerInfoData.ROUTE_LOGIN_LOGIN, loginServerJson, onLoginServerCallBack);
        }

        private void onLoginServerCallBack(SimpleJson.JsonObject result)
        {
            // Only CODE_SUCCESS continues the chain. Any other code stops the client and reports
            // FailLogin on the main thread.
            if (Convert.ToInt32(result[ServerInfoData.CODE]) == ServerInfoData.CODE_SUCCESS)
            {
                requestLoginResult();
            }
            else
            {
                stop();
                Loom.DispatchToMainThread(() =>
                {
                    UI.OnlineGame.instance.FailLogin();
                    Client.ModPlugin.AnalyticsManager.Event(AnalyticsEventId.OG_Login_Error);
                });
            }
        }

        public void requestLoginResult()
        {
            // Last request of the login chain. Its reply fills in the local player's stats and
            // completes the login.
            SimpleJson.JsonObject fetchRankJson = new SimpleJson.JsonObject();
            fetchRankJson[ServerInfoData.UID] = Client.ModPlayer.localPlayer.Udid;
            client.request(ServerInfoData.ROUTE_LOGIN_GETRESULT, fetchRankJson, onLoginResultCallBack);
        }
        
        private void onLoginResultCallBack(SimpleJson.JsonObject result)
        {
            // A missing code key counts as failure. The five stats are parsed and written inside
            // the main-thread action, and SuccessLogin runs only after all five are set.
            if (result.ContainsKey(ServerInfoData.CODE) && Convert.ToInt32(result[ServerInfoData.CODE]) == ServerInfoData.CODE_SUCCESS)
            {
                Loom.DispatchToMainThread(() =>
                {
                    Client.ModPlayer.localPlayer.Rank = Convert.ToInt32(result[ServerInfoData.RANK]);
                    Client.ModPlayer.localPlayer.Score = Convert.ToInt32(result[ServerInfoData.SCORE]);
                    Client.ModPlayer.localPlayer.WinCount = Convert.ToInt32(result[ServerInfoData.WIN_COUNT]);
                    Client.ModPlayer.localPlayer.FailCount = Convert.ToInt32(result[ServerInfoData.FAIL_COUNT]);
                    Client.ModPlayer.localPlayer.TieCount = Convert.ToInt32(result[ServerInfoData.TIE_COUNT]);
                    UI.OnlineGame.instance.SuccessLogin();
                });
            }
            else
            {
                stop();
                Loom.DispatchToMainThread(() =>
                {
                    UI.OnlineGame.instance.FailLogin();
                    Client.ModPlugin.AnalyticsManager.Event(AnalyticsEventId.OG_GetUserData_Error); 
                });

            }
        }

       
        //请求自己的排名
        public void requestLocalRank()
        {
            // Called from onQueueGameOverCallBack alongside requestRemoteRank. Both use the same
            // rank route and differ only in the Udid sent and the callback that receives the
            // reply.
            SimpleJson.JsonObject rankJson = new SimpleJson.JsonObject();
            rankJson[ServerInfoData.UID] = Client.ModPlayer.localPlayer.Udid;
            client.request(ServerInfoData.ROUTE_LOGIN_GETRANK, rankJson, onLocalRankCallBack);
        }

        //请求自己的排名回调
        private void onLocalRankCallBack(SimpleJson.JsonObject result)
        {
            // Rank is written before the dispatch, on whichever thread runs this callback; only
            // the UI refresh goes to the main thread. Non-success codes are ignored.
            if(Convert.ToInt32(result[ServerInfoData.CODE]) == ServerInfoData.CODE_SUCCESS)
            {
                Client.ModPlayer.localPlayer.Rank = Convert.ToInt32(result[ServerInfoData.RANK]);
                Loom.DispatchToMainThread(() =>
                {
                    
                    UI.OnlineGame.instance.UpdateLocalPlayerRank();
                });
            }
        }

        //请求对方的排名
        public void requestRemoteRank()
        {
            SimpleJson.JsonObject rankJson = new SimpleJson.JsonObject();
            rankJson[ServerInfoData.UID] = Client.ModPlayer.remotePlayer.Udid;
            client.request(ServerInfoData.ROUTE_LOGIN_GETRANK, rankJson, onRemoteRankCallBack);
        }

        //请求对方的排名回调
        public void onRemoteRankCallBack(SimpleJson.JsonObject result)
        {
            // Same handling as onLocalRankCallBack, applied to remotePlayer and its rank display.
            if (Convert.ToInt32(result[ServerInfoData.CODE]) == ServerInfoData.CODE_SUCCESS)
            {
                Client.ModPlayer.remotePlayer.Rank = Convert.ToInt32(result[ServerInfoData.RANK]);
                Loom.DispatchToMainThread(() =>
                {
        
                    UI.OnlineGame.instance.UpdateRemotePlayerRank();
                });
            }
        }
        /// //////////////////////////////////////////// 获取排名 end


        /// //////////////////////////////////////////// 进入房间
        public void requestGameEnterRoom()
        {
            // Starts a room session with a new event queue. The remote-info listener is registered
            // before the enter request, so a push sent right after entry already has a handler.
            // That listener is one-shot: onQueueGameRemoteInfoCallBack removes it on first
            // delivery.
            CreateNewClientEventHandler();
            client.on(ServerInfoData.EVENT_REMOTE_INFO, onGameRemoteInfoCallBack);
            SimpleJson.JsonObject enterRoomJson = new SimpleJson.JsonObject();
            enterRoomJson[ServerInfoData.UID] = Client.ModPlayer.localPlayer.Udid;
            client.request(ServerInfoData.ROUTE_GAME_ENTER_ROOM, enterRoomJson, onGameEnterRoomCallBack);
        }

        //请求离开房间
        public void requestGameLeaveRoom()
        {
            // The payload is built even when no client exists, but the request is sent only if
            // client is set, so leaving after stop does nothing.
            SimpleJson.JsonObject leaveRoomJson = new SimpleJson.JsonObject();
            leaveRoomJson[ServerInfoData.UID] = Client.ModPlayer.localPlayer.Udid;
            if(client != null)
            {
                client.request(ServerInfoData.ROUTE_GAME_LEAVE_ROOM, leaveRoomJson, onGameLeaveRoomCallBack);
            }
         
        }

        public void requestGameReady()
        {
            // The game-start listener is registered before the ready request, for the same reason
            // as remote info. It is removed on first delivery, in the run-away reply and in the
            // leave-room reply.
            client.on(ServerInfoData.EVENT_GAME_START, onGameStartCallBack);
            SimpleJson.JsonObject gameReadyJson = new SimpleJson.JsonObject();
            gameReadyJson[ServerInfoData.UID] = Client.ModPlayer.localPlayer.Udid;
            client.request(ServerInfoData.ROUTE_GAME_READY, gameReadyJson, onGameReadyCallBack);
        }
        /// //////////////////////////////////////////// 进入房间 end

        /// //////////////////////////////////////////// 进入人机对战
        public void requestGamePlayWithSelf()
        {
            // On success the reply sets IsPlayWithSelf. That flag changes how the chat,
            // draw-refusal and undo pushes are shown.
            SimpleJson.JsonObject playWithSelfJson = new SimpleJson.JsonObject();
            playWithSelfJson[ServerInfoData.UID] = Client.ModPlayer.localPlayer.Udid;
            client.request(ServerInfoData.ROUTE_GAME_PLAY_WITH_SELF, playWithSelfJson, onGamePlayWithSelfCallBack);
        }

        /// //////////////////////////////////////////// 进入人机对战 end


        /// //////////////////////////////////////////// 游戏进行阶段

        //每一步走棋
        public void requestGamePutChess(int fromX, int fromY, int toX, int toY, int result)
        {

            // Only the coordinates and the result value are sent, with no Udid, unlike the other
            // game requests. The board itself is updated from the EVENT_PUT_CHESS push in
            // onQueueGamePutChessCallBack.
            SimpleJson.JsonObject putChessJson = new SimpleJson.JsonObject();
            putChessJson[ServerInfoData.CHESS_FROM_X] = fromX;
            putChessJson[ServerInfoData.CHESS_FROM_Y] = fromY;
            putChessJson[ServerInfoData.CHESS_TO_X] = toX;
            putChessJson[ServerInfoData.CHESS_TO_Y] = toY;
            putChessJson[ServerInfoData.CHESS_RESULT] = result;
            client.request(ServerInfoData.ROUTE_GAME_PUT_CHESS, putChessJson, onGamePutChessResultCallBack);
        }

        //认输
        public void requestGameRunAway()
        {
            // Whatever the code, the queued reply removes the game-start listener, then calls
            // AutoRunAway on success or FailedReadyCancel otherwise.
            SimpleJson.JsonObject runAwayJson = new SimpleJson.JsonObject();
            runAwayJson[ServerInfoData.UID] = Client.ModPlayer.localPlayer.Udid;
            client.request(ServerInfoData.ROUTE_GAME_RUN_AWAY, runAwayJson, onGameRunAwayCallBack);
        }

        //恶意认输
        public void requestGameDefeat()
        {
            SimpleJson.JsonObject defeatJson = new SimpleJson.JsonObject();
            defeatJson[ServerInfoData.UID] = Client.ModPlayer.localPlayer.Udid;
            client.request(ServerInfoData.ROUTE_GAME_DEFEAT, defeatJson, onGameDefeatCallBack);
        }

        //求和
        public void requestGameDrawn()
        {
            // The UI reaction to a draw comes from the pushed events handled by
            // onQueueGameDrawnCallBack and onQueueGameDrawnDisagreeCallBack.
            SimpleJson.JsonObject drawnJson = new SimpleJson.JsonObject();
            drawnJson[ServerInfoData.UID] = Client.ModPlayer.localPlayer.Udid;
            client.request(ServerInfoData.ROUTE_GAME_DRAWN, drawnJson, onGameDrawnResultCallBack);
        }

        //同意求和
        public void requestGameDrawnAgree()
        {
            SimpleJson.JsonObject drawnAgreeJson = new SimpleJson.JsonObject();
            drawnAgreeJson[ServerInfoData.UID] = Client.ModPlayer.localPlayer.Udid;
            client.request(ServerInfoData.ROUTE_GAME_DRAWN_AGREE, drawnAgreeJson, onGameDrawnAgreeResultCallBack);
        }

        //不同意求和
        public void requestGameDrawnDisagree()
        {
            SimpleJson.JsonObject drawnDisagreeJson = new SimpleJson.JsonObject();
            drawnDisagreeJson[ServerInfoData.UID] = Client.ModPlayer.localPlayer.Udid;
            // Also sent automatically by onQueueGameDrawnCallBack when the draw push carries the
            // local player's own color.
            client.request(ServerInfoData.ROUTE_GAME_DRAWN_DISAGREE, drawnDisagreeJson, onGameDrawnDisagreeResultCallBack);
        }

        //悔棋
        public void requestGameUndo()
        {
            SimpleJson.JsonObject undoJson = new SimpleJson.JsonObject();
            undoJson[ServerInfoData.UID] = Client.ModPlayer.localPlayer.Udid;
            client.request(ServerInfoData.ROUTE_GAME_UNDO, undoJson, onGameUndoResultCallBack);
        }

        //同意悔棋
        public void requestGameUndoAgree()
        {
            SimpleJson.JsonObject undoAgreeJson = new SimpleJson.JsonObject();
            undoAgreeJson[ServerInfoData.UID] = Client.ModPlayer.localPlayer.Udid;
            client.request(ServerInfoData.ROUTE_GAME_UNDO_AGREE, undoAgreeJson, onGameUndoAgreeResultCallBack);
        }

        //不同意悔棋
        public void requestGameUndoDisagree()
        {
            SimpleJson.JsonObject undoDisagreeJson = new SimpleJson.JsonObject();
            undoDisagreeJson[ServerInfoData.UID] = Client.ModPlayer.localPlayer.Udid;
            // Also sent automatically by onQueueGameUndoCallBack when the undo push carries the
            // local player's own color.
            client.request(ServerInfoData.ROUTE_GAME_UNDO_DISAGREE, undoDisagreeJson, onGameUndoDisagreeResultCallBack);
        }

        //发送聊天内容
        public void requestGameChat(int index)
        {
            // Only an index is sent, not text. Receivers pass the pushed CHAT_INDEX on to
            // DealChat.
            SimpleJson.JsonObject ChatJson = new SimpleJson.JsonObject();
            ChatJson[ServerInfoData.UID] = Client.ModPlayer.localPlayer.Udid;
            ChatJson[ServerInfoData.CHAT_INDEX] = index;
            client.request(ServerInfoData.ROUTE_GAME_CHAT, ChatJson, onGameChatResultCallBack);
        }


        /// //////////////////////////////////////////// 游戏进行阶段 end


        /// //////////////////////////////////////////// 消息队列

       
        private void onGameEnterRoomCallBack(SimpleJson.JsonObject result)
        {
            // Every on...CallBack from here through the push block only queues its payload on
            // eventHandler, paired with its onQueue... handler; the handlers hold all the logic.
            // Because eventHandler must already exist, requestGameEnterRoom has to have run before
            // any of these callbacks fires.
            eventHandler.PushEvent(result, onQueueGameEnterRoomCallBack);
        }

        private void onGameLeaveRoomCallBack(SimpleJson.JsonObject result)
        {
            eventHandler.PushEvent(result, onQueueGameLeaveRoomCallBack);
        }

        private void onGameReadyCallBack(SimpleJson.JsonObject result)
        {
            eventHandler.PushEvent(result, onQueueGameReadyCallBack);
        }

        private void onGamePlayWithSelfCallBack(SimpleJson.JsonObject result)
        {
            eventHandler.PushEvent(result, onQueueGamePlayWithSelfCallBack);
        }

        private void onGameRemoteInfoCallBack(SimpleJson.JsonObject result)
        {
            eventHandler.PushEvent(result, onQueueGameRemoteInfoCallBack);
        }

        private void onGameStartCallBack(SimpleJson.JsonObject result)
        {
            eventHandler.PushEvent(result, onQueueGameStartCallBack);
        }

        private void onGamePutChessResultCallBack(SimpleJson.JsonObject result)
        {
            eventHandler.PushEvent(result, onQueueGamePutChessResultCallBack);
        }

        private void onGameRunAwayCallBack(SimpleJson.JsonObject result)
        {
            eventHandler.PushEvent(result, onQueueGameRunAwayCallBack);
        }

        private void onGameDefeatCallBack(SimpleJson.JsonObject result)
        {
            eventHandler.PushEvent(result, onQueueGameDefeatCallBack);
        }

        private void onGameDrawnResultCallBack(SimpleJson.JsonObject result)
        {
            eventHandler.PushEvent(result, onQueueGameDrawnResultCallBack);
        }

        private void onGameDrawnAgreeResultCallBack(SimpleJson.JsonObject result)
        {
            eventHandler.PushEvent(result, onQueueGameDrawnAgreeResultCallBack);
        }

        private void onGameDrawnDisagreeResultCallBack(SimpleJson.JsonObject result)
        {
            eventHandler.PushEvent(result, onQueueGameDrawnDisagreeResultCallBack);
        }

        private void onGameUndoResultCallBack(SimpleJson.JsonObject result)
        {
            eventHandler.PushEvent(result, onQueueGameUndoResultCallBack);
        }

        private void onGameUndoAgreeResultCallBack(SimpleJson.JsonObject result)
        {
            eventHandler.PushEvent(result, onQueueGameUndoAgreeResultCallBack);
        }

        private void onGameUndoDisagreeResultCallBack(SimpleJson.JsonObject result)
        {
            eventHandler.PushEvent(result, onQueueGameUndoDisagreeResultCallBack);
        }

        private void onGameChatResultCallBack(SimpleJson.JsonObject result)
        {
            eventHandler.PushEvent(result, onQueueGameChatResultCallBack);
        }

        private void onGameChatCallBack(SimpleJson.JsonObject result)
        {
            eventHandler.PushEvent(result, onQueueGameChatCallBack);
        }

        /// //////////////////////////////////////////// 游戏推送事件
        private void onGameDrawnCallBack(SimpleJson.JsonObject result)
        {
            eventHandler.PushEvent(result, onQueueGameDrawnCallBack);
        }


        private void onGameDrawnDisagreeCallBack(SimpleJson.JsonObject result)
        {
            eventHandler.PushEvent(result, onQueueGameDrawnDisagreeCallBack);
        }

        private void onGameOverCallBack(SimpleJson.JsonObject result)
        {
            eventHandler.PushEvent(result, onQueueGameOverCallBack);
        }
        private void onGamePutChessCallBack(SimpleJson.JsonObject result)
        {
            eventHandler.PushEvent(result, onQueueGamePutChessCallBack);
        }
        private void onGameUndoAgreeCallBack(SimpleJson.JsonObject result)
        {
            eventHandler.PushEvent(result, onQueueGameUndoAgreeCallBack);
        }

        private void onGameUndoCallBack(SimpleJson.JsonObject result)
        {
            eventHandler.PushEvent(result, onQueueGameUndoCallBack);
        }

        private void onGameUndoDisagreeCallBack(SimpleJson.JsonObject result)
        {
            eventHandler.PushEvent(result, onQueueGameUndoDisagreeCallBack);
        }

        //队列进入房间回调
        private void onQueueGameEnterRoomCallBack(SimpleJson.JsonObject result)
        {
            // A reply without a code, or with any other code, is ignored. Success stores RoomId
            // and moves straight on to requestGameReady.
            if (result.ContainsKey(ServerInfoData.CODE))
            {

                if (Convert.ToInt32(result[ServerInfoData.CODE]) == ServerInfoData.CODE_SUCCESS)
                {
                    UI.OnlineGame.instance.RoomId = Convert.ToInt32(result[ServerInfoData.ROOM_ID]);
                    requestGameReady();

                }
            }

        }

      
        private void onQueueGameLeaveRoomCallBack(SimpleJson.JsonObject result)
        {
            // Runs whatever the code. The one-shot room listeners that may still be waiting are
            // removed before the UI confirms the leave.
            client.removeEvent(ServerInfoData.EVENT_REMOTE_INFO);
            client.removeEvent(ServerInfoData.EVENT_GAME_START);
            Loom.DispatchToMainThread(() =>
            {
                UI.OnlineGame.instance.SuccessLeaveRoom();
            });

        }

        //队列确认准备回调
        private void onQueueGameReadyCallBack(SimpleJson.JsonObject result)
        {
            // Only a success code reaches SuccessReady. The match then waits for the remote-info
            // and game-start pushes.
            if (result.ContainsKey(ServerInfoData.CODE))
            {

                if (Convert.ToInt32(result[ServerInfoData.CODE]) == ServerInfoData.CODE_SUCCESS)
                {
                    Loom.DispatchToMainThread(() =>
                    {
                        UI.OnlineGame.instance.SuccessReady();
                    });

                }
            }

        }

        //队列人机对战回调
        private void onQueueGamePlayWithSelfCallBack(SimpleJson.JsonObject result)
        {
            if (result.ContainsKey(ServerInfoData.CODE))
            {
                if (Convert.ToInt32(result[ServerInfoData.CODE]) == ServerInfoData.CODE_SUCCESS)
                {
                    // Set directly on this thread, not through the main-thread dispatch used
                    // elsewhere.
                    UI.OnlineGame.instance.IsPlayWithSelf = true;
                }
            }
        }


        //队列走棋回调
        private void onQueueGamePutChessResultCallBack(SimpleJson.JsonObject result)
        {

        }

        //队列认输回调
        private void onQueueGameRunAwayCallBack(SimpleJson.JsonObject result)
        {
            // Removed first and regardless of outcome, so a later game-start push is no longer
            // handled.
            client.removeEvent(ServerInfoData.EVENT_GAME_START);
            if (result.ContainsKey(ServerInfoData.CODE) && Convert.ToInt32(result[ServerInfoData.CODE]) == ServerInfoData.CODE_SUCCESS)
            {
                Loom.DispatchToMainThread(() =>
                {
                    UI.OnlineGame.instance.AutoRunAway();
                });
            }
            else
            {
                Loom.DispatchToMainThread(() =>
                {
                    UI.OnlineGame.instance.FailedReadyCancel();
                });
            }
        }

        //队列恶意认输回调

        private void onQueueGameDefeatCallBack(SimpleJson.JsonObject result)
        {
         
        }

        private void onQueueGameDrawnResultCallBack(SimpleJson.JsonObject result)
        {
          
        }

        private void onQueueGameDrawnAgreeResultCallBack(SimpleJson.JsonObject result)
        {

        }

        private void onQueueGameDrawnDisagreeResultCallBack(SimpleJson.JsonObject result)
        {
         
        }

        private void onQueueGameUndoResultCallBack(SimpleJson.JsonObject result)
        {
           
        }

        private void onQueueGameUndoAgreeResultCallBack(SimpleJson.JsonObject result)
        {

        }

        private void onQueueGameUndoDisagreeResultCallBack(SimpleJson.JsonObject result)
        {
           
        }

        private void onQueueGameChatResultCallBack(SimpleJson.JsonObject result)
        {
           
        }

        //聊天事件
        private void onQueueGameChatCallBack(SimpleJson.JsonObject result)
        {
            // In self-play every chat push is dropped. The pushed color is one above the local
            // ChessColor scale, so 1 is subtracted before comparing: a push with CHESS_COLOR 2
            // matches a local ChessColor of 1. Only messages from the other color are shown; those
            // carrying the local color are skipped.
            if (!UI.OnlineGame.instance.IsPlayWithSelf)
            {
                var isSelf = (Client.ModPlayer.localPlayer.ChessColor == Convert.ToInt32(result[ServerInfoData.CHESS_COLOR].ToString()) - 1);
                if (!isSelf)
                {
                    Loom.DispatchToMainThread(() =>
                    {
                        UI.OnlineGame.instance.DealChat(isSelf,Convert.ToInt32(result[ServerInfoData.CHAT_INDEX].ToString()));
                    });
                }
            }
            
        }

        //队列推送求和请求
        private void onQueueGameDrawnCallBack(SimpleJson.JsonObject result)
        {
            // The pushed color minus one is compared with the local color. A request from the
            // other color opens the draw dialog. A request carrying the local color is refused at
            // once with requestGameDrawnDisagree, so the requester does not see a dialog for its
            // own request.
            if (Client.ModPlayer.localPlayer.ChessColor != Convert.ToInt32(result[ServerInfoData.CHESS_COLOR].ToString()) - 1)
            {
                Loom.DispatchToMainThread(() =>
                {
                    UI.OnlineGame.instance.ShowDraw();
                });
            }
            else
            {
                requestGameDrawnDisagree();
            }
        }

        //队列推送拒绝求和结果
        private void onQueueGameDrawnDisagreeCallBack(SimpleJson.JsonObject result)
        {
            // Outside self-play, both sides show the refusal and a chat line with the fixed index
            // 13, with isSelf telling DealChat whose line it is. In self-play, only a push from
            // the other color is shown.
            if (!UI.OnlineGame.instance.IsPlayWithSelf)
            {
                var isSelf = (Client.ModPlayer.localPlayer.ChessColor == Convert.ToInt32(result[ServerInfoData.CHESS_COLOR].ToString()) - 1);
                Loom.DispatchToMainThread(() =>
                {
                    UI.OnlineGame.instance.DisAgreeDraw();
                    UI.OnlineGame.instance.DealChat(isSelf,13);
                });
            }
            else
            {
                var isSelf = (Client.ModPlayer.localPlayer.ChessColor == Convert.ToInt32(result[ServerInfoData.CHESS_COLOR].ToString()) - 1);
                if (!isSelf)
                {
                    Loom.DispatchToMainThread(() =>
                    {
                        UI.OnlineGame.instance.DisAgreeDraw();
                        UI.OnlineGame.instance.DealChat(isSelf,13);
                    });
                }
            }
            
        }

        //队列推送结束对战
        private void onQueueGameOverCallBack(SimpleJson.JsonObject result)
        {
            // Input is disabled first. The server result is then mapped to the local GAMESTATU
            // view by ModGame.ConvertToGameStatu. All player and flag updates below run on this
            // thread, before the main-thread dispatch at the end.
            UI.OnlineGame.instance.IsGameStarted = false;
            Client.ModPlayer.localPlayer.IsPutChessEnable = false;
         
            var statu = (CAPGAMESTATU)Convert.ToInt32(result[ServerInfoData.CHESS_RESULT].ToString());
            var userStatu = Client.ModGame.ConvertToGameStatu(statu);
            var resultReason = Convert.ToInt32(result[ServerInfoData.CHESS_REASION].ToString());
            // Win and loss update both players' counts as mirror images. resultReason sets at most
            // one of TimeOut, IsRunAway or IsDefeat, always on the losing side, and any other
            // reason clears all six flags. Example: a loss with OVER_REASON_RUNAWAY raises local
            // FailCount and remote WinCount by one and sets only localPlayer.IsRunAway.
            if(userStatu == GAMESTATU.RESULT_WIN)
            {
                Client.ModPlayer.localPlayer.WinCount += 1;
                Client.ModPlayer.remotePlayer.FailCount += 1;
                UI.OnlineGame.instance.IsWin = true;
                UI.OnlineGame.instance.IsTie = false;

                if (resultReason == ServerInfoData.OVER_REASON_TIMEOUT)
                {
                    Client.ModPlayer.localPlayer.TimeOut = false;
                    Client.ModPlayer.localPlayer.IsRunAway = false;
                    Client.ModPlayer.localPlayer.IsDefeat = false;
                    Client.ModPlayer.remotePlayer.TimeOut = true;
                    Client.ModPlayer.remotePlayer.IsRunAway = false;
                    Client.ModPlayer.remotePlayer.IsDefeat = false;
                }
                else if(resultReason == ServerInfoData.OVER_REASON_RUNAWAY)
                {
                    Client.ModPlayer.localPlayer.TimeOut = false;
                    Client.ModPlayer.localPlayer.IsRunAway = false;
                    Client.ModPlayer.localPlayer.IsDefeat = false;
                    Client.ModPlayer.remotePlayer.TimeOut = false;
                    Client.ModPlayer.remotePlayer.IsRunAway = true;
                    Client.ModPlayer.remotePlayer.IsDefeat = false;
                }
                else if (resultReason == ServerInfoData.OVER_REASON_DEFEAT)
                {
                    Client.ModPlayer.localPlayer.TimeOut = false;
                    Client.ModPlayer.localPlayer.IsRunAway = false;
                    Client.ModPlayer.localPlayer.IsDefeat = false;
                    Client.ModPlayer.remotePlayer.TimeOut = false;
                    Client.ModPlayer.remotePlayer.IsRunAway = false;
                    Client.ModPlayer.remotePlayer.IsDefeat = true;
                }
                else
                {
                    Client.ModPlayer.localPlayer.TimeOut = false;
                    Client.ModPlayer.localPlayer.IsRunAway = false;
                    Client.ModPlayer.localPlayer.IsDefeat = false;
                    Client.ModPlayer.remotePlayer.TimeOut = false;
                    Client.ModPlayer.remotePlayer.IsRunAway = false;
                    Client.ModPlayer.remotePlayer.IsDefeat = false;
                }
            }
            else if (userStatu == GAMESTATU.RESULT_LOSS)
            {
                Client.ModPlayer.localPlayer.FailCount += 1;
                Client.ModPlayer.remotePlayer.WinCount += 1;
                UI.OnlineGame.instance.IsWin = false;
                UI.OnlineGame.instance.IsTie = false;

                if (resultReason == ServerInfoData.OVER_REASON_TIMEOUT)
                {
                    Client.ModPlayer.localPlayer.TimeOut = true;
                    Client.ModPlayer.localPlayer.IsRunAway = false;
                    Client.ModPlayer.localPlayer.IsDefeat = false;
                    Client.ModPlayer.remotePlayer.TimeOut = false;
                    Client.ModPlayer.remotePlayer.IsRunAway = false;
                    Client.ModPlayer.remotePlayer.IsDefeat = false;
                }
                else if (resultReason == ServerInfoData.OVER_REASON_RUNAWAY)
                {
                    Client.ModPlayer.localPlayer.TimeOut = false;
                    Client.ModPlayer.localPlayer.IsRunAway = true;
                    Client.ModPlayer.localPlayer.IsDefeat = false;
                    Client.ModPlayer.remotePlayer.TimeOut = false;
                    Client.ModPlayer.remotePlayer.IsRunAway = false;
                    Client.ModPlayer.remotePlayer.IsDefeat = false;
                }
                else if (resultReason == ServerInfoData.OVER_REASON_DEFEAT)
                {
                    Client.ModPlayer.localPlayer.TimeOut = false;
                    Client.ModPlayer.localPlayer.IsRunAway = false;
                    Client.ModPlayer.localPlayer.IsDefeat = true;
                    Client.ModPlayer.remotePlayer.TimeOut = false;
                    Client.ModPlayer.remotePlayer.IsRunAway = false;
                    Client.ModPlayer.remotePlayer.IsDefeat = false;
                }
                else
                {
                    Client.ModPlayer.localPlayer.TimeOut = false;
                    Client.ModPlayer.localPlayer.IsRunAway = false;
                    Client.ModPlayer.localPlayer.IsDefeat = false;
                    Client.ModPlayer.remotePlayer.TimeOut = false;
                    Client.ModPlayer.remotePlayer.IsRunAway = false;
                    Client.ModPlayer.remotePlayer.IsDefeat = false;
                }
            }
            else if (userStatu == GAMESTATU.RESULT_DRAW)
            {
                // A draw adds to both tie counts and clears all six flags. A userStatu outside
                // these three cases leaves counts, flags, IsWin and IsTie unchanged.
                Client.ModPlayer.localPlayer.TieCount += 1;
                Client.ModPlayer.remotePlayer.TieCount += 1;

                UI.OnlineGame.instance.IsWin = false;
                UI.OnlineGame.instance.IsTie = true;
                Client.ModPlayer.localPlayer.TimeOut = false;
                Client.ModPlayer.localPlayer.IsRunAway = false;
                Client.ModPlayer.localPlayer.IsDefeat = false;
                Client.ModPlayer.remotePlayer.TimeOut = false;
                Client.ModPlayer.remotePlayer.IsRunAway = false;
                Client.ModPlayer.remotePlayer.IsDefeat = false;
            }

            // The local color decides which pushed score belongs to the local player. ResultScore
            // is the change, computed from the old Score before it is overwritten: a black local
            // player with Score 1200 and BLACK_SCORE 1215 gets ResultScore 15 and Score 1215.
            if(Client.ModPlayer.localPlayer.ChessColor == ServerInfoData.BLACKCHESS)
            {
                var blackScore = Convert.ToInt32(result[ServerInfoData.BLACK_SCORE].ToString());
                var redScore = Convert.ToInt32(result[ServerInfoData.RED_SCORE].ToString());
                Client.ModPlayer.localPlayer.ResultScore = blackScore - Client.ModPlayer.localPlayer.Score;
                Client.ModPlayer.remotePlayer.ResultScore = redScore - Client.ModPlayer.remotePlayer.Score;
                Client.ModPlayer.localPlayer.Score = blackScore;
                Client.ModPlayer.remotePlayer.Score = redScore;
            }
            else
            {
                var blackScore = Convert.ToInt32(result[ServerInfoData.BLACK_SCORE].ToString());
                var redScore = Convert.ToInt32(result[ServerInfoData.RED_SCORE].ToString());
                Client.ModPlayer.localPlayer.ResultScore = redScore - Client.ModPlayer.localPlayer.Score;
                Client.ModPlayer.remotePlayer.ResultScore = blackScore - Client.ModPlayer.remotePlayer.Score;
                Client.ModPlayer.localPlayer.Score = redScore;
                Client.ModPlayer.remotePlayer.Score = blackScore;
            }
          
            // The rank requests use request callbacks rather than the push routes, so
            // closeGameListener below does not affect their replies.
            requestLocalRank();
            requestRemoteRank();

            Loom.DispatchToMainThread(() =>
            {

                UI.OnlineGame.instance.GameOver(userStatu, resultReason);
            });
            // Closing the in-game routes last ends the set opened in onQueueGameStartCallBack. The
            // next match registers them again on its start push.
            closeGameListener();
        }

        //队列推送走棋的结果
        private void onQueueGamePutChessCallBack(SimpleJson.JsonObject result)
        {
            // Whose turn it is comes from WHO_TURN compared with CompatibleChessColor rather than
            // ChessColor, and the remote side always gets the opposite. Each player's SetTime is
            // read from the red or black field according to that player's ChessColor, and StepTime
            // is reset to 180 for both.
            Client.ModPlayer.localPlayer.IsSelfTurn = Convert.ToInt32(result[ServerInfoData.WHO_TURN].ToString()) == Client.ModPlayer.localPlayer.CompatibleChessColor;
            Client.ModPlayer.remotePlayer.IsSelfTurn = !Client.ModPlayer.localPlayer.IsSelfTurn;
            Client.ModPlayer.localPlayer.SetTime = (Client.ModPlayer.localPlayer.ChessColor == ServerInfoData.REDCHESS) ? Convert.ToInt32(result[ServerInfoData.RED_SET_TIME].ToString()) : Convert.ToInt32(result[ServerInfoData.BLACK_SET_TIME].ToString());
            Client.ModPlayer.remotePlayer.SetTime = (Client.ModPlayer.remotePlayer.ChessColor == ServerInfoData.REDCHESS) ? Convert.ToInt32(result[ServerInfoData.RED_SET_TIME].ToString()) : Convert.ToInt32(result[ServerInfoData.BLACK_SET_TIME].ToString());
            Client.ModPlayer.localPlayer.StepTime = 180;
            Client.ModPlayer.remotePlayer.StepTime = 180;
            Loom.DispatchToMainThread(() =>
            {
                // The move fields are parsed inside the main-thread action, so a malformed value
                // fails on the main thread rather than here.
                UI.OnlineGame.instance.PutChess(
                    Convert.ToInt32(result[ServerInfoData.CHESS_FROM_X].ToString()),
                    Convert.ToInt32(result[ServerInfoData.CHESS_FROM_Y].ToString()),
                    Convert.ToInt32(result[ServerInfoData.CHESS_TO_X].ToString()),
                    Convert.ToInt32(result[ServerInfoData.CHESS_TO_Y].ToString()),
                    Convert.ToInt32(result[ServerInfoData.CHESS_RESULT].ToString())
                    );
            });
        }

        //队列推送对方信息
        private void onQueueGameRemoteInfoCallBack(SimpleJson.JsonObject result)
        {
            // One-shot: the listener is removed on first delivery. initRemotePlayer resets the
            // remote player before any field is filled.
            client.removeEvent(ServerInfoData.EVENT_REMOTE_INFO);
            Loom.DispatchToMainThread(() =>
            {
                Client.ModPlayer.remotePlayer.initRemotePlayer();
                Client.ModPlayer.remotePlayer.Udid = ((object)result[ServerInfoData.UID]).ToString();
                Client.ModPlayer.remotePlayer.NickName = ((object)result[ServerInfoData.NICKNAME]).ToString();
                Client.ModPlayer.remotePlayer.Rank = Convert.ToInt32(((object)result[ServerInfoData.RANK]).ToString());
                Client.ModPlayer.remotePlayer.Score = Convert.ToInt32(((object)result[ServerInfoData.SCORE]).ToString());
                Client.ModPlayer.remotePlayer.WinCount = Convert.ToInt32(((object)result[ServerInfoData.WIN_COUNT]).ToString());
                Client.ModPlayer.remotePlayer.FailCount = Convert.ToInt32(((object)result[ServerInfoData.FAIL_COUNT]).ToString());
                Client.ModPlayer.remotePlayer.TieCount = Convert.ToInt32(((object)result[ServerInfoData.TIE_COUNT]).ToString());
                // The pushed color is shifted down by one, and the local color is its complement:
                // CHESS_COLOR 2 gives remote 1 and local 0. The game-start handler relies on this
                // value.
                Client.ModPlayer.remotePlayer.ChessColor = Convert.ToInt32(((object)result[ServerInfoData.CHESS_COLOR]).ToString()) - 1;
                Client.ModPlayer.localPlayer.ChessColor = 1 - Client.ModPlayer.remotePlayer.ChessColor;
                UI.OnlineGame.instance.SuccessGetRemotePlayerInfo();
             });
        }
        //队列推送开始对战
        private void onQueueGameStartCallBack(SimpleJson.JsonObject result)
        {
            // One-shot like remote info, so the listener is removed on first delivery.
            client.removeEvent(ServerInfoData.EVENT_GAME_START);
      

            Loom.DispatchToMainThread(() =>
            {
                // Red moves first: the local player starts only when it holds REDCHESS. This reads
                // the ChessColor set by the remote-info push, so that push must be handled first.
                // Both players get the same SetTime, StepTime and CountDown.
                Client.ModPlayer.localPlayer.IsSelfTurn = Client.ModPlayer.localPlayer.ChessColor == ServerInfoData.REDCHESS;
                Client.ModPlayer.remotePlayer.IsSelfTurn = !Client.ModPlayer.localPlayer.IsSelfTurn;
                //计算本方和对方读秒时间，还有已经用了几秒钟（）
                Client.ModPlayer.localPlayer.SetTime = Convert.ToInt32(result[ServerInfoData.SET_TIME].ToString()); ;
                Client.ModPlayer.localPlayer.StepTime = Convert.ToInt32(result[ServerInfoData.STEP_TIME].ToString());
                Client.ModPlayer.localPlayer.CountDown = Convert.ToInt32(result[ServerInfoData.COUNT_DOWN].ToString());
                Client.ModPlayer.remotePlayer.SetTime = Convert.ToInt32(result[ServerInfoData.SET_TIME].ToString());
                Client.ModPlayer.remotePlayer.StepTime = Convert.ToInt32(result[ServerInfoData.STEP_TIME].ToString());
                Client.ModPlayer.remotePlayer.CountDown = Convert.ToInt32(result[ServerInfoData.COUNT_DOWN].ToString());
                UI.OnlineGame.instance.SuccessGameStart();
            });
            // Called on this thread after the UI start is queued, which opens the in-game routes
            // for the rest of the match.
            openGameListener();
        }
        /// //////////////////////////////////////////// 游戏推送事件 end

        //队列推送对方悔棋同意
        private void onQueueGameUndoAgreeCallBack(SimpleJson.JsonObject result)
        {
         
            // Local move input is re-enabled only when it is the local turn. This happens before
            // the UI update and outside the dispatch.
            if (Client.ModPlayer.localPlayer.IsSelfTurn)
            {
                Client.ModPlayer.localPlayer.IsPutChessEnable = true;
            }
         
            // Fixed chat index 11. Outside self-play both sides show it; in self-play only a push
            // from the other color is shown.
            var isSelf = (Client.ModPlayer.localPlayer.ChessColor == Convert.ToInt32(result[ServerInfoData.CHESS_COLOR].ToString()) - 1);
            if (!UI.OnlineGame.instance.IsPlayWithSelf)
            {
                Loom.DispatchToMainThread(() =>
                {
                    UI.OnlineGame.instance.AgreeUndo();
                    UI.OnlineGame.instance.DealChat(isSelf,11);
                   
                });
            }
            else
            {
                
                if (!isSelf)
                {
                    Loom.DispatchToMainThread(() =>
                    {
                        UI.OnlineGame.instance.AgreeUndo();
                        UI.OnlineGame.instance.DealChat(isSelf, 11);
                    });
                }
            }
            
        }
        //队列推送对方悔棋请求
        private void onQueueGameUndoCallBack(SimpleJson.JsonObject result)
        {
            // Same rule as onQueueGameDrawnCallBack: a request from the other color opens
            // ShowUndo, and one carrying the local color is refused at once.
            if (Client.ModPlayer.localPlayer.ChessColor != Convert.ToInt32(result[ServerInfoData.CHESS_COLOR].ToString()) - 1)
            {
                Loom.DispatchToMainThread(() =>
                {
                    UI.OnlineGame.instance.ShowUndo();
                });
            }
            else
            {
                requestGameUndoDisagree();
            }

        }

        //队列推送对方悔棋不同意
        private void onQueueGameUndoDisagreeCallBack(SimpleJson.JsonObject result)
        {
            // Fixed chat index 12, shown under the same self-play rule as
            // onQueueGameUndoAgreeCallBack.
            var isSelf = (Client.ModPlayer.localPlayer.ChessColor == Convert.ToInt32(result[ServerInfoData.CHESS_COLOR].ToString()) - 1);
            if (!UI.OnlineGame.instance.IsPlayWithSelf)
            {
                Loom.DispatchToMainThread(() =>
                {
                    UI.OnlineGame.instance.DisAgreeUndo();
                    UI.OnlineGame.instance.DealChat(isSelf,12);
                });
            }
            else
            {
     
                if (!isSelf)
                {
                    Loom.DispatchToMainThread(() =>
                    {
                        UI.OnlineGame.instance.DisAgreeUndo();
                        UI.OnlineGame.instance.DealChat(isSelf, 12);
                    });
                }
            }
            
        }

        /// //////////////////////////////////////////// 消息队列 end

        private void OnApplicationQuit()
        {
            // Closes the connection if one is open; client and isLogin are left as they are.
            if (client != null)
            {
                client.disconnect();
            }

        }

        private void NetworkStateMonitor(Pomelo.DotNetClient.NetWorkState state)
        {
            // After stop or a failed gate query, client is null, so late state changes from a
            // discarded client are ignored.
            if (client == null)
            {
                return;
            }
            switch (state)
            {
                // CLOSED, TIMEOUT and, once logged in, DISCONNECTED all end in FailLogin. ERROR
                // shows ServerMaintain instead, and CONNECTED and CONNECTING take no action.
                case Pomelo.DotNetClient.NetWorkState.CLOSED:
                   
                    Loom.DispatchToMainThread(() =>
                    {
                        UI.OnlineGame.instance.FailLogin();
                        Client.ModPlugin.AnalyticsManager.Event(AnalyticsEventId.OG_Net_Close);
                    });

                    break;
                case Pomelo.DotNetClient.NetWorkState.CONNECTED:
                   
                    break;
                case Pomelo.DotNetClient.NetWorkState.CONNECTING:
           
                    break;
                case Pomelo.DotNetClient.NetWorkState.DISCONNECTED:
                    // DISCONNECTED counts only after queryEntryCallBack has set isLogin, and not
                    // when the UI marks the disconnect as player-initiated. RequestGate and stop
                    // leave isLogin false.
                    if (isLogin)
                    {
                        if(UI.OnlineGame.instance.playerInitiativeDisconnect == true)
                        {
                            return;
                        }
                        Loom.DispatchToMainThread(() =>
                        {
                            Debug.LogError("显示网络异常对话框");
                            UI.OnlineGame.instance.FailLogin();
                            Client.ModPlugin.AnalyticsManager.Event(AnalyticsEventId.OG_Net_Disconnect);
                        });
                    }

                    break;
                case Pomelo.DotNetClient.NetWorkState.ERROR:
                    Debug.LogError("网络发生异常");
                    Loom.DispatchToMainThread(() =>
                    {
                        UI.OnlineGame.instance.ServerMaintain();
                        Client.ModPlugin.AnalyticsManager.Event(AnalyticsEventId.OG_SerrorError);
                    });
                    break;
                case Pomelo.DotNetClient.NetWorkState.TIMEOUT:
                    Loom.DispatchToMainThread(() =>
                    {
                        UI.OnlineGame.instance.FailLogin();
                        Client.ModPlugin.AnalyticsManager.Event(AnalyticsEventId.OG_Net_TimeOut);
                    });
                    Debug.LogError("联网超时");
                    break;
            }
        }

        /// <summary>
        /// Error callback given to each ClientEventHandler. FailLogin goes to the main thread,
        /// while the analytics event is sent on the calling thread.
        /// </summary>
        private void EventListError(SimpleJson.JsonObject error)
        {
            Debug.LogError("消息队列异常");
            Loom.DispatchToMainThread(() =>
            {
                UI.OnlineGame.instance.FailLogin();
            });
            Client.ModPlugin.AnalyticsManager.Event(AnalyticsEventId.OG_Net_MsgIndexError);
        }
    }
   
}
