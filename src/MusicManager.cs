/*
 * Pauses and resumes this object's AudioSource, which keeps its place while paused.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{
    public void pauseMusic()
    {
        GetComponent<AudioSource>().Pause();
    }

    public void resumeMusic()
    {
        GetComponent<AudioSource>().UnPause();
    }
}
