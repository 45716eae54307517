/*
 * Stores one chess player's profile and per-game state, and derives display values from them.
 * Profile fields such as udid, nickname, score and win, loss and draw counts live for the object's
 * lifetime, while ResetLevelData clears only the per-game flags and timers. Derived getters
 * compute on each read: Designation maps score to a title, WinRate divides wins by games played,
 * and ResultFormatScore prefixes positive results with a plus sign. LocalPlayer and RemotePlayer
 * override init and ClearPlayerInfo, which do nothing here.
 */
using UnityEngine;

namespace GameClient
{
    /// <summary>
    /// 玩家信息基础类,远程玩家和本地玩家都基础此类
    /// </summary>
    public class PlayerInfo
    {
        #region 字段集

        /// <summary>
        /// Storage keys are per-instance fields, not constants; LocalPlayer reads and writes its
        /// udid under LOCAL_PLAYER_UDID.
        /// </summary>
        public string LOCAL_PLAYER_UDID = "localUdid";
        public string LOCAL_PLAYER_NICKNAME = "localNickName";

        // 玩家唯一标示ID，一般用设备ID为唯一标示ID
        private string udid;

        // 昵称
        private string nickName;

        // 当前积分排名
        private int rank;

        // 积分
        private int score;

        //称号
        private string designation;

        //胜率
        private float winRate;

        //胜次数
        private int winCount;

        //负次数
        private int failCount;

        //和次数
        private int tieCount;

        //象棋颜色
        private int chessColor; //0黑1红

        // 头像
        private int iconNum;

        //设置读秒时间
        private int setTime;

        //步数时间
        private int stepTime;

        // 棋钟
        private int countDown;

        //是否是自己下棋
        private bool isTurn;

        //悔棋后不能移动
        private bool _isPutChessEnable;

        //记住下棋前的比例
        private int resultScore;

        //是否超时结束比赛
        private bool _isTimeOut;

        //是否逃跑
        private bool _isRunAway;

        //是否认输
        private bool _isDefeat;

        //每局的的落子总数
        int putChessCount;
        #endregion

        #region Function

        public PlayerInfo()
        {
            
        }

        #endregion

        #region 属性集

        public virtual void init()
        {
        }

        public string Udid
        {
            get { return udid; }
            set { udid = value; }
        }

        public string NickName
        {
            get
            {
                // A null or empty nickname is never returned; a fixed fallback string takes its
                // place, so display code always gets text.
                if (string.IsNullOrEmpty(nickName))
                {
                    return "我是机器人";
                }
                return nickName;
            }
            set { nickName = value; }
        }

        public int Rank
        {
            get { return rank; }
            set { rank = value; }
        }

        public int Score
        {
            get { return score; }
            set { score = value; }
        }

        public string Designation
        {
            get
            {
                // Thresholds rise by 100 up to 1800, then by 200 up to 2600, giving 13 titles. A
                // score of 1950 first matches the < 2000 test and gets the ninth title, any score
                // of 2600 or more gets the last, and negative scores fall into the first branch.
                // The designation field is overwritten on every read, so it only holds the last
                // computed title.
                if (score < 1100)
                {
                    designation = "九级棋士";
                }
                else if (score < 1200)
                {
                    designation = "八级棋士";
                }
                else if (score < 1300)
                {
                    designation = "七级棋士";
                }
                else if (score < 1400)
                {
                    designation = "六级棋士";
                }
                else if (score < 1500)
                {
                    designation = "五级棋士";
                }
                else if (score < 1600)
                {
                    designation = "四级棋士";
                }
                else if (score < 1700)
                {
                    designation = "三级棋士";
                }
                else if (score < 1800)
                {
                    designation = "二级棋士";
                }
                else if (score < 2000)
                {
                    designation = "一级棋士";
                }
                else if (score < 2200)
                {
                    designation = "三级大师";
                }
                else if (score < 2400)
                {
                    designation = "二级大师";
                }
                else if (score < 2600)
                {
                    designation = "一级大师";
                }
                else
                {
                    designation = "特级大师";
                }
                return designation;
            }
        }

        public float WinRate
        {
            get
            {
                // With no wins the rate is 0 even when losses exist, which also avoids dividing by
                // zero when no games were played. Otherwise it is a fraction, not a percent: 3
                // wins, 1 loss and 1 draw give 3 / 5 = 0.6.
                if (winCount == 0)
                {
                    winRate = 0;
                }
                else
                {
                    winRate = (float)winCount / (float)((winCount + failCount + tieCount) * 1);
                }
                return winRate;
            }
        }

        public int WinCount
        {
            get { return winCount; }
            set
            {
                winCount = value;
            }
        }

        public int FailCount
        {
            get { return failCount; }
            set
            {
                failCount = value;
            }
        }

        public int TieCount
        {
            get { return tieCount; }
            set
            {
                tieCount = value;
            }
        }

        public string Exploit
        {
            get
            {
                return string.Format("{0}胜/{1}败/{2}和", winCount, failCount, tieCount);
            }
        }

        public int ChessColor
        {
            get { return chessColor; }
            set
            {
                chessColor = value;
            }
        }

        public int CompatibleChessColor
        {
            // ChessColor is 0 or 1 per the field comment, so this shifts it to 1 or 2.
            get { return ChessColor + 1; }
        }

        public int IconNum
        {
            get { return iconNum; }
            set { iconNum = value; }
        }

        public int SetTime
        {
            get { return setTime; }
            set { setTime = value; }
        }

        public int StepTime
        {
            get { return stepTime; }
            set { stepTime = value; }
        }

        public int CountDown
        {
            get { return countDown; }
            set { countDown = value; }
        }

        public bool IsSelfTurn
        {
            get { return isTurn; }
            set { isTurn = value; }
        }

        public bool IsPutChessEnable
        {
            get { return _isPutChessEnable; }
            set
            {
                _isPutChessEnable = value;
            }
        }

        public string ResultFormatScore
        {
            get
            {
                // Zero and negative results print as they are ('0', '-15'); positive ones get an
                // explicit sign, so 15 becomes '+15'.
                if (resultScore <= 0)
                {
                    return resultScore.ToString();
                }
                return "+" + resultScore;
            }
        }

        public int ResultScore
        {
            get { return resultScore; }
            set { resultScore = value; }
        }

        public bool TimeOut
        {
            get { return _isTimeOut; }
            set { _isTimeOut = value; }
        }

        public bool IsRunAway
        {
            get { return _isRunAway; }
            set { _isRunAway = value; }
        }

        public bool IsDefeat
        {
            get { return _isDefeat; }
            set { _isDefeat = value; }
        }

        public int PutChessCount
        {
            get { return putChessCount; }
            set { putChessCount = value; }
        }
        #endregion

        /// <summary>
        /// Clears only per-game state; udid, nickname, score, rank, win/loss/draw counts, chess
        /// colour and icon are kept across the reset.
        /// </summary>
        public void ResetLevelData()
        {
            TimeOut = false;
            ResultScore = 0;
            IsRunAway = false;
            IsDefeat = false;
            IsPutChessEnable = false;
            IsSelfTurn = false;
            StepTime = 0;
            SetTime = 0;
            CountDown = 0;
            PutChessCount = 0;
        }

        /// <summary>
        /// Empty here; RemotePlayer's override clears Udid, while LocalPlayer's override does
        /// nothing.
        /// </summary>
        public virtual void ClearPlayerInfo()
        {

        }
    }
}
