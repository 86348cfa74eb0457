/*
 * Drives touch input for a level's gadget menu, pause panel, numeric code pad and hint arrow. It
 * receives gesture and finger callbacks and routes each one by the touched object's name or tag to
 * the gadget list (GList) or the camera (Cam). Start sets one level flag from the loaded scene
 * name and builds name-to-index tables for gadgets and switches. All handlers then share
 * Gadget_Number and several mode flags: SetPause, SetTitan, Scaling, Showing, Coding and
 * MenuDragging. A menu gadget is dragged between OnFingerDown, OnDrag and OnFingerUp. ShowHint and
 * tsShowHint use the level flags to pick a hint target and a plane for the camera to zoom to.
 */
using UnityEngine;
using System.Collections.Generic;

public class Pleyer_Menu : MonoBehaviour {
	

	public Camera_Move Cam;
	public GadgetsList GList;
	
	public Transform Menu_Plane;
	
	public GameObject PauseButton;
	public GameObject PauseObject;
	public GameObject PauseActiveButton;
	public Transform ResumeButton;
	public Transform MainMenuButton;
	public Transform RestartButton;
	public Transform SounOffButton;
	public GameObject ActiveButton;
	public GameObject HintButton;
	public Transform BackButton;
	public TextMesh SoundText;
	public GameObject HintArrow;
	public GameObject HA;
	/// <summary>
	/// Index of the gadget currently being handled; picks, drags, hints and the code pad all read
	/// and overwrite this one value.
	/// </summary>
	public int Gadget_Number = 0;
	public int SwitchNumber = 0;
	
	/// <summary>
	/// World position of a menu gadget when its drag began; a drop that does not land on its event
	/// gadget puts it back here.
	/// </summary>
	private Vector3 Menu_Gadget_Start_Position;
	private float Half_Of_Screen_Width;
	private float Half_Of_Screen_Height;
	
	public bool Coding = false;
	
	/// <summary>
	/// Index of the finger that started the current menu drag; move and release events from other
	/// fingers are ignored.
	/// </summary>
	private int dragFingerIndex;
	private int dragFinger;
	
	public bool FirstGadgetTaken = false;
	
	/// <summary>
	/// Name-to-index lookups filled in Start; each maps an object's name to its index in GList so
	/// tapped or touched objects can be resolved.
	/// </summary>
	Dictionary<string,int> GadgetList = new Dictionary<string, int>();
	Dictionary<string,int> MenuGadgetList = new Dictionary<string, int>();
	Dictionary<string,int> EventGadgetList = new Dictionary<string, int>();
	Dictionary<string,int> ShowGadgetList = new Dictionary<string, int>();
	Dictionary<string,int> SwitchesList = new Dictionary<string, int>();
	
	public bool MenuDragging = false;
	public bool SetPause = false;
	public bool SetTitan = false;
	public bool Scaling = false;
	public bool Showing = false;
	public bool GUIPressed = false;
	
	/// <summary>
	/// Scene loaded by LoadLevel once its delayed Invoke fires.
	/// </summary>
	private string LevelName;
	
	/// <summary>
	/// Number of code-pad digits entered so far; only the first four are appended.
	/// </summary>
	private int CodeCount = 0;
	/// <summary>
	/// Index into GList.TitaniumCode of the next code to match; it advances after each correct
	/// entry.
	/// </summary>
	private int CodeNumber = 0;
	
	/// <summary>
	/// Per-scene flags; Start sets at most one of them from the loaded scene name, and the hint and
	/// pickup logic branches on them.
	/// </summary>
	public bool lev11 = false;
	bool lev12 = false;
	bool lev02 = false;
	bool lev03 = false;
	bool lev05 = false;
	bool lev06 = false;
	bool lev07 = false;
	bool lev08 = false;
	bool lev09 = false;
	bool levA1 = false;
	bool LevA3 = false;
	bool levA4 = false;
	bool LevA5 = false;
	
	bool AnimPlaying = false;
	
