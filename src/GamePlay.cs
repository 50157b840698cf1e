using UnityEngine;

/// <summary>
/// The level's manager. Completing a level unlocks the next one in level selection through the
/// PlayerPrefs keys that LevelSelection reads, neither lowered nor past 10.
/// </summary>
public class GamePlay : MonoBehaviour
{
    public int enemiesCount;        // Enemies killed
    public GameObject LevelCompleteScreen;
    public GameObject LevelFailScreen;
    int level;                      // The level being played

    void Start()
    {
        level = PlayerPrefs.GetInt("SelectedLevel");
    }

    public void LevelComplete()
    {
        LevelCompleteScreen.SetActive(true);
        int next = Mathf.Min(level + 1, 10);
        if (PlayerPrefs.GetInt("level") < next)
        {
            PlayerPrefs.SetInt("level", next);
        }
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
