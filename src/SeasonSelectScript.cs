/*
 * Shows three season save slots stored in PlayerPrefs under keys prefixed "s1-", "s2-" and "s3-",
 * and lets the player open, start or erase each one. A slot counts as used exactly when its
 * "sN-TeamIndex" key exists. OnEnable uses that key to fill the slot's labels, switch on the logo
 * at that index and show the erase button. The Delete methods remove the slot's keys and reset its
 * widgets. The Select methods store the slot number in PersistentData before switching the menu
 * state. Element 0, 1 and 2 of every label, logo-row and button array belongs to slots 1, 2 and 3.
 */
using UnityEngine;

public class SeasonSelectScript : MonoBehaviour 
{
	// UILabel components
	public UILabel[]	weekTxt;
	public UILabel[]	recordTxt;
	public UILabel[]	diffTxt;
	public UILabel[]	emptySlotTxt;

	// Buttons for erasing slots
	public GameObject[]	deleteBtn;

	// Slot Logos
	public GameObject[]	slot1Logos;
	public GameObject[]	slot2Logos;
	public GameObject[]	slot3Logos;

	// Script references
	SceneFadeScript fadeScript;

	// GameObject references
	GameObject persistentSound;

	/// <summary>
	/// Runs every time the screen is enabled, so the slots show whatever was saved or erased since
	/// the last visit. Each of the three blocks repeats the same steps with its own key prefix and
	/// array index.
	/// </summary>
	void OnEnable()
	{
		/***************************************************************************************
		 Slot 1 
		***************************************************************************************/
		if(PlayerPrefs.HasKey("s1-TeamIndex"))
		{
			// Turn off empty slot text
			emptySlotTxt[0].text = string.Empty;

			// Turn on team logo
			NGUITools.SetActive(slot1Logos[PlayerPrefs.GetInt("s1-TeamIndex")], true);

			// Fill in difficulty
			diffTxt[0].text = "DIFFICULTY: " + PlayerPrefs.GetString("s1-Difficulty");

			// Fill in record and week
			recordTxt[0].text = string.Empty;
			// Both labels are blanked first because most branches below fill only one of them.
			weekTxt[0].text = string.Empty;

			// Weeks below 13 show the week and the win-loss record; for example week 7 with 4 wins
			// and 2 losses gives "WEEK 7" and "RECORD: 4-2". Weeks 13, 14 and 15 name the playoff
			// stages, and any higher week reads as a finished season. A missing week key reads as
			// 0.
			int currWeek = PlayerPrefs.GetInt("s1-Week");

			// Either losing state ends the season whatever the stored week is, so this check runs
			// before the week mapping.
			if(PlayerPrefs.GetString("s1-SeasonState") == "Lost In Playoffs" || PlayerPrefs.GetString("s1-SeasonState") == "Didn't Make Playoffs")
			{
				recordTxt[0].text = "SEASON OVER";
			}
			else
			{
				if(currWeek < 13)
				{
					weekTxt[0].text = "WEEK " + currWeek;
					recordTxt[0].text = "RECORD: " + PlayerPrefs.GetInt("s1-Wins") + "-" + PlayerPrefs.GetInt("s1-Losses");
				}
				else if(currWeek == 13)
				{
					recordTxt[0].text = "PLAYOFF ROUND 1";
				}
				else if(currWeek == 14)
				{
					recordTxt[0].text = "PLAYOFF ROUND 2";
				}
				else if(currWeek == 15)
				{
					recordTxt[0].text = "AXIS BOWL";
				}
				else
				{
					recordTxt[0].text = "SEASON OVER";
				}
			}

			// Turn on "erase" button
			NGUITools.SetActive(deleteBtn[0], true);
		}
		else
		{
			// Without a saved team the slot's labels are blanked and its erase button is hidden.
			// The empty-slot text is left as it is.
			weekTxt[0].text = string.Empty;
			recordTxt[0].text = string.Empty;
			diffTxt[0].text = string.Empty;

			// Turn off button
			NGUITools.SetActive(deleteBtn[0], false);
		}

		/***************************************************************************************
		 Slot 2 
		***************************************************************************************/
		if(PlayerPrefs.HasKey("s2-TeamIndex"))
		{
			// Turn off empty slot text
			emptySlotTxt[1].text = string.Empty;

			// Turn on team logo
			NGUITools.SetActive(slot2Logos[PlayerPrefs.GetInt("s2-TeamIndex")], true);

			// Fill in difficulty
			diffTxt[1].text = "DIFFICULTY: " + PlayerPrefs.GetString("s2-Difficulty");
			
			// Fill in record and week
			weekTxt[1].text = string.Empty;
			recordTxt[1].text = string.Empty;
			
			// Same season-state and week mapping as slot 1, read from the "s2-" keys.
			int currWeek = PlayerPrefs.GetInt("s2-Week");
			
			if(PlayerPrefs.GetString("s2-SeasonState") == "Lost In Playoffs" || PlayerPrefs.GetString("s2-SeasonState") == "Didn't Make Playoffs")
			{
				recordTxt[1].text = "SEASON OVER";
			}
			else
			{
				if(currWeek < 13)
				{
					weekTxt[1].text = "WEEK " + currWeek;
					recordTxt[1].text = "RECORD: " + PlayerPrefs.GetInt("s2-Wins") + "-" + PlayerPrefs.GetInt("s2-Losses");
				}
				else if(currWeek == 13)
				{
					recordTxt[1].text = "PLAYOFF ROUND 1";
				}
				else if(currWeek == 14)
				{
					recordTxt[1].text = "PLAYOFF ROUND 2";
				}
				else if(currWeek == 15)
				{
					recordTxt[1].text = "AXIS BOWL";
				}
				else
				{
					recordTxt[1].text = "SEASON OVER";
				}
			}

			// Turn on "erase" button
			NGUITools.SetActive(deleteBtn[1], true);
		}
		else
		{
			weekTxt[1].text = string.Empty;
			recordTxt[1].text = string.Empty;
			diffTxt[1].text = string.Empty;
			
			// Turn off button
			NGUITools.SetActive(deleteBtn[1], false);
		}

		/***************************************************************************************
		 Slot 3 
		***************************************************************************************/
		if(PlayerPrefs.HasKey("s3-TeamIndex"))
		{
			// Turn off empty slot text
			emptySlotTxt[2].text = string.Empty;
			
			// Turn on team logo
			NGUITools.SetActive(slot3Logos[PlayerPrefs.GetInt("s3-TeamIndex")], true);
			
			// Fill in difficulty
			diffTxt[2].text = "DIFFICULTY: " + PlayerPrefs.GetString("s3-Difficulty");
			
			// Fill in record and week
			weekTxt[2].text = string.Empty;
			recordTxt[2].text = string.Empty;
			
			// Same season-state and week mapping as slot 1, read from the "s3-" keys.
			int currWeek = PlayerPrefs.GetInt("s3-Week");
			
			if(PlayerPrefs.GetString("s3-SeasonState") == "Lost In Playoffs" || PlayerPrefs.GetString("s3-SeasonState") == "Didn't Make Playoffs")
			{
				recordTxt[2].text = "SEASON OVER";
			}
			else
			{
				if(currWeek < 13)
				{
					weekTxt[2].text = "WEEK " + currWeek;
					recordTxt[2].text = "RECORD: " + PlayerPrefs.GetInt("s3-Wins") + "-" + PlayerPrefs.GetInt("s3-Losses");
				}
				else if(currWeek == 13)
				{
					recordTxt[2].text = "PLAYOFF ROUND 1";
				}
				else if(currWeek == 14)
				{
					recordTxt[2].text = "PLAYOFF ROUND 2";
				}
				else if(currWeek == 15)
				{
					recordTxt[2].text = "AXIS BOWL";
				}
				else
				{
					recordTxt[2].text = "SEASON OVER";
				}
			}
			
			// Turn on "erase" button
			NGUITools.SetActive(deleteBtn[2], true);
		}
		else
		{
			weekTxt[2].text = string.Empty;
			recordTxt[2].text = string.Empty;
			diffTxt[2].text = string.Empty;
			
			// Turn off button
			NGUITools.SetActive(deleteBtn[2], false);
		}

		// Looked up on each enable. FadeToTitleScreen destroys this object, and SelectSlot3 fades
		// it when opening a saved season.
		persistentSound = GameObject.FindGameObjectWithTag("PersistentSound");
	}