	SochoSdk sochosdk3;
	
	
	void LoadLevel()
	{
		// Called by name through Invoke, so the scene change happens after the delay given at the
		// call site.
		Application.LoadLevel(LevelName); 
	}
	
	
	void Update () 
	{
	    
	}
	void OnDrag (DragGesture gesture) {
		
		
		if(HintArrow.activeSelf)
		{
			HintArrow.SetActive(false);
		}
		
			
			// Only the finger that picked up the menu gadget moves it, and not while paused.
			if(gesture.Phase == ContinuousGesturePhase.Updated && MenuDragging && !SetPause && gesture.Fingers[0].Index == dragFingerIndex ) {
				
				Vector3 position = GList.GetMenuGadget(Gadget_Number).localPosition;
				// Screen pixels are scaled to GUI units, then shifted so the centre is 0. Example:
				// touch x 960 on a 1280-wide screen with MyScreen.x 800 gives 960/1280*800 - 400 =
				// 200.
				position.x = (gesture.Position.x / Screen.width * GUISettings.MyScreen.x) - Half_Of_Screen_Width;
				position.y = (gesture.Position.y / Screen.height * GUISettings.MyScreen.y) - Half_Of_Screen_Height;
				GList.GetMenuGadget(Gadget_Number).localPosition = position;
				
			}
		
		
		
	}
	
	void OnFingerDown(FingerDownEvent e)
	{
		
		// A touch that hits nothing clears GUIPressed, so a later tap on the scene can scale the
		// camera again.
		if( e.Selection != null)
		{
			
			if(HintArrow.activeSelf)
			{
				HintArrow.SetActive(false);
			}
					
			// Starts a menu drag only when no drag is active and the touched name is a menu
			// gadget; this test runs before the button names below.
			if(e.Selection.name != "Menu_Plane" && !MenuDragging && MenuGadgetList.ContainsKey(e.Selection.name))
			{
				MenuDragging = true;
				Gadget_Number = MenuGadgetList[e.Selection.name];
				GList.ScalePlaneOnOff(Gadget_Number);
				dragFingerIndex = e.Finger.Index;
				// World position is saved here, while OnDrag moves the gadget by localPosition.
				Menu_Gadget_Start_Position = GList.GetMenuGadget(Gadget_Number).position;
			}
			else if(e.Selection.name == "PauseButton")
			{
				// GUIPressed marks the touch as a GUI press so OnTapMain skips its scaling and
				// pickup logic for it.
				GUIPressed = true;
				Vector3 pos3 = PauseButton.transform.position;
				// The shared highlight is placed 0.5 lower on z than the pressed button;
				// OnFingerUp hides it.
				pos3.z = (pos3.z - 0.5f);
				PauseActiveButton.transform.position = pos3;
				PauseActiveButton.SetActive(true);
			}
			else if (e.Selection.name == "BackButton")
			{
				GUIPressed = true;
				Vector3 pos3 = BackButton.transform.position;
				pos3.z = (pos3.z - 0.5f);
				PauseActiveButton.transform.position = pos3;
				PauseActiveButton.SetActive(true);
			}
			else if (e.Selection.name == "HintButton")
			{
				GUIPressed = true;
				Vector3 pos3 = HintButton.transform.position;
				pos3.z = (pos3.z - 0.5f);
				PauseActiveButton.transform.position = pos3;
				PauseActiveButton.SetActive(true);
			}
			else if(e.Selection.tag == "PauseButtons")
			{
				Vector3 pos3 = e.Selection.transform.position;
				pos3.z = (pos3.z - 0.5f);
				ActiveButton.transform.position = pos3;
				ActiveButton.gameObject.SetActive(true);
			}
			else if(e.Selection.tag == "Numbers")
			{
				Vector3 pos3 = e.Selection.transform.position;
				pos3.z = (pos3.z - 0.5f);
				GList.TitaniumActive.transform.position = pos3;
				GList.TitaniumActive.SetActive(true);
			}

		}
		else
		{
			GUIPressed = false;
		}
		
	}
	
