using System;
using System.Runtime.Serialization;
using UnityEngine;

/// <summary>
/// The game's saved state: the game type, what was bought and which championship tracks are open.
/// The one instance is read once from the file that Save writes, or made new. selectedLevelidx is
/// the scene the loading screen loads next; it belongs to the run, not the save, and starts at the
/// intro.
/// </summary>
[Serializable]
public class LevelInfo
{
	const string fileName = "LevelInfo";

	private static LevelInfo _instance;

	public static LevelInfo instance
	{
		get
		{
			if (_instance == null)
			{
				try
				{
					_instance = Serializer.Deserialize<LevelInfo>(fileName);
				}
				catch (Exception)
				{
					_instance = new LevelInfo();
				}
			}
			return _instance;
		}
	}

	public GameType type = GameType.gui;

	[NonSerialized]
	public int selectedLevelidx = (int)CWConstants.SCENE_ENUM.MOVIE_INTRO;

	// Set only when the store says the item is paid for.
	public bool singlePlayer;
	public bool multiplayer;
	public bool fullgame;

	/// <summary>
	/// One flag per track, true while the track is locked; only the first starts open.
	/// </summary>
	public bool[] championship;

	/// <summary>
	/// One flag per scene index.
	/// </summary>
	public bool[] storyboard = new bool[Enum.GetValues(typeof(CWConstants.SCENE_ENUM)).Length];

	public LevelInfo()
	{
		championship = new bool[CWConstants.levelNames.Length];
		for (int i = 1; i < championship.Length; i++)
		{
			championship[i] = true;
		}
	}

	[OnDeserialized]
	void OnLoaded(StreamingContext context)
	{
		selectedLevelidx = (int)CWConstants.SCENE_ENUM.MOVIE_INTRO;
	}

	public static void Save()
	{
		instance.Serialize(fileName);
	}

	/// <summary>
	/// After a win: opens the track after the one just raced, and saves.
	/// </summary>
	public void UnlockNextLevel()
	{
		int next = selectedLevelidx - (int)CWConstants.SCENE_ENUM.HELVETIA_DAY + 1;
		if (next > 0 && next < championship.Length)
		{
			championship[next] = false;
		}
		Save();
	}
}
