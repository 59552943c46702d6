/*
 * Moves and aims a camera rig that follows the ball carrier, or the loose ball when nobody holds
 * it, using offsets measured when the ball spot is set. SetCameraType switches between a follow
 * view and a fixed overhead coach view. It places the child camera and both player labels, then
 * calls setNewCamPos to rebuild the offsets that FixedUpdate reads on each physics step.
 * FixedUpdate picks a goal position from the play state and eases the rig toward it; in the follow
 * view it also turns the rig toward the target. shakeOnce arms a fading jitter, and while that
 * runs in the follow view no new goal is chosen.
 */
using System;
using UnityEngine;

// Camera Movement with cinematic camera following ball down field

public class CameraMovement : MonoBehaviour
{
    public GameSetup mainScript;

    public Transform target;
    public float smooth = 5.5f;
    
    /// <summary>
    /// Offset from the ball spot to the rig, set in setNewCamPos. FixedUpdate scales it by 0.8 for
    /// the resting and coach goals and by 0.3 for close-in play.
    /// </summary>
    private Vector3 relCameraPos;
    private Vector3 relPassCameraPos;
    private float relCameraPosMag;
    private Vector3 newPos;
    /// <summary>
    /// Velocity carried by SmoothDamp from one step to the next, so it must persist between calls.
    /// </summary>
    private Vector3 shakeSmoothV = Vector3.zero;
    
    private float shakeMagn;
    private float shakeDur;
    private float shakeSmooth;
    private float shakeTime;
    private bool doShake;
    private bool continuousShake;

    public CameraType cameraType;
    public UILabel cameraToggleTxt;
    
    public Transform trans;
    public Transform cameraTrans;

    public void init()
    {
        doShake = false;
    }

    /// <summary>
    /// The label names the view that the next toggle will switch to, not the current one.
    /// </summary>
    public void ToggleCameraType()
    {
        if (cameraType == CameraType.Coach)
        {
            SetCameraType(CameraType.Normal);
            cameraToggleTxt.text = "SIDELINE VIEW";
        }
        else
        {
            SetCameraType(CameraType.Coach);
            cameraToggleTxt.text = "PLAYER VIEW";
        }
    }

    public void SetCameraType(CameraType c)
    {
        cameraType = c;
        mainScript.playerTxtTrans.localEulerAngles = Vector3.zero;
        mainScript.playerTxtP2Trans.localEulerAngles = Vector3.zero;

        if (cameraType == CameraType.Normal)
        {
            cameraTrans.localRotation = Quaternion.identity;
            cameraTrans.localPosition = Vector3.zero;
            mainScript.playerTxtTrans.localPosition = new Vector3(0, 0.15f, -0.5f);
            mainScript.playerTxtP2Trans.localPosition = new Vector3(0, 0.15f, -0.5f);
        }
        else if (cameraType == CameraType.Coach)
        {
            // The home or away side picks the mirrored spot at x -8 or +8 with a yaw of 90 or -90,
            // so the camera looks across the field from opposite sides.
            if (mainScript.userIsHomeTeam)
            {
                cameraTrans.localPosition = new Vector3(-8, 0, 0);
                cameraTrans.localEulerAngles = new Vector3(48, 90, 0);
            }
            else
            {
                cameraTrans.localPosition = new Vector3(8, 0, 0);
                cameraTrans.localEulerAngles = new Vector3(48, -90, 0);
            } 
            // SmoothLookAt does not run in the coach view, so the rig's rotation is cleared here;
            // otherwise it would keep the last follow-view angle.
            trans.rotation = Quaternion.identity;
            mainScript.playerTxtTrans.localPosition = new Vector3(0, 0.5f, -1);
            mainScript.playerTxtP2Trans.localPosition = new Vector3(0, 0.5f, -1);
        }
        setNewCamPos(mainScript.ballOn);
    }

    public void setNewCamPos(float ballOnPos)
    {
        if (cameraType == CameraType.Coach)
        {
            trans.position = new Vector3(0, 6, ballOnPos + 1);
        }
        else
        {
            // Keeps the rig near the middle. For example, a ball at x 3 puts the rig at 1.7.
            float xTemp = mainScript.ballScript.trans.position.x;
            if (xTemp > 1.7f) xTemp = 1.7f;
            else if (xTemp <= -1.7f) xTemp = -1.7f;

            trans.position = new Vector3(xTemp, 7, ballOnPos - 7.5f);
        }
        Vector3 ballOnVect = new Vector3(mainScript.ballOnHash, 0, mainScript.ballOn);

        // Measured from the ball spot, not the ball's transform. For example, with ballOn 30, hash
        // 0 and the ball at x 0, the follow rig sits at (0,7,22.5), giving (0,7,-7.5).
        relCameraPos = trans.position - ballOnVect;
        relCameraPosMag = relCameraPos.magnitude;
        
        if (cameraType == CameraType.Coach)
        {
            relPassCameraPos = trans.position - ballOnVect;
        }
        else
        {            
            // In the same example, measuring from 20 units downfield gives (0,7,-27.5).
            relPassCameraPos = trans.position - (ballOnVect + (Vector3.forward * 20));
        }
    }
    