	void OnFingerUp(FingerUpEvent e)
	{
		
		// Hides the button highlights on any finger release; the two highlights are handled as
		// alternatives in this chain.
		if(PauseActiveButton.activeSelf)
		{
			PauseActiveButton.SetActive(false);
		}
		else if(ActiveButton.activeSelf)
		{
			ActiveButton.SetActive(false);
		}
		
		if( GList.HasTitaniumActive && GList.TitaniumActive.activeSelf)
		{
			GList.TitaniumActive.SetActive(false);
		}
		

			// Ends a menu drag only for the finger that began it, and only when not paused.
			if( dragFingerIndex == e.Finger.Index && MenuDragging && !SetPause && MenuDragging && e.Finger.Index == dragFingerIndex)
			{
			MenuDragging = false;
				
				RaycastHit hit;
				// Casts a ray of at most 1000 units from the release point to find which object
				// the gadget was dropped on.
				if (Physics.Raycast(
					Camera.main.ScreenPointToRay(new Vector3(e.Position.x, e.Position.y, 0)), out hit, 1000)) 
				{

					
					// A drop on this gadget's own event target uses it up. On the scene flagged
					// lev11, gadget 1 is accepted only while switch 6 is on; otherwise it snaps
					// back.
					if (hit.transform == GList.GetEventGadget(Gadget_Number)) 
					{
						if(!lev11)
						{
							GList.MenuGadgetDisappear(Gadget_Number);
							GList.ScalePlaneOnOff(Gadget_Number);
						}
						else
						{
							if(Gadget_Number != 1)
							{
								GList.MenuGadgetDisappear(Gadget_Number);
								GList.ScalePlaneOnOff(Gadget_Number);
							}
							else if(GList.Switches[6].SwitchOnOF)
							{
								GList.MenuGadgetDisappear(Gadget_Number);
								GList.ScalePlaneOnOff(Gadget_Number);
							}
							else
							{
								GList.GetMenuGadget(Gadget_Number).position = Menu_Gadget_Start_Position;
							}

						}
						
					}
					else if (hit.transform == GList.GetAlternativeEventGadget(Gadget_Number)) {
						GList.AlternativeEventRun(Gadget_Number);
						LevelName = "Level_A3";
						Invoke("LoadLevel", 1f);
					}
					else
					{
						GList.GetMenuGadget(Gadget_Number).position = Menu_Gadget_Start_Position;
					}
					
					
					// The scale plane toggled when the drag began is toggled again here on every
					// path where the ray hit something.
					GList.ScalePlaneOnOff(Gadget_Number);
				} 
				else 
				{
					GList.GetMenuGadget(Gadget_Number).position = Menu_Gadget_Start_Position;
					GList.ScalePlaneOnOff(Gadget_Number);
				}
		}
		
	}
	
