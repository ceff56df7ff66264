/*
 * Shows a booster icon with a countdown in whole seconds, and destroys itself when the time set by
 * SetTime runs out.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoosterUI : MonoBehaviour
{
	public Image ownImage;
	public Sprite[] bostersSprite;
	public Text timerText;
	public float timer;


	void Start ()
	{

	}

	public void SetImage (int i)
	{
        ownImage.sprite = bostersSprite[i];
	}

	public void SetTime (float t)
	{
		timer = t;
	}

	void Update ()
	{
		timer -= Time.deltaTime;
		timerText.text = ((int)timer).ToString ();
		if (timer <= 0f)
		{
			Destroy (this.gameObject);
		}
	}
}
