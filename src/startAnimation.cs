/*
 * Plays an intro by spawning copies of lineImage for 180 frames, then fades out and loads the
 * "loadinstart" scene. Each frame adds two copies at (3, 1) with increasing rotation. Once the
 * count reaches 180, the fade coroutine starts exactly once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class startAnimation : MonoBehaviour
{
    public GameObject lineImage;

    int counter = 0;

    public Image white;

    public Animator anim;

    AsyncOperation async;

    void Start()
    {
        
    }

    void Update()
    {
        if(counter < 180)
        {
            counter++;

            GameObject newLine = Instantiate(lineImage);
            newLine.transform.position = new Vector3(3, 1, newLine.transform.position.z);
            // Frame k gives angles of 2k and 2k+1 degrees. Counter 1 gives 2 and 3, and counter
            // 180 gives 360 and 361, which fills a full circle.
            newLine.transform.rotation = Quaternion.Euler(0, 0, counter * 2);

            GameObject newLine2 = Instantiate(lineImage);
            newLine2.transform.position = new Vector3(3, 1, newLine.transform.position.z);
            newLine2.transform.rotation = Quaternion.Euler(0, 0, (counter * 2) + 1);
        }
        else
        {
            if(counter == 180)
            {
                counter ++;
                StartCoroutine(Fading());
            }
            
            
        }
    }
    IEnumerator Fading()
    {
        anim.SetBool("fade", true);

        // Waits until the white image's alpha is exactly 1 before loading.
        yield return new WaitUntil(() => white.color.a == 1);

        async = SceneManager.LoadSceneAsync("loadinstart");
    }
}
