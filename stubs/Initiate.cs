// A stand-in of the Initiate scene-fade asset, which is not part of this code: it loads the scene; the fade is
// drawing, which the stand-in does not show.
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Initiate
{
    public static void Fade(string scene, Color color, float speed) => SceneManager.LoadScene(scene);
}
