/*
 * Declares Play and Exit handlers whose bodies do nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

internal class MainMenu : MonoBehaviour
{
    public void Play()
    {
    }

    public void Exit()
    {
    }
}
