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

    /// <summary>
    /// Hides and locks the cursor, since the menu is driven only by keys.
    /// </summary>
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
        // Each Space press starts another transition coroutine, and every one of them loads the
        // scene when it finishes.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            StartCoroutine("Game");
        }
    }

    IEnumerator Game()
    {
        transition.SetTrigger("start");
        music.volume = 0;
        start.Play();
        yield return new WaitForSeconds(transitionTime);
        SceneManager.LoadScene(gameScene);
    }
}
