/*
 * Popup whose confirm button destroys the whole popup object.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrivacyView : MonoBehaviour
{
    CanvasScaler canvasScaler;
    RectTransform content;
    Button confirmbtn;

    void Awake()
    {
        // The text's RectTransform is looked up only in portrait, when width is below height;
        // otherwise content stays null.
        if (Screen.width < Screen.height)
        {
            content = transform.Find("popup/scrollview/viewport/text").GetComponent<RectTransform>();
        }

        confirmbtn = transform.Find("popup/confirmbtn").GetComponent<Button>();
        confirmbtn.onClick.AddListener(()=>{Destroy(gameObject);});
    }
}
