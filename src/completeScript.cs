using System.Collections;
using UnityEngine;

/// <summary>
/// Sits on LevelManager.CompleteBox and shows the stars the finished run earned.
/// </summary>
public class completeScript : MonoBehaviour
{
    public GameObject[] stars;

    /// <summary>
    /// Turns on StarValue of the three stars, one after another, half a second apart.
    /// </summary>
    public IEnumerator StarShow()
    {
        for (int i = 0; i < LevelManager._levelManagerInstance.StarValue; i++)
        {
            yield return new WaitForSeconds(0.5f);
            stars[i].SetActive(true);
        }
    }
}
