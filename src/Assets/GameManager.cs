/*
 * Tracks loss and win states: GameOver and GameWin set a flag and show their text, then Update
 * waits for any key, reloading the active scene after a loss or quitting after a win.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class GameManager : MonoBehaviour
{
    public TextMeshProUGUI gameOverText;
    public TextMeshProUGUI gameWintxt;
    private bool isGameOver = false;
    private bool isGameWin = false;

    void Start()
    {
        gameOverText.gameObject.SetActive(false);
        gameWintxt.gameObject.SetActive(false);
    }

    void Update()
    {
        if (isGameOver && Input.anyKeyDown)
        {
            RestartGame();
            // Returning means that if both flags are set, a key press restarts rather than quits.
            return;
        }
        if (isGameWin && Input.anyKeyDown)
        {
            Application.Quit();
        }
    }

    public void GameOver()
    {
        isGameOver = true;
        gameOverText.gameObject.SetActive(true);
        Debug.Log("Game Over! Press any key to restart.");
    }
    public void GameWin()
    {
        isGameWin = true;
        gameWintxt.gameObject.SetActive(true);
    }

    private void RestartGame()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
}
