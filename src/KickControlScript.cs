/*
 * Runs a two-phase kick meter. `activate` starts the power bar at the bottom, and `Update` bounces
 * it between local y -234 and -110. Setting the kick state to 2 switches to the aim bar, which
 * swings its z rotation back and forth between -43 and +43 degrees. Callers move through the
 * phases with `setKickState` and read the result with `getKickPower` and `getKickAngle`. `Update`
 * and the setters share `kickState` and `dir`, and `dir` goes back to 1 on every state change.
 */
using UnityEngine;

public class KickControlScript
    : MonoBehaviour
{
    public GameObject kickBG;

    public GameObject powerBar;

    public GameObject aimBar;

    private int kickState;
    private int dir;

    private float aimSpeed;

    private void Start()
    {
        aimSpeed = 1.0f;
        deactivate();
    }

    private void Update()
    {
        // 1 for power meter, 2 for aim meter
        if (kickState == 1)
        {
            if (dir == 1)
            {
                // The bar moves 250 units per second, so one full sweep of the 124-unit range
                // takes about half a second.
                float yPos = (powerBar.transform.localPosition.y + (250f * Time.deltaTime));
                powerBar.transform.localPosition = new Vector3(78.0f, yPos, 0.0f);
                // Crossing the top limit turns the bar around and snaps it to exactly -110, so the
                // power can never go past 100.
                if (yPos >= -110)
                {
                    dir = 2;
                    powerBar.transform.localPosition = new Vector3(78.0f, -110f, 0.0f);
                }
            }
            else
            {
                float yPos = (powerBar.transform.localPosition.y - (250f * Time.deltaTime));
                powerBar.transform.localPosition = new Vector3(78.0f, yPos, 0.0f);
                if (yPos <= -234)
                {
                    dir = 1;
                    powerBar.transform.localPosition = new Vector3(78.0f, -234f, 0.0f);
                }
            }
        }
        else if (kickState == 2)
        {
            if (dir == 1)
            {
                // Unity reports eulerAngles.z in the range 0 to 360. Going below zero wraps to
                // near 360, so the left limit of -43 shows up as 317, and the 180 floor keeps
                // small positive angles from matching.
                float zPos = (aimBar.transform.eulerAngles.z - (aimSpeed * Time.deltaTime));
                aimBar.transform.eulerAngles = new Vector3(0f, 0f, zPos);
                if (zPos <= 317 && zPos > 180)
                {
                    dir = 2;
                    aimBar.transform.eulerAngles = new Vector3(0.0f, 0.0f, 317f);
                }
            }
            else
            {
                float zPos = (aimBar.transform.eulerAngles.z + (aimSpeed * Time.deltaTime));
                aimBar.transform.eulerAngles = new Vector3(0f, 0f, zPos);
                // The upper bound of 180 keeps this test from firing on wrapped readings near 360
                // while the bar is still on the left side, and still catches a fast swing.
                if (zPos >= 43f && zPos < 180)
                {
                    dir = 1;
                    aimBar.transform.eulerAngles = new Vector3(0.0f, 0.0f, 43f);
                }
            }
        }
    }

    public void setOnsideKickAngle()
    {
        aimBar.transform.eulerAngles = new Vector3(0.0f, 0.0f, -43.0f);
    }

    public void setNormalKickAngle()
    {
        aimBar.transform.eulerAngles = Vector3.zero;
    }

    public void setAimSpeed(int s)
    {
        // A higher s gives a slower, easier swing. For example, s=100 gives 40 degrees per second,
        // s=80 gives 40+20*6.5=170, and s=0 gives 690.
        float percent = 100 - s;
        percent *= 6.5f;
        aimSpeed = 40.0f + percent;
    }

    public void setKickState(int s)
    {
        kickState = s;
        dir = 1;
        if (kickState == 2)
        {
            NGUITools.SetActive(aimBar, true);
        }
    }

    public int getKickState()
    {
        return kickState;
    }

    public float getKickPower()
    {
        // Maps the top (-110) to 100 and the bottom (-234) to 0. For example, y=-172 gives value
        // 62, so (124-62)/1.24 = 50.
        float value = Mathf.Abs(powerBar.transform.localPosition.y) - 110.0f;
        return (124.0f - value) / 1.24f;
    }

    public float getKickAngle()
    {
        float value = aimBar.transform.eulerAngles.z;
        float zRot = (value * -1.0f);
        // Readings above 50 come from the wrapped left side. For example, 330 returns 30, while a
        // reading of 20 returns -20.
        if (value > 50f)
            zRot = 360 - value;
        return zRot;
    }

    public void activate()
    {
        setKickState(1);
        // Starts the power bar at the bottom so the power rises from 0.
        powerBar.transform.localPosition = new Vector3(78.0f, -234f, 0.0f);
        NGUITools.SetActive(kickBG, true);
        dir = 1;
    }

    public void deactivate()
    {
        setKickState(0);
        NGUITools.SetActive(kickBG, false);
    }
}
