/*
 * Plays a one-time intro that runs as a state machine in Update. It waits one second, fades a
 * black overlay to clear, scales the logo up from nothing, shows the credits for three seconds,
 * then slides the logo upward. After that it deactivates itself and tells EventManager to start
 * events. Every stage shares m_fLerpTimer, which is reset to zero at each transition. Awake must
 * run first, because it records the logo's start position and collapses its scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class Intro : MonoBehaviour
{
    /// <summary>
    /// Stages run in the order they are declared, and each one advances only after its own timer
    /// threshold.
    /// </summary>
    private enum EState
    {
        StartPause,
        Fade,
        ZoomIn,
        Hold,
        FlyOff
    }

    public Image    m_Logo;
    public bool     m_bDebugSkip;
    public Image    m_Fade;
    public GameObject m_Credits;

    RectTransform   m_LogoTransform;
    float           m_fLerpTimer;
    EState          m_eState;
    /// <summary>
    /// Scales the zoom and fly-off stages; at 1.0 the zoom takes one second.
    /// </summary>
    float           m_fSpeed = 1.0f;

    Vector2         m_StartPos;
    Vector2         m_EndPos;

    /// <summary>
    /// Makes sure the intro sounds and the debug skip fire only on the first Update.
    /// </summary>
    bool            m_bIntroPlayed;

    private void Awake()
    {
        m_LogoTransform = m_Logo.GetComponent<RectTransform>();

        m_StartPos = m_LogoTransform.anchoredPosition;
        m_EndPos = m_StartPos;
        // The fly-off target sits 1000 units straight above the starting spot.
        m_EndPos.y += 1000.0f;

        // The logo stays invisible until ZoomIn scales it up.
        m_LogoTransform.localScale = Vector3.zero;

        m_Credits.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (!m_bIntroPlayed)
        {
            SoundManager.PlayNoInterrupt("Intro");
            SoundManager.PlayNoInterrupt("Applause");
            if (m_bDebugSkip)
            {
                gameObject.SetActive(false);
                EventManager.m_Instance.StartEvents();
            }
            m_bIntroPlayed = true;
        }
   
        switch (m_eState)
        {
            case EState.StartPause:         
                {
                    m_fLerpTimer += Time.deltaTime;

                    if (m_fLerpTimer >= 1.0f)
                    {
                        m_fLerpTimer = 0.0f;
                        m_eState = EState.Fade;
                    }
                    break;
                }
            case EState.Fade:
                {
                    // The doubled rate makes the fade finish in half a second.
                    m_fLerpTimer += Time.deltaTime * 2.0f;

                    Color savedColor = Color.black;
                    savedColor.a = 0.0f;

                    // Color.Lerp clamps t to 1, so any overshoot leaves the overlay fully
                    // transparent rather than past it.
                    m_Fade.color = Color.Lerp(Color.black, savedColor, m_fLerpTimer);

                    if (m_fLerpTimer >= 1.0f)
                    {
                        m_fLerpTimer = 0.0f;
                        m_eState = EState.ZoomIn;
                    }
                    break;
                }
            case EState.ZoomIn:
                {
                    m_fLerpTimer += Time.deltaTime * m_fSpeed;
                    m_LogoTransform.localScale = Vector3.Lerp(Vector3.zero, Vector3.one, m_fLerpTimer);

                    if (m_fLerpTimer >= 1.0f)
                    {
                        m_fLerpTimer = 0.0f;
                        m_eState = EState.Hold;
                        m_Credits.SetActive(true);
                    }
                    break;
                }
            case EState.Hold:
                {
                    m_fLerpTimer += Time.deltaTime;

                    // Real-time seconds, not scaled by m_fSpeed, and the credits are visible for
                    // this whole stage.
                    if (m_fLerpTimer >= 3.0f)
                    {
                        m_fLerpTimer = 0.0f;
                        m_eState = EState.FlyOff;
                        m_Credits.SetActive(false);
                    }
               break;
                }
            case EState.FlyOff:
                {
                    m_fLerpTimer += Time.deltaTime * m_fSpeed;
                    // Vector2.Lerp clamps at t = 1, so with m_fSpeed at 1 the logo reaches its end
                    // point after one second and rests there for another half second before the
                    // threshold below.
                    m_LogoTransform.anchoredPosition = Vector2.Lerp(m_StartPos, m_EndPos, m_fLerpTimer);

                    if (m_fLerpTimer >= 1.5f)
                    {
                        // Deactivating stops further Update calls, so StartEvents is reached only
                        // once along this path.
                        gameObject.SetActive(false);
                        EventManager.m_Instance.StartEvents();
                    }
                    break;
                }
        }
    }
}
