/*
 * Hosts the end-game level list screen: it shows a banner ad shortly after each enable, titles the
 * chapter button, toggles the chapter panel and forwards chapter changes to EndGameListController.
 */
using GameClient;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
public class EndGameBoard : MonoBehaviour
{
    public static EndGameBoard instance;
    public ChapterListScrollView chapterListScrollView;
    public ScrollRect sRect;
    public BtnChapter btnChapter;

    bool showChapterPanel;
    private void Awake()
    {
        instance = this;
        showChapterPanel = false;
    }

    private void OnEnable()
    {
        StartCoroutine(ShowAds());
    }

    private void OnDisable()
    {
        // Leaving the screen stops list momentum and closes the chapter panel, so it reopens
        // closed.
        StopMovement();
        HideChapter();
    }

    IEnumerator ShowAds()
    {
        yield return new WaitForSeconds(0.1f);
        Client.ModAds.ShowBanner();
    }
    // Use this for initialization
    void Start()
    {
        btnChapter.SetTitle(Client.ModEndGame.chapterList[Client.ModEndGame.SelectSection]);
    }

    public void ShowChapter()
    {
        // Each call flips the panel between open and closed.
        showChapterPanel = !showChapterPanel;
        if (showChapterPanel)
        {
            chapterListScrollView.Show();
        }
        else
        {
            chapterListScrollView.Hide();
        }
    }

    public void HideChapter()
    {
        showChapterPanel = false;
        chapterListScrollView.Hide();
    }

    public void ChangeSection(int index)
    {
        Client.ModPlugin.AnalyticsManager.Event(AnalyticsEventId.Btn_EG_Change_CP);
        // SelectSection is set before the list controller reloads, because it reads the section to
        // pick rows and title.
        Client.ModEndGame.SelectSection = index;
        EndGameListController.instance.ChangeSection();
    }

    public void StopMovement()
    {
        if (sRect == null)
        {
            // Falls back to finding the scroll rect by its tag when the reference is missing, and
            // keeps it for later calls.
            sRect = GameObject.FindWithTag("EndGameScrollRect").GetComponent<ScrollRect>();
            Debug.LogError(" sRect == nul");
        }
        sRect.StopMovement();
    }
}
}
