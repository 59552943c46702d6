/*
 * Holds the scene's sideline players in one array.
 */
using UnityEngine;

public class SidelineManager : MonoBehaviour
{
	public SidelinePlayer[] players;
}
