/*
 * Runs a timed acceleration sequence that ends in a crash and a scene change. One shared timer
 * first counts down to a gear prompt. Holding W then speeds up the road animation, and the slider,
 * engine pitch and one music layer follow progress between two entries of speeds until the next
 * entry is reached and the countdown restarts. Passing criticalSpeed takes control away, mutes the
 * music and reuses the timer for lostControlTime before a brake prompt appears. Space at that
 * prompt plays the crash and loads deathScene after deathTime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Seconds before the first gear prompt; later reloaded with timeBetweenAcceleration,
    /// lostControlTime or 99.
    /// </summary>
    private float timer = 14;
    [SerializeField] private Animator roadAnim;
    [SerializeField] private Animator camAnim;
    [SerializeField] private Slider slider;
    [SerializeField] private float acceleration;
    [SerializeField] private float[] speeds;
    private bool canAccelerate;
    private bool isDriveable = true;
    [SerializeField] private GameObject accelerateUI;
    [SerializeField] private float timeBetweenAcceleration;
    private int currentSpeed;
    [SerializeField] private AudioSource engineSound;
    [SerializeField] private AudioSource gearShiftingSound;
    [SerializeField] private Vector2 engineTone;
    [SerializeField] private AudioSource[] musicPart;
    [SerializeField] private float criticalSpeed;
    [SerializeField] private GameObject lostControl;
    [SerializeField] private GameObject slamBrakes;
    [SerializeField] private AudioSource criticalPoint;
    [SerializeField] private AudioSource crushSound;
    [SerializeField] private float lostControlTime;
    [SerializeField] private Animator crush;
    [SerializeField] private float deathTime;
    [SerializeField] private int deathScene;
    private void Start()
    {
        engineSound.pitch = engineTone.x;
    }

    void Update()
    {
        // Decrements only while non-negative, so the timer settles slightly below zero and the
        // zero checks below stay true.
        if (timer >= 0)
        {
            timer -= Time.deltaTime;
        }

        // canAccelerate makes this fire once per expiry, so currentSpeed advances one gear; speeds
        // needs entries at currentSpeed and currentSpeed - 1.
        if (timer <= 0f & !canAccelerate & isDriveable)
        {
            currentSpeed +=1;
            slider.value = (roadAnim.speed - speeds[currentSpeed - 1]) / (speeds[currentSpeed] - speeds[currentSpeed - 1]);
            accelerateUI.SetActive(true);
            canAccelerate = true;
        }
        if (timer <= 0f & !isDriveable)
        {
            lostControl.SetActive(false);
            slamBrakes.SetActive(true);
        }

        // Clearing isDriveable makes this branch run only once and disables both acceleration
        // paths.
        if (roadAnim.speed > criticalSpeed & isDriveable)
        {
            accelerateUI.SetActive(false);
            canAccelerate = false;
            lostControl.SetActive(true);
            timer = lostControlTime;
            criticalPoint.Play();
            musicPart[0].volume = 0;
            musicPart[1].volume = 0;
            musicPart[2].volume = 0;
            musicPart[3].volume = 0;
            isDriveable = false;
            engineSound.pitch = engineTone.x;
            camAnim.SetTrigger("next");
        }


        if (Input.GetKey(KeyCode.W) & canAccelerate & isDriveable)
        {
            roadAnim.speed += acceleration * Time.deltaTime;
            print(roadAnim.speed);
            slider.value = (roadAnim.speed - speeds[currentSpeed - 1]) / (speeds[currentSpeed] - speeds[currentSpeed - 1]);
            // With neighbouring speeds 10 and 20 and road speed 15, (15 - 10) / (20 - 10) gives
            // 0.5, so pitch sits halfway between engineTone.x and engineTone.y.
            engineSound.pitch = Mathf.Lerp(engineTone.x, engineTone.y, (roadAnim.speed - speeds[currentSpeed-1]) / (speeds[currentSpeed] - speeds[currentSpeed-1]));
            if(musicPart[currentSpeed]!=null)
            {
                musicPart[currentSpeed].volume = Mathf.Lerp(0, 1, (roadAnim.speed - speeds[currentSpeed - 1]) / (speeds[currentSpeed] - speeds[currentSpeed-1]));
            }
            if (roadAnim.speed > speeds[currentSpeed])
            {
                camAnim.SetTrigger("next");
                roadAnim.speed = speeds[currentSpeed];
                gearShiftingSound.Play();
               
                engineSound.pitch = engineTone.x;
                accelerateUI.SetActive(false);
                canAccelerate = false;
                timer = timeBetweenAcceleration;
            }
        }
        if (Input.GetKeyDown(KeyCode.Space)&slamBrakes.activeSelf)
        {
            // A large timer keeps the timer-at-zero branch from showing the brake prompt again
            // while Death waits.
            timer = 99;
            slamBrakes.SetActive(false);
            camAnim.SetTrigger("next");
            crush.SetTrigger("crush");
            crushSound.Play();
            musicPart[4].volume = 0;
            engineSound.volume = 0;
            StartCoroutine("Death");
        }
    }
    IEnumerator Death()
    {
        yield return new WaitForSeconds(deathTime);
        SceneManager.LoadScene(deathScene);
    }
}
