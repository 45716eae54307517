/*
 * Keeps the game settings and state: AI options, rating flags, the current mode and result, and
 * the version bookkeeping used for update prompts. InitData must run first, since it creates
 * gameInfo and the eleven achievement slots and loads saved values through CommonUtil; most
 * setters write back to the same keys. The version setters compare dotted versions as integers and
 * decide whether to prompt for an update or force one, and TipTimeReach spaces the prompts in
 * time. Other methods translate game results between the local view and the server's colour-based
 * codes, compute the score for a finished game, and send wins and scores to platform achievements
 * and leaderboards.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJson;
using System;
using DG.Tweening;

namespace GameClient
{
    public class ModGame : BaseModule
    {
        [HideInInspector]
        public GAMESTATU gameStatu;
        public GameInfo gameInfo;
        public Action gameModeChange;

        /// <summary>
        /// One flag per achievement tier, at indexes 0 to 10, matching the thresholds in
        /// ReportAchievement; true means the tier is not yet reached.
        /// </summary>
        private List<bool> achieveList = new List<bool>();
        private bool isOpenWaterWave;
        private bool hasRate;
        private bool isDisplayRate;
        // 版本号
        private string gameVersion;
        // 最小版本
        private string minVersion;
        // 是否提示强制更新
        private bool updateTip;
        // 提示时间
        private int updateTipTime;
        // 上次提示版本时间
        private string lastTipTimestamp;
        // 强制更新
        private bool forceUpdate;

        public int totalScore = 0;

        void Awake()
        {
        }

        public override void InitData()
        {
            // All eleven slots must exist before ReportAchievement or saveAchievement index them,
            // because neither method adds entries.
            for (int i = 0; i < 11; ++i)
            {
                achieveList.Add(false);
            }

            // The forced-update flag is not persisted, so each launch starts without it until
            // MinVersion is set.
            IsForceUpdate = false;

            // With no saved value, the known version starts at the installed package version.
            gameVersion = CommonUtil.GetString("gameVersion", Update.MGUpdate.Instance.PackageVersion);
            minVersion = CommonUtil.GetString("minVersion", "0.0.0");
            updateTip = CommonUtil.GetBool("updateTip");
            updateTipTime = CommonUtil.GetInt("updateTipTime", 3);
            // A last prompt time of "0" makes the interval in TipTimeReach count from the epoch.
            lastTipTimestamp = CommonUtil.GetString("lastTipTimestamp", "0");


            // GameInfo
            gameInfo = new GameInfo();
            gameInfo.aiLevel = (AILEVEL)CommonUtil.GetInt("aiLevel", 1);
            gameInfo.aiFirst = CommonUtil.GetBool("aiFirst");
            gameInfo.chessTip = CommonUtil.GetBool("isOpenMoveInfo", true);
            hasRate = CommonUtil.GetBool("playwithai");
            isDisplayRate = CommonUtil.GetBool("displayrateme");
            gameInfo.gameMode = GAMEMODE.NONE;
            // No mode and an undecided result until a game starts.
            gameStatu = GAMESTATU.RESULT_UNKNOWN;
        }


        // 人机对弈-------------------------------------------------------
        #region
        public void GameOver(GAMESTATU gameStatu)
        {
            // calculationTotalScore reads this field, so the result has to be recorded here before
            // the score is computed.
            this.gameStatu = gameStatu;
        }
        #endregion

        // =================共通属性 -- 需要保存================================
        #region
        public bool IsOpenWaterWave
        {
            get
            {
                return false;
            }
            set
            {
            }
        }
        public bool AIFirst
        {
            get
            {
                return gameInfo.aiFirst;
            }
            set
            {
                gameInfo.aiFirst = value;
                // AIFirst and AiLevel are saved on every set, even when the value is unchanged;
                // ChessTip and the rate flags below save only on a change.
                CommonUtil.SetBool("aiFirst", gameInfo.aiFirst);
            }
        }
        public AILEVEL AiLevel
        {
            get
            {
                return gameInfo.aiLevel;
            }
            set
            {
                gameInfo.aiLevel = value;
                CommonUtil.SetInt("aiLevel", (int)gameInfo.aiLevel);
            }
        }

        public bool ChessTip
        {
            get
            {
                return gameInfo.chessTip;
            }
            set
            {
                if (gameInfo.chessTip != value)
                {
                    gameInfo.chessTip = value;
                    CommonUtil.SetBool("isOpenMoveInfo", gameInfo.chessTip);
                }
            }
        }
        public bool HasRate
        {
            get
            {
                return hasRate;
            }
            set
            {
                if (hasRate != value)
                {
                    hasRate = value;
                    CommonUtil.SetBool("playwithai", hasRate);
                }
            }
        }
        public bool IsDiaplayRate
        {
            get
            {
                return isDisplayRate;
            }
            set
            {
                if (isDisplayRate != value)
                {
                    isDisplayRate = value;
                    CommonUtil.SetBool("displayrateme", isDisplayRate);
                }
            }
        }
        #endregion
        // -------------------------------------------------------------

        // =================游戏数据 -- 不需要保存================================
        #region
        public GAMEMODE GameMode
        {
            get
            {
                return gameInfo.gameMode;
            }
            set
            {
                // Only a real change resets the board. ENDGAME keeps the current Fen, so a
                // position set before switching to it is kept.
                if (gameInfo.gameMode != value)
                {
                    gameInfo.gameMode = value;
                    if (value != GAMEMODE.ENDGAME)
                    {
                        // Full starting position in FEN notation.
                        gameInfo.Fen = "rnbakabnr/9/1c5c1/p1p1p1p1p/9/9/P1P1P1P1P/1C5C1/9/RNBAKABNR w - - 0 1";
                    }
                }
                // Listeners are notified on every set, including a set to the current mode.
                if (gameModeChange != null)
                {
                    gameModeChange();
                }
            }
        }
        public string GameVersion
        {
            get
            {
                return gameVersion;
            }
            set
            {
                // A null, empty or unchanged server version leaves the saved version and the
                // prompt state alone.
                if (string.IsNullOrEmpty(value) || gameVersion.Equals(value))
                {
                    return;
                }

                // "0.0.1" resets the bookkeeping: the known version drops back to the installed
                // package and the prompt is turned off.
                if (value.Equals("0.0.1"))
                {
                    gameVersion = Update.MGUpdate.Instance.PackageVersion;

                    CommonUtil.SetString("gameVersion", gameVersion);
                    UpdateTip = false;
                    UpdateTipTime = 0;
                    LastTipTimestamp = "0";
                    return;
                }

                // A saved version older than the installed package is raised to the package
                // version first, so a release that is already installed does not trigger a prompt.
                if (ConvertVersionToInt(gameVersion) < ConvertVersionToInt(Update.MGUpdate.Instance.PackageVersion))
                {
                    gameVersion = Update.MGUpdate.Instance.PackageVersion;
                    CommonUtil.SetString("gameVersion", gameVersion);
                }

                // Example: saved and package versions are both 1.2.0 and the server sends 1.3.0.
                // Since 1002000 < 1003000, 1.3.0 is saved and the prompt is armed with count 3. A
                // server value of 1.1.0 turns the prompt off instead.
                if (ConvertVersionToInt(gameVersion) < ConvertVersionToInt(value))
                {
                    gameVersion = value;
                    CommonUtil.SetString("gameVersion", gameVersion);
                    UpdateTip = true;
                    UpdateTipTime = 3;
                    LastTipTimestamp = "0";
                }
                else
                {
                    UpdateTip = false;
                    UpdateTipTime = 3;
                    LastTipTimestamp = "0";
                }
            }
        }

        public string MinVersion
        {
            get
            {
                return minVersion;
            }
            set
            {
                // Empty input does nothing. An unchanged value still runs the check below, since
                // the forced-update flag is not saved and starts false on every launch.
                if(string.IsNullOrEmpty(value))
                {
                    return;
                }
                minVersion = value;
                CommonUtil.SetString("minVersion", minVersion);


                // This check reads GameVersion, so its result depends on whether the server's
                // version was applied before MinVersion.
                if (ConvertVersionToInt(MinVersion) > ConvertVersionToInt(GameVersion))
                {
                    IsForceUpdate = false;
                }
                else if(ConvertVersionToInt(MinVersion) > ConvertVersionToInt(Update.MGUpdate.Instance.PackageVersion))
                {
                    // Example: minimum 1.1.0, known version 1.3.0, package 1.0.0. The first test
                    // fails (1001000 > 1003000 is false) and the second holds, so the update is
                    // forced. A minimum at or below the package version leaves the flag as it was.
                    IsForceUpdate = true;
                }
            }
        }

        /// <summary>
        /// Session-only flag, changed in this class only by InitData and the MinVersion setter.
        /// </summary>
        public bool IsForceUpdate
        {
            get
            {
                return forceUpdate;
            }
            set
            {
                forceUpdate = value;
            }
        }

        /// <summary>
        /// UpdateTip, UpdateTipTime and LastTipTimestamp write to storage only when their value
        /// changes.
        /// </summary>
        public bool UpdateTip
        {
            get
            {
                return updateTip;
            }
            set
            {
                if (updateTip != value)
                {
                    updateTip = value;
                    CommonUtil.SetBool("updateTip", updateTip);
                }
            }
        }
        public int UpdateTipTime
        {
            get
            {
                return updateTipTime;
            }
            set
            {
                if (updateTipTime != value)
                {
                    updateTipTime = value;
                    CommonUtil.SetInt("updateTipTime", updateTipTime);
                }
            }
        }

        public string LastTipTimestamp
        {
            get
            {
                return lastTipTimestamp;
            }
            set
            {
                if (lastTipTimestamp != value)
                {
                    lastTipTimestamp = value;
                    CommonUtil.SetString("lastTipTimestamp", lastTipTimestamp);
                }
            }
        }

        public bool ForceUpdate()
        {
            return IsForceUpdate;
        }

        public bool TipTimeReach()
        {
            long tempTime = 0;
            // UpdateTipTime is a 1-based position in ClientData.DefaultTipTimestamps. A value of
            // 0, a negative value or a count past the table's length falls back to the first
            // entry.
            if (UpdateTipTime - 1 < 0 || UpdateTipTime > ClientData.DefaultTipTimestamps.Length)
            {
                tempTime = ClientData.DefaultTipTimestamps[0];
            }
            else
            {
                tempTime = ClientData.DefaultTipTimestamps[UpdateTipTime - 1];
            }

            // True once more seconds than the chosen interval have passed since the saved prompt
            // time. With the saved "0", the difference is the full current Unix time. A
            // non-numeric saved string makes Convert.ToInt64 throw.
            return (Client.ModNetWork.GetTimeStamp() - Convert.ToInt64(LastTipTimestamp)) > tempTime;
        }

        public int ConvertVersionToInt(string version)
        {
            // Needs at least three dot-separated numeric parts. Fewer parts throw
            // IndexOutOfRangeException, and parts after the third are ignored.
            string[] temp = version.Split('.');

            // Example: "1.2.3" becomes 1002003. The order between versions holds only while the
            // second and third parts stay below 1000.
            int result = Convert.ToInt32(temp[0]) * 1000 * 1000 + Convert.ToInt32(temp[1]) * 1000 + Convert.ToInt32(temp[2]);
            return result;
        }
        #endregion

        // =================联网数据转换================================
        #region
        public CAPGAMESTATU ConvertToCapGameStatu(GAMESTATU statu, bool meetKing, bool computerMove)
        {
            // Maps the local result to the server's colour-based code. computerMove decides whose
            // colour counts as the mover: the remote player's for an AI move, the local player's
            // otherwise.
            if (statu == GAMESTATU.RESULT_UNKNOWN)
            {
                // 对方王被擒 1：无待操作方 2：AI走
                if(meetKing)
                {
                    // AI
                    if (computerMove)
                    {
                        // Example: the AI plays black and its move takes the king, so the result
                        // is BLACK_KILL_RED.
                        return Client.ModPlayer.remotePlayer.ChessColor == ServerInfoData.BLACKCHESS ? CAPGAMESTATU.BLACK_KILL_RED : CAPGAMESTATU.RED_KILL_BLACK;
                    }
                    return Client.ModPlayer.localPlayer.ChessColor == ServerInfoData.BLACKCHESS ? CAPGAMESTATU.BLACK_KILL_RED : CAPGAMESTATU.RED_KILL_BLACK;
                }
                return CAPGAMESTATU.NONE_KILL;
            }
            else if (statu == GAMESTATU.RESULT_DRAW)
            {
                return CAPGAMESTATU.DRAW_DEATH;
            }
            else if (statu == GAMESTATU.RESULT_WIN)
            {
                // A win credits the mover's colour, so a red mover gives RED_KILL_BLACK_DEATH.
                if(computerMove)
                {
                    return Client.ModPlayer.remotePlayer.ChessColor == ServerInfoData.BLACKCHESS ? CAPGAMESTATU.BLACK_KILL_RED_DEATH : CAPGAMESTATU.RED_KILL_BLACK_DEATH;
                }
                return Client.ModPlayer.localPlayer.ChessColor == ServerInfoData.BLACKCHESS ? CAPGAMESTATU.BLACK_KILL_RED_DEATH : CAPGAMESTATU.RED_KILL_BLACK_DEATH;
            }
            else if (statu == GAMESTATU.RESULT_LOSS)
            {
                // A loss flips this and credits the colour opposite the mover.
                if (computerMove)
                {
                    return Client.ModPlayer.remotePlayer.ChessColor == ServerInfoData.BLACKCHESS ? CAPGAMESTATU.RED_KILL_BLACK_DEATH : CAPGAMESTATU.BLACK_KILL_RED_DEATH;
                }
                return Client.ModPlayer.localPlayer.ChessColor == ServerInfoData.BLACKCHESS ? CAPGAMESTATU.RED_KILL_BLACK_DEATH : CAPGAMESTATU.BLACK_KILL_RED_DEATH;
            }
            // Any other status is reported as no result.
            return CAPGAMESTATU.NONE_KILL;
        }

        public GAMESTATU ConvertToGameStatu(CAPGAMESTATU statu)
        {
            // Reverses the mapping from the local player's side. A plain kill does not end the
            // game, and a DEATH result is a win only when it names the local colour.
            switch (statu)
            {
                case CAPGAMESTATU.NONE_KILL:
                case CAPGAMESTATU.RED_KILL_BLACK:
                case CAPGAMESTATU.BLACK_KILL_RED:
                    return GAMESTATU.RESULT_UNKNOWN;
                case CAPGAMESTATU.RED_KILL_BLACK_DEATH:
                    // Example: a local red player and RED_KILL_BLACK_DEATH give RESULT_WIN; a
                    // local black player gets RESULT_LOSS for the same code.
                    return Client.ModPlayer.localPlayer.ChessColor == ServerInfoData.REDCHESS ? GAMESTATU.RESULT_WIN : GAMESTATU.RESULT_LOSS;
                case CAPGAMESTATU.BLACK_KILL_RED_DEATH:
                    return Client.ModPlayer.localPlayer.ChessColor == ServerInfoData.REDCHESS ? GAMESTATU.RESULT_LOSS : GAMESTATU.RESULT_WIN;
                case CAPGAMESTATU.DRAW_DEATH:
                    return GAMESTATU.RESULT_DRAW;
            }

            // Unlisted codes are logged with their number and treated as undecided.
            Debug.LogError("未知的服务器结果状态 : " + (int)statu);
            return GAMESTATU.RESULT_UNKNOWN;
        }

        public void ConvertToCapMV(ref int fromX, ref int fromY, ref int toX, ref int toY, bool isPlayWithSelf)
        {
            if(isPlayWithSelf)
            {
                return;
            }
        }

        public void ConvertToMV(ref int fromX, ref int fromY, ref int toX, ref int toY, bool isPlayWithSelf)
        {
            if(isPlayWithSelf)
            {
                return;
            }
        }

        public void ResetRate()
        {
            HasRate = false;
        }

        /// <summary>
        /// Scores only the game result recorded by GameOver. The score is returned, and totalScore
        /// is not changed here.
        /// </summary>
        public int calculationTotalScore()
        {
            int _score = 0;
            // Both AIFirst branches use the same formulas, so which side starts has no effect on
            // the score.
            if(GameMode == GAMEMODE.PLAYER_AI)
            {
                if(AIFirst)
                {
                    if(gameStatu == GAMESTATU.RESULT_WIN)
                    {
                        if(!ChessTip)
                        {
                            // Multiplication happens before integer division. Example with
                            // (int)AiLevel equal to 1: a win gives 665304 * 2 / 888 = 1498 without
                            // move tips and 1331 with them; a draw gives 749 and 665.
                            _score = 665304 * ((int)AiLevel + 1) / 888;
                        }
                        else
                        {
                            _score = 665304 * ((int)AiLevel + 1) / 999;
                        }
                    }
                    else if(gameStatu == GAMESTATU.RESULT_DRAW)
                    {
                        if(!ChessTip)
                        {
                            _score = 665304 * ((int)AiLevel + 1) / 1776;
                        }
                        else
                        {
                            _score = 665304 * ((int)AiLevel + 1) / 1998;
                        }
                    }
                }
                else
                {
                    if(gameStatu == GAMESTATU.RESULT_WIN)
                    {
                        if(!ChessTip)
                        {
                            _score = 665304 * ((int)AiLevel + 1) / 888;
                        }
                        else
                        {
                            _score = 665304 * ((int)AiLevel + 1) / 999;
                        }
                    }
                    else if(gameStatu == GAMESTATU.RESULT_DRAW)
                    {
                        if(!ChessTip)
                        {
                            _score = 665304 * ((int)AiLevel + 1) / 1776;
                        }
                        else
                        {
                            _score = 665304 * ((int)AiLevel + 1) / 1998;
                        }
                    }
                }

                // Any AI game scores at least 14, including a loss, which would otherwise leave 0.
                if(_score < 14)
                {
                    _score = 14;
                }
            }
            else if(GameMode == GAMEMODE.PLAYER_PALYER)
            {
                // Player-versus-player games give a flat 5, and other modes give 0.
                _score = 5;
            }

            return _score;
        }

        #endregion
        #region 平台对接

        public void ReportAchievement(int totalWin)
        {
            // Each tier flag stays true until the win total reaches that tier's threshold. The
            // progress sent is the win count as a percentage of the threshold, so 30 wins report
            // 60 for the 50-win tier.
            achieveList[0] = totalWin >= 1 ? false : true;
            Client.ModPlugin.CommonPluginManger.reportCompletionToAchievement("com_valletor_ccendgame_newcomer_achievement", totalWin / 1f * 100, achieveList[0]);
            achieveList[1] = totalWin >= 50 ? false : true;
            Client.ModPlugin.CommonPluginManger.reportCompletionToAchievement("com_valletor_ccendgame_somewhere_achievement", totalWin / 50f * 100, achieveList[1]);
            achieveList[2] = totalWin >= 100 ? false : true;
            Client.ModPlugin.CommonPluginManger.reportCompletionToAchievement("com_valletor_ccendgame_victorious_achievement", totalWin / 100f * 100, achieveList[2]);
            achieveList[3] = totalWin >= 300 ? false : true;
            Client.ModPlugin.CommonPluginManger.reportCompletionToAchievement("com_valletor_ccendgame_preeminence_achievement", totalWin / 300f * 100, achieveList[3]);
            achieveList[4] = totalWin >= 500 ? false : true;
            Client.ModPlugin.CommonPluginManger.reportCompletionToAchievement("com_valletor_ccendgame_strategizing_achievement", totalWin / 500f * 100, achieveList[4]);
            achieveList[5] = totalWin >= 1000 ? false : true;
            Client.ModPlugin.CommonPluginManger.reportCompletionToAchievement("com_valletor_ccendgame_hikaru_achievement", totalWin / 1000f * 100, achieveList[5]);
            achieveList[6] = totalWin >= 3000 ? false : true;
            Client.ModPlugin.CommonPluginManger.reportCompletionToAchievement("com_valletor_ccendgame_goup_achievement", totalWin / 3000f * 100, achieveList[6]);
            achieveList[7] = totalWin >= 5000 ? false : true;
            Client.ModPlugin.CommonPluginManger.reportCompletionToAchievement("com_valletor_ccendgame_grandmaster_achievement", totalWin / 5000f * 100, achieveList[7]);
            achieveList[8] = totalWin >= 7000 ? false : true;
            Client.ModPlugin.CommonPluginManger.reportCompletionToAchievement("com_valletor_ccendgame_invincibility_achievement", totalWin / 7000f * 100, achieveList[8]);
            achieveList[9] = totalWin >= 9000 ? false : true;
            Client.ModPlugin.CommonPluginManger.reportCompletionToAchievement("com_valletor_ccendgame_king_achievement", totalWin / 9000f * 100, achieveList[9]);
            achieveList[10] = totalWin >= 9999 ? false : true;
            Client.ModPlugin.CommonPluginManger.reportCompletionToAchievement("com_valletor_ccendgame_god_achievement", totalWin / 9999f * 100, achieveList[10]);
        }

        public void ReportScore(int totalScore, int totalWin, int totalFail, int totalTie)
        {
            // Sends the four totals to their leaderboards through the plugin manager, one call
            // each in this order; the values are passed as given.
            Client.ModPlugin.CommonPluginManger.reportScoreToLeaderboard("ccendgame_un_score_gamecenter", totalScore);
            Client.ModPlugin.CommonPluginManger.reportScoreToLeaderboard("ccendgame_un_win_gamecenter", totalWin);
            Client.ModPlugin.CommonPluginManger.reportScoreToLeaderboard("ccendgame_un_lost_gamecenter", totalFail);
            Client.ModPlugin.CommonPluginManger.reportScoreToLeaderboard("ccendgame_un_tie_gamecenter", totalTie);
        }

        private void loadAchievement()
        {
            // Every default is true, which matches an unreached tier, so a first run with no saved
            // flags treats every tier as open.
            achieveList[0] = CommonUtil.GetBool("newcomer",true);
            achieveList[1] = CommonUtil.GetBool("somewhere", true);
            achieveList[2] = CommonUtil.GetBool("victorious", true);
            achieveList[3] = CommonUtil.GetBool("preeminence", true);
            achieveList[4] = CommonUtil.GetBool("strategizing", true);
            achieveList[5] = CommonUtil.GetBool("hikaru", true);
            achieveList[6] = CommonUtil.GetBool("goup", true);
            achieveList[7] = CommonUtil.GetBool("grandmaster", true);
            achieveList[8] = CommonUtil.GetBool("invincibility", true);
            achieveList[9] = CommonUtil.GetBool("king", true);
            achieveList[10] = CommonUtil.GetBool("god", true);
        }

        public void saveAchievement()
        {
            // Writes the eleven flags under the same keys that loadAchievement reads, in the same
            // index order.
            CommonUtil.SetBool("newcomer", achieveList[0]);
            CommonUtil.SetBool("somewhere", achieveList[1]);
            CommonUtil.SetBool("victorious", achieveList[2]);
            CommonUtil.SetBool("preeminence", achieveList[3]);
            CommonUtil.SetBool("strategizing", achieveList[4]);
            CommonUtil.SetBool("hikaru", achieveList[5]);
            CommonUtil.SetBool("goup", achieveList[6]);
            CommonUtil.SetBool("grandmaster", achieveList[7]);
            CommonUtil.SetBool("invincibility", achieveList[8]);
            CommonUtil.SetBool("king", achieveList[9]);
            CommonUtil.SetBool("god", achieveList[10]);
        }
        #endregion
    }
}
