using UnityEngine;

public class SaveValue {
	static SaveValue instance;
	public static SaveValue Instance {
		get { if (instance == null) instance = new SaveValue(); return instance; }
	}

	// Runtime only, not saved.
	public GameObject TIME_NOW;
	public bool IsLoading, RESETGAME;
	public int[] IDAch = new int[26];

	SaveValue() {
		for (int k = 0; k < IDAch.Length; k++) IDAch[k] = k - 1;
	}

	// Read through _DataLevel each time, so a cleared _DataLevel is loaded again from the file.
	saveDataStructure.DataGame data { get { return gameDataSaveLoad._DataLevel; } }

	public bool IN_DEMO {
		get { return Katalog_GlobalDefines.Instance.IS_FREE_VERSION && PlayerPrefs.GetString("IsFree") != "2"; }
	}
	public bool FULLSCREEN { get { return data.FullScreen; } set { data.FullScreen = value; } }
	public bool MUSIC { get { return data.Music; } set { data.Music = value; } }
	public bool SOUND { get { return data.Sound; } set { data.Sound = value; } }
	public float MusicVolume { get { return data.MusicVolume; } set { data.MusicVolume = value; } }
	public float SoundVolume { get { return data.SoundVolume; } set { data.SoundVolume = value; } }
	public bool[] SudahMain { get { return data.SudahMain; } }
	public int[] Score { get { return data.Score; } }
	public bool[] ACHIEVEMENT { get { return data.Achievement; } }
	public int LastLevelPlay { get { return data.LastLevelPlay; } set { data.LastLevelPlay = value; } }
	public bool GotNewAch { get { return data.GotNewAch; } set { data.GotNewAch = value; saveToFile(); } }

	// The defaults, put into the fresh data before the file is read (and written when there is none).
	public void loadVariable() {
		MUSIC = true; SOUND = true;
		MusicVolume = 1; SoundVolume = 1;
		kosongkan();
	}

	// After RESETGAME the progress is a new game's again; the settings stay.
	public void newGame() {
		if (RESETGAME) {
			RESETGAME = false;
			kosongkan();
		}
	}

	void kosongkan() {
		data.SudahMain = new bool[100]; data.Score = new int[100]; data.Achievement = new bool[25];
		data.LastLevelPlay = 0; data.GotNewAch = false;
	}

	public void saveToFile() {
		newGame();
		gameDataSaveLoad.Save();
	}

	public void checkRequired(int id) {
		if (!ACHIEVEMENT[id]) {
			ACHIEVEMENT[id] = true;
			// Setting GotNewAch saves.
			GotNewAch = true;
		}
	}
}
