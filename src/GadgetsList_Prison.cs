using UnityEngine;
using ValrarioUnityMobilePackage;

public class GadgetsList_Prison : MonoBehaviour
{
	[SerializeField]
	public GadgetType1[] Gadget;//inspector array to choose all prefab
	[SerializeField]
	public SwitchesType1[] Switches;//inspector array for all levers
	
	public Transform FirstGadgetPlane;//static plane with first gadget on it
	public AudioSource TakeGadgetAudio;// sound of taking gadget
	public ParticleSystem TakeGadgetParticle;// particle of taking gadget

	public TextMesh[] CodeText; //three number of code 
	public string CodeNumber; //static code number
	public Transform CodePlane; //plane that appear when you are taking code
	public AudioSource CodeClickAudio;// sound of code clicking
	public Pleyer_Menu_Prison Menu;// player menu script
	public Camera_Move_Prison CameraMove;// camera move script
	public Transform MCamera;// camera transform
	public TextMesh GadgetName;//gadget name that apears when you are taking gadget
	public Transform LoadingText;//loading text whrn game meeds to start new level
	public Transform PauseButton;// static pause button
	public Vector3 EndCameraPosition;//end camera position near door
	public Vector3 EndAngle;//end camera angle near door
	private Quaternion EndCameraRotation;//eulers to qvaternion

	public AudioSource DoorAudio;//door opening audio
	public Animation DoorAnimation;//door opening animation
	
	public bool HasHitanium;//has player takes titanium

	public GameObject TitaniumMenu;//titanium key menu
	public GameObject TitaniumLoad;//player is getting titanium in menu
	public bool HasTitaniumActive;//player has titanium
	public GameObject TitaniumActive;//titanium key plane
	public TextMesh Titaniumtext;//titanium key text
	public string[] TitaniumCode;//titanium key code  
	public GameObject ScalePlanesPilows;//scale plane of pillows

	public Transform PilowPrefab; //pillow prefab
	public Transform DuvetPrefab;//duvet prefab
	
	public TextMesh[] CodeBarText;//code bar numerber texts
	public Transform[] CodeBars;//code bars
	public Animation CodeDoorAnimation;//code door animation
	public AudioSource CodeDoorAudio;//code door audio
	
	public GameObject MonitorPasswording;//monitor password is false
	public GameObject MonitorWithExitCode;//monitor password is true
	public Transform CodingExitPlane;//coding plane that apeears when you entered the password
	public AudioSource PillowCutAudio;//audio of cuting the pillow

	public GameObject GadgetsFolder;// folder with gadgets in inspector

	public int[] PlayerPrefsSwitches;//indexes of phone menu to start level with switches that playet were used
	public GameObject CongratulationScreen;//congradulation screen in the end

	bool LevelEnding;//level end
	bool CameraMoving;//camera in moving to door
	
	void CameraMoveToDoor()
	{
			PauseButton.gameObject.SetActive(false);
			Menu.BackButton.gameObject.SetActive(false);

			Menu.BackButton.gameObject.SetActive(false);

			Menu.HintButton.gameObject.SetActive(false);
			LevelEnding=true;
			
	}

