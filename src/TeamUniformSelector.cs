/*
 * Caches the team names from the shared uniform texture pool and returns a team's uniform struct
 * by its position in that list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

public class TeamUniformSelector : MonoBehaviour {

	public UniformManager uniformManager;

	private List<Uniform> uniforms;

	private List<string> teams;

	private TextInfo textInfo; 
	
	void Awake()
	{
	}
	
	void Start()
	{
		// Must run before GetUniformsForTeam, which indexes this list.
		teams = MobileUniformTexturePool.instance.uniformMap.Keys.ToList();
	}
	
	public UnifromStruct GetUniformsForTeam(int i, int uniformIndex)
	{
		string teamName = teams[i];
		return MobileUniformTexturePool.instance.uniformMap[teamName];
	}

	void handleTeamSelect()
	{
	}

	void handleUniformSelect()
	{
	}
}
