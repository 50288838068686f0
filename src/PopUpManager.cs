/*
 * Holds the popup panel and its texts; DisplayPopUp only shows the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopUpManager : MonoBehaviour
{
    public GameObject popUpPanel;
    public Text popUpHeadingText, popUpMessageText;

    public void DisplayPopUp()
    {
        popUpPanel.SetActive(true);
    }
}
