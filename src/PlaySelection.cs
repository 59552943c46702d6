/*
 * Drives the play-calling panel. It keeps one formation table taken from the Plays component,
 * shows the matching NGUI graphic, and sends the chosen row to GameSetup.setPlay along with the
 * flip, audible and side flags. init must run first, because every formation switch reads the
 * static Plays reference it stores, and every play pick reads the GameSetup reference. The public
 * entry points pick a table and an index, and then SelectOffFormation or SelectDefFormation swaps
 * graphics, play buttons and currentFormation. Indices 0–6 are normal formations, 7 is special
 * teams and 8 is kickoff or kick return. savedOffForm records the last offensive index below 7,
 * and mirroring acts on that index.
 */
using UnityEngine;

public class PlaySelection : MonoBehaviour {

    public static Plays plays;
    public static GameSetup mainScript;
    public bool hidHud = true;

    /// <summary>
    /// Index of the graphic last shown, from 0 to 8. showPlaysUI compares it with 7 so that flip
    /// buttons stay hidden for special teams and a kickoff.
    /// </summary>
    public int currentFormation;

    // Play graphics references
    public GameObject[] offPlayGraphics;
    public GameObject[] defPlayGraphics;
    public GameObject[] flippedPlayGraphics;
    public GameObject[] flipBtns;
    public GameObject offPlayHeader;
    public GameObject defPlayHeader;
    public GameObject audiblesBtn;
    public GameObject audiblesBG;
    public GameObject playsUIFrame;
    public GameObject playsBG;

    /// <summary>
    /// Last offensive index below 7. ToggleFlip, UnFlipPlays and HidePlayGraphics all act on
    /// flippedPlayGraphics at this index, so it must stay within that array.
    /// </summary>
    private int savedOffForm;

    public GameObject playBtn1;
    public GameObject playBtn2;
    public GameObject playBtn3;

    /// <summary>
    /// Sent to setPlay, so it must match which of the normal or mirrored graphics is visible.
    /// </summary>
    public bool playFlipped;
    public bool audible;

    public GameObject tee;

    public bool onOffense;
    /// <summary>
    /// Only the first index is read here: SelectPlayN sends row N-1 to setPlay. It stays null until
    /// a SetTo, Force or SelectFormation method assigns it.
    /// </summary>
    private short[][][] formation;

    /// <summary>
    /// Must be called before any other method. Both lookups target the object tagged
    /// GameController, and savedOffForm starts at 3, the single back formation.
    /// </summary>
    public void init()
    {
        plays = GameObject.FindGameObjectWithTag("GameController").GetComponent<Plays>();
        mainScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameSetup>();
        playFlipped = false;
        savedOffForm = 3;
        audible = false;
    }

    /// <summary>
    /// Index 3 with singleBackPlays matches what SelectFormation4 does, so entering offense starts
    /// on single back.
    /// </summary>
    public void SetToOffense() {
        onOffense = true;
        formation = plays.singleBackPlays;
        NGUITools.SetActive(defPlayHeader, false);
        NGUITools.SetActive(offPlayHeader, true);
        ShowFlipBtns();
        SelectOffFormation(3);
    }

    /// <summary>
    /// SelectDefFormation never touches the flip buttons, so hiding them here keeps mirroring
    /// unavailable on defense.
    /// </summary>
    public void SetToDefense() {
        onOffense = false;
        formation = plays.fourThreePlays;
        NGUITools.SetActive(defPlayHeader, true);
        NGUITools.SetActive(offPlayHeader, false);
        HideFlipBtns();
        SelectDefFormation(3);
    }

    // Hide Audibles
	public void HideAudibles () {
        NGUITools.SetActive(playsBG, false);
        NGUITools.SetActive(audiblesBG, false);
        NGUITools.SetActive(audiblesBtn, true);
        audible = false;
        if (offPlayHeader.activeInHierarchy && currentFormation < 7)
            ShowFlipBtns();
    }
	
