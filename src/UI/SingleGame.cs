/*
 * Setup for local games. StartPlayerWithAi and StartPlayeWithPLayer both reset per-game state
 * through InitGameData, configuring AI level, side and turn, and then start the board. The AI
 * variant also sets a search value and starts the AI. InitGameData subscribes the undo button to
 * the board's undo-count event, and OnDisable removes that subscription. The undo control is
 * hidden in two-player mode.
 */
using UnityEngine;
using UnityEngine.UI;
using UI;

namespace UI
{
    public class SingleGame : MonoBehaviour
    {
        public static SingleGame instance;
        public BtnUndo btnUndo;
        void Awake()
        {
            instance = this;
        }
        void OnEnable()
        {
            // Two players on one device get no undo control; all other modes show it.
            if (GameClient.Client.ModGame.GameMode == GameClient.GAMEMODE.PLAYER_PALYER)
            {
                btnUndo.undoObj.SetActive(false);
            }
            else
            {
                btnUndo.undoObj.SetActive(true);
            }
        }
        void OnDisable()
        {
            ChessBoardManager.instance.undoEvent -= btnUndo.UndoCountChange;
        }
        void Start()
        {

        }
        /// <summary>
        /// 开始玩家VSAi
        /// </summary>
        public void StartPlayerWithAi()
        {
            InitGameData();
            // This is the only difference from the two-player start, apart from startExecuteAI
            // being called after StartGame.
            ChessBoardManager.instance.setSearch(16);
            ChessBoardManager.instance.StartGame();
            ChessBoardManager.instance.startExecuteAI();
        }
        /// <summary>
        /// 开始玩家VS玩家
        /// </summary>
        public void StartPlayeWithPLayer()
        {
            InitGameData();
            ChessBoardManager.instance.StartGame();
        }
        private void InitGameData()
        {
            // Clears the reward shown on the game-over dialog, so a new game does not show the
            // last game's reward.
            UIInfo.rewardCount = 0;
            ChessBoardManager.instance.SetAiLevel((int)GameClient.Client.ModGame.AiLevel);//配置AI等级
            // AIFirst picks index 0 for the computer, otherwise 1. The local player's turn flag is
            // the opposite of AIFirst, so the human moves first when the AI does not.
            ChessBoardManager.instance.Computer = GameClient.Client.ModGame.AIFirst ? 0 : 1;//配置AI颜色
            GameClient.Client.ModPlayer.localPlayer.ChessColor = GameClient.Client.ModGame.AIFirst ? 0 : 1;
            GameClient.Client.ModPlayer.localPlayer.IsSelfTurn = !GameClient.Client.ModGame.AIFirst;

            GameClient.Client.ModPlayer.localPlayer.PutChessCount = 0;
            GameClient.Client.ModPlayer.remotePlayer.PutChessCount = 0;

            // The undo button is synced with the current count before subscribing, so it is
            // correct before the first undo event fires.
            btnUndo.UndoCountChange(ChessBoardManager.instance.UndoCount);
            ChessBoardManager.instance.undoEvent += btnUndo.UndoCountChange;
        }



        void Update()
        {

        }
    }
}
