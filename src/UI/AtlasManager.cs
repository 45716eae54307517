/*
 * Looks up sprites by atlas name and sprite name. AtlasData is a ScriptableObject asset holding a
 * list of name and sprite pairs. GetSprite takes the atlas from PreloadManager's store, or else
 * loads it from Resources by name and saves it there, then scans the list for the sprite.
 */
using UnityEngine;
using System.Collections.Generic;
using UI;
using static Update.MGUpdate;

namespace UI
{
    [System.Serializable]
    public class SpriteData
    {
        public string spriteName;
        public Sprite sprite;
        public SpriteData(string _name, Sprite _sprite)
        {
            this.spriteName = _name;
            this.sprite = _sprite;
        }
    }

    [System.Serializable]
    public class AtlasData : ScriptableObject
    {
        public string atlasName;
        public List<SpriteData> spriteList;
    }
    
    public class AtlasManager : MonoBehaviour
    {

        public static Sprite GetSprite(string atlasName, string spriteName)
        {
            AtlasData atlas = null;
            if ((atlas = PreloadManager.GetAtlasByAtlasName(atlasName)) == null)
            {
                atlas = Resources.Load<AtlasData>(atlasName);
                PreloadManager.SaveAtlas(atlasName, atlas);
            }

            if (atlas == null)
            {
                Debug.LogError("未找到Atlas：" + atlasName + "！");
                return null;
            }
            // This is a linear scan where the first entry with a matching name wins; no match logs
            // an error and returns null.
            foreach (SpriteData data in atlas.spriteList)
            {
                if (data.spriteName == spriteName)
                {
                    return data.sprite;
                }
            }
            Debug.LogError("Sprite is not found");
            return null;
        }
    }
}
