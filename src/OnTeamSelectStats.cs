/*
 * Drives one of two linked team-picker scroll views. Each view centres on its `startingIndex` when
 * enabled and again on its first `Update`. When centring finishes, it records the team, shows that
 * team's logo for its side (`selectingTeam`) and tells the other view. The other view disables the
 * start button if both views hold the same team.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class OnTeamSelectStats : MonoBehaviour {

    public OnTeamSelectStats otherScrollView;
    int lastHideTeam = 0;
    int teamSelected = 0;
    UIGrid grid;
    public UICenterOnChild centerOnChild;
    public TeamSelectionScript teamSelection;
    public List<GameObject> possibleCenterObjects;
    public int selectingTeam = 1;
    public int startingIndex;
    public GameObject startButton;
    bool setStartIndex = true;

    // Use this for initialization
    void Start ()
    {
        grid = GetComponent<UIGrid>();
        // `OnEnable` runs before `Start`, so the first centring happens before this callback
        // exists. The one-time re-centre in `Update` makes sure it fires.
        centerOnChild.onCenter = OnCenterFinish;
	}

    void OnEnable()
    {
        centerOnChild.CenterOn(possibleCenterObjects[startingIndex].transform);
    }

	// Update is called once per frame
	void Update () {
        if (setStartIndex)
        {
            centerOnChild.CenterOn(possibleCenterObjects[startingIndex].transform);
            setStartIndex = false;
        }
	}

    public void OnCenterFinish(GameObject center)
    {
        // `IndexOf` gives -1 if the centred object is not in the list, and that -1 is passed on
        // unchanged.
        int index = possibleCenterObjects.IndexOf(center);
        teamSelected = index;
        teamSelection.ShowLogo(index, selectingTeam);
        otherScrollView.HideTeam(index);
    }

    public void HideTeam(int index)
    {
        // Redraws this view's own logo, then compares its team with the other view's new choice.
        teamSelection.ShowLogo(teamSelected, selectingTeam);
        if(index == teamSelected)
        {
            startButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);
            startButton.GetComponent<UIButtonMessage>().enabled = false;
            startButton.GetComponent<Collider>().enabled = false;
        }
        else
        {
            startButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
            startButton.GetComponent<UIButtonMessage>().enabled = true;
            startButton.GetComponent<Collider>().enabled = true;
        }
    }

    /// <summary>
    /// Wraps an index into the list range. With 32 items, 33 becomes 1 and -1 becomes 31. An empty
    /// list returns 0.
    /// </summary>
    public int FixIndex(int index)
    {
        if (possibleCenterObjects.Count == 0)
        {
            return 0;
        }
        while (index >= possibleCenterObjects.Count)
        {
            index -= possibleCenterObjects.Count;
        }
        while (index < 0)
        {
            index += possibleCenterObjects.Count;
        }
        return index;
    }
}
