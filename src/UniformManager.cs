/*
 * Puts a team's home or away texture on every uniform renderer and sets the jersey number's colour
 * to match.
 */
using UnityEngine;

public class UniformManager : MonoBehaviour {

	[SerializeField]
	private Renderer[] uniformComponents;
	[SerializeField]
	private Renderer jerseyNumber;

	private UnifromStruct currentCustomUniform;

	public void ApplyUniform(UnifromStruct uni, int version)
	{
		currentCustomUniform = uni;

		foreach (Renderer r in uniformComponents)
		{
			// Version 0 selects the away set; any other value selects home.
			if (version == 0)
			{
				r.material.mainTexture = uni.awayTexture;
				jerseyNumber.material.color = uni.awayJerseyNumberColor;
			}
			else
			{
				r.material.mainTexture = uni.homeTexture;
				jerseyNumber.material.color = uni.homeJerseyNumberColor;
			}
		}
	}

	public void RemoveCurrentUniform ()
	{
	}

	public void SetNumber (Texture t)
	{
		jerseyNumber.material.mainTexture = t;
	}
}
