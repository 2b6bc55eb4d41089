/*
 * Slides a UI image between its laid-out position and that position plus m_v2Offset, and swaps
 * sprites only while it is off screen. SetCharacter records the wanted sprite and starts a slide
 * out when it differs from the last one. Update drives a four-state machine; once Hidden, it
 * applies the pending sprite, resizes and slides back in. ForceHide clears both sprite fields, so
 * the next SetCharacter counts as a change.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterPortait : MonoBehaviour
{
    public Vector2 m_v2Offset;
    public float m_fWidthRatio;

    private RectTransform m_RectTransform = null;
    private Image m_Image = null;
    private Sprite m_PrevSprite = null;
    private Sprite m_PendingSprite = null;

    /// <summary>
    /// Lerp progress per second; at 5 a full slide from 0 to 1 takes 0.2 seconds.
    /// </summary>
    private float m_fSpeed = 5.0f;

    enum EState
    {
        Hidden,
        Hiding,
        Showing,
        Shown
    }

    private EState m_eState = EState.Hidden;

    private Vector2 m_ShownPos;
    private Vector2 m_HiddenPos;
    private float m_fLerpTimer = 0.0f;

	// Use this for initialization
	void Start ()
    {
        m_Image = GetComponent<Image>();
        m_RectTransform = GetComponent<RectTransform>();

        m_ShownPos = m_RectTransform.anchoredPosition;
        m_HiddenPos = m_ShownPos;
        m_HiddenPos += m_v2Offset;
        m_RectTransform.anchoredPosition = m_HiddenPos;
    }

    private void CalculateSize()
    {
        // The image stays square and scales with screen width; e.g. a 1920 wide screen with ratio
        // 0.25 gives 480 by 480.
        float fSize = Screen.width * m_fWidthRatio;
        m_RectTransform.sizeDelta = new Vector2(fSize, fSize);
    }
	
	// Update is called once per frame
	void Update ()
    {
	    switch (m_eState)
        {
            case EState.Hidden:
                // A pending sprite waits here until the slide out has finished, so the swap never
                // happens in view.
                if (m_PendingSprite != null)
                {
                    m_Image.sprite = m_PendingSprite;
                    CalculateSize();
                    m_PendingSprite = null;
                    Show();
                }
                break;
            
            case EState.Hiding:
                m_fLerpTimer -= Time.deltaTime * m_fSpeed;
                if (m_fLerpTimer <= 0.0f)
                {
                    m_fLerpTimer = 0.0f;
                    m_eState = EState.Hidden;
                }
                m_RectTransform.anchoredPosition = Vector2.Lerp(m_HiddenPos, m_ShownPos, m_fLerpTimer);
                break;

            case EState.Showing:
                m_fLerpTimer += Time.deltaTime * m_fSpeed;
                if (m_fLerpTimer >= 1.0f)
                {
                    m_fLerpTimer = 1.0f;
                    m_eState = EState.Shown;
                }
                m_RectTransform.anchoredPosition = Vector2.Lerp(m_HiddenPos, m_ShownPos, m_fLerpTimer);
                break;
        }
	}

    private void Show()
    {
        // Turning around mid-slide keeps m_fLerpTimer, so the panel reverses from where it is
        // instead of jumping.
        if (m_eState != EState.Shown)
        {
            m_eState = EState.Showing;
        }
    }

    private void Hide()
    {
        if (m_eState != EState.Hidden)
        {
            m_eState = EState.Hiding;
        }
    }

    public void SetCharacter(string szName)
    {
        if (szName == string.Empty)
        {
            ForceHide();
            return;
        }

        Sprite sprite = CharacterManager.m_Instance.GetSprite(szName);

        // With the same sprite there is no slide out; if the portrait is Shown, the pending sprite
        // waits until it next hides. An unknown name gives null, which hides the panel and leaves
        // nothing to show.
        if (sprite != m_PrevSprite)
        {
            Hide();
        }

        m_PendingSprite = sprite;
        m_PrevSprite = sprite;
    }

    public void ForceHide()
    {
        // Set without checking state: from Hidden the timer is already 0, so the next Update
        // returns to Hidden at once.
        m_eState = EState.Hiding;
        m_PendingSprite = null;
        m_PrevSprite = null;
    }
}
