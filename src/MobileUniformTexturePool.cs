/*
 * Fills in home and away jersey number colours for each team on `Awake`. For each of the first 32
 * entries in `allTeamUniforms`, it loads a text asset from Resources under the lower-cased team
 * name and parses its colour lines. It then stores the entry in a dictionary keyed by team name,
 * ignoring case, and writes the updated entry back into the list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;

public class MobileUniformTexturePool 
    : MonoBehaviour
{
    public static MobileUniformTexturePool instance = null;

    public List<UnifromStruct> allTeamUniforms;

    public Dictionary<string, UnifromStruct> uniformMap;
    
    private void Awake()
    {
        instance = this;
        loadUnifromsIntoDictionary();
    }
    
    private void Update()
    {

    }

    private Dictionary<string, UnifromStruct> loadUnifromsIntoDictionary()
    {
        //clear the dictionary of all unifroms, use as default state
        if (uniformMap == null)
            uniformMap = new Dictionary<string, UnifromStruct>(allTeamUniforms.Count, StringComparer.InvariantCultureIgnoreCase);
        else
            uniformMap.Clear();

        //Load jersey number data for each team
        for (int i = 0; i < 32; i++)
        {
            // The list must hold at least 32 entries, or indexing throws. Each team must also have
            // its text asset, because a missing one leaves `jerseyNumberTextures` null and parsing
            // then fails.
            UnifromStruct uniformStruct = allTeamUniforms[i];
            // Jersey number filepath
            uniformStruct.jerseyNumberTextures = Resources.Load("JerseryNumber/" + allTeamUniforms[i].teamName.ToLower() + "/JerseyNumberTextures") as TextAsset;
            
            //Add jersey number colors if uniforms exist
            uniformStruct = updateCustomUniformJerseyNumberColors(uniformStruct.teamName, uniformStruct);

            // Two team names that differ only by case collide here, and `Add` throws on the
            // duplicate key.
            uniformMap.Add(uniformStruct.teamName, uniformStruct);
            // Set array value just in case something uses value
            allTeamUniforms[i] = uniformStruct;
        }

        return uniformMap;
    }

    private UnifromStruct updateCustomUniformJerseyNumberColors(string teamName, UnifromStruct teamUniforms)
    {
        // Lines from the third one on are data. Each has four '*'-separated fields: type, red,
        // green, blue from 0 to 255. For example, "HOME * 255 * 0 * 0" gives a red home number.
        string text = teamUniforms.jerseyNumberTextures.text.TrimEnd();
        string[] lines = text.Split('\n');

        // starting at 2 because 0 and 1 will be labels
        for (int u = 2; u < lines.Length; u++)
        {
            IEnumerable<string> colorValues = lines[u].Split('*').Select(data => data.Trim());

            // Lines with any other field count are skipped. The uniform then keeps whatever colour
            // it already had.
            if (colorValues.Count() == 4)
            {
                string uniformType = colorValues.ElementAt(0);

                if (uniformType.ToUpper().Equals("AWAY"))
                {
                    try
                    {
                        teamUniforms.awayJerseyNumberColor = createJerseyNumberColor(colorValues);
                    }
                    catch (Exception e)
                    {
                        // A bad number is logged and the colour is left unchanged, so loading
                        // continues with the next line.
                        Debug.Log("Failed to add number color for uniform: " + uniformType);
                    }
                }

                if (uniformType.ToUpper().Equals("HOME"))
                {
                    try
                    {
                        teamUniforms.homeJerseyNumberColor = createJerseyNumberColor(colorValues);
                    }
                    catch (Exception e)
                    {
                        Debug.Log("Failed to add number color for uniform: " + uniformType);
                    }
                }
            }
        }

        return teamUniforms;
    }

    private static Color createJerseyNumberColor(IEnumerable<string> colorValues)
    {
        return new Color(int.Parse(colorValues.ElementAt(1)) / 255f, int.Parse(colorValues.ElementAt(2)) / 255f, int.Parse(colorValues.ElementAt(3)) / 255f, 255f);
    }
}
