// Stand-in for the Master Audio asset: the two volumes that GamePlay sets.
public class MasterAudio {
	public static float PlaylistMasterVolume;
	public static float MasterVolumeLevel;
}
