/*
 * The level picker. In Awake it splits LevelManager.levelDatas into pages, creates one page object
 * per page and one item per level, and restores the last viewed page from PlayerPrefsX. Each open
 * refreshes every cached item's status and shows the current page at the end of the frame. Next
 * and previous hide the current page, clamp and save the index, show the new page and update the
 * arrows. Picking an item stores the level and switches to PrePlay.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CyneVik.StonePillar;
using UnityEngine;

public class SelectLevelsWindow : WindowPopup
{
    [Header("Select levels")]
    public RectTransform pagesContainer;
    public PageItemPrefab pagePrefab;
    public LevelItemPrefab levelItemPrefab;

    public GameObject nextPageButton;
    public GameObject prevPageButton;

    public int countLevelItemsPerPage = 20;

    /// <summary>
    /// Level data grouped per page; its Length is the page count used for clamping and arrow
    /// visibility.
    /// </summary>
    private LevelData[][] pagesLevel;

    private PageItemPrefab[] pages;

    private int selectedPage;

    /// <summary>
    /// Items are added in creation order, so an item's position in this list equals its level
    /// index.
    /// </summary>
    private List<LevelItemPrefab> cachedItemPrefabs;

    void Awake()
    {
        InitSelectLevelItems();
    }


    public override void OpenWindow()
    {
        UpdateLevelInfo();

        base.OpenWindow();

        StartCoroutine(AnimDelay());
    }


    IEnumerator AnimDelay()
    {
        yield return new WaitForEndOfFrame();
        // The page is shown at the end of the frame after the window has been activated and its
        // show trigger set.
        pages[selectedPage].Show();
        CheckPrevNextButtonVisible();
    }

    // Public func callback for button

    #region Buttons
    public void Button_GoBack()
    {
        CloseWindow();
        Singleton<SoundManager>.Instance.PlayMenuClickSound();
        Singleton<GameplayManager>.Instance.ChangeState(HudMainMenuState.SelectMode);
    }


    public void Button_NextPage()
    {
        NextPageLevel();
    }


    public void Button_PrevPage()
    {
        PrevLevelPage();
    }


    public void Botton_LevelsCallback(int indexLevel)
    {
        CloseWindow();
        Singleton<SoundManager>.Instance.PlayMenuClickSound();
        LevelManager.SetSelectedLevel(indexLevel);
        Singleton<GameplayManager>.Instance.ChangeState(HudMainMenuState.PrePlay);
    }

    #endregion

    // Private func

    #region control logic
    private void UpdateLevelInfo()
    {
        for (var i = 0; i < cachedItemPrefabs.Count; i++)
        {
            var item = cachedItemPrefabs[i];
            // This relies on list order, so item i always shows the status of level i.
            item.UpdateLevelInfo(i, Singleton<LevelManager>.Instance.GetLevelStatus(i));
        }
    }


    private void InitSelectLevelItems()
    {
        // Restores the page saved by the last navigation, or 0 on first run.
        selectedPage = PlayerPrefsX.GetInt("selectedPageLevel", 0);

        cachedItemPrefabs = new List<LevelItemPrefab>();

        // clear old level item
        pagesContainer.ClearTransform();
        pagesLevel = Singleton<LevelManager>.Instance.levelDatas.ToArray().Split(countLevelItemsPerPage);
        pages = new PageItemPrefab[pagesLevel.Length];

        for (var i = 0; i < pagesLevel.Length; i++)
        {
            var newPage = CreatePage(i);

            for (var k = 0; k < pagesLevel[i].Length; k++)
            {
                var newItem = Instantiate(levelItemPrefab, newPage.levelContainer.transform, false);

                // Global index from page and slot: page 1, slot 3 with 20 per page gives 3 + 1 *
                // 20 = 23.
                var levelIndex = k + i * countLevelItemsPerPage;

                newItem.UpdateLevelInfo(levelIndex, Singleton<LevelManager>.Instance.GetLevelStatus(levelIndex));

                cachedItemPrefabs.Add(newItem);
            }
            pages[i] = newPage;
        }

        CheckPrevNextButtonVisible();
    }


    private PageItemPrefab CreatePage(int indexPage)
    {
        // create new page level
        var newPage = Instantiate(pagePrefab, pagesContainer, false);
        newPage.name = "Page " + (indexPage + 1);
        pages[indexPage] = newPage;


        return newPage;
    }


    private void NextPageLevel()
    {
        pages[selectedPage].Hide();

        // Clamping stops at the last page. With 3 pages, Next on index 2 stays on 2, so the same
        // page is hidden and shown again.
        selectedPage = Mathf.Clamp(selectedPage + 1, 0, pagesLevel.Length - 1);

        PlayerPrefsX.SetInt("selectedPageLevel", selectedPage);

        pages[selectedPage].Show();

        CheckPrevNextButtonVisible();
    }


    private void PrevLevelPage()
    {
        pages[selectedPage].Hide();

        // Previous on page 0 stays on 0 for the same reason.
        selectedPage = Mathf.Clamp(selectedPage - 1, 0, pagesLevel.Length - 1);
        PlayerPrefsX.SetInt("selectedPageLevel", selectedPage);

        pages[selectedPage].Show();

        CheckPrevNextButtonVisible();
    }


    private void CheckPrevNextButtonVisible()
    {

        prevPageButton.SetActive(selectedPage != 0);
        // With a single page both arrows are hidden.
        nextPageButton.SetActive(selectedPage != pagesLevel.Length - 1);

    }

    #endregion
}
