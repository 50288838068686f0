/*
 * Does the same job as gatetrig with the door2 clip. Entering plays the clip forward, and leaving
 * plays it in reverse from its end, then resets it after one clip length.
 */
using UnityEngine;
using System.Collections;

public class gatetrig1 : MonoBehaviour {
    public GameObject Door;
    Animation anim;
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            // Stops a reset still pending from the last exit, which would otherwise halt this
            // opening.
            StopAllCoroutines();
            Door.GetComponent<Animation>()["door2"].speed = 1;
            Door.GetComponent<Animation>().Play();
        }
    }
    void OnTriggerExit(Collider close)
    {
        if (close.gameObject.tag == "Player")
        {
            Debug.Log("Exit");
            anim = Door.GetComponent<Animation>();
            anim["door2"].speed = -1;
            // Starting at the clip's length with speed -1 runs the closing motion from fully open.
            anim["door2"].time = anim["door2"].length;
            anim.Play();

            StartCoroutine(waitOfAnimation());
        }
    }

    IEnumerator waitOfAnimation()
    {
        // Waits the clip length, then restores time 0 and speed 1 so the next entry opens from the
        // closed pose.
        yield return new WaitForSeconds(anim["door2"].length);
        anim["door2"].time = 0;
        anim["door2"].speed = 1;
        anim.Stop();
    }
}
