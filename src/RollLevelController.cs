/*
 * Restarts the current scene one second after the tagged enemy reports that it was killed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RollLevelController : MonoBehaviour
{

    void Start()
    {
        // FindGameObjectWithTag returns a single object, so only that one enemy is watched.
        GameObject enemy = GameObject.FindGameObjectWithTag("Enemy");

        enemy.GetComponent<Enemy>().enemyKilled += LevelComplete;
    }

    private void LevelComplete(GameObject enemy)
    {
        Invoke("RestartLevel", 1.0f);
    }

    public void RestartLevel()
    {
        // Reloads by the active scene's build index, so the same scene runs again.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
}