	void OnTap(TapGesture gesture)
	{

		
		// Taps that hit no object are ignored.
		if(gesture.Selection == null)
		{

			return;
		}
		if(HintArrow.activeSelf)
		{
			HintArrow.SetActive(false);
		}
	

		// Code-pad mode: digit keys, clear, close and level-select entries are handled here before
		// the pause checks below.
		if(SetTitan)
		{
			if(gesture.Selection.name == "PauseButton")
			{
				Pause();
			}

			if(gesture.Selection.tag == "Numbers")
			{
				
				switch(gesture.Selection.name)
				{
				case "C":
					GList.Titaniumtext.text = string.Empty;
					CodeCount = 0;
					break;
				case "Off":
					TitaniumOff();
					break;
				default:
					// Any other key name is taken as a digit. CodeCount counts presses, so the
					// fifth and later presses are not appended until "C" resets it.
					GUIPressed = true;
					CodeCount++;
					if(CodeCount < 5)
					{
						GList.Titaniumtext.text += gesture.Selection.name;
						// Matching is exact on the whole text, so a code is accepted as soon as
						// its last digit is typed. The pad is then closed after 0.5 s and the
						// current gadget removed.
						if(GList.Titaniumtext.text == GList.TitaniumCode[CodeNumber])
						{
							GList.Titaniumtext.text = "Right !";
							Invoke("TitaniumOff", 0.5f);
							CodeNumber++;
							GList.GadgetDisappear(Gadget_Number);
							GList.MenuGadgetDisappear(Gadget_Number);
							
						}
					}
					break;
					
				}
			}
			
			
			
			switch(gesture.Selection.name)
			{
			case "Level1":
				LevelName = "Level_A1";
				PauseButton.SetActive(false);
				GList.TitaniumLoad.SetActive(true);
				GList.TitaniumMenu.SetActive(false);
				Invoke("LoadLevel", 1f);
				break;
			case "Level2":
				LevelName = "Level_A2";
				PauseButton.SetActive(false);
				GList.TitaniumLoad.SetActive(true);
				GList.TitaniumMenu.SetActive(false);
				Invoke("LoadLevel", 1f);
				break;
			case "Level3":
				LevelName = "Level_A3";
				PauseButton.SetActive(false);
				GList.TitaniumLoad.SetActive(true);
				GList.TitaniumMenu.SetActive(false);
				Invoke("LoadLevel", 1f);
				break;
			case "Level4":
				LevelName = "Level_A4";
				PauseButton.SetActive(false);
				GList.TitaniumLoad.SetActive(true);
				GList.TitaniumMenu.SetActive(false);
				// Choosing entry 4 or 5 also writes progress values to PlayerPrefs before the
				// scene loads.
				PlayerPrefs.SetInt("OpenedLevel",15);
				Invoke("LoadLevel", 1f);
				break;
				
			case "Level5":
				LevelName = "Level_A5";
				PauseButton.SetActive(false);
				GList.TitaniumLoad.SetActive(true);
				GList.TitaniumMenu.SetActive(false);
				PlayerPrefs.SetInt("OpenedLevel",16);
				PlayerPrefs.SetInt("BreackLeves",1);
				Invoke("LoadLevel", 1f);
				break;
			}
		}
		
		
		// Read after the code-pad block, so a Pause() called there already switches this tap to
		// the paused branch.
		if(!SetPause)
		{
			if(gesture.Selection.name == "PauseButton")
			{
				Pause();
			}

			if(gesture.Selection.name == "BackButton")
			{
				// Leaving the zoomed view: the camera is asked to unscale and the back button
				// hides.
				Cam.UscalingCamera = true;
				BackButton.gameObject.SetActive(false);
				if(HintArrow.activeSelf)
				{
					HintArrow.SetActive(false);
				}
			}

			if(gesture.Selection.name == "HintButton" && !Scaling && !SetPause && !SetTitan)
			{
				// Forwards the hint request by message to the object named "Hints", but only
				// outside zoom, pause and code-pad modes.
				GameObject.Find("Hints").SendMessage("helperClicked","old");
			}

			
			if(gesture.Selection.tag == "Code")
			{
				switch(gesture.Selection.name)
				{
				case "CodeText1":
					GList.Coding(0);
					break;
				case "CodeText2":
					GList.Coding(1);
					break;
				case "CodeText3":
					GList.Coding(2);
					break;
				}

			}

		}
		else if(SetPause)
		{
			switch(gesture.Selection.name)
			{
				case "PauseToMainMenuButton":
					// On Level_A15 this button only clears SetPause and does not load the main
					// scene.
					if(Application.loadedLevelName != "Level_A15")
					{
						Application.LoadLevel("main");
					}
					SetPause = false;
					
					break;
				case "ResumeButton":
					PauseObject.SetActive(false);
					PauseButton.SetActive(true);
					SetPause = false;
					Cam.MovingCamera = true;
					// After resume, either the hint button or the back button returns, depending
					// on whether the camera is zoomed.
					if(!Scaling)
					{
						HintButton.SetActive(true);
					}
					if(Scaling)
					{
						BackButton.gameObject.SetActive(true);
					}
					break;
				case "SoundOffButton":

					// The label text is the toggle's state; Pause() rewrites it from
					// AudioListener.volume so the two match when the panel opens.
					if(SoundText.text == "sound:off")
					{
						SoundText.text = "sound:on";
						AudioListener.volume = 1;
					}
					else
					{
						SoundText.text = "sound:off";
						AudioListener.volume = 0;
					}
					break;
			
				case "RestartButton":
					// Reloads the current scene by its index.
					Application.LoadLevel(Application.loadedLevel);
					break;
			}
		}
		
	}
	
