// Stand-in for NGUI's widgets (the UI library the menus are built with): the members the game calls.
// Not the library's code; nothing is drawn.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
}

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UITexture : MonoBehaviour
{
	public Texture mainTexture;
	public int width;
	public int height;
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
}
