using UnityEngine;

public class LoadingMenuManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // The string must match the method name, which runs after 4 seconds.
        Invoke("LoadNextScene", 4.0f);
    }

    private void LoadNextScene() {
        Initiate.Fade("Menu", Color.black, 4f);
    }
}
