/*
 * Fits a panel's content to the screen. The content is laid out for referenceResolution; on a
 * screen narrower than that aspect it is scaled down so that nothing is cut off at the sides.
 */
using UnityEngine;

public class ContentScaler : MonoBehaviour
{
    [SerializeField] private Transform content;
    [SerializeField] private Vector2 referenceResolution = new Vector2(1080, 1920);

    public void Init()
    {
        if (content == null)
        {
            content = transform;
        }
        float referenceAspect = referenceResolution.x / referenceResolution.y;
        float screenAspect = (float)Screen.width / Screen.height;
        float scale = Mathf.Min(1f, screenAspect / referenceAspect);
        content.localScale = new Vector3(scale, scale, 1f);
    }
}
