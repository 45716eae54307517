/*
 * Runs the main menu screen. When it first starts, and then every frame, it checks in priority
 * order for a forced update, an update tip and a pending isUpdateQipu data upgrade. It shows the
 * first dialog that matches through MainUIController and then stops checking. On later enables,
 * the tip and upgrade checks run once in OnEnable instead. ShowMainMenu and ShowSingleMenu
 * cross-fade two CanvasGroups and drive four reusable tweeners that slide menu entries; a shield
 * layer is raised while the single menu is shown.
 */
using DG.Tweening;
using GameClient;
using System.Collections;
using UI;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class MainMenuBoard : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake and read by MainMenuShield to bring the main menu back; the last board to
        /// run Awake wins.
        /// </summary>
        public static MainMenuBoard instance;
        /// <summary>
        /// Needs at least six entries: entries 0 and 1 slide to entry 4's position and entries 2
        /// and 3 to entry 5's. Those positions are read once, when the tweeners are built.
        /// </summary>
        public RectTransform[] rtList;
        public Text versionStr;
        public GameObject androidBtnGroup;
        public GameObject iosBtnGroup;
        public GameObject iosBtnRateMe;
        public GameObject andoroidBtnRateMe;
        public GameObject shieldLayer;//对接单机时，防止主菜单里的按钮能点击，
        public CanvasGroup mainGroup;
        public CanvasGroup singleGroup;
        Tweener tweener0;
        Tweener tweener1;
        Tweener tweener2;
        Tweener tweener3;
        float actionTime = 0.3f;
        /// <summary>
        /// False until Start has run. On the first activation OnEnable runs before Start, so this
        /// flag keeps OnEnable from repeating the checks that Start is about to make.
        /// </summary>
        bool isStart = false;
        /// <summary>
        /// Once true, Update stops polling. Only Start clears it, so after a disable and re-enable
        /// the polling stays off and OnEnable does the checks.
        /// </summary>
        bool isStopUpdate = false;
        void Awake()
        {
            instance = this;
            isStart = false;
            // Global DOTween setting: every tween created after this, not just this board's,
            // survives completion unless it sets SetAutoKill itself. The reused tweeners rely on
            // this.
            DOTween.defaultAutoKill = false;
            iosBtnGroup.SetActive(false);
            androidBtnGroup.SetActive(true);
        }

        void OnEnable()
        {
            AudioController.Instance.SetBKMusic(MenuType.Main);
            Client.ModGame.GameMode = GAMEMODE.NONE;
            Client.ModAds.HideBanner();
          
            andoroidBtnRateMe.SetActive(GameClient.Client.ModGame.IsDiaplayRate);


            if (isStart)
            {
                if (Client.ModNetWork.NetWorkReachable && Client.ModGame.UpdateTip && Client.ModGame.TipTimeReach())
                {
                    //需要提示更新版本
                    MainUIController.Instance.Show(DialogType.UpdateTip);
                }
                else if (global::Update.MGUpdate.Instance.isUpdateQipu)
                {
                    // The order here is: apply the upgraded resource paths, clear the flag so no
                    // later check repeats this work, reload the end-game data, then show the
                    // dialog and clear the saved qipuUpdateTip flag.
                    global::Update.ResPathManager.SetUpgradeResDic();
                    global::Update.MGUpdate.Instance.isUpdateQipu = false;
                    Client.ModEndGame.ReloadEndGameData();
                    MainUIController.Instance.Show(DialogType.QiPuUpdate);
                    CommonUtil.SetBool("qipuUpdateTip", false);
                }
            }
        }
        void Start()
        { 
            isStart = true;
            isStopUpdate = false;
                //添加过渡动画
                ScreenFade screenFade = this.gameObject.AddComponent<ScreenFade>();
                screenFade.fadeTime = 2;

            // Only the first matching branch runs. Each branch sets isStopUpdate, so Update never
            // shows a second dialog.
            if (Client.ModNetWork.NetWorkReachable && Client.ModGame.ForceUpdate())
            {
                isStopUpdate = true;
                MainUIController.Instance.Show(DialogType.ForceUpdateTip);
            }
            else if (Client.ModNetWork.NetWorkReachable && Client.ModGame.UpdateTip && Client.ModGame.TipTimeReach())
            {
                isStopUpdate = true;
                // Here the update tip appears 0.1 seconds later through CheckUpdate, while Update
                // shows it at once.
                StartCoroutine(CheckUpdate());           
            }
            else if (global::Update.MGUpdate.Instance.isUpdateQipu)
            {
                isStopUpdate = true;
                global::Update.ResPathManager.SetUpgradeResDic();
                global::Update.MGUpdate.Instance.isUpdateQipu = false;
                Client.ModEndGame.ReloadEndGameData();
                MainUIController.Instance.Show(DialogType.QiPuUpdate);
                CommonUtil.SetBool("qipuUpdateTip", false);
            }
            else if (CommonUtil.GetBool("qipuUpdateTip", false))
            {
                isStopUpdate = true;
                MainUIController.Instance.Show(DialogType.QiPuUpdate);
                CommonUtil.SetBool("qipuUpdateTip", false);
            }
        }

        void Update()
        {
            if(isStopUpdate)
            {
                return;
            }

            if (Client.ModNetWork.NetWorkReachable && Client.ModGame.ForceUpdate())
            {
                isStopUpdate = true;
                MainUIController.Instance.Show(DialogType.ForceUpdateTip);
            }
            else if (Client.ModNetWork.NetWorkReachable && Client.ModGame.UpdateTip && Client.ModGame.TipTimeReach())
            {            
                isStopUpdate = true;
                MainUIController.Instance.Show(DialogType.UpdateTip);           
            }
            else if (global::Update.MGUpdate.Instance.isUpdateQipu)
            {
                isStopUpdate = true;
                global::Update.ResPathManager.SetUpgradeResDic();
                global::Update.MGUpdate.Instance.isUpdateQipu = false;
                Client.ModEndGame.ReloadEndGameData();
                MainUIController.Instance.Show(DialogType.QiPuUpdate);
                CommonUtil.SetBool("qipuUpdateTip", false);
            }
        }
        IEnumerator CheckUpdate()
        {

            yield return new WaitForSeconds(0.1f);
            MainUIController.Instance.Show(DialogType.UpdateTip);
        }

        void OnDisable()
        {
            isStopUpdate = true;
        }

        /// <summary>
        /// Fades the main group in from 0 and the single group out over actionTime (0.3 s). The
        /// shield is hidden once the main group is fully shown, and the slide tweeners play in
        /// reverse back to their start positions.
        /// </summary>
        public void ShowMainMenu()
        {
            mainGroup.gameObject.SetActive(true);
            mainGroup.alpha = 0;
            mainGroup.DOFade(1, actionTime).SetAutoKill(true).OnComplete(() =>
            {
                mainGroup.gameObject.SetActive(true);
                shieldLayer.SetActive(false);
            });

            singleGroup.DOFade(0, actionTime).SetAutoKill(true).OnComplete(() =>
            {
                singleGroup.gameObject.SetActive(false);
            });
            RunMainMenuAction(true);
        }
        /// <summary>
        /// Mirror of ShowMainMenu: the shield is raised when the single group finishes fading in,
        /// and the slide tweeners play forward.
        /// </summary>
        public void ShowSingleMenu()
        {
            mainGroup.DOFade(0, actionTime).SetAutoKill(true).OnComplete(() =>
            {
                mainGroup.gameObject.SetActive(false);
            });
            singleGroup.gameObject.SetActive(true);
            singleGroup.alpha = 0;
            singleGroup.DOFade(1, actionTime).SetAutoKill(true).OnComplete(() =>
            {
                singleGroup.gameObject.SetActive(true);
                shieldLayer.SetActive(true);
            });

            RunMainMenuAction();
 
        }
        public void RunMainMenuAction(bool reverse = false)
        { 
            if (!reverse)
            {
                // If any tweener is missing, all four are rebuilt. The new tweeners start playing
                // on creation toward entries 4 and 5, whichever branch builds them.
                if(tweener0==null||tweener1==null||tweener2==null||tweener3==null)
                {
                    tweener0 = rtList[0].DOAnchorPos(rtList[4].anchoredPosition, actionTime);
                    tweener1 = rtList[1].DOAnchorPos(rtList[4].anchoredPosition, actionTime);
                    tweener2 = rtList[2].DOAnchorPos(rtList[5].anchoredPosition, actionTime);
                    tweener3 = rtList[3].DOAnchorPos(rtList[5].anchoredPosition, actionTime);
                }
                else
                {

                    // Rewind(true) snaps each entry back to its start position before playing
                    // forward again, so every forward run covers the full 0.3 s path.
                    tweener0.Rewind(true);
                    tweener0.PlayForward();
                    tweener1.Rewind(true);
                    tweener1.PlayForward();
                    tweener2.Rewind(true); 
                    tweener2.PlayForward();
                    tweener3.Rewind(true);
                    tweener3.PlayForward();
                }
            }
            else
            {
                if (tweener0 == null || tweener1 == null || tweener2 == null || tweener3 == null)
                {
                    tweener0 = rtList[0].DOAnchorPos(rtList[4].anchoredPosition, actionTime).SetEase(Ease.InBack);
                    tweener1 = rtList[1].DOAnchorPos(rtList[4].anchoredPosition, actionTime).SetEase(Ease.InBack);
                    tweener2 = rtList[2].DOAnchorPos(rtList[5].anchoredPosition, actionTime).SetEase(Ease.InBack);
                    tweener3 = rtList[3].DOAnchorPos(rtList[5].anchoredPosition, actionTime).SetEase(Ease.InBack);

                }
                else
                {
                    // Backward play starts from wherever each tweener currently is, so a reverse
                    // during a forward slide turns it around without a jump.
                    tweener0.PlayBackwards();
                    tweener1.PlayBackwards();
                    tweener2.PlayBackwards();
                    tweener3.PlayBackwards();
                }
            }
        }
    }
}
