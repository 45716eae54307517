/*
 * Maps a 1-based chapter number to its Chinese chapter label; ModEndGame uses it to fill its
 * chapter list.
 */
using UnityEngine;

public class EndGameTools
{
	public EndGameTools()
	{
	}

	public static string GetChapterStr(int index)
	{
		// Zero or negative input logs an error and returns an empty string.
		if(index <= 0)
		{
			Debug.LogError("索引错误");
			return string.Empty;
		}
		
		switch(index)
		{
		case 1:
			return "第一章";
		case 2:
			return "第二章";
		case 3:
			return "第三章";	
		case 4:
			return "第四章";		
		case 5:
			return "第五章";		
		case 6:
			return "第六章";		
		case 7:
			return "第七章";		
		case 8:
			return "第八章";		
		case 9:
			return "第九章";		
		case 10:
			return "第十章";		
		case 11:
			return "第十一章";		
		case 12:
			return "第十二章";		
		case 13:
			return "第十三章";		
		case 14:
			return "第十四章";		
		case 15:
			return "第十五章";		
		case 16:
			return "第十六章";		
		case 17:
			return "第十七章";		
		case 18:
			return "第十八章";		
		case 19:
			return "第十九章";		
		case 20:
			return "第二十章";		
		case 21:
			return "第二十一章";		
		case 22:
			return "第二十二章";		
		case 23:
			return "第二十三章";		
		case 24:
			return "第二十四章";		
		case 25:
			return "第二十五章";		
		case 26:
			return "第二十六章";		
		case 27:
			return "第二十七章";		
		case 28:
			return "第二十八章";		
		case 29:
			return "第二十九章";		
		case 30:
			return "第三十章";		

		}
		
		// Numbers above 30 match no case and also return an empty string, but without logging
		// anything.
		return string.Empty;
	}
}
