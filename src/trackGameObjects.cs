using UnityEngine;

/// <summary>
/// Sits on "Track": holds the run's state and shows or hides the driving controls and the
/// game-over panel.
/// </summary>
public class trackGameObjects : MonoBehaviour
{
    public bool starttime;
    public bool crashed;
    public GameObject[] CarryAnimals;
    public GameObject controls;
    public GameObject gameOverPanel;

    public void hideControls()
    {
        controls.SetActive(false);
    }

    public void ShowControls()
    {
        controls.SetActive(true);
    }

    /// <summary>
    /// Ends the run: the controls go and the game-over panel shows.
    /// </summary>
    public void GameOver()
    {
        hideControls();
        gameOverPanel.SetActive(true);
    }
}
