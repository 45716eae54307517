/*
 * Tracks the end-game puzzle list and the player's progress through it. InitData reads the unlock
 * count and the selection from stored settings, decides once whether the player is an old user,
 * loads the matching list variant and marks each entry locked, unlocked or finished. UnlockCount
 * is the index of the highest open puzzle. The progress methods move it and save each status
 * through SetEndGameIndexStatu, and ChangeLevelInfo loads the selected puzzle for the game module.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TorleLia.Data.Json;
using System.IO;
using Update;

namespace GameClient
{
	[Serializable]
	public class MoveInfo
	{
		public string value;
		public string desc;
		
		public MoveInfo(JObject json)
		{
			value = json["value"].AsString();
			desc = json["desc"].AsString();
		}
	}
	
	[Serializable]
	public class LevelInfo
	{
		public string FEN;
		public List<MoveInfo> moveList;
		
		public LevelInfo(JObject json)
		{
			FEN = json["FEN"].AsString();
			
			// Each element of the moveList array becomes one MoveInfo, in file order.
			var jarray = (JArray)json["moveList"];
			moveList = new List<MoveInfo>();
			foreach (var jtoken in jarray)
			{
				MoveInfo info = new MoveInfo((JObject)jtoken);
				moveList.Add(info);
			}
		}
	}
	
	public class EndingData
	{
		
		public int index;
		public int qipu_index;
		public string name;
		public EndingItemStatu statu;
		public EndingData(JObject json)
		{
			// The file's index is 1-based; subtracting 1 matches it to positions in
			// endingDataList, so file index 1 becomes 0.
			index = json["index"].AsInt() - 1;
			qipu_index = json["qipu_index"].AsInt();
			name = json["name"].AsString();
			statu = EndingItemStatu.Ending_Lock;
		}
	}
	
	
	public class ModEndGame :BaseModule
	{
		[HideInInspector]
		public List<string> chapterList;

		[HideInInspector]
		public LevelInfo levelInfo;
		
		[HideInInspector]
		public List<EndingData> endingDataList = new List<EndingData>();

		[HideInInspector]
		public bool newLevel;


		[HideInInspector]
		public int newLevelsCount;

		private int selectIndex;//记录当前打开的棋局
		private int unlockCount;
		private int selectSection;//记录所选择阶段
		private bool isOlderUser;
		void Start()
		{
			
		}
		
		string egFileName = "qipu/qipu-{0}";
		
		public override void InitData ()
		{
			unlockCount = CommonUtil.GetInt("unlocknum",4);

			selectIndex = CommonUtil.GetInt("touchidx",0);
			selectSection = CommonUtil.GetInt("selectSection",0);
			// Old-user status is decided only once. With no stored "oldUser" key, a player who has
			// a saved selection and more than 24 unlocked counts as old, and the property setter
			// stores the result. Later launches only read it.
			if(!CommonUtil.HasKey("oldUser"))
			{
				if(CommonUtil.HasKey("touchidx"))
				{
					if(UnlockCount <= 24)
					{
						IsOlderUser = false;
					}else{
						IsOlderUser = true;

					}
				}else{
					IsOlderUser = false;
				}
				
			}else{
				isOlderUser = CommonUtil.GetBool("oldUser",false);
			}

			var startTime = Time.realtimeSinceStartup;
			var text =UpdateResManager.ReqRootPathObject ("fileName", IsOlderUser ? "old" : string.Empty);
			JArray jsonarray=JArray.Parse(text);
			int i = 0;
			foreach (var jsonitem in jsonarray)
			{
				var data = new EndingData((JObject)jsonitem);
				// Every entry up to and including unlockCount is open. With the default of 4,
				// indices 0 to 4 start unlocked unless their "playover" key marks them finished.
				// Entries are appended to the existing list, which is not cleared first.
				if(data.index <= unlockCount)
				{
					var statu = EndingItemStatu.Ending_UnLock;
					if(CommonUtil.GetBool("playover"+data.index,false))
					{
						statu = EndingItemStatu.Ending_Finish;
					}
					
					data.statu = statu;
				}	
				endingDataList.Add(data);
			}

			SetChapterAndUnlockCount();
		}


		public void ReloadEndGameData()
		{
			//读取数据
			var text = UpdateResManager.ReqRootPathObject ("fileName", IsOlderUser ? "old" : string.Empty);
			JArray jsonarray=JArray.Parse(text);
			// Only entries beyond the current count are added, all locked, so existing progress is
			// kept. With 120 loaded and 150 in the file, newLevelsCount is 30 and indices 120 to
			// 149 are appended; a shorter file gives a negative count and adds nothing.
			int startCount = EndGameCount;
			newLevelsCount = jsonarray.Count - startCount;
			for(int i = startCount;i < jsonarray.Count;i++)
			{
				var data = new EndingData((JObject)jsonarray[i]);
				data.statu = EndingItemStatu.Ending_Lock;
				endingDataList.Add(data);	
			}

			SetChapterAndUnlockCount();
		}

		public void SetChapterAndUnlockCount()
		{
			// Chapters hold 50 puzzles each, rounded up: 120 puzzles give 119 / 50 + 1 = 3
			// chapters, and 50 puzzles give 1.
			int chapterCount = (EndGameCount - 1) / 50 + 1;
			chapterList.Clear();
			for(int i = 0;i < chapterCount;i++)
			{
				chapterList.Add(EndGameTools.GetChapterStr(i+1));
			}

			// Opens the next puzzle when one exists and either the "finishAllEndGame" flag set by
			// FinishEndGame is on, or the highest open puzzle is finished while the next is still
			// locked. This lets puzzles added by ReloadEndGameData open for a player who had
			// already finished the list.
			if(UnlockCount + 1 < EndGameCount)
			{
				if(CommonUtil.GetBool("finishAllEndGame",false) 
				   || (GetEndGameIndexStatu(UnlockCount) ==  EndingItemStatu.Ending_Finish
				   && GetEndGameIndexStatu(UnlockCount + 1) == EndingItemStatu.Ending_Lock))
				{
					CommonUtil.SetBool("finishAllEndGame",false);
					UnlockCount ++;
					SetEndGameIndexStatu(UnlockCount,EndingItemStatu.Ending_UnLock);
				}
			}

		}
		public EndingData this[int index]
		{
			get
			{
				return endingDataList[index];
			}
		}
		
		//总数
		public int EndGameCount
		{
			get
			{
				return endingDataList.Count;
			}
		}
		//解锁游戏的数目
		public int UnlockCount
		{
			get
			{
				return unlockCount;
			}

			set {
				if(unlockCount != value)
				{
					unlockCount = value;
					CommonUtil.SetInt("unlocknum",unlockCount);
				}
			}
		}
		
		public EndingItemStatu GetEndGameIndexStatu(int index)
		{
			return endingDataList[index].statu;
		}
		
		//要同时存储
		public void SetEndGameIndexStatu(int index,EndingItemStatu statu)
		{
			if(statu == EndingItemStatu.Ending_UnLock)
			{
				// The analytics event carries the 1-based puzzle number.
				Client.ModPlugin.AnalyticsManager.Event(AnalyticsEventId.Btn_EG_ULSID+(index+1));
			}
			
			endingDataList[index].statu = statu;
						
			//save data
			CommonUtil.SetBool("playover"+index,statu == EndingItemStatu.Ending_Finish?true:false);
		}
		
		public bool IsViewManual(int index)
		{
			return CommonUtil.GetBool("isviewEndgame"+index,false);
		}
		
		public void SetViewManual(int index,bool isView)
		{
			CommonUtil.SetBool("isviewEndgame"+index,isView);
		}
		
		public int SelectIndex
		{
			get
			{
				return selectIndex;
			}
			set
			{
				selectIndex = value;
				CommonUtil.SetInt("touchidx",selectIndex);
			}
		}
		
		public int SelectSection
		{
			get
			{
				return selectSection;
			}
			set{
				selectSection = value;
				CommonUtil.SetInt("selectSection",selectSection);
			}
		}

		public string EGStringContent
		{
			get{
				//这里选择正确的文件。
				return UpdateResManager.ReqQipu(string.Format("qipu-{0}",this[SelectIndex].qipu_index.ToString("000")));
			}
		}

		public bool IsOlderUser
		{
			get
			{
				return isOlderUser;
			}
			set
			{
				isOlderUser = value;
				CommonUtil.SetBool("oldUser",isOlderUser);
			}
		}

		public void ChangeLevelInfo()
		{
			levelInfo = new LevelInfo(JObject.Parse(EGStringContent));

            Client.ModGame.gameInfo.SetFenInfo(levelInfo.FEN, endingDataList[selectIndex].name, selectIndex);
		}
		
		//残局获取FEN
		public string GetFEN()
		{
			return levelInfo.FEN;
		}
		
		public int CalculateUnlockCost(int index)
		{
			return Convert.ToInt32("1500");
		}
		
		public void SetChapterUnlock(int index)
		{
			Client.ModPlugin.AnalyticsManager.Event(AnalyticsEventId.EG_UnlockChapter+index);
		}
		
		public void CheckChapterFinish(int index)
		{
			if(endingDataList[index].statu != EndingItemStatu.Ending_Finish)
			{
				return;
			}
			
			// The chapter comes from SelectSection, not from index: section 1 covers indices 50 to
			// 99, cut off at EndGameCount. The event fires only when every other puzzle in that
			// range is finished.
			int start = SelectSection * 50;
			for (int i = start; i < start + 50 && i < EndGameCount; i++) {
				if (i == index) {
					continue;
				}
				
				if (endingDataList[i].statu == EndingItemStatu.Ending_UnLock || endingDataList[i].statu == EndingItemStatu.Ending_Lock) {
					return;
				}
			}
			
			Client.ModPlugin.AnalyticsManager.Event(AnalyticsEventId.EG_FinishChapter+(SelectSection+1));
			
		}
		
		public void UnlockEndGame(EndingData data)
		{
			if (data.index > UnlockCount) {
				// Opens every puzzle between the old limit and the new one. With UnlockCount 4 and
				// data.index 7, indices 5, 6 and 7 are unlocked, and then UnlockCount and
				// SelectIndex both become 7. A lower index changes nothing.
				for (int i = UnlockCount + 1; i <= data.index; i++) {
					SetEndGameIndexStatu(i, EndingItemStatu.Ending_UnLock);
				}
				UnlockCount = data.index;
				SelectIndex = data.index;
			}
		}
		
		//完成此残局
		public void FinishEndGame(EndingData data)
		{
			Debug.Log(" unlock count  " + UnlockCount);
			if(data.index > UnlockCount)
			{
				Debug.LogError("未解锁");
				return;
			}
			else if(data.index == UnlockCount)//通关新游戏
			{
				// Finishing the highest open puzzle opens the next one. On the last puzzle it sets
				// "finishAllEndGame" instead, so SetChapterAndUnlockCount can open puzzles that
				// are added later.
				SetEndGameIndexStatu(data.index, EndingItemStatu.Ending_Finish);
				if(UnlockCount < EndGameCount - 1)
				{
					UnlockCount++;
					SetEndGameIndexStatu(UnlockCount, EndingItemStatu.Ending_UnLock);
				}
				else
				{
					if(!CommonUtil.GetBool("finishAllEndGame",false))
                    {
                             Debug.LogError("准备解锁下一关");
                            CommonUtil.SetBool("finishAllEndGame", true);
                     }
				}
				
			}
			else
			{
				//已解锁的其他关卡
				SetEndGameIndexStatu(data.index, EndingItemStatu.Ending_Finish);
			}
			
		}
		
		public void ResetEndGame()
		{
			
			// Starts at 1 and goes up to UnlockCount, so puzzle 0 is reopened just below.
			for(int i = 1;i <= UnlockCount;i++)
			{
				SetEndGameIndexStatu(i,EndingItemStatu.Ending_Lock);
			}
			SetEndGameIndexStatu(0,EndingItemStatu.Ending_UnLock);
			//清除所有解锁标志
			UnlockCount = 0;
			SelectIndex = 0;
		}
		
		public void ClearEndGameData()
		{

			// Deletes every PlayerPrefs key, not only end-game progress, and then removes the
			// persistent resource folder recursively.
			PlayerPrefs.DeleteAll();
			//清除热更目录

			if(Directory.Exists(SysDef.PERSISTENT_RES_URL))
			{
				Directory.Delete(SysDef.PERSISTENT_RES_URL,true);
			}
			Debug.Log("清除所有数据");
		}
	}
}
