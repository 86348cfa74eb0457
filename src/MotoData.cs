using UnityEngine;

/// <summary>
/// Reads Resources/gameData/motoData: a header line, then one row a moto as "id,defaultColorIndex".
/// </summary>
public class MotoData : MonoBehaviour {
	public static void init () {
		TextAsset motoOriginData = Resources.Load("gameData/motoData") as TextAsset;
		string[] lines = motoOriginData.text.Split('\n');
		for (int i = 0; i < GlobalData.playerMotoNum; i++) {
			GlobalData.motoDefaultColorIndex[i] = int.Parse(lines[i + 1].Split(',')[1]);
		}
		Resources.UnloadAsset(motoOriginData);
	}
}
