/*
 * Loads the PreloadData asset from Resources and caches each listed atlas and UI object under the
 * name it was loaded by, for later lookups by name.
 */
using System.Collections.Generic;
using UI;
using UnityEngine;

namespace Update
{
    /// <summary>
    /// 预加载 PreloadData 里列出的图集和界面预制体，完成后调用 onFinish。加载是同步的，
    /// 所以 MGUpdate.Start 设置的 onFinish 在 LogoTip.Start 覆盖它之前就已执行。
    /// </summary>
    public class UIPreLoadManager : MonoBehaviour
    {
        public System.Action onFinish;

        private Dictionary<string, AtlasData> atlasDic = new Dictionary<string, AtlasData>();
        private Dictionary<string, Object> uguiDic = new Dictionary<string, Object>();

        public void LoadUIAtlasAndFont()
        {
            PreloadData preloadData = Resources.Load<PreloadData>("PreloadData");
            foreach (string atlasName in preloadData.atlasName)
            {
                SaveAtlas(atlasName, Resources.Load<AtlasData>(atlasName));
            }
            foreach (string uguiName in preloadData.uguiName)
            {
                // The name is stored even when Resources.Load finds nothing, so ExistGameObject
                // then gives true and GetGameObjectByName null.
                uguiDic[uguiName] = Resources.Load(uguiName);
            }
            if (onFinish != null)
            {
                onFinish();
            }
        }

        public bool ExistGameObject(string objName)
        {
            return uguiDic.ContainsKey(objName);
        }

        public Object GetGameObjectByName(string objName)
        {
            // An unknown name throws KeyNotFoundException, unlike GetAtlasByAtlasName, which gives
            // null.
            return uguiDic[objName];
        }

        public AtlasData GetAtlasByAtlasName(string atlasName)
        {
            AtlasData atlas;
            atlasDic.TryGetValue(atlasName, out atlas);
            return atlas;
        }

        public void SaveAtlas(string atlasName, AtlasData atlas)
        {
            // A second atlas under the same name replaces the first.
            atlasDic[atlasName] = atlas;
        }
    }
}