	public void CodeBarsCoding(int ID)//coding for code bars
	{
		print("NUM"+ID);
		int Number;
		int.TryParse(CodeBarText[ID].text,out Number);
		
		// Each tap steps the digit up by one and wraps 9 back to 0, so 9 becomes 0 and 4 becomes
		// 5. A label that does not parse counts as 0 and so turns to 1.
		Number++;
		if(Number>9)
		{
			Number=0;	
		}
		
		string Num=Number.ToString();
		CodeBarText[ID].text=Num;
		
		
		
		 // All five bars must read 5-7-2-9-1 at once; the check runs after every tap, so the door
		 // opens on the tap that completes the code.
		 if(CodeBarText[0].text=="5"&&CodeBarText[1].text=="7"&&CodeBarText[2].text=="2"&&
		CodeBarText[3].text=="9"&&CodeBarText[4].text=="1")
		{
				// This key is read on load to reopen the code door and to restore the five digits.
				PlayerPrefs.SetInt("CodeBarsOk",1);
					Menu.CodeBarsOpen=true;
					CodeDoorAudio.Play();
					CodeDoorAnimation.Play();
		}
	}
	void CongratulationScreenOn()//congratulation screen on/off after player end the levlel
	{
		CongratulationScreen.SetActive(true);
	}
	public void CutDuvet(Transform TR)
	{
		Transform Duvet=(Transform)Instantiate(DuvetPrefab,Vector3.zero,Quaternion.identity);
		PillowCutAudio.Play();
		Duvet.position=TR.position;
		Duvet.rotation=TR.rotation;
		Destroy(TR.gameObject);
	}
	public void CutPillow(Transform TR)
	{
		Transform Pilow=(Transform)Instantiate(PilowPrefab,Vector3.zero,Quaternion.identity);
		PillowCutAudio.Play();
		Pilow.parent=TR;
		Pilow.position=TR.position;
		Pilow.localRotation=TR.parent.rotation;
		TR.renderer.enabled=false;
	}
	public void DeletePlayerPrefs()
	{
		PlayerPrefs.DeleteKey("Switches");
		PlayerPrefs.DeleteKey("Gadget_number");
		PlayerPrefs.DeleteKey("Used");
		PlayerPrefs.DeleteKey("CodeBarsOk");
		PlayerPrefs.DeleteKey("PasswordBrocken");
	}
	public void GadgetAppear(int ID)
	{
		Vector3 Pos=Gadget[ID].Gadget.position;
		// Gadgets are hidden by sitting 100 units above their place; subtracting 100 brings one
		// into view. Each call must be paired with GadgetDisappear, or the offsets add up.
		Pos.y-=100;
		Gadget[ID].Gadget.position=Pos;
		
	}
	public void GadgetDisappear(int ID)
	{
		Vector3 Pos=Gadget[ID].Gadget.position;
		Pos.y+=100;
		Gadget[ID].Gadget.position=Pos;
		
	}
	public int GadgetsCount()
	{
		return Gadget.Length;
	}
	public Transform GetAlternativeEventGadget(int ID)
	{
		return Gadget[ID].Altenative_Event_Gadget;
	}
	public Transform GetCodeBars(int ID)
	{
		return CodeBars[ID];
	}
	public Transform GetEventGadget(int ID)
	{
		return Gadget[ID].Event_Gadget;
	}
	public Transform GetGadget(int ID)
	{
		return Gadget[ID].Gadget;
	}
	public Transform GetMenuGadget(int ID)
	{
		return Gadget[ID].Menu_Gadget;
	}
	public Transform GetShowGadget(int ID)
	{
		return Gadget[ID].ShowGadet;
	}
	public Transform GetSwitch(int ID)
	{
		return Switches[ID].Switch;
	}
	void Loading()
	{
		LoadingText.gameObject.SetActive(true);
	}
	public void MenuGadgetAppear(int ID)
	{
		Vector3 Pos=Menu.Menu_Plane.position;
		Pos.z-=5;
		Gadget[ID].Menu_Gadget.position=Pos;
	}
	public void MenuGadgetDisappear(int ID)
	{
		// This bound covers only the scale plane line. The lines below still index Gadget[ID]
		// directly, so ID has to be in range.
		if(ID<Gadget.Length)
		Gadget[ID].ScaleCameraPlane.gameObject.SetActive(true);
		Vector3 Pos;
		Pos=Gadget[ID].Menu_Gadget.position;
		Pos.y+=1000;
		Gadget[ID].Menu_Gadget.position=Pos;
		
		if(!Gadget[ID].HasAnimation)
		{
			Pos=Gadget[ID].Gadget_After_Event.position;
			Pos.y-=100;
			Gadget[ID].Gadget_After_Event.position=Pos;
			
			Pos=Gadget[ID].Event_Gadget.position;
			Pos.y+=100;
			Gadget[ID].Event_Gadget.position=Pos;
			
			// Code-tagged event gadgets are raised a second 100, a total of 200 above their start.
			if(Gadget[ID].Event_Gadget.tag=="Code")
			{
				Vector3 PosCode=Gadget[ID].Event_Gadget.position;
				PosCode.y+=100;
				Gadget[ID].Event_Gadget.position=PosCode;
			}
		}
		else
		{
			
			if(Gadget[ID].Event_Gadget.tag!="Code")
			{
				Gadget[ID].GadgetAnimation.Play();
			}
		}
		
		if(Gadget[ID].HasSound)
		{
			Gadget[ID].GadgetSound.Play();
		}
		
		
		// Using a gadget shows the next one in the chain. Using the last gadget starts the ending:
		// camera move after 1 s, save wipe after 3 s, congratulation screen after 6 s.
		if(ID<Gadget.Length-1)
		{
			ID++;					
			Pos=Gadget[ID].Gadget.position;
			Pos.y-=100;
			Gadget[ID].Gadget.position=Pos;			
		}
		else
		{
			
			// Pausing and stopping free camera movement keeps input from fighting the scripted
			// camera move to the door.
			Menu.SetPause=true;
			CameraMove.MovingCamera=false;
			Invoke("CameraMoveToDoor",1);
			Invoke("DeletePlayerPrefs",3);
			Invoke("CongratulationScreenOn",6);
			PlayerPrefs.SetInt("WasInPrison",1);
				
		}
		
	}
	void NewLevel()
	{
		int level=Application.loadedLevel;
		// Scenes 13, 20 and 21 return to "Main"; every other scene loads the next build index.
		if(level!=20&&level!=13&&level!=21)
		{
			Application.LoadLevel(level+1);
		}
		else
		{
			Application.LoadLevel("Main");
		}
	}
	public void PasswordEnter()
	{
		Menu.PassworBrocken=true;
		MonitorPasswording.SetActive(false);
		MonitorWithExitCode.SetActive(true);
		Vector3 Pos=CodingExitPlane.position;
		Pos.y-=100;
		CodingExitPlane.position=Pos;
		PlayerPrefs.SetInt("PasswordBrocken",1);
	}
	public void ReadPlayerPrefs()//read which gadgets player used, and which switches he changed(atributes)
	
