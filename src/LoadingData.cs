/*
 * Holds a Text and fill Image reference; Update is empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingData : MonoBehaviour
{
    public Text txt;
    public Image fill;

    void Update()
    {
    }
}