    public void ShowFlipBtns()
    {
        // The count is fixed at six, so flipBtns needs at least six entries.
        for (int i = 0; i < 6; i++)
        {
            NGUITools.SetActive(flipBtns[i], true);
        }
    }

    public void HideFlipBtns()
    {
        for (int i = 0; i < 6; i++)
        {
            NGUITools.SetActive(flipBtns[i], false);
        }
    }

    /// <summary>
    /// Swaps the normal and mirrored graphics at savedOffForm. The flag and the visible graphic
    /// flip together, so setPlay always receives what the player sees.
    /// </summary>
    public void ToggleFlip()
    {
        if (playFlipped)
        {
            playFlipped = false;
            NGUITools.SetActive(offPlayGraphics[savedOffForm], true);
            NGUITools.SetActive(flippedPlayGraphics[savedOffForm], false);
        }
        else
        {
            playFlipped = true;
            NGUITools.SetActive(offPlayGraphics[savedOffForm], false);
            NGUITools.SetActive(flippedPlayGraphics[savedOffForm], true);
        }
    }

    /// <summary>
    /// Does nothing when not flipped. It runs before forced formations so that no mirrored graphic
    /// stays visible under them.
    /// </summary>
    private void UnFlipPlays()
    {
        if (playFlipped)
        {
            NGUITools.SetActive(flippedPlayGraphics[savedOffForm], false);
            NGUITools.SetActive(offPlayGraphics[savedOffForm], true);
            playFlipped = false;
        }
    }

    /// <summary>
    /// Only 7 and 8 load a table here. Any other index keeps whatever table is already in
    /// formation. Example: 8 loads kickoffPlays, SelectOffFormation(8) hides the play buttons, and
    /// since 8 &gt; 6 the flip buttons stay hidden.
    /// </summary>
    public void ForceOffFormation(int i)
    {
        UnFlipPlays();
        if (i == 7) {
            formation = plays.specialOffPlays;
		}
		else if(i == 8)
		{
			formation = plays.kickoffPlays;
			i = 8;
		}
        SelectOffFormation(i);
        if (i > 6)
        {
            HideFlipBtns();
        }
        else
        {
            ShowFlipBtns();
        }
    }

    /// <summary>
    /// Index 7 loads specialDefPlays, and other indices keep the current table. Flip buttons are
    /// always hidden, since mirroring only applies to offense.
    /// </summary>
    public void ForceDefFormation(int i)
    {
		UnFlipPlays();
        if (i == 7)
        {
            formation = plays.specialDefPlays;
        }
        SelectDefFormation(i);
        HideFlipBtns();
    }

    /// <summary>
    /// The headers are set first because showPlaysUI later reads which header is active to decide
    /// which side's graphics to clear.
    /// </summary>
    public void ForceKickoffPlays() {
        NGUITools.SetActive(defPlayHeader, false);
        NGUITools.SetActive(offPlayHeader, true);
        UnFlipPlays();
        HideFlipBtns();
        ForceOffFormation(8);
    }

	/// <summary>
	/// Kick return uses defensive index 8. While defPlayGraphics[8] is active, SelectFormation9–16
	/// do nothing until a SetTo or Force call replaces it.
	/// </summary>
	public void ForceKickReturnPlays()
	{
        NGUITools.SetActive(defPlayHeader, true);
        NGUITools.SetActive(offPlayHeader, false);
        HideFlipBtns();
        UnFlipPlays();
		formation = plays.kickReturnPlays;
		SelectDefFormation (8);
	}

	// Hide all play graphics
	private void HidePlayGraphics(){

        if (playFlipped)
        {
            NGUITools.SetActive(flippedPlayGraphics[savedOffForm], false);
        }

        for (int i = 0; i < 9; i++)
        {
            NGUITools.SetActive(defPlayGraphics[i], false);
            NGUITools.SetActive(offPlayGraphics[i], false);
        }
	}

