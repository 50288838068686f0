/*
 * Opens a door when the player enters the trigger and closes it on exit by playing the door clip
 * backwards. A coroutine resets the clip once the reverse play ends.
 */
using UnityEngine;
using System.Collections;

public class gatetrig : MonoBehaviour {
    public GameObject Door;
    Animation anim;
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            // Cancels a pending reset so that it cannot stop this opening animation partway.
            StopAllCoroutines();
            Door.GetComponent<Animation>()["door"].speed = 1;
            Door.GetComponent<Animation>().Play();
        }
    }
    void OnTriggerExit(Collider close)
    {
        if (close.gameObject.tag == "Player")
        {
            Debug.Log("Exit");
            anim = Door.GetComponent<Animation>();
            anim["door"].speed = -1;
            // Reverse playback starts from the clip's end, so the door moves from open back to
            // shut.
            anim["door"].time = anim["door"].length;
            anim.Play();

            StartCoroutine(waitOfAnimation());
        }
    }

    IEnumerator waitOfAnimation()
    {
        // After one clip length, rewinds the clip to 0 at normal speed, ready for the next forward
        // play.
        yield return new WaitForSeconds(anim["door"].length);
        anim["door"].time = 0;
        anim["door"].speed = 1;
        anim.Stop();
    }
}
