//Opens the chapter select menu and last chapter that was last opened
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ChapterReopener : MonoBehaviour
{
    public MenuCameraController camController;
    public MoveablePanel mainPanel;
    public MoveablePanel playPanel;
    public MyTabGroup chapterTabGroup;
    public Button challengeButton;

    void Start()
    {
        // Reopens only when this scene starts more than 20 seconds after the game began. An
        // earlier start leaves the menu as it opens.
        if (Time.time > 20f)
        {
            Reopen();
        }
    }

    public void Reopen() {

        camController.GoToPlay2();
        playPanel.AnimateIn();
        mainPanel.AnimateOut();
        StartCoroutine(DelayedChapterClick());
    }

    IEnumerator DelayedChapterClick()
    {
        //If we get awoken on mainboard start, we need to restart a coroutine so it actually clicks once the menus are instantiated.
        yield return null;

        // A selected challenge wins over the saved chapter, but only while its button is shown.
        if (LevelSelector.I.challengeIsSelected && challengeButton.gameObject.activeSelf)
        {
            challengeButton.onClick.Invoke();
            yield break;
        }

        // Chapter 0 keeps the default tab. Any other value indexes tabButtons, so it must be
        // within the list.
        if (LevelSelector.I.selectedChapter > 0)
        {
            chapterTabGroup.OnTabSelected(chapterTabGroup.tabButtons[LevelSelector.I.selectedChapter]);
        }
    }
}