	void OnTapMain(TapGesture gesture)
	{
		
		if(gesture.Selection != null)
		{
			if(HintArrow.activeSelf)
			{
				HintArrow.SetActive(false);
			}

			
			if(!SetPause )
			{
				// In show mode any tap hands the shown gadget to the menu and marks the first
				// pickup done. Titanium key gadgets stay shown; the others are hidden and the
				// camera unzooms after 0.1 s.
				if(Showing)
				{
					
				
					GList.MenuGadgetAppear(Gadget_Number);
					if(HintArrow.activeSelf)
					{
						HintArrow.SetActive(false);
					}

					if(!FirstGadgetTaken)
					{
					FirstGadgetTaken = true;
					}
					
					if(GList.Gadget[Gadget_Number].Gadget.name != "TitaniumKey" && GList.Gadget[Gadget_Number].Gadget.name != "TitaniumKey1")
					{
						GList.ShowGadgetDisappear(Gadget_Number);
						BackButton.gameObject.SetActive(false);
						Invoke("UscalingCam",0.1f);
					}
				}
			

				
				if(gesture.Selection.tag == "Scale")
				{
					// A tap on a Scale object zooms the camera to it only when not zoomed, not
					// paused and not over a GUI button.
					if(!Scaling && !SetPause && !GUIPressed )
					{
						Cam.ScalingCamera = true;
						Cam.ScalePlane = gesture.Selection.transform;
					}
				}
				else if(gesture.Selection.tag == "Code" && !Coding)
				{
					PauseButton.SetActive(false);
					Coding = true;
					// Opening the code display needs a gadget named "Code". The dictionary indexer
					// throws if that name is absent. The code plane is then moved 1000 units down.
					Gadget_Number = GadgetList["Code"];
					Vector3 pos2 = GList.CodePlane.position;
					pos2.y = (pos2.y - 1000);
					GList.CodePlane.position = pos2;
					BackButton.gameObject.SetActive(false);
				}

				if(Scaling && !GUIPressed)
				{
					// SelfOpen gadgets open only when the camera is zoomed on that gadget's own
					// scale plane. The name must be in EventGadgetList, or the indexer throws.
					if(gesture.Selection.tag == "SelfOpen")
					{
						Gadget_Number = EventGadgetList[gesture.Selection.name];
						if(Cam.ScalePlane.transform.position == GList.Gadget[Gadget_Number].ScaleCameraPlane.transform.position)
						{
							GList.SelfOpenGadget(Gadget_Number);
						}
					}
					else if(gesture.Selection.tag == "Switch")
					{
						if(SwitchesList.ContainsKey(gesture.Selection.name))
						{
							SwitchNumber = SwitchesList[gesture.Selection.name];
							// A switch toggles unless all four hold: the scene is the one flagged
							// lev12, this is switch 1, Gadget_Number > 0, and switch 2 is on.
							if( !lev12 || SwitchNumber != 1 || Gadget_Number <= 0 || !GList.Switches[2].SwitchOnOF)
							{
								GList.SwitchOnOff(SwitchNumber);
							}
						}
					}
					else if(GadgetList.ContainsKey(gesture.Selection.name))
					{
						Gadget_Number = GadgetList[gesture.Selection.name];


						
						// AnimPlaying follows the previous gadget's animation, so a pickup waits
						// until it finishes.
						AnimPlaying = false;
						// The Gadget_Number > 0 test keeps index - 1 in range, so the first gadget
						// never waits.
						if(Gadget_Number > 0 && GList.Gadget[Gadget_Number - 1].HasAnimation)
						{
							if(GList.Gadget[Gadget_Number - 1].GadgetAnimation.isPlaying)
							{
								AnimPlaying = true;
							}
							else
							{
								AnimPlaying = false;
							}
						}
						
						
						if(gesture.Selection.tag != "Code")
						{
							// Normal scenes pick up a gadget only when the previous animation is
							// idle. On the scene flagged lev11, gadget 2 is only shown, and only
							// while switch 6 is on; other gadgets are shown and removed at once.
							if(!lev11)
							{
								if(!AnimPlaying)
								{
									if(HintArrow.activeSelf)
									{
										HintArrow.SetActive(false);
									}

								if(gesture.Selection.name != "TitaniumKey" && gesture.Selection.name != "TitaniumKey1")
								{
									GList.GadgetDisappear(Gadget_Number);
								}
								GList.ShowGadget(Gadget_Number);
								}
							}
							else
							{
								if(Gadget_Number != 2)
								{
									GList.ShowGadget(Gadget_Number);
									if(gesture.Selection.name != "TitaniumKey" && gesture.Selection.name != "TitaniumKey1")
									{
										GList.GadgetDisappear(Gadget_Number);
									}
								}
								else if(GList.Switches[6].SwitchOnOF)
								{
									GList.ShowGadget(Gadget_Number);
								}
							}

						}
					}
				}
				
				// Camera moves and level changes work only from the plain view, with no zoom, code
				// display or shown gadget.
				if(!Scaling && !Coding  && !Showing )
				{
					if(gesture.Selection.tag == "CameraChangePosition")
					{
						Cam.CameraChangePosition();
					}
				
					if(gesture.Selection.tag == "LevelChanging")
					{
						GList.ChangeLevel();
						Cam.MovingCamera = false;
					}
				}
			}
			
			
		}
		
		
	}
	
	
	
	void Pause()
	{
		// The code-pad menu is closed first so it cannot stay open behind the pause panel.
		if(GList.HasHitanium)
		{
			if(GList.TitaniumMenu.activeSelf)
			{
				GList.TitaniumMenu.SetActive(false);
			}
		}
		PauseButton.SetActive(false);
		PauseObject.gameObject.SetActive(true);
		HintButton.SetActive(false);
		SetPause = true;
		// Pausing always leaves code-pad mode.
		if(SetTitan)
		{
			SetTitan = false;
		}

		if(AudioListener.volume == 0)
		{
			SoundText.text = "sound:off";
		}
		else
		{
			SoundText.text = "sound:on";
		}
		
	}
	 
