/*
 * Turns an activation flag into a GameManager pause when true and an unpause when false.
 */
using UnityEngine;

public class PauseGame : MonoBehaviour
{
    void OnActivate(bool isActive)
    {
        if (isActive)
        {
            GameManager.Instance.PauseGame();
        }
        else
        {
            GameManager.Instance.UnpauseGame();
        }
    }
}
