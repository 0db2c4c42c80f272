/*
 * Quits the application on a Space press once timer has passed timeToExit seconds.
 */
using UnityEngine;

public class Exit : MonoBehaviour
{
    private float timer;
    [SerializeField] private float timeToExit;

    private void Update()
    {
        timer += Time.deltaTime;
        if (Input.GetKeyDown(KeyCode.Space) & timer >= timeToExit)
        {
            Application.Quit();
        }
    }
}