	public void FadeToTitleScreen()
	{
		// Removes the sound object found in OnEnable, then lets MenuController switch to the main
		// menu.
		Destroy(persistentSound);
		MenuController.instance.SwitchGameState(GameState.MainMenu);
	}
	
	/// <summary>
	/// The logo is switched off first because its index comes from "s1-TeamIndex", which is deleted
	/// right after, so those two steps must stay in this order. Removing TeamIndex is what makes
	/// the slot read as empty in the next OnEnable and in SelectSlot1. The erase button calling
	/// this is only shown while that key exists.
	/// </summary>
	public void DeleteSlot1()
	{
		// Turn off team logo
		NGUITools.SetActive(slot1Logos[PlayerPrefs.GetInt("s1-TeamIndex")], false);

		// Clear table
		PlayerPrefs.DeleteKey("s1-TeamIndex");
		PlayerPrefs.DeleteKey("s1-Wins");
		PlayerPrefs.DeleteKey("s1-Losses");
		PlayerPrefs.DeleteKey("s1-SeasonState");
		PlayerPrefs.DeleteKey("s1-Difficulty");
		PlayerPrefs.DeleteKey("s1-ScheduleBlock1");
		PlayerPrefs.DeleteKey("s1-ScheduleBlock2");
		PlayerPrefs.DeleteKey("s1-ScheduleBlock3");
		PlayerPrefs.DeleteKey("s1-SubmittedScore");

		// Update info
		weekTxt[0].text = string.Empty;
		recordTxt[0].text = string.Empty;
		diffTxt[0].text = string.Empty;

		// Turn off button
		NGUITools.SetActive(deleteBtn[0], false);

		// Display empty slot text
		emptySlotTxt[0].text = "EMPTY SLOT";
	}