    void FixedUpdate()
    {
        target = setCamTargetTrans();
        
        if (cameraType == CameraType.Coach)
        {
            newPos = target.position + (relCameraPos * 0.8f);
        }
        else
        {
            Vector3 normalPos = target.position + (relCameraPos * 0.8f);
            Vector3 normalPass = target.position + (Vector3.up * relCameraPosMag) + (Vector3.forward * 5);
            Vector3 passCamPos = target.position + relPassCameraPos;
            Vector3 passPos = Vector3.Lerp(passCamPos, normalPass, 0.6f);
            // Continuing the example with the target at (0,0,30): normalPass is about (0,10.26,35)
            // and passCamPos is (0,7,2.5). passPos is about (0,8.96,22), and tOverTarget adds 3 up
            // and steps 7 back to (0,11.96,15).
            Vector3 tOverTarget = passPos - new Vector3(0, -3f, 7f);

            if (doShake)
            {
                float magVar = 1.5f;
                // Scales the jitter from full strength down to zero as shakeTime runs out.
                magVar = shakeTime / shakeDur;
                Vector3 rand = trans.position + (UnityEngine.Random.insideUnitSphere * shakeMagn * magVar);
                // Shifts the rig directly; the Lerp below then still pulls it toward the previous
                // goal.
                trans.position = Vector3.SmoothDamp(trans.position, rand, ref shakeSmoothV, shakeSmooth);
                shakeTime -= Time.deltaTime;
                if (shakeTime < 0)
                {
                    doShake = false;
                }
            }
            else if (mainScript.turnover || mainScript.ballState == 6)
            {
                newPos = tOverTarget;
            }
            else if (mainScript.playActive)
            {
                // A held ball without convergence uses the raised pass framing.
                if (mainScript.ballHolder != null && !mainScript.convergeOnBall)
                {
                    newPos = passPos;
                }
                else if (mainScript.ballHolder != null)  //if a player has the ball
                {
                    newPos = target.position + (relCameraPos * 0.3f) + Vector3.forward;
                }
                else
                {
                    newPos = target.position + (relCameraPos * 0.3f);
                }
            }
            else
            {
                newPos = normalPos;
            }
        }
        // Eases by a fraction of the gap on each step. With smooth 5.5 and a 0.02 step, that is
        // 11% of the remaining distance.
        trans.position = Vector3.Lerp(trans.position, newPos, smooth * Time.deltaTime);
        
        if(cameraType != CameraType.Coach)
        {
            SmoothLookAt();
        }
    }

    private Transform setCamTargetTrans()
    {
        if (mainScript.ballHolder != null)
        {
            return mainScript.ballHolderScript.trans;
        }
        return mainScript.ballScript.trans;
    }

    /// <summary>
    /// Sets only the position and leaves the stored offsets unchanged.
    /// </summary>
    public void resetCamera()
    {
        trans.position = new Vector3(mainScript.ballOnHash, 8.2f, mainScript.ballOn - 7);
    }

    /// <summary>
    /// In the coach view the rig rotation is cleared, so the angle comes from the child camera.
    /// </summary>
    public float GetXRotation ()
    {
        if (cameraType == CameraType.Coach)
            return cameraTrans.localEulerAngles.x;
        else
            return trans.eulerAngles.x;
    }

    public float GetYRotation ()
    {
        if (cameraType == CameraType.Coach)
            return cameraTrans.localEulerAngles.y;
        else
            return trans.eulerAngles.y;
    } 

    /// <summary>
    /// Calling this again restarts the timer and replaces any shake already running.
    /// </summary>
    public void shakeOnce(float magnitude, float duration, float smoothing)
    {
        shakeMagn = magnitude;
        shakeDur = duration;
        shakeTime = shakeDur;
        shakeSmooth = smoothing;
        doShake = true;
    }

    void SmoothLookAt()
    {
        Vector3 relPlayerPosition = target.position - trans.position;
        Quaternion lookAtRotation = Quaternion.LookRotation(relPlayerPosition, Vector3.up);

        trans.rotation = Quaternion.Lerp(trans.rotation, lookAtRotation, smooth * Time.deltaTime);
    }
}
