using UnityEngine;

/// <summary>
/// The level's manager. Completing a level unlocks the next one in level selection through the
/// PlayerPrefs keys that LevelSelection reads, neither past 10.
/// </summary>
public class GamePlay : MonoBehaviour
{
    public int enemiesCount;        // Enemies killed
    public GameObject LevelCompleteScreen;
    public GameObject LevelFailScreen;
    int level;                      // The level being played

    void Start()
    {
        level = PlayerPrefs.GetInt("level");
    }

    public void LevelComplete()
    {
        LevelCompleteScreen.SetActive(true);
        int next = Mathf.Min(level + 1, 10);
        PlayerPrefs.SetInt("level", next);
        if (PlayerPrefs.GetInt("CompletedLevel") < next)
        {
            PlayerPrefs.SetInt("CompletedLevel", next);
        }
    }

    public void LevelFail()
    {
        LevelFailScreen.SetActive(true);
    }
}
