using UnityEngine;

/// <summary>
/// On the object named "Panel-GameOver": the prison's pause menu sends it showGameOverScreen when
/// the player leaves past gadget 10, and it shows the panel.
/// </summary>
public class GameOverPanel : MonoBehaviour
{
	public GameObject Panel;// game-over panel, hidden at the start

	void showGameOverScreen()
	{
		Panel.SetActive(true);
	}
}
