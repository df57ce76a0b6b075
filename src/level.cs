using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The mission screen, the level select of challenge mode. The chosen level is kept in levelno and
/// in PlayerPrefs under "Levelno", which LevelManager and tuktukManage read.
/// </summary>
public class level : MonoBehaviour
{
    public static int levelno;
    public static level levelScript;
    public UILabel coinlebel;
    public GameObject rewardPrompt;

    void Awake()
    {
        levelScript = this;
    }

    void Start()
    {
        coinlebel.text = PlayerPrefs.GetInt("COIN").ToString();
    }

    /// <summary>
    /// Called by the level buttons with their level number. A level is open while it is at most one
    /// past MISSION, the newest level cleared; a locked one does nothing.
    /// </summary>
    public void SelectLevel(int no)
    {
        if (no <= PlayerPrefs.GetInt("MISSION") + 1)
        {
            levelno = no;
            PlayerPrefs.SetInt("Levelno", no);
            SceneManager.LoadScene("gameplay");
        }
    }

    /// <summary>
    /// Called once the rewarded video of the "yes" button finished and its coins were added: the
    /// prompt closes and the coin label shows the new balance.
    /// </summary>
    public void yesrewards()
    {
        rewardPrompt.SetActive(false);
        coinlebel.text = PlayerPrefs.GetInt("COIN").ToString();
    }
}
