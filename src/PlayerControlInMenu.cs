/*
 * Shows the menu rider and swaps its body texture by index, loading the texture from Resources
 * under playerTexture.
 */
using UnityEngine;

public class PlayerControlInMenu : MonoBehaviour 
{
	public static PlayerControlInMenu instance;
	
	public GameObject playerBody;
	
	string[] playerTextureName = new string[] {
		"player_01",
		"player_02",
		"player_03",
		"player_04", 
		"player_05", 
	};
	
	[HideInInspector]
	public int currentID = 0;
	
	public PlayerMaterialInMenu materialCtrl;
	
	void Awake () 
	{
		instance = this;
	}
	
	public void changeTexture(int textureID)
	{
		
		
		// The same index skips the reload. A new index loads by name from playerTextureName, so
		// valid ids are 0 to 4, and then unused assets are released.
		if(currentID != textureID)
		{
			currentID = textureID;
			
			Texture texture = Resources.Load("playerTexture/" + playerTextureName[textureID]) as Texture;
			playerBody.renderer.material.SetTexture("_MainTex", texture);
			
			System.GC.Collect();
			Resources.UnloadUnusedAssets();
	
		}
		
		GameFuncShow.Instance.GameShowUpdate();
	}

	public void show()
	{
		gameObject.SetActiveRecursively(true);
	}
	
	public void hide()
	{
		gameObject.SetActiveRecursively(false);	
	}
	
	public void init()
	{
		materialCtrl.init();
		changeTexture(GlobalData.currentColorIndex);
	}
	
	void OnDestroy()
	{
		instance = null;
	}
}