	public void ShowHint()
	{
		Vector3 HintTo;
		Vector3 arrowPoint;
		// Before any pickup the arrow points just above gadget 0. On the scenes flagged LevA5 and
		// LevA3 it points at gadget 1 shifted down 99.8 instead.
		if(!FirstGadgetTaken)
		{
			HintTo = GList.Gadget[0].Gadget.position;
			HintTo.y = (HintTo.y +0.2f);

			if(LevA5)
			{
				HintTo =GList.Gadget[1].Gadget.position;
				HintTo.y = (HintTo.y-99.8f);
			}

			if(LevA3)
			{
				HintTo =GList.Gadget[1].Gadget.position;
				HintTo.y = (HintTo.y-99.8f);
			}
			
			print(HintTo);
			
			arrowPoint = Camera.main.WorldToViewportPoint(HintTo);
		}
		else
		{
		
			// After a pickup the target defaults to the next gadget. Past the last index it
			// becomes the origin, and the y offset below is still applied.
			if(Gadget_Number < GList.Gadget.Length - 1)
			{
				HintTo = GList.Gadget[Gadget_Number+1].Gadget.position;
				
			}
			else
			{
				HintTo = new Vector3(0f,0f,0f);
			}
			
			// The branches are checked in order and the first match wins. Several test an object's
			// y against 90, 99, 100 or 1.5 to choose between two targets.
			if(lev05 && (Gadget_Number == 0 || Gadget_Number == 1))
			{
				HintTo.y = (HintTo.y - 99.2f);
			}
			else if(lev03 && Gadget_Number == 1)
			{
				HintTo.y = (HintTo.y + 0.2f);
			}
			else if(lev06 && Gadget_Number == 0)
			{
				Vector3 vv2 = GList.Gadget[1].Gadget.position;
				if(vv2.y > 100f)
				{
					HintTo = GList.AlternativeScalePlane.position;
				}
				else
				{
					HintTo = GList.Gadget[1].Gadget.position;
					HintTo.y = (HintTo.y + 0.21f);
				}
			}
			else if(lev06 && Gadget_Number == 1 && GList.Gadget[2].Gadget.position.y < 90f)
			{
				HintTo = GList.Gadget[2].Gadget.position;
				HintTo.y = (HintTo.y + 0.2f);
			}
			else if((lev06 && Gadget_Number == 3) || (lev08 && Gadget_Number == 0))
			{
				HintTo.y = (HintTo.y + 0.1f);
			}
			else if(lev07)
			{
				if(Gadget_Number == 1)
				{
					HintTo.y = (HintTo.y -2633.5f);
					
				}
				else if(Gadget_Number == 2)
				{
					Vector3 vv = GList.Gadget[2].Gadget_After_Event.position;
					if(vv.y > 100f)
					{
						HintTo = GList.AlternativeScalePlane.position;
					}
					else
					{
						HintTo = GList.MoreScalePlane.position;
					}
				}
				else
				{
					HintTo.y = (HintTo.y - 99.8f);
				}
			}
			else if(lev11 && (Gadget_Number == 0 || Gadget_Number == 1) && !GList.Switches[6].SwitchOnOF)
			{
				HintTo = GList.Switches[6].Switch.position;
				HintTo.y = (HintTo.y + 0.2f);
			}
			else if(lev11 && Gadget_Number == 0 && GList.Switches[6].SwitchOnOF)
			{
				Vector3 vv = GList.Gadget[0].Gadget_After_Event.transform.position;
				if(vv.y > 99f)
				{
					HintTo = GList.TitaniumLoad.transform.position;
				}
				else
				{
				HintTo = GList.Gadget[1].Gadget.position;
				HintTo.y = (HintTo.y + 0.4f);
				}
			}
			else if(lev11 && Gadget_Number == 1 && GList.Switches[6].SwitchOnOF && GList.Gadget[1].Gadget_After_Event.position.y < 100f)
			{
				HintTo = GList.Gadget[2].Gadget.position;
				HintTo.y = (HintTo.y + 0.2f);
			}
			else if(lev12 && Gadget_Number == 1)
			{
				Vector3 vv = GList.Gadget[1].Gadget_After_Event.position;
				if(vv.y > 100f)
				{
					HintTo = GList.Gadget[1].Event_Gadget.position;
					HintTo.y = (HintTo.y + 0.4f);
				}
				else if(!GList.Switches[1].SwitchOnOF)
				{
					HintTo = GList.Switches[1].Switch.position;
					HintTo.y = (HintTo.y + 0.4f);
				}
				else
				{
					HintTo = GList.Gadget[2].Gadget.position;
					HintTo.y = (HintTo.y + 100.5f);
				}
			}
			else if(lev11 && Gadget_Number == 2 && GList.Switches[6].SwitchOnOF && !GList.Switches[4].SwitchOnOF && GList.Gadget[3].Gadget.position.y < 100f)
			{
				HintTo = GList.Switches[4].Switch.position;
				HintTo.y = (HintTo.y + 0.2f);
			}
			else if(levA1 && Gadget_Number == 1)
			{
				HintTo = GList.Gadget[2].Gadget.position;
				HintTo.y = (HintTo.y + 0.1f);
			}
			else if(LevA3 && Gadget_Number == 2 && GList.Gadget[2].Gadget_After_Event.position.y > 100f)
			{
				HintTo = GList.Gadget[2].Event_Gadget.position;
				HintTo.y = (HintTo.y + 0.2f);
			}
			else if(levA4 && Gadget_Number == 0 && GList.Gadget[1].Gadget.position.y < 100f)
			{
				HintTo = GList.Gadget[1].Gadget.position;
				HintTo.y = (HintTo.y + 0.2f);
			}
			else if(LevA5 && GList.Gadget[5].Gadget.position.y < 1.5f)
			{
				HintTo.y = (HintTo.y + 0.2f);
			}
			else
			{
				// Default when no scene rule matches: the target is shifted 99.8 down in y.
				HintTo.y = (HintTo.y - 99.8f);
			}

			print( "Gadget position " + HintTo);
			
			// Viewport coordinates run 0 to 1 across the camera view and feed the GUI mapping
			// below.
			arrowPoint = Camera.main.WorldToViewportPoint(HintTo);
		}
			
		Vector3 HintArr = Vector3.one;
		// Viewport is mapped to GUI units centred on 0. Example: x 0.75 with MyScreen.x 800 gives
		// 800*0.75 - 400 = 200.
		HintArr.x = (GUISettings.MyScreen.x * arrowPoint.x - GUISettings.MyScreen.x/2);
		HintArr.y = (GUISettings.MyScreen.y * arrowPoint.y - GUISettings.MyScreen.y/2);
		HA.transform.localPosition = HintArr;
		// The arrow is re-parented to HA and zeroed so it sits exactly at the computed point.
		HintArrow.transform.parent = HA.transform;
		HintArrow.transform.localPosition = Vector3.zero;
		HintArrow.SetActive(true);
		// Clears the camera's hint flags once the arrow is placed.
		Cam.hint = false;
		Cam.showhint = false;
	}
	
