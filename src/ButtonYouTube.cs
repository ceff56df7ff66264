/*
 * Notifies a controller picked by the loaded scene, then opens an external channel URL.
 */
using UnityEngine;

public class ButtonYouTube : MonoBehaviour {
	
	public void OpenUrlYouTube(){
        // Scene index 0 goes to the menu controller; any other index goes to the in-game
        // controller.
        if (Application.loadedLevel == 0)
        {
            MenuFlurryControll.Instance.Yt();
        }
        else
        {
            GameFlurryController.Instance.YTPause();
        }
        Application.OpenURL("https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID?sub_confirmation=1");
	}
}
