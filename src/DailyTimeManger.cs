/// <summary>
/// Lazily created singleton that tells the menu whether today's bonus can be offered.
/// </summary>
public class DailyTimeManger {
	private static DailyTimeManger _instance;

	public static DailyTimeManger Instance {
		get {
			if (_instance == null) {
				_instance = new DailyTimeManger();
			}
			return _instance;
		}
	}

	/// <summary>
	/// True while today's bonus has not been taken; the menu clears the flag on a new day.
	/// </summary>
	public bool CanShowBonus () {
		return !GameData.hasGetDailyBonus;
	}

	public int getDailyBonusDay () {
		return Platform.getDailyBonusDay();
	}
}
