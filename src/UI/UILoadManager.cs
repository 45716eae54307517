/*
 * Returns a UI object from the static uguiList cache by name, or else loads it from Resources with
 * the name as the path, since loadPath is empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>  
/// Load a Resources Folder UI Manager
/// </summary> 

namespace UI
{
    public class UILoadManager : MonoBehaviour
    {

        private static string loadPath = string.Empty;

        private static Dictionary<string, UnityEngine.Object> uguiList = new Dictionary<string, UnityEngine.Object>();
        

        public static UnityEngine.Object LoadUIAsObject(string _name)
        {
            if (uguiList.ContainsKey(_name) == false)
            {
                return Resources.Load(loadPath + _name);
            }
            else
            {
                return uguiList[_name];
            }
        }

        /// <summary>
        /// The cache is static, so this clears it for all instances.
        /// </summary>
        public void Reset()
        {
            uguiList.Clear();
        }
    }
}
