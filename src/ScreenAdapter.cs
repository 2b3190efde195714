/*
 * Scales the attached UI element and its anchored position uniformly on Start, fitting the screen
 * against a 2280 by 1080 reference layout.
 */
using UnityEngine;


public class ScreenAdapter : MonoBehaviour
{
    void Start()
    {
        ScreenUISelfAdptation(gameObject.transform);
    }

    //按屏幕尺寸缩放UI
    public void ScreenUISelfAdptation(Transform scaleUI)
    {
        float xScale = Screen.width / 2280f;
        float yScale = Screen.height / 1080f;

        // Both axes take the smaller ratio to keep the aspect, e.g. at 1920x1080 both become about
        // 0.842.
        if (xScale < yScale)
        {
            yScale = xScale;
        }
        else
        {
            xScale = yScale;
        }

        float x = scaleUI.GetComponent<RectTransform>().anchoredPosition.x * xScale;
        float y = scaleUI.GetComponent<RectTransform>().anchoredPosition.y * yScale;
        scaleUI.localScale = new Vector3(gameObject.transform.localScale.x * xScale, gameObject.transform.localScale.y * yScale, 1);
        scaleUI.GetComponent<RectTransform>().anchoredPosition = new Vector2(x, y);
    }
}