	void Start()
	{
		
		// Set by choosing level 5 in the code menu; it decides the Level_A2 start state here.
		int BreackLeves = PlayerPrefs.GetInt("BreackLeves");

		// Sets the flag for the loaded scene. Level_A2 also skips ahead to gadget 3 when
		// BreackLeves is 1, and Level_A3 stores FindBL.
		switch (Application.loadedLevelName)
		{
		case "Level_A2":
			if(BreackLeves == 1)
			{
				GList.GadgetDisappear(0);
				Gadget_Number = 3;
				GList.MenuGadgetAppear(Gadget_Number);
			}
			break;

		case "Level_11":
			lev11 = true;
			break;

		case "Level_12":
			lev12 = true;
			break;

		case "Level_A3":
			PlayerPrefs.SetInt("FindBL",1);
			LevA3 = true;
			break;

		case "Level_02":
			lev02 = true;
			break;

		case "Level_03":
			lev03 = true;
			break;

		case "Level_05":
			lev05 = true;
			break;

		case "Level_06":
			lev06 = true;
			break;

		case "Level_07":
			lev07 = true;
			break;

		case "Level_08":
			lev08 = true;
			break;

		case "Level_09":
			lev09 = true;
			break;

		case "Level_A1":
			levA1 = true;
			break;

		case "Level_A4":
			levA4 = true;
			break;

		case "Level_A5":
			LevA5 = true;
			break;


		}
		
		Half_Of_Screen_Width = GUISettings.MyScreen.x /2;
		Half_Of_Screen_Height = GUISettings.MyScreen.y /2;

		
		// Index tables are rebuilt from GList. If two objects share a name, the later index
		// overwrites the earlier one.
		for(int i = 0; i < GList.GadgetsCount(); i++)
		{
			GadgetList[GList.GetGadget(i).name] = i;
			MenuGadgetList[GList.GetMenuGadget(i).name] = i;
			EventGadgetList[GList.GetEventGadget(i).name] = i;
			ShowGadgetList[GList.GetShowGadget(i).name] = i;
		}
		
		for(int i = 0; i < GList.Switches.Length; i++)
		{
			SwitchesList[GList.GetSwitch(i).name] = i;
		}
		

	}


