/*
 * Shows the final points on an end screen. It pauses for half a second, zooms the number in, and
 * waits for a left click. It then slides the text up 1100 units and reloads scene 0. The points
 * come from the static ScoreManager.m_nPoints, which keeps its value across the scene change, so
 * the text reflects the score at the moment this object wakes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ScoreDisplay : MonoBehaviour
{
    private enum EState
    {
        StartPause,
        ZoomIn,
        Hold,
        FlyOff
    }

    public Text     m_ScoreText;

    float           m_fLerpTimer;
    EState          m_eState;
    /// <summary>
    /// At 3.0 the zoom and the fly-off each take about a third of a second.
    /// </summary>
    float           m_fSpeed = 3.0f;

    Vector2         m_StartPos;
    Vector2         m_EndPos;
    bool            m_bSceneLoaded;
    private void Awake()
    {
        RectTransform rect = m_ScoreText.GetComponent<RectTransform>();
        m_StartPos = rect.anchoredPosition;
        m_EndPos = m_StartPos;
        m_EndPos.y += 1100.0f;
        rect.localScale = Vector3.zero;

        // Read once here, so later changes to the score are not shown.
        m_ScoreText.text = ScoreManager.m_nPoints.ToString();
    }

    // Update is called once per frame
    void Update()
    {
        RectTransform rect = m_ScoreText.GetComponent<RectTransform>();

        switch (m_eState)
        {
            case EState.StartPause:
                {
                    m_fLerpTimer += Time.deltaTime;

                    if (m_fLerpTimer >= 0.5f)
                    {
                        m_fLerpTimer = 0.0f;
                        m_eState = EState.ZoomIn;
                    }
                    break;
                }
            case EState.ZoomIn:
                {
                    m_fLerpTimer += Time.deltaTime * m_fSpeed;
                    rect.localScale = Vector3.Lerp(Vector3.zero, Vector3.one, m_fLerpTimer);

                    if (m_fLerpTimer >= 1.0f)
                    {
                        m_fLerpTimer = 0.0f;
                        m_eState = EState.Hold;
                    }
                    break;
                }
            case EState.Hold:
                {
                    // True only in the frame the left button goes down, so holding the button does
                    // not repeat this.
                    if (Input.GetMouseButtonDown(0))
                    {
                        m_fLerpTimer = 0.0f;
                        m_eState = EState.FlyOff;
                    }
                    break;
                }
            case EState.FlyOff:
                {
                    m_fLerpTimer += Time.deltaTime * m_fSpeed;
                    // The Lerp clamps at t = 1, so the text stays at m_EndPos while the scene
                    // loads.
                    rect.anchoredPosition = Vector2.Lerp(m_StartPos, m_EndPos, m_fLerpTimer);

                    // The object keeps updating until the new scene replaces it, and the flag
                    // keeps LoadScene from being called every frame in the meantime.
                    if (m_fLerpTimer >= 1.0f && !m_bSceneLoaded)
                    {
                        m_bSceneLoaded = true;
                        SceneManager.LoadScene(0);
                    }
                    break;
                }
        }
    }
}
