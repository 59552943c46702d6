/*
 * Collects player input for the game. Discrete actions come from mouse button 0 and keyboard keys,
 * and positions and passing come from touches. Analog direction comes from InControl's active
 * device. Wherever touch position matters, the second touch is used when more than one finger is
 * down. The on-screen control object is shown or hidden here, and the bumper methods forward
 * player changes to `GameSetup`.
 */
using UnityEngine;
using InControl;

public class MobileController 
    : MonoBehaviour
{
    public static MobileController instance;
    public GameSetup gameSetup;

    public GameObject InControlObject;

    private Touch[] myTouches;

    private bool changePlayer;

    private void Awake()
    {
        // Each new instance overwrites the shared reference.
        instance = this;
        changePlayer = false;
    }

    private void Update()
    {
    }

    private bool CheckChangePlayerRight()
    {
        RaycastHit hit;
        Ray touchRay = Camera.main.ScreenPointToRay(instance.MobileTouchPosition());
        // Masks out layer 0 (Default) and layer 2 (Ignore Raycast). A side tap counts only when
        // the ray hits nothing on any other layer within 1000 units.
        int layerMask = ~((1 << 0) | (1 << 2));
        Vector2 touchPos = Vector2.zero;

        if (!Physics.Raycast(touchRay, out hit, 1000.0f, layerMask))
        {
            myTouches = Input.touches;

            if (myTouches.Length == 1)
            {
                touchPos = Input.GetTouch(0).position;
            }
            else if (myTouches.Length > 1)
            {
                touchPos = Input.GetTouch(1).position;
            }

            // A touch right of the screen's midpoint means "right". The left check uses <=, so a
            // touch exactly at the middle counts as left.
            if (myTouches.Length > 0 && touchPos.x > (Screen.width / 2.0))
            {
                return true;
            }
        }

        return false;
    }

    private bool CheckChangePlayerLeft()
    {
        RaycastHit hit;
        Ray touchRay = Camera.main.ScreenPointToRay(instance.MobileTouchPosition());
        int layerMask = ~((1 << 0) | (1 << 2));
        Vector2 touchPos = Vector2.zero;

        if (!Physics.Raycast(touchRay, out hit, 1000.0f, layerMask))
        {
            myTouches = Input.touches;

            if (myTouches.Length == 1)
            {
                touchPos = Input.GetTouch(0).position;
            }
            else if (myTouches.Length > 1)
            {
                touchPos = Input.GetTouch(1).position;
            }

            if (myTouches.Length > 0 && touchPos.x <= (Screen.width / 2.0))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// These three methods read the same left-click, so one click answers whichever context asks
    /// that frame.
    /// </summary>
    public bool KickMeter()
    {
        return Input.GetMouseButtonDown(0);
    }

    public bool RecieveKick()
    {
        return Input.GetMouseButtonDown(0);
    }

    public bool FindClosestPlayerOnDefense()
    {
        return Input.GetMouseButtonDown(0);
    }

    public bool SprintButtonDown()
    {
        return Input.GetKeyDown(KeyCode.Space);
    }

    public bool SprintButtonUp()
    {
        return Input.GetKeyUp(KeyCode.Space);
    }

    public bool AButtonDown()
    {
        return false;
    }

    public Vector2 MobileTouchPosition()
    {
        myTouches = Input.touches;

        if (myTouches.Length == 1)
        {
            return Input.GetTouch(0).position;
        }
        else if (myTouches.Length > 1)
        {
            return Input.GetTouch(1).position;
        }

        // Returns (0,0) when there are no touches. The ray checks above then aim at the screen
        // corner.
        return Vector2.zero;
    }

    public bool PassDown()
    {
        myTouches = Input.touches;

        // Passing needs at least two fingers down. The first touch's phase decides press and
        // release, while `MobileTouchPosition` reads the second touch for aim.
        if (myTouches.Length > 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                return true;
            }
        }

        return false;
    }

    public bool PassUp()
    {
        myTouches = Input.touches;

        if (myTouches.Length > 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                return true;
            }
        }

        return false;
    }

    public bool ShowGameStats()
    {
        return Input.GetKeyDown(KeyCode.G);
    }

    public bool ShowPlayerStats()
    {
        return Input.GetKeyDown(KeyCode.P);
    }

    public bool CallTimeout()
    {
        return Input.GetKeyDown(KeyCode.T);
    }

    public bool ShowMainMenu()
    {
        return Input.GetKeyDown(KeyCode.M);
    }

    public void ShowOnScreenControls(bool show)
    {
        ShowOffenseControls(show);
        ShowDefenseControls(show);
    }

    public void ShowOffenseControls(bool show)
    {
        InControlObject.SetActive(show);
    }

    public void ShowDefenseControls(bool show)
    {
        // Offense and defense toggle the same object, so the last call wins. Only the defense call
        // also sets `changePlayer`.
        InControlObject.SetActive(show);
        changePlayer = show;
    }

    public void LeftBumper()
    {
        gameSetup.ChangePlayer(0);
    }

    public void RightBumper()
    {
        gameSetup.ChangePlayer(1);
    }

    public Vector2 GetAnologInput()
    {
        InputDevice activeDevice = InputManager.ActiveDevice;

        // The first time a non-touch, non-null device is active, on-screen touch controls are
        // switched off. Nothing here turns them back on.
        if (activeDevice != TouchManager.Device && activeDevice != InputDevice.Null)
            TouchManager.ControlsEnabled = false;

        return activeDevice.Direction;
    }
}