    /// <summary>
    /// Unlike HidePlayGraphics, this walks the whole array and calls GameObject.SetActive directly.
    /// </summary>
    private void HideDefensivePlays()
    {
        for (int i = 0; i < defPlayGraphics.Length; i++)
        {
            defPlayGraphics[i].SetActive(false);
        }
    }

    private void HideOffensivePlays()
    {
        for (int i = 0; i < offPlayGraphics.Length; i++)
        {
            offPlayGraphics[i].SetActive(false);
        }
    }

	/// <summary>
	/// Only indices below 7 update savedOffForm. Choosing 7 or 8 therefore leaves the flip target
	/// on the last normal formation. The mirrored graphic is hidden before playFlipped is cleared,
	/// because clearing it first would leave that graphic visible.
	/// </summary>
	private void SelectOffFormation(int i) {
		HidePlayGraphics ();

        if (playFlipped)
        {
            NGUITools.SetActive(flippedPlayGraphics[savedOffForm], false);
        }

        playFlipped = false;

        if (i < 7)
        {
            savedOffForm = i;
            NGUITools.SetActive(playBtn1, true);
            NGUITools.SetActive(playBtn2, true);
            NGUITools.SetActive(playBtn3, true);
            ShowFlipBtns();
        }
        else
        {
            NGUITools.SetActive(playBtn1, false);
            NGUITools.SetActive(playBtn2, false);
            NGUITools.SetActive(playBtn3, false);
            HideFlipBtns();
        }
        NGUITools.SetActive(offPlayGraphics[i], true);

        currentFormation = i;
	}

    /// <summary>
    /// This changes neither savedOffForm nor the flip state, so offensive mirroring is untouched
    /// while on defense.
    /// </summary>
    private void SelectDefFormation(int i)
    {
        HidePlayGraphics();

        if (i < 7)
        {
            NGUITools.SetActive(playBtn1, true);
            NGUITools.SetActive(playBtn2, true);
            NGUITools.SetActive(playBtn3, true);
        } else
        {
            NGUITools.SetActive(playBtn1, false);
            NGUITools.SetActive(playBtn2, false);
            NGUITools.SetActive(playBtn3, false);
        }

        NGUITools.SetActive(defPlayGraphics[i], true);
        currentFormation = i;
    }

    /// <summary>
    /// Buttons 1–8 map to offensive indices 0–7. Each checks offPlayGraphics[8] first, so formation
    /// buttons are ignored while the kickoff graphic is shown.
    /// </summary>
    public void SelectFormation1()
    {
        if (!NGUITools.GetActive(offPlayGraphics[8])) {
			formation = plays.goalLinePlays;
			SelectOffFormation (0);
		}
    }

	public void SelectFormation2()
    {
        if (!NGUITools.GetActive(offPlayGraphics[8]))
        {
            formation = plays.iFormPlays;
            SelectOffFormation(1);
        }
    }

	public void SelectFormation3()
    {
        if (!NGUITools.GetActive(offPlayGraphics[8]))
        {
            formation = plays.splitBackPlays;
            SelectOffFormation(2);
        }
    }

	public void SelectFormation4()
    {
        if (!NGUITools.GetActive(offPlayGraphics[8]))
        {
            formation = plays.singleBackPlays;
            SelectOffFormation(3);
        }
    }

	public void SelectFormation5()
    {
        if (!NGUITools.GetActive(offPlayGraphics[8]))
        {
            formation = plays.shotgunPlays;
            SelectOffFormation(4);
        }
    }

	public void SelectFormation6()
    {
        if (!NGUITools.GetActive(offPlayGraphics[8]))
        {
            formation = plays.tripsPlays;
            SelectOffFormation(5);
        }
    }

	public void SelectFormation7()
    {
        if (!NGUITools.GetActive(offPlayGraphics[8]))
        {
            formation = plays.spreadPlays;
            SelectOffFormation(6);
        }
    }

