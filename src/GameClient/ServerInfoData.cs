/*
 * Holds the client's shared network constants as public static fields: the default gate endpoint,
 * server status codes, game-result and game-over reason numbers, JSON message keys, request
 * routes, push event names and the two chess colour values. They are static fields rather than
 * constants, so any of them can be reassigned at run time, and every reader sees the change.
 */
using UnityEngine;

namespace GameClient
{
    public class ServerInfoData
    {
        /// <summary>
        /// Default gate endpoint. doLogin in ModNetWork reads Client.Instance.Host and Port rather
        /// than these fields directly.
        /// </summary>
        public static string GATE_HOST = "203.0.113.10";
        public static int GATE_PORT = 9527;


        // 服务器状态码
        public static int CODE_SUCCESS = 200;                       // 请求成功
        /// <summary>
        /// Error codes are grouped by thousands according to their source: the 2000s come from the
        /// gate, the 3000s from the connector and the 4000s from the data server.
        /// </summary>
        public static int CODE_GATE_UID_NULL = 2000;                        // uid不合法
        public static int CODE_GATE_NO_CONNECTOR_SERVER_AVAILABLE = 2001;   // 无可用的connector
        public static int CODE_CONNECTOR_UID_NULL = 3000;                   // uid不合法
        public static int CODE_DATA_NO_DATA_SERVER_AVAILABLE = 4000;        // 无可用的dataserver
        public static int CODE_DATA_QUERY_DATA_FAIL = 4001;                 // 查询数据库失败
        public static int CODE_DATA_CREATE_DATA_FAIL = 4002;                // 创建数据失败
        public static int CODE_DATA_GET_DATA_FAIL = 4003;                   // 获取数据失败
        public static float ConstReadyTimeOut = 5;                          // 准备等待时间
        public static float ConstFlagForReadyTimeOut = -1;

        /// <summary>
        /// The names match the CAPGAMESTATU cases that ModGame converts. ModGame maps the plain
        /// kill results to RESULT_UNKNOWN, so only the DEATH results and DRAW_DEATH end a game
        /// there.
        /// </summary>
        public static int NONE_KILL = 0;    // 未分胜负
        public static int RED_KILL_BLACK = 1;   // 红方胜
        public static int BLACK_KILL_RED = 2;   // 黑方胜
        public static int RED_KILL_BLACK_DEATH = 3; // 黑方死棋, 红方胜
        public static int BLACK_KILL_RED_DEATH = 4; // 红方死棋, 黑方胜
        public static int DRAW_DEATH = 5;           // 和棋, 未分胜利负

        /// <summary>
        /// Separate from the result codes above: these say why a game ended, not who won.
        /// </summary>
        public static int OVER_REASON_NORMAL = 0;       // 有pieceOut就是正常终结
        public static int OVER_REASON_RUNAWAY = 1;      // 逃跑
        public static int OVER_REASON_TIMEOUT = 2;      // 超时
        public static int OVER_REASON_DEFEAT = 3;       // 认输
        public static int OVER_REASON_DRAWN = 4;        // 言和

        // key
        public static string MSGINDEX = "msgIndex";
        /// <summary>
        /// ClientEvent reads the key above to order replies, and ClientEventHandler rejects a
        /// message that lacks it.
        /// </summary>
        public static string HOST = "host";
        public static string PORT = "port";
        public static string CODE = "code";

        public static string UID = "uid";
        public static string NICKNAME = "nickname";

        /// <summary>
        /// Player statistics keys. Their names line up with the score, win, loss and tie totals
        /// that ModGame.ReportScore sends to leaderboards.
        /// </summary>
        public static string RANK = "rank";
        public static string SCORE = "score";
        public static string WIN_COUNT = "winCount";
        public static string FAIL_COUNT = "failCount";
        public static string TIE_COUNT = "tieCount";

        public static string CHESS_COLOR = "chessColor";

