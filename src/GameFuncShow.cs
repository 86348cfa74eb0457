/*
 * Provides one lazily created shared instance with two methods, which the other scene classes call
 * at the end of many of their own steps.
 */
using UnityEngine;

public class GameFuncShow {
	private static GameFuncShow _instance;
	
    public static GameFuncShow Instance {
		get {
			if (_instance == null) {
				_instance = new GameFuncShow();
			}
			return _instance;
		}
	}
    
    public void FuncShowLogic() {
    }
    
    public void GameShowUpdate() {
    }
}
