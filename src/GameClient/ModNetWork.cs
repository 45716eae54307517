/*
 * Exposes the client's online actions as thin calls into ServerManager.Instance, and adds a
 * reachability check and a Unix timestamp. Login, matching, ready, ready-cancel, self-play and
 * run-away requests start on a new thread through Loom.StartSingleThread, so the caller returns at
 * once. Leaving a room, moves, defeat, draw, undo and chat requests are sent on the caller's
 * thread. Stopping the login and leaving both call the same stop on ServerManager.
 */
using UnityEngine;
using ICSharpCode.SharpZipLib.GZip;
using System;
using SimpleJson;
using System.Threading;
namespace GameClient
{
    public class ModNetWork : BaseModule
    {
        public ModNetWork()
        {
        }

        public void Awake()
        {
        }

        public override void InitData()
        {
        }



        #region
        public void doLogin()
        {
            // Returns before the gate request finishes, because the call runs on a separate
            // thread.
            Loom.StartSingleThread(() =>
            {
                ServerManager.Instance.RequestGate(Client.Instance.Host, Client.Instance.Port);
            },System.Threading.ThreadPriority.Normal,true);
            
        }

        public void stopLogin()
        {
            ServerManager.Instance.stop();
        }

        public void doMatch()
        {
            Loom.StartSingleThread(() =>
            {
                ServerManager.Instance.requestGameEnterRoom();
            }, System.Threading.ThreadPriority.Normal,true);
        }

        public void stopMatch()
        {
            ServerManager.Instance.requestGameLeaveRoom();
        }

        public void doLeave()
        {
            // Same call as stopLogin.
            ServerManager.Instance.stop();
        }

        public void doReady()
        {
            Loom.StartSingleThread(() =>
            {
                ServerManager.Instance.requestGameReady();
            }, System.Threading.ThreadPriority.Normal, true);
        }


        public void doReadyCancel()
        {
            // Cancelling a ready sends the same run-away request that doRunAway sends.
            Loom.StartSingleThread(() =>
            {
                ServerManager.Instance.requestGameRunAway();
            }, System.Threading.ThreadPriority.Normal, true);
        }

        public void doPlayWithSelf()
        {
            Loom.StartSingleThread(() =>
            {
                ServerManager.Instance.requestGamePlayWithSelf();
            }, System.Threading.ThreadPriority.Normal, true);
        }

        public void doPutChess(int fromX, int fromY, int toX, int toY, int result)
        {
            // Coordinates and result are passed to the server as given, with no conversion here,
            // and the request runs on the caller's thread.
            ServerManager.Instance.requestGamePutChess(fromX, fromY, toX, toY, result);
        }

        public void doRunAway()
        {
            Loom.StartSingleThread(() =>
            {
                ServerManager.Instance.requestGameRunAway();
            }, System.Threading.ThreadPriority.Normal, true);
        }

        public void doDefeat()
        {
            ServerManager.Instance.requestGameDefeat();
        }

        public void doDrawn()
        {
            ServerManager.Instance.requestGameDrawn();
        }

        public void doDrawnAgree()
        {
            ServerManager.Instance.requestGameDrawnAgree();
        }

        public void doDrawnDisagree()
        {
            ServerManager.Instance.requestGameDrawnDisagree();
        }

        public void doUndo()
        {
            ServerManager.Instance.requestGameUndo();
        }

        public void doUndoAgree()
        {
            ServerManager.Instance.requestGameUndoAgree();
        }

        public void doUndoDisagree()
        {
            ServerManager.Instance.requestGameUndoDisagree();
        }

        public void doChat(int index)
        {
            ServerManager.Instance.requestGameChat(index);
        }
        #endregion

        public bool NetWorkReachable
        {
            get
            {
                // Reports only whether the device has a network route, not whether the game server
                // answers.
                return Application.internetReachability != NetworkReachability.NotReachable;
            }
        }

        public long GetTimeStamp()
        {
            // Seconds since the Unix epoch in UTC, rounded to the nearest second. TipTimeReach in
            // ModGame compares this value with a saved timestamp.
            return Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds);
        }
    }
}
