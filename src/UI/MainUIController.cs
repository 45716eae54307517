/*
 * Turns menu, dialog and loading types into sets of named GameObjects and toggles them. Menu and
 * dialog objects share one cache keyed by name, created on first activation from a loaded prefab
 * and parented under this object; load items are scene objects listed in the containers.
 * Show(MenuType) keeps a history so the back button can return to the previous menu, and every
 * menu switch closes the current dialog first. The current dialog type is remembered so the next
 * dialog, or closing, knows which objects to hide.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// UI根：按类型显示菜单、对话框、加载界面和提示。菜单与对话框的物体按 MenuName/DialogName 的名字
    /// 从预制体创建一次，挂在根下，之后只切换显隐。
    /// </summary>
    public class MainUIController : MonoBehaviour
    {
        public static MainUIController Instance { get; private set; }

        public MenuContainer[] menus = new MenuContainer[0];
        /// <summary>
        /// A dialog type with no container shows DialogBlackBG and the DialogName "&lt;type&gt;Dialog"
        /// (by name). WaittingLogin, Draw, Defent and ShieldLayer have no such name and need a container.
        /// </summary>
        public DialogContainer[] dialogs = new DialogContainer[0];
        public LoadContainer[] loads = new LoadContainer[0];

        private Dictionary<string, GameObject> uiObjects = new Dictionary<string, GameObject>();
        /// <summary>
        /// Path of menus from the first one shown to the current one, with no type twice.
        /// </summary>
        private List<MenuType> menuHistory = new List<MenuType>();
        private DialogType currentDialog = DialogType.None;

        public DialogType CurrentDialogType
        {
            get { return currentDialog; }
        }

        void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// 切换菜单：关闭当前对话框，隐藏其他菜单，再显示（或重新激活）目标菜单
        /// </summary>
        public void Show(MenuType type)
        {
            // Showing a menu already in the history cuts the history back to it: [A, B, C] then B
            // gives [A, B].
            int index = menuHistory.IndexOf(type);
            if (index >= 0)
            {
                menuHistory.RemoveRange(index, menuHistory.Count - index);
            }
            menuHistory.Add(type);
            ShowMenu(type);
        }

        /// <summary>
        /// 返回上一级菜单
        /// </summary>
        public void MenuBackButton()
        {
            // With one menu left nothing happens; the popped menu is not re-added, and the new
            // last one is shown again.
            if (menuHistory.Count > 1)
            {
                menuHistory.RemoveAt(menuHistory.Count - 1);
                ShowMenu(menuHistory[menuHistory.Count - 1]);
            }
        }

        /// <summary>
        /// 同一时间只有一个对话框：新对话框替换当前对话框，两者共有的物体（背景）保持显示
        /// </summary>
        public void Show(DialogType type)
        {
            List<string> items = DialogItems(type);
            // HideDialog must run before currentDialog changes, because it looks up the objects of
            // the dialog being replaced.
            HideDialog(items);
            currentDialog = type;
            foreach (string name in items)
            {
                SetUIObjectActive(name);
            }
        }

        public void CloseDialogButton()
        {
            HideDialog(new List<string>());
            currentDialog = DialogType.None;
        }

        public void Show(LoadType type)
        {
            // Items of the matching container are shown and all others hidden; a type with no
            // container hides every load item.
            foreach (LoadContainer load in loads)
            {
                foreach (GameObject item in load.loadItems)
                {
                    item.SetActive(load.type == type);
                }
            }
        }

        public void Show(TipType type)
        {
            TipRootController.instance.ShowTip(type);
        }

        void ShowMenu(MenuType type)
        {
            CloseDialogButton();
            // Every menu object is hidden first, so showing the current menu again re-enables it
            // (GameBoard restarts the board in OnEnable).
            foreach (MenuContainer menu in menus)
            {
                foreach (MenuName name in menu.menuItems)
                {
                    // Objects never created are skipped rather than loaded.
                    if (uiObjects.ContainsKey(name.ToString()))
                    {
                        uiObjects[name.ToString()].SetActive(false);
                    }
                }
            }
            // An object listed in several menus is hidden above and shown again here.
            foreach (MenuContainer menu in menus)
            {
                if (menu.type == type)
                {
                    foreach (MenuName name in menu.menuItems)
                    {
                        SetUIObjectActive(name.ToString());
                    }
                }
            }
        }

        List<string> DialogItems(DialogType type)
        {
            List<string> items = new List<string>();
            if (type == DialogType.None)
            {
                return items;
            }
            foreach (DialogContainer dialog in dialogs)
            {
                // The first container of that type wins.
                if (dialog.type == type)
                {
                    foreach (DialogName name in dialog.dialogItems)
                    {
                        items.Add(name.ToString());
                    }
                    return items;
                }
            }
            items.Add(DialogName.DialogBlackBG.ToString());
            items.Add(type + "Dialog");
            return items;
        }

        /// <summary>
        /// 隐藏当前对话框中不在 keep 里的物体；带开关动画的（UIEffectDialog 等）播放关闭动画后自行隐藏
        /// </summary>
        void HideDialog(List<string> keep)
        {
            foreach (string name in DialogItems(currentDialog))
            {
                GameObject go;
                // Objects already hidden are left alone, so no close animation runs on them.
                if (keep.Contains(name) || !uiObjects.TryGetValue(name, out go) || !go.activeSelf)
                {
                    continue;
                }
                BaseEffect effect = go.GetComponent<BaseEffect>();
                if (effect != null)
                {
                    effect.PlayUIAnimation(false);
                }
                else
                {
                    go.SetActive(false);
                }
            }
        }

        void SetUIObjectActive(string name)
        {
            GameObject go;
            if (!uiObjects.TryGetValue(name, out go))
            {
                // A missing prefab caches nothing, so each later call tries the load again.
                GameObject prefab = UILoadManager.LoadUIAsObject(name) as GameObject;
                if (prefab == null)
                {
                    Debug.LogError("UI prefab not found: " + name);
                    return;
                }
                go = Instantiate(prefab);
                // Naming the instance after the key drops the (Clone) suffix Instantiate adds.
                go.name = name;
                go.transform.SetParent(transform);
                uiObjects[name] = go;
            }
            go.SetActive(true);
        }
    }
}
