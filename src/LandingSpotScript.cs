/*
 * Marks where a pass will land. `ShowPassLocation` makes the marker opaque white, moves it and
 * starts its animation. While ThrowLocationAnimation plays, alpha drops by 0.038 each frame,
 * fading out in about 27 frames. `Hide` parks the marker at x 1000.
 */
using UnityEngine;

public class LandingSpotScript
    : MonoBehaviour
{
    public void ShowPassLocation(Vector3 pos)
    {
        GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        this.transform.position = pos;
        GetComponent<Animation>().Play();
    }

    public void Hide()
    {
        GetComponent<Animation>().Stop();
        this.transform.position = new Vector3(1000.0f, 0.0f, 0.0f);
    }

    private void Update()
    {
        if (GetComponent<Animation>().IsPlaying("ThrowLocationAnimation"))
        {
            Color m_Color = GetComponent<Renderer>().material.color;
            m_Color.a -= 0.038f;
            GetComponent<Renderer>().material.color = m_Color;
        }
    }
}
