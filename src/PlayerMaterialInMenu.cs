/*
 * On good devices, replaces this renderer's material with playerTex from Resources.
 */
using UnityEngine;

public class PlayerMaterialInMenu : MonoBehaviour 
{
	
	public void init()
	{
		if(GlobalData.isGoodDevice)
		{
			Material material = Resources.Load("materials/playerTex") as Material;
			renderer.material = material;
		}
		
		GameFuncShow.Instance.GameShowUpdate();

	}
}
