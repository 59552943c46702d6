/*
 * Direction helpers shared by GameSetup and the players: turning a player toward a point on the
 * field and splitting a heading (degrees about y, 0 facing +z) into its x and z parts.
 */
using UnityEngine;

public class SollaNexScript : MonoBehaviour
{
	public void FaceDirection(GameObject obj, Vector3 point)
	{
		Vector3 dir = point - obj.transform.position;
		dir.y = 0;
		if (dir.sqrMagnitude > 0.0001f)
		{
			obj.transform.eulerAngles = new Vector3(0, Mathf.Atan2(dir.x, dir.z) * Mathf.Rad2Deg, 0);
		}
	}

	public float GetXSlope(float angle)
	{
		return Mathf.Sin(angle * Mathf.Deg2Rad);
	}

	public float GetZSlope(float angle)
	{
		return Mathf.Cos(angle * Mathf.Deg2Rad);
	}
}
