public class saveDataStructure {
	// What gameDataSaveLoad writes as XML: the settings and the progress.
	public class DataGame {
		public bool FullScreen, Music, Sound;
		public float MusicVolume, SoundVolume;
		public bool[] SudahMain, Achievement;
		public int[] Score;
		public int LastLevelPlay;
		public bool GotNewAch;
	}
}
