using UnityEngine;

/// <summary>
/// The rider's body trigger on the bike. Stars and checkpoints are collected, the finish completes
/// the level and any other contact is a crash. After a finish or a crash the run ignores further
/// contacts.
/// </summary>
public class BodyTrigger : MonoBehaviour
{
    public static int Star;
    public static bool finish;
    bool isRunOver;

    void Start()
    {
        // Cleared when a run starts, so the race timer runs again on the next level.
        finish = false;
    }

    void OnTriggerEnter(Collider other)
    {
        if (isRunOver)
            return;
        if (other.tag == "Star")
        {
            Star++;
            other.gameObject.SetActive(false);
        }
        else if (other.tag == "CheckPoint")
        {
            GamePlayDesign.isCheckPointCollected = true;
            GamePlayDesign.CheckPoints = other.transform.position.x;
        }
        else if (other.tag == "Finish")
        {
            isRunOver = true;
            finish = true;
            // "levels" is the 0-based index of the furthest open level button, so finishing the
            // 1-based CurrentLevel opens the button after it.
            if (PlayerPrefs.GetInt("levels") < MainMenu.CurrentLevel)
            {
                PlayerPrefs.SetInt("levels", MainMenu.CurrentLevel);
            }
            GamePlayDesign.Instance.LevelComplete();
        }
        else
        {
            isRunOver = true;
            GamePlayDesign.Instance.LevelFail();
        }
    }
}