	{
		
		
		// "Switches" holds one character per switch, '1' for on and '0' for off. Character i maps
		// to Switches[i].
		if(PlayerPrefs.HasKey("Switches"))//read switches atributes
		{
			
			
			for (int i = 0; i < PlayerPrefsSwitches.Length; i++) 
			{
		                	// The array is cleared first, so any switch past the end of the stored
		                	// string reads as off.
		                	PlayerPrefsSwitches[i]=0;
			      	 }
					char[] charactersSwitchOne = PlayerPrefs.GetString("Switches").ToCharArray();
			       for (int i = 0;i<charactersSwitchOne.Length; i++) 
				
					{
						// A character that does not parse leaves that entry as 0, so the switch
						// stays off.
						int.TryParse(charactersSwitchOne[i].ToString(),out PlayerPrefsSwitches[i]);
			        }
					
					for(int i = 0 ; i<PlayerPrefsSwitches.Length;i++)
					{
					
						
						 if(PlayerPrefsSwitches[i]==1)
						{
							Animation AnimSwitch=Switches[i].Switch.GetComponent<Animation>();
							AnimSwitch.AddClip(Switches[i].SwitchOnAnim as AnimationClip,"open");
							
							if(!AnimSwitch.isPlaying)
							{
								// Switches 39, 40 and 43 get no event move when restored.
								// SwitchEventPos acts on Menu.SwitchNumber, so it is set to i first.
								if(Switches[i].HasEvent&&i!=39&&i!=40&&i!=43)
								{			
									Menu.SwitchNumber=i;
									SwitchEventPos();
								}
							
									// The very high speed makes the open clip jump to its end
									// pose, so a restored switch appears already on.
									AnimSwitch["open"].speed=2000;
									AnimSwitch.Play("open");
									Switches[i].SwitchOnOF=true;
							
							}
						
							
						}
					
					
			
					}
		}
		//switches attributtes end
		
		if(PlayerPrefs.HasKey("Gadget_number"))//read gadget attributes
		{
			
			// "Gadget_number" is the last gadget reached and "Used" tells whether it was used (1)
			// or only picked up (0).
			int LastID=PlayerPrefs.GetInt("Gadget_number");
			
			int Used=PlayerPrefs.GetInt("Used");
			
			Gadget[0].ShowGadet.gameObject.SetActive(false);
			
				
					Gadget[0].Gadget.gameObject.SetActive(false);
							if(LastID==0)			
							{
								if(Used==0)
								{
									MenuGadgetAppear(0);
								}
								else
								{
									Gadget[0].Event_Gadget.gameObject.SetActive(false);
									
									Vector3 Pos=Gadget[1].Gadget.position;
									Pos.y-=100;
									Gadget[1].Gadget.position=Pos;
									
								}
								
							}
							else
							{
								// Gadgets before LastID are restored to their after-event state.
								// Gadget 2 skips its animation replay.
								for(int i=1;i<LastID; i++)
								{
											Gadget[i].ShowGadet.gameObject.SetActive(false);
											
										if(!Gadget[i].HasAnimation)
										{
											
											Vector3 Pos=Gadget[i].Gadget_After_Event.position;
											Pos.y-=100;
											Gadget[i].Gadget_After_Event.position=Pos;
										
											Pos=Gadget[i].Event_Gadget.position;
											Pos.y+=100;
											Gadget[i].Event_Gadget.position=Pos;
									
										}
										else
										{
											if(i!=2)
											{
												Gadget[i].GadgetAnimation.Play();
											}
										}
										
								}
							
							
							
							
								if(Used==0)
								{
									
									MenuGadgetAppear(LastID);
								}
								else
								{
								
									if(LastID<Gadget.Length-1)
									{
									
										Vector3 Pos=Gadget[LastID+1].Gadget.position;
										Pos.y-=100;
										// After gadget 11 with switch 39 on, the next gadget is
										// lowered another 100, to 200 below its stored place.
										if(LastID==11&&Switches[39].SwitchOnOF)
										{
											Pos.y-=100;
										}
									Gadget[LastID+1].Gadget.position=Pos;
									}
									
							
									if(!Gadget[LastID].HasAnimation)
									{
									Vector3 Pos=Gadget[LastID].Gadget_After_Event.position;
									Pos.y-=100;
									Gadget[LastID].Gadget_After_Event.position=Pos;
									
									Pos=Gadget[LastID].Event_Gadget.position;
									Pos.y+=100;
									Gadget[LastID].Event_Gadget.position=Pos;
					
									}
									else
									{
										if(LastID!=2)
										{	
											Gadget[LastID].GadgetAnimation.Play();
										}
									}
									
									Gadget[LastID].GadgetUsed=true;
					
					 				// When a save ends on gadget 16 used, the camera is placed at
					 				// the door at once. The first finish shows the congratulation
					 				// screen, and later finishes load the next level.
					 				if(LastID==16&&Used==1)
									{
										Menu.SetPause=true;
										CameraMove.MovingCamera=false;
										MCamera.position=Menu.ArrPointofChangaPosition[7];
										MCamera.rotation=EndCameraRotation;
										Invoke("CameraMoveToDoor",1);
										Invoke("DeletePlayerPrefs",3);
										if(!PlayerPrefs.HasKey("WasInPrison"))
										{
											Invoke("CongratulationScreenOn",6);
											PlayerPrefs.SetInt("WasInPrison",1);
										}
										else
										{
										Invoke("NewLevel",6);
										}
									}
									if(LastID==2&&Used==1)
									{
										// The fixed local position puts gadget 3 in its spot once
										// gadget 2 has been used.
										Vector3 pos=new Vector3(0.02358f,-100f,0.84823f);
										Gadget[3].Gadget.localPosition=pos;
									}
								}
								
								// The password monitor is shown only if switch 43 is on and the
								// password has not been broken yet.
								if(Switches[43].SwitchOnOF&&!Menu.PassworBrocken)
								{
									Vector3 Pos=MonitorPasswording.transform.position;
									Pos.y-=100;
									MonitorPasswording.transform.position=Pos;
				    			}		
				
							Gadget[0].Event_Gadget.gameObject.SetActive(false);
							}
				
				
					if(PlayerPrefs.HasKey("CodeBarsOk"))
				{
					Menu.CodeBarsOpen=true;
					CodeDoorAnimation.Play();
					CodeBarText[0].text="5";
					CodeBarText[1].text="7";
					CodeBarText[2].text="2";
					CodeBarText[3].text="9";
					CodeBarText[4].text="1";
				}
				
				if(PlayerPrefs.HasKey("PasswordBrocken"))
				{
					PasswordEnter();
				}
		}//gadgets attributes end
		
	}
	public void ScalePlaneOnOff(int ID)
	{
		if(ID<Gadget.Length)
		{
			if(Gadget[ID].ScaleCameraPlane.gameObject.activeSelf)
			{
				Gadget[ID].ScaleCameraPlane.gameObject.SetActive(false);
			}
			else
			{
				Gadget[ID].ScaleCameraPlane.gameObject.SetActive(true);
			}
		}
	}
	void SetSwitchPrefs(int ID, bool B)//sets attributes of switches in playerprefs
	{
			
			
			 // The first write builds an all-'0' string as long as Switches, so any valid ID can
			 // be set.
			 if(!PlayerPrefs.HasKey("Switches"))
			{
					
					string StringOfPlayerPref=string.Empty;
			       for (int i = 0; i < Switches.Length; i++) 
					{
		                	StringOfPlayerPref+="0";
			       }
					
					PlayerPrefs.SetString("Switches", StringOfPlayerPref);
					
			}
			
			
			
			char[] charactersSwitchOne = PlayerPrefs.GetString("Switches").ToCharArray();
			if(B)
			{
		                charactersSwitchOne[ID]='1';
			}
			 else
			{
		                charactersSwitchOne[ID]='0';
			}
			
			string StringOfPlayerPref1=string.Empty;
			       for (int i = 0; i < charactersSwitchOne.Length; i++) 
					{
		                	StringOfPlayerPref1+=charactersSwitchOne[i].ToString();
			       }
			
			PlayerPrefs.SetString("Switches",StringOfPlayerPref1);
			
	}
	public void ShowGadget(int ID)//show gadget in center of screen,where you read the description 
	{
		Menu.BackButton.gameObject.SetActive(false);
		
		// The titanium keys open the titanium menu after 0.2 s instead of the usual gadget
		// display.
		if(Gadget[ID].Gadget.name!="TitaniumKey"&&Gadget[ID].Gadget.name!="TitaniumKey1")
		{
			Menu.Showing=true;
		

		Gadget[ID].ShowGadet.animation.Play();
		
		
		
			// An empty display name falls back to the GameObject name.
			if(Gadget[ID].Gadget_Name==string.Empty)
			{
				GadgetName.text=Gadget[ID].Gadget.name;
			}
			else
			{
				GadgetName.text=Gadget[ID].Gadget_Name;
			}
		
			GadgetName.gameObject.SetActive(true);
		}
		else
		{
			Invoke("ShowTitaniumMenu",0.2f);
		}
		
	}
	public void ShowGadgetDisappear(int ID)//disappear previous showing gadget
	{
		Menu.BackButton.gameObject.SetActive(false);
		
		
		
		Vector3 Pos;
		
		Pos=Gadget[ID].ShowGadet.position;
		// The show gadget is raised 100 and then deactivated.
		Pos.y+=100;
		
		TakeGadgetAudio.Play();
		TakeGadgetParticle.Play();
		
		Gadget[ID].ShowGadet.position=Pos;
		Gadget[ID].ShowGadet.animation.Stop();
		Gadget[ID].ShowGadet.gameObject.SetActive(false);
		
		
		if(Gadget[ID].Event_Gadget.tag!="Code")
		{
			Gadget[ID].ShowGadet.animation.Stop();
		}
		
		GadgetName.gameObject.SetActive(false);
		
		Menu.Showing=false;
						
	}
	void ShowTitaniumMenu()
	{
		GadgetName.gameObject.SetActive(false);
		Menu.BackButton.gameObject.SetActive(false);
		Menu.SetTitan=true;
		TitaniumMenu.SetActive(true);
	}
	void Start ()//set position of camera, and parents
	{
		
		int Switchlenth=Switches.Length;
		PlayerPrefsSwitches=new int[Switchlenth];
		
		
		// EndAngle is converted once at start. Update and ReadPlayerPrefs both aim the camera with
		// this rotation.
		EndCameraRotation.eulerAngles=EndAngle;
		
		MCamera=Camera.main.transform;
		
		for(int i=0;i<Gadget.Length;i++)
		{
			Gadget[i].ShowGadet.parent=MCamera;
			
			
		}
	}
		public void SwitchEventPos()//set switches on/off pos
		{
			int ID=Menu.SwitchNumber;
			
			// The event and after-event objects swap places by 100 units. The direction depends on
			// SwitchOnOF before it is flipped, so this must run before the flag changes.
			if(!Switches[ID].SwitchOnOF)
			{
				
				Vector3 PosAfter=Switches[ID].SwitchAfterEvent.position;
				PosAfter.y-=100;
				Switches[ID].SwitchAfterEvent.position=PosAfter;
		
				Vector3 PosEvent=Switches[ID].SwitchEvent.position;
				PosEvent.y+=100;
				Switches[ID].SwitchEvent.position=PosEvent;
				
			
			}
			else
			{
				
				Vector3 PosAfter=Switches[ID].SwitchAfterEvent.position;
				PosAfter.y+=100;
				Switches[ID].SwitchAfterEvent.position=PosAfter;
		
				Vector3 PosEvent=Switches[ID].SwitchEvent.position;
				PosEvent.y-=100;
				Switches[ID].SwitchEvent.position=PosEvent;					
				
				
			}
	}
	public void SwitchOnOff(int ID)
	{
		if(!Menu.GUIPressed)//if player taps on pause button or back button, we couldnt click on switches
		{
			if(Switches[ID].SwitchOnOF)//if switch is on we are making it off, but if it was off we will change it on
			{
				
				
			
			
			Animation AnimSwitch=Switches[ID].Switch.GetComponent<Animation>();
			AnimSwitch.AddClip(Switches[ID].SwitchOffAnim as AnimationClip,"close");
			
			// A tap that comes while the lever animation is still playing changes no state,
			// animation or preference.
			if(!AnimSwitch.isPlaying)
			{
				SetSwitchPrefs(ID,false);
				if(Switches[ID].HasEvent)
				{
				
					SwitchEventPos();
				}
				
				if(Switches[ID].HasAudio)
				{
					Switches[ID].SwitchSound.Play();
				}
			
				AnimSwitch.Play("close");
				Switches[ID].SwitchOnOF=!Switches[ID].SwitchOnOF;
			}
			}
			else
			{
				Animation AnimSwitch=Switches[ID].Switch.GetComponent<Animation>();
				AnimSwitch.AddClip(Switches[ID].SwitchOnAnim as AnimationClip,"open");
				if(!AnimSwitch.isPlaying)
				{
					SetSwitchPrefs(ID,true);
					if(Switches[ID].HasEvent)
					{
				
						SwitchEventPos();
						
					}
				
					AnimSwitch.Play("open");
					Switches[ID].SwitchOnOF=!Switches[ID].SwitchOnOF;
				
					if(Switches[ID].HasAudio)
					{
						Switches[ID].SwitchSound.Play();
					}
				}
				
			}
		}
	}
	void Update () 
	{
		
			
			
			if(LevelEnding)//quaternion lerp rotation
			{
				
				// Lerp with deltaTime*3 eases the camera toward the end angle; once it is within 1
				// degree, the door animation plays once on the next frame.
				MCamera.rotation=Quaternion.Lerp(MCamera.rotation,EndCameraRotation,Time.deltaTime*3);
				
				if(Quaternion.Angle(MCamera.rotation,EndCameraRotation)<1)
				{
					LevelEnding=false;
					CameraMoving=true;
					
				}
				
			}
			else if(CameraMoving)
			{
				DoorAnimation.Play();
				CameraMoving=false;
				
				
			}
		
	}
}
