/*
 * Runs the title screen: the cursor is hidden and locked, Escape quits, and Space plays the start
 * sound, mutes the music and fires the transition animation before loading gameScene by build
 * index after transitionTime seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
    [SerializeField] private int gameScene;
    [SerializeField] private Animator transition;
    [SerializeField] private float transitionTime;
    [SerializeField] private AudioSource music;
    [SerializeField] private AudioSource start;
    private bool starting;

    void Start()
    {
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
        // Only the first Space press starts the transition; the scene loads when it finishes.
        if (Input.GetKeyDown(KeyCode.Space) & !starting)
        {
            starting = true;
            StartCoroutine("Game");
        }
    }

    /// <summary>
    /// Started by name, so renaming this method also requires changing the string passed in Update.
    /// </summary>
    IEnumerator Game()
    {
        transition.SetTrigger("start");
        music.volume = 0;
        start.Play();
        yield return new WaitForSeconds(transitionTime);
        SceneManager.LoadScene(gameScene);
    }
}
