/// <summary>
/// The main menu page that is showing; NULL until the menu first sets one.
/// </summary>
public enum GameState {
	NULL,
	HomePage,
	CareerUI,
	QuickStart,
	SelectMoto
}
