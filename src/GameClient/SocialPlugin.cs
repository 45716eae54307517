/*
 * Gives the game a share entry point that routes share text and images to CommonPluginManager
 * through Client.ModPlugin.
 */
using UnityEngine;

namespace GameClient
{
    public class SocialPlugin : MonoBehaviour
    {
        private string shareText = "棋盤桌上儘風流，廝殺幾曾休？妙手連珠，滴水不漏，談笑寫春鞦。棋子"
                                    +"红黑兩分明，卻在混濁中。陰風陣陣，殺氣重重，逐鹿誰為雄？簡簡單單"
                                    +"的中國象棋，其中卻包含著太极~陰陽相剋，無限裂變~的道理。";

        public void Init()
        {
            Client.ModPlugin.CommonPluginManger.InitShare();
        }

        public void ShowShare(string text)
        {
            Client.ModPlugin.CommonPluginManger.OpenShare(text);
        }

        public void ShowImage(string text, string imagePath)
        {
            Client.ModPlugin.CommonPluginManger.OpenShareImage(text,imagePath);
        }

        public string GetShareText()
		{
			// The update URL is appended directly to the stored share text with no separator, so
			// it starts right after the last sentence.
			return shareText +  Client.ModPlugin.UpdateUrl;
        }
    }
}