	/// <summary>
	/// Same steps as DeleteSlot1, using the "s2-" keys and array index 1.
	/// </summary>
	public void DeleteSlot2()
	{
		// Turn off team logo
		NGUITools.SetActive(slot2Logos[PlayerPrefs.GetInt("s2-TeamIndex")], false);

		// Clear table
		PlayerPrefs.DeleteKey("s2-TeamIndex");
		PlayerPrefs.DeleteKey("s2-Wins");
		PlayerPrefs.DeleteKey("s2-Losses");
		PlayerPrefs.DeleteKey("s2-SeasonState");
		PlayerPrefs.DeleteKey("s2-Difficulty");
		PlayerPrefs.DeleteKey("s2-ScheduleBlock1");
		PlayerPrefs.DeleteKey("s2-ScheduleBlock2");
		PlayerPrefs.DeleteKey("s2-ScheduleBlock3");
		PlayerPrefs.DeleteKey("s2-SubmittedScore");

		// Update info
		weekTxt[1].text = string.Empty;
		recordTxt[1].text = string.Empty;
		diffTxt[1].text = string.Empty;
		
		// Turn off button
		NGUITools.SetActive(deleteBtn[1], false);

		// Display empty slot text
		emptySlotTxt[1].text = "EMPTY SLOT";
	}

	/// <summary>
	/// Same steps as DeleteSlot1, using the "s3-" keys and array index 2.
	/// </summary>
	public void DeleteSlot3()
	{
		// Turn off team logo
		NGUITools.SetActive(slot3Logos[PlayerPrefs.GetInt("s3-TeamIndex")], false);

		// Clear table
		PlayerPrefs.DeleteKey("s3-TeamIndex");
		PlayerPrefs.DeleteKey("s3-Wins");
		PlayerPrefs.DeleteKey("s3-Losses");
		PlayerPrefs.DeleteKey("s3-SeasonState");
		PlayerPrefs.DeleteKey("s3-Difficulty");
		PlayerPrefs.DeleteKey("s3-ScheduleBlock1");
		PlayerPrefs.DeleteKey("s3-ScheduleBlock2");
		PlayerPrefs.DeleteKey("s3-ScheduleBlock3");
		PlayerPrefs.DeleteKey("s3-SubmittedScore");

		// Update info
		weekTxt[2].text = string.Empty;
		recordTxt[2].text = string.Empty;
		diffTxt[2].text = string.Empty;
		
		// Turn off button
		NGUITools.SetActive(deleteBtn[2], false);

		// Display empty slot text
		emptySlotTxt[2].text = "EMPTY SLOT";
	}
	
	/// <summary>
	/// The slot number is stored as a string before the state switch, so it is already set when the
	/// next state is entered. A saved team opens the season home; otherwise the player picks a team
	/// first.
	/// </summary>
	public void SelectSlot1()
	{
		// Define save slot in persistent data
		PersistentData.pd.saveSlot = "1";

		if(PlayerPrefs.HasKey("s1-TeamIndex"))
		{
			// Load season home
			MenuController.instance.SwitchGameState(GameState.SeasonHome);
		}
		else
		{
			// Load team select screen
			MenuController.instance.SwitchGameState(GameState.SeasonTeamSelect);
		}
	}

	public void SelectSlot2()
	{
		// Define save slot in persistent data
		PersistentData.pd.saveSlot = "2";
		
		if(PlayerPrefs.HasKey("s2-TeamIndex"))
		{
			// Load season home
			MenuController.instance.SwitchGameState(GameState.SeasonHome);
		}
		else
		{
			// Load team select screen
			MenuController.instance.SwitchGameState(GameState.SeasonTeamSelect);
		}
	}

	public void SelectSlot3()
	{
		// Define save slot in persistent data
		PersistentData.pd.saveSlot = "3";
		
		// Unlike the other two Select methods, this one also calls FadeOut on the sound object
		// found in OnEnable before opening a saved season.
		if(PlayerPrefs.HasKey("s3-TeamIndex"))
		{
			// Fade audio out
			persistentSound.GetComponent<AudioFadeScript>().FadeOut();

			// Load season home
			MenuController.instance.SwitchGameState(GameState.SeasonHome);
		}
		else
		{
			// Load team select screen
			MenuController.instance.SwitchGameState(GameState.SeasonTeamSelect);
		}
	}
}
