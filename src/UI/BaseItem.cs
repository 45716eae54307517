/*
 * Base component for list items: on Awake it caches its own GridLayoutGroup and RectTransform and
 * logs an error if the RectTransform is missing. StartLoadItem does nothing here and is left
 * virtual for subclasses to override.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace UI
{
    public class BaseItem : MonoBehaviour {

        //关卡名字
        public ListItemName itemName;
        
        /// <summary>
        /// gridLayoutGroup，子物体大小控制
        /// </summary>
        public GridLayoutGroup gridLayoutGroup;

        [HideInInspector]
        public RectTransform rt;

        private void Awake()
        {
            this.gridLayoutGroup = this.GetComponent<GridLayoutGroup>();
            this.rt = this.GetComponent<RectTransform>();
            if (rt == null)
            {
                Debug.LogError("rt == null");
            }
        }

        public virtual void StartLoadItem(string ItemName)
        {

        }
    }

}
