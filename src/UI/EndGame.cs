/*
 * Controls the end-game play screen: StartEndGame sets up a new level on ChessBoardManager and
 * both players and subscribes the undo button to the manager's undo event, which OnDisable
 * removes. It also switches between play and manual boards, showing the next-level button only
 * when a later level exists, and keeps InMannal and MoveCount for UnlockMannal.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class EndGame : MonoBehaviour
    {
        public static EndGame instance;
        public BtnUndo btnUndo;
        public GameObject game;
        public GameObject manual;
		public GameObject nextBtnObj;
        public GameObject moveTipObj;
        bool inManual;
        int moveCount;
        private void Awake()
        {
            instance = this;
        }

        private void OnEnable()
        {
            // 决定下一关按钮是否显示
            if (Client.ModEndGame.SelectIndex < Client.ModEndGame.EndGameCount - 1)
            {
                nextBtnObj.SetActive(true);
            }
            else
            {
                nextBtnObj.SetActive(false);
            }
        }

        private void OnDisable()
        {
            // Removes the handler StartEndGame added, so a disabled screen no longer updates the
            // button.
            ChessBoardManager.instance.undoEvent -= btnUndo.UndoCountChange;
        }
        // Use this for initialization
        void Start()
        {
        
        }

        public void StartEndGame()
        {
            InMannal = true;
            MoveCount = 1;
            ChessBoardManager.instance.SetAiLevel((int)Client.ModGame.AiLevel);
            ChessBoardManager.instance.Computer = 1;
            // The local player takes colour 1 and has the turn; both players' put counts start at
            // 0.
            Client.ModPlayer.localPlayer.ChessColor = 1;
            Client.ModPlayer.localPlayer.IsSelfTurn = true;
            Client.ModPlayer.localPlayer.PutChessCount = 0;
            Client.ModPlayer.remotePlayer.PutChessCount = 0;
            Client.ModEndGame.newLevel = true;
            ChessBoardManager.instance.setSearch(16);
            ChessBoardManager.instance.StartGame();
            // The button is synced with the current UndoCount before subscribing, so it is correct
            // before any undo event fires.
            btnUndo.UndoCountChange(ChessBoardManager.instance.UndoCount);
            ChessBoardManager.instance.undoEvent += btnUndo.UndoCountChange;
            UIInfo.rewardCount = 0;
            // Only a level whose status is Ending_UnLock counts as a first pass; any other status
            // does not.
            if (Client.ModEndGame.GetEndGameIndexStatu(Client.ModEndGame.SelectIndex) == EndingItemStatu.Ending_UnLock)
            {
                UIInfo.isFirstPassEndGame = true;
            }
            else
            {
                UIInfo.isFirstPassEndGame = false;
            }
        }

        public void ShowManualBoard()
        {
            game.SetActive(false);
            manual.SetActive(true);
            // The next-level button stays hidden while the manual shows and is re-evaluated in
            // ShowGameBoard.
            nextBtnObj.SetActive(false);
        }

        public void ShowGameBoard()
        {
            game.SetActive(true);
            manual.SetActive(false);
            if (Client.ModEndGame.SelectIndex < Client.ModEndGame.EndGameCount - 1)
            {
                nextBtnObj.SetActive(true);
            }
            else
            {
                nextBtnObj.SetActive(false);
            }
        }

        public void UnlockMannal()
        {
            // Bought at the first move, the level simply enters manual mode; later on, the board
            // manager re-checks its manual state.
            if (MoveCount == 1)
            {
                InMannal = true;
            }
            else
            {
                ChessBoardManager.instance.CheckMannalStatu();
            }
        }

        public void ShowMannalMoveTip(bool show)
        {
            moveTipObj.gameObject.SetActive(show);
        }
        public bool InMannal
        {
            get
            {
                return inManual;
            }
            set
            {
                inManual = value;
            }
        }

        public int MoveCount
        {
            get
            {
                return moveCount;
            }
            set
            {
                moveCount = value;
            }
        }
    }
}