	public void SelectFormation8()
    {
        if (!NGUITools.GetActive(offPlayGraphics[8]))
        {
            formation = plays.specialOffPlays;
            SelectOffFormation(7);
        }
    }

	/// <summary>
	/// Buttons 9–16 map to defensive indices 0–7, in the same way as the offensive buttons, and are
	/// ignored during a kick return.
	/// </summary>
	public void SelectFormation9()
    {
        if (!NGUITools.GetActive(defPlayGraphics[8]))
        {
            formation = plays.sixTwoPlays;
            SelectDefFormation(0);
        }
    }

	public void SelectFormation10()
    {
        if (!NGUITools.GetActive(defPlayGraphics[8]))
        {
            formation = plays.fiveThreePlays;
            SelectDefFormation(1);
        }
    }

	public void SelectFormation11()
    {
        if (!NGUITools.GetActive(defPlayGraphics[8]))
        {
            formation = plays.fourFourPlays;
            SelectDefFormation(2);
        }
    }

	public void SelectFormation12()
    {
        if (!NGUITools.GetActive(defPlayGraphics[8]))
        {
            formation = plays.fourThreePlays;
            SelectDefFormation(3);
        }
    }

	public void SelectFormation13()
    {
        if (!NGUITools.GetActive(defPlayGraphics[8]))
        {
            formation = plays.threeFourPlays;
            SelectDefFormation(4);
        }
    }

	public void SelectFormation14()
    {
        if (!NGUITools.GetActive(defPlayGraphics[8]))
        {
            formation = plays.nicklePlays;
            SelectDefFormation(5);
        }
    }

	public void SelectFormation15()
    {
        if (!NGUITools.GetActive(defPlayGraphics[8]))
        {
            formation = plays.dimePlays;
            SelectDefFormation(6);
        }
    }

	public void SelectFormation16()
    {
        if (!NGUITools.GetActive(defPlayGraphics[8]))
        {
            formation = plays.specialDefPlays;
            SelectDefFormation(7);
        }
    }

    /// <summary>
    /// The play buttons index rows 0–5 of the current table, so every table used must hold at least
    /// six rows for button 6 to work.
    /// </summary>
    public void SelectPlay1()
    {
        mainScript.setPlay(formation[0], playFlipped, audible, onOffense);
    }

    public void SelectPlay2()
    {
        mainScript.setPlay(formation[1], playFlipped, audible, onOffense);
    }

    public void SelectPlay3()
    {
        mainScript.setPlay(formation[2], playFlipped, audible, onOffense);
    }

    public void SelectPlay4()
    {
        mainScript.setPlay(formation[3], playFlipped, audible, onOffense);
    }

    public void SelectPlay5()
    {
        mainScript.setPlay(formation[4], playFlipped, audible, onOffense);
    }

    public void SelectPlay6()
    {
        mainScript.setPlay(formation[5], playFlipped, audible, onOffense);
    }

    // Hide plays UI
    public void hidePlaysUI()
    {
        if (PersistentData.pd.quickMatchType != QuickMatchType.CoachMode)
        {
        }

        NGUITools.SetActive(playsUIFrame, false);
        NGUITools.SetActive(playsBG, false);
    }

    // Hide plays section
    public void HidePlaysSection()
    {
        if (PersistentData.pd.quickMatchType != QuickMatchType.CoachMode)
        {
        }

        NGUITools.SetActive(playsBG, false);
    }

    // Show plays UI
    public void showPlaysUI()
    {
        if (PersistentData.pd.quickMatchType == QuickMatchType.CoachMode)
        {
        }

        NGUITools.SetActive(playsUIFrame, true);
        NGUITools.SetActive(playsBG, true);

        audible = false;
        UnFlipPlays();

        if (offPlayHeader.activeInHierarchy)
        {
            HideDefensivePlays();
            if (currentFormation < 7)
                ShowFlipBtns();
        }
        else if (defPlayHeader.activeInHierarchy)
        {
            HideOffensivePlays();
        }

    }
}
