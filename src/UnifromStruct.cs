/*
 * One team's uniform set: the home and away textures, the jersey-number colour for each, and the
 * text asset those colours are read from (MobileUniformTexturePool).
 */
using UnityEngine;

[System.Serializable]
public struct UnifromStruct
{
	public string teamName;
	public Texture homeTexture;
	public Texture awayTexture;
	public Color homeJerseyNumberColor;
	public Color awayJerseyNumberColor;
	public TextAsset jerseyNumberTextures;
}
