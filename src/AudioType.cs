/// <summary>
/// Index into AudioController.audioSources; Menu is index 0, the menu music.
/// </summary>
public enum AudioType {
	Menu,
	Coin,
	Money
}
