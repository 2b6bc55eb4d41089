using UnityEngine;

//For some reason the scroll view would
//only half resize on the x value
public class ScrollRectFix : MonoBehaviour
{
    RectTransform m_RectTransform;
    // Start is called before the first frame update
    void Start()
    {
        m_RectTransform = GetComponent<RectTransform>();
        Vector2 savedPos = m_RectTransform.anchoredPosition;
        // Only x is reset; y keeps its layout value.
        savedPos.x = 0.0f;
        m_RectTransform.anchoredPosition = savedPos;
    }
}