	/// <summary>
	/// Leaves code-pad mode. It clears the entry and digit count, ends show mode and brings back
	/// the back button; it also runs by Invoke after a correct code.
	/// </summary>
	void TitaniumOff()
	{
		GList.GadgetName.gameObject.SetActive(false);
		GList.TitaniumMenu.SetActive(false);
		GList.Titaniumtext.text = string.Empty;
		CodeCount = 0;
		SetTitan = false;
		Showing = false;
		BackButton.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Chooses the plane the camera zooms to for a hint, then starts scaling with the hint flag
	/// set. Before any pickup it always uses FirstGadgetPlane.
	/// </summary>
	void tsShowHint()
	{
		
		if(FirstGadgetTaken)
		{
			if(lev02 && Gadget_Number == 4)
			{
				Cam.ScalePlane = GList.AlternativeScalePlane;
			}
			else if(lev03 && Gadget_Number == 2 && GList.Gadget[2].Gadget_After_Event.position.y < 100f)
			{
				Cam.ScalePlane = GList.AlternativeScalePlane;
			}
			else if(lev07 && Gadget_Number == 2)
			{
				Vector3 ybl = GList.Gadget[2].Gadget_After_Event.position;
				if(ybl.y > 100f)
				{
				Cam.ScalePlane = GList.Gadget[2].ScaleCameraPlane;
				}
				else
				{
					Cam.ScalePlane = GList.Gadget[3].ScaleCameraPlane;
				}
			}
			else if(lev09 && Gadget_Number == 0)
			{
				Cam.ScalePlane = GList.AlternativeScalePlane;
			}
			else if(lev11 && Gadget_Number == 0 && !GList.Switches[6].SwitchOnOF)
			{
				Cam.ScalePlane = GList.AlternativeScalePlane;
			}
			else if(lev11 && Gadget_Number == 0 && GList.Switches[6].SwitchOnOF && GList.Gadget[0].Gadget_After_Event.position.y < 99f)
			{
				Cam.ScalePlane = GList.MoreScalePlane;
			}
			else if(lev11 && Gadget_Number == 1 && GList.Switches[6].SwitchOnOF && GList.Gadget[1].Gadget_After_Event.position.y < 100f)
			{
				Cam.ScalePlane = GList.OneMoreScalePlane;
			}
			else if(lev11 && Gadget_Number == 2 && GList.Switches[6].SwitchOnOF)
			{
				Vector3 px2 = GList.Gadget[3].Gadget.position;
				if(px2.y > 100f)
				{
					Cam.ScalePlane = GList.SecondMoreScalePlane;
				}
				else if(GList.Switches[4].SwitchOnOF)
				{
					// Gadget_Number is 2 in this branch, so this is gadget 3's scale plane.
					Cam.ScalePlane = GList.Gadget[Gadget_Number+1].ScaleCameraPlane;
				}
				else
				{
					Cam.ScalePlane = GList.AlternativeScalePlane;
				}
			}
			else if(levA1 && !Cam.FirstPos && Gadget_Number == 1)
			{
				Cam.ScalePlane = GList.AlternativeScalePlane;
			}
			else if(LevA3 && Gadget_Number == 2 && GList.Gadget[3].Gadget.position.y < 100f)
			{
				Cam.ScalePlane = GList.AlternativeScalePlane;
			}
			else if(levA4 && Gadget_Number == 0)
			{
				Vector3 px = GList.Gadget[1].Gadget.position;
				if(px.y > 90f)
				{
					Cam.ScalePlane = GList.AlternativeScalePlane;
				}
				else
				{
					Cam.ScalePlane = GList.MoreScalePlane;
				}
			}
			else if(LevA5 && Gadget_Number == 4 && GList.Gadget[5].Gadget.position.y > 1.5f)
			{
				Cam.ScalePlane = GList.AlternativeScalePlane;
			}
			else
			{
				
				// Default: zoom to the current gadget's own scale plane.
				Cam.ScalePlane = GList.Gadget[Gadget_Number].ScaleCameraPlane;
			}
		}
		else
		{
			Cam.ScalePlane = GList.FirstGadgetPlane;
		}
		Cam.ScalingCamera = true;
		Cam.hint = true;
	}

	/// <summary>
	/// Called through Invoke so the camera unzooms after a short delay.
	/// </summary>
	void UscalingCam()
	{
		Cam.UscalingCamera = true;
	}

}
