/*
 * Start-screen button. Start shows the app version and wires the click handler, and a click sets
 * the loading text only if GameController reports the game state as loaded.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace ALRIRIO
{
    /// <summary>
    /// Makes sure the GetComponent&lt;Button&gt;() call in Start finds a Button to attach the
    /// listener to.
    /// </summary>
    [RequireComponent(typeof(Button))]

    public class LoadGame : MonoBehaviour
    {

        public TextMeshProUGUI loadingText;
        public TextMeshProUGUI waitingText;
        public TextMeshProUGUI versionText;

        // Use this for initialization
        void Start()
        {
            this.versionText.text = "Version " + Application.version;
            //Calls the TaskOnClick method when you click the Button
            Button button = GetComponent<Button>();
            button.onClick.AddListener(TaskOnClick);
        }

        void TaskOnClick()
        {
            if (GameController.instance.gameStateLoaded)
            {
                loadingText.text = "Loading...";
            }

        }


    }

}
