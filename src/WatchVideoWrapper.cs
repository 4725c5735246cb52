using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// A simple wrapper to demonstrate how to show a rewarded video through a button.
/// </summary>
public class WatchVideoWrapper : MonoBehaviour
{
    public void WatchVideoBonusClicked()
    {
        // The handler is attached before the video is shown and detaches itself after running.
        // One left by an earlier click without a reward is detached first, so it runs once.
        ConsoliAds.onRewardedVideoAdShownEvent -= WatchVideoToPlayBonusLevel;
        ConsoliAds.onRewardedVideoAdShownEvent += WatchVideoToPlayBonusLevel;
        ConsoliPELDERIXUtills.showRewardedVideo();
    }

    public void WatchVideoToContinue()
    {
        ConsoliAds.onRewardedVideoAdShownEvent -= WatchVideoToContinueAfterLevelFail;
        ConsoliAds.onRewardedVideoAdShownEvent += WatchVideoToContinueAfterLevelFail;
        ConsoliPELDERIXUtills.showRewardedVideo();
    }

    void WatchVideoToPlayBonusLevel()
    {


        if (SceneManager.GetActiveScene().name.Equals(GameConstants.MainMenuScene))
        {
            // The int Range excludes NumberOfLevels (10), so the pick runs from LevelsUnlocked+2 to
            // 9. For example, 3 unlocked gives 5 to 9. With 8 unlocked, Range(10,10) returns 10, and
            // the check below then selects nothing.
            var rand = Random.Range(PlayerPrefs.GetInt(GameConstants.LevelsUnlocked, 1) + 2, GameConstants.NumberOfLevels);

            if (rand <= 9)
            {
                FindObjectOfType<MainMenu>().LevelSelected(rand);
            }
        }

        else if (SceneManager.GetActiveScene().name.Equals(GameConstants.GamePlayScene))
        {
            var rand = Random.Range(PlayerPrefs.GetInt(GameConstants.LevelsUnlocked, 1) + 2, GameConstants.NumberOfLevels);

            if (rand <= 9)
            {
                FindObjectOfType<Gameplay>().LevelSelected(rand);
            }
        }
        ConsoliAds.onRewardedVideoAdShownEvent -= WatchVideoToPlayBonusLevel;
    }

    void WatchVideoToContinueAfterLevelFail()
    {

        // Needs a Gameplay object in the active scene.
        FindObjectOfType<Gameplay>().ResumeGameAfterWatchVideo();

        ConsoliAds.onRewardedVideoAdShownEvent -= WatchVideoToContinueAfterLevelFail;
    }
}