        /// <summary>
        /// Move keys carry the from and to coordinates and the move's result, matching the
        /// parameters of doPutChess in ModNetWork.
        /// </summary>
        public static string ROOM_ID = "roomId";
        public static string CHESS_FROM_X = "fromX";
        public static string CHESS_FROM_Y = "fromY";
        public static string CHESS_TO_X = "toX";
        public static string CHESS_TO_Y = "toY";
        public static string CHESS_RESULT = "result";
        public static string SET_TIME = "setTime";
        public static string STEP_TIME = "stepTime";
        public static string COUNT_DOWN = "countDown";
        public static string WHO_TURN = "whoTurn";

        public static string BLACK_SET_TIME = "blackSetTime";
        public static string RED_SET_TIME = "redSetTime";

        public static string RED_SCORE = "redScore";
        public static string BLACK_SCORE = "blackScore";
        //pieceOut
        public static string CHESS_REASION = "reason";

        public static string CHAT_INDEX = "chatIndex";

        // 路由
        public static string ROUTE_GATE_QUERY_ENTRY = "gate.gateHandler.queryEntry";
        /// <summary>
        /// Each route names server, handler and method separated by dots; for example,
        /// game.gameHandler.ready is the ready method of the game server's gameHandler.
        /// </summary>
        public static string ROUTE_CONNECTOR_ENTER = "connector.entryHandler.enter";

        public static string ROUTE_LOGIN_LOGIN = "login.loginHandler.login";
        public static string ROUTE_LOGIN_GETRESULT = "login.loginHandler.getResult";
        public static string ROUTE_LOGIN_GETRANK = "login.loginHandler.getRank";

        public static string ROUTE_GAME_ENTER_ROOM = "game.gameHandler.enterRoom";
        public static string ROUTE_GAME_PLAY_WITH_SELF = "game.gameHandler.playWithSelf";
        public static string ROUTE_GAME_LEAVE_ROOM = "game.gameHandler.leaveRoom";
        public static string ROUTE_GAME_READY = "game.gameHandler.ready";
        public static string ROUTE_GAME_PUT_CHESS = "game.gameHandler.putChess";
        public static string ROUTE_GAME_RUN_AWAY = "game.gameHandler.runAway";
        public static string ROUTE_GAME_DEFEAT = "game.gameHandler.defeat";
        public static string ROUTE_GAME_DRAWN = "game.gameHandler.drawn";
        public static string ROUTE_GAME_DRAWN_AGREE = "game.gameHandler.drawnAgree";
        public static string ROUTE_GAME_DRAWN_DISAGREE = "game.gameHandler.drawnDisagree";
        public static string ROUTE_GAME_UNDO = "game.gameHandler.undo";
        public static string ROUTE_GAME_UNDO_AGREE = "game.gameHandler.undoAgree";
        public static string ROUTE_GAME_UNDO_DISAGREE = "game.gameHandler.undoDisagree";
        public static string ROUTE_GAME_CHAT = "game.gameHandler.chat";


        // 服务器推送事件
        public static string EVENT_GAME_START = "onGameStart";
        /// <summary>
        /// Unlike routes, push event names carry no server or handler prefix.
        /// </summary>
        public static string EVENT_REMOTE_INFO = "onRemoteInfo";
        public static string EVENT_PUT_CHESS = "onPutChess";
        public static string EVENT_GAME_OVER = "onGameOver";
        public static string EVENT_DRAWN = "onDrawn";
        public static string EVENT_DRAWN_DISAGREE = "onDrawnDisagree";
        public static string EVENT_UNDO = "onUndo";
        public static string EVENT_UNDO_AGREE = "onUndoAgree";
        public static string EVENT_UNDO_DISAGREE = "onUndoDisagree";
        public static string EVENT_CHAT = "onChat";

        /// <summary>
        /// Compared with each player's ChessColor in ModGame to turn colour-based server results
        /// into a win or loss for the local player.
        /// </summary>
        public static int BLACKCHESS = 0;
        public static int REDCHESS = 1;
    }
}
