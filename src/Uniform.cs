/*
 * Loads custom uniforms from disk the first time the class is used: every folder under Uniforms/
 * is a team, and every .png, .jpg or .jpeg file in it becomes one uniform. A team's optional
 * number-colour file then sets jersey-number colours by uniform name. Each texture is read from
 * disk only when first requested.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

//##NEW UNIFORM## create a uniform texture and a text file to match it
//make sure that uniform is added to the precaching method for mobile devices

public class Uniform
{
	public const string NumberTexturesFileName = "Jersey Number Textures.txt";
	public static readonly string UniformModPath;
	public static readonly string[] ValidExtensions;
	private static Dictionary<string, List<Uniform>> teamUniformMap;
	
	private Texture _tex;
	
	static Uniform()
	{
		ValidExtensions = new string[] { ".png", ".jpg", ".jpeg" };
		UniformModPath = "Uniforms/";
		// Team names are matched without regard to case, so "Red" and "RED" reach the same team.
		teamUniformMap = loadUniformsFromFileSystem(UniformModPath);
	}

	public Uniform(string teamName, string uniformFilePath)
	{
		TeamName = teamName;
		UniformFilePath = uniformFilePath;
		UniformName = Path.GetFileNameWithoutExtension(uniformFilePath);
		
		JerseyNumberColor = new Color(255, 255, 255);
	}
	
	public static Dictionary<string, List<Uniform>> UniformMap
	{
		get { return teamUniformMap; }
	}
	
	public Color JerseyNumberColor { get; set; }

	public string TeamName { get; private set; }

	public string UniformName { get; private set; }

	public string UniformFilePath { get; private set; }

	public Texture UniformTexture
	{
		get
		{
			// Created on first access and cached, so each uniform's image file is decoded once.
			if (_tex == null)
			{
				_tex = createTexture();
			}

			return _tex;
		}
	}
	
	public static List<Uniform> GetUniformsFor (string teamName)
	{
		// An unknown team name throws KeyNotFoundException from the dictionary indexer.
		return teamUniformMap [teamName];
	}
	
	#region Static Methods

	#region Init
	static Dictionary<string, List<Uniform>> loadUniformsFromFileSystem(string path)
	{
		var teamDirectories = Directory.GetDirectories(path);
		var uniformMap = new Dictionary<string, List<Uniform>>(teamDirectories.Length, StringComparer.InvariantCultureIgnoreCase);

		foreach (string teamDir in teamDirectories)
		{
			string teamName = Path.GetFileName(teamDir);
			uniformMap.Add(teamName, createTeamUniformList(teamDir));
			updateCustomUniformJerseyNumberColors(teamDir, uniformMap[teamName]);
		}

		return uniformMap;
	}

	static List<Uniform> createTeamUniformList (string teamDir)
	{
		var uniforms = new List<Uniform>();
		var validFiles = from file in Directory.GetFiles(teamDir)
							 where ValidExtensions.Contains(Path.GetExtension(file).ToLower())
							 select file;
        
		foreach (string file in validFiles)
		{
			var uniform = new Uniform(Path.GetFileName(teamDir), file);
			uniforms.Add(uniform);
		}

		return uniforms;
	}

	static void updateCustomUniformJerseyNumberColors(string teamDir, List<Uniform> uniforms)
	{
		var uniformConfigFile = teamDir + '/' + NumberTexturesFileName;
		
		if (File.Exists(uniformConfigFile))
		{
			string data = File.ReadAllText(uniformConfigFile).TrimEnd();
			var lines = data.Split('\n');

			// The first two lines are skipped. Each later line needs four '*'-separated fields:
			// the name, then red, green and blue from 0 to 255, for example "Away * 255 * 128 *
			// 0". Lines with any other field count are ignored.
			for(int i = 2; i < lines.Length; i++)
			{
				var values = from entry in lines[i].Split('*') select entry.Trim();

				if(values.Count() == 4)
				{
					var uniName = values.ElementAt (0);

					try
					{
						// Single throws unless exactly one uniform matches the name
						// case-insensitively, and int.Parse throws on bad numbers; either way the
						// line is logged and skipped.
						var uniform = uniforms.Single(uni => uni.UniformName.ToUpper().Equals(uniName.ToUpper()));
						uniform.JerseyNumberColor = createJerseyNumberColor(values);
					}
					catch(Exception) { Debug.Log ("Failed to add number color for uniform: " + uniName); }
				}
			}
		}
	}
	
	static Color createJerseyNumberColor(IEnumerable<string> colorValues)
	{
		// Dividing by 255 gives Unity's 0–1 range, so 128 becomes about 0.502.
		return new Color(
			int.Parse(colorValues.ElementAt(1)) / 255.0f,
			int.Parse(colorValues.ElementAt(2)) / 255.0f,
			int.Parse(colorValues.ElementAt(3)) / 255.0f);
	}
	#endregion

	#endregion
	
	#region Private Methods
	
	Texture createTexture()
	{
		// LoadImage replaces the 1×1 placeholder size with the file's own size, and the result is
		// then compressed in high-quality mode.
		var texture = new Texture2D(1, 1);
		texture.LoadImage(File.ReadAllBytes(UniformFilePath));
		texture.Compress(true);
		texture.anisoLevel = 3;
		return texture;
	}
	
	#endregion
}
