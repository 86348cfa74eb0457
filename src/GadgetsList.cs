using UnityEngine;
using ValrarioUnityMobilePackage;

/// <summary>
/// The gadgets, levers, code lock and titanium keypad of an escape level, moved for Pleyer_Menu:
/// gadgets wait 100 units above their place, used menu items go 1000 up.
/// </summary>
public class GadgetsList : MonoBehaviour
{
	[SerializeField]
	public GadgetType1[] Gadget;//inspector array to choose all prefab
	[SerializeField]
	public SwitchesType1[] Switches;//inspector array for all levers

	public Transform FirstGadgetPlane;//static plane with first gadget on it
	public Transform AlternativeScalePlane;//plane the hint zooms to on some levels
	public Transform MoreScalePlane;//more hint planes on some levels
	public Transform OneMoreScalePlane;
	public Transform SecondMoreScalePlane;
	public AudioSource TakeGadgetAudio;// sound of taking gadget
	public ParticleSystem TakeGadgetParticle;// particle of taking gadget

	public TextMesh[] CodeText; //three number of code
	public string CodeNumber; //static code number
	public Transform CodePlane; //plane that appear when you are taking code
	public AudioSource CodeClickAudio;// sound of code clicking
	public Pleyer_Menu Menu;// player menu script
	public TextMesh GadgetName;//gadget name that apears when you are taking gadget
	public Transform LoadingText;//loading text when game needs to start new level

	public bool HasHitanium;//level has the titanium menu

	public GameObject TitaniumMenu;//titanium key menu
	public GameObject TitaniumLoad;//titanium menu is loading a level
	public bool HasTitaniumActive;//level has the titanium key highlight
	public GameObject TitaniumActive;//titanium key plane
	public TextMesh Titaniumtext;//titanium key text
	public string[] TitaniumCode;//titanium key code

	public void AlternativeEventRun(int ID)//item used on its alternative target, a new level follows
	{
		// Like a normal use, the menu item goes 1000 up, but no EventRun follows; only the loading
		// text shows.
		Vector3 Pos=Gadget[ID].Menu_Gadget.position;
		Pos.y+=1000;
		Gadget[ID].Menu_Gadget.position=Pos;
		LoadingText.gameObject.SetActive(true);
	}
	public void ChangeLevel()//exit door: next scene in build order
	{
		LoadingText.gameObject.SetActive(true);
		// There has to be a scene after this one in the build order.
		Application.LoadLevel(Application.loadedLevel+1);
	}
	public void Coding(int ID)//code digit ID steps up by one, 9 wraps to 0
	{
		int Number;
		// A failed parse leaves Number at 0, so text that is not a digit becomes 1. A "9" becomes
		// 10 and wraps to 0.
		int.TryParse(CodeText[ID].text,out Number);
		Number++;
		if(Number>9)
		{
			Number=0;
		}
		CodeText[ID].text=Number.ToString();
		CodeClickAudio.Play();

		// Checked after every click, so the match fires on the tap that completes it; "2" + "1" +
		// "3" equals "213".
		if(CodeText[0].text+CodeText[1].text+CodeText[2].text==CodeNumber)
		{
			// The code plane goes back up by the 1000 it came down, and the "Code" gadget is used.
			Vector3 Pos=CodePlane.position;
			Pos.y+=1000;
			CodePlane.position=Pos;
			Menu.Coding=false;
			Menu.PauseButton.SetActive(true);
			// The gadget used is the one the menu has selected, not a fixed index.
			MenuGadgetDisappear(Menu.Gadget_Number);
		}
	}
	void EventRun(int ID)//after-event object or animation, then the next gadget appears
	{
		Vector3 Pos;
		if(!Gadget[ID].HasAnimation)
		{
			// With no animation, the after-event object comes down 100 and the event object goes
			// up 100, so they trade places.
			Pos=Gadget[ID].Gadget_After_Event.position;
			Pos.y-=100;
			Gadget[ID].Gadget_After_Event.position=Pos;

			Pos=Gadget[ID].Event_Gadget.position;
			Pos.y+=100;
			Gadget[ID].Event_Gadget.position=Pos;

			// Code-tagged event gadgets are raised a second 100, a total of 200 above their start.
			if(Gadget[ID].Event_Gadget.tag=="Code")
			{
				Pos=Gadget[ID].Event_Gadget.position;
				Pos.y+=100;
				Gadget[ID].Event_Gadget.position=Pos;
			}
		}
		else
		{
			// An animated gadget whose event gadget is tagged "Code" plays nothing here.
			if(Gadget[ID].Event_Gadget.tag!="Code")
			{
				Gadget[ID].GadgetAnimation.Play();
			}
		}

		if(Gadget[ID].HasSound)
		{
			Gadget[ID].GadgetSound.Play();
		}

		// Gadgets wait 100 units above their place; using one brings the next one down.
		if(ID<Gadget.Length-1)
		{
			Pos=Gadget[ID+1].Gadget.position;
			Pos.y-=100;
			Gadget[ID+1].Gadget.position=Pos;
		}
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
	public void MenuGadgetAppear(int ID)
	{
		// Every icon goes to the same spot, 5 in front of the menu plane on z.
		Vector3 Pos=Menu.Menu_Plane.position;
		Pos.z-=5;
		Gadget[ID].Menu_Gadget.position=Pos;
	}
	public void MenuGadgetDisappear(int ID)//item used at its target
	{
		// The zoom plane is switched back on once its gadget is used.
		Gadget[ID].ScaleCameraPlane.gameObject.SetActive(true);
		Vector3 Pos=Gadget[ID].Menu_Gadget.position;
		Pos.y+=1000;
		Gadget[ID].Menu_Gadget.position=Pos;
		EventRun(ID);
	}
	public void ScalePlaneOnOff(int ID)
	{
		// An ID past the end of Gadget is ignored.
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
	public void SelfOpenGadget(int ID)//gadget that opens with no item
	{
		EventRun(ID);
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
			// Invoke finds the method by its name, so renaming ShowTitaniumMenu stops this call
			// without an error.
			Invoke("ShowTitaniumMenu",0.2f);
		}
	}
	public void ShowGadgetDisappear(int ID)//disappear previous showing gadget
	{
		Menu.BackButton.gameObject.SetActive(false);

		Vector3 Pos=Gadget[ID].ShowGadet.position;
		// The new position is set only after the sound and particles start, together with stopping
		// the close-up.
		Pos.y+=100;

		TakeGadgetAudio.Play();
		TakeGadgetParticle.Play();

		Gadget[ID].ShowGadet.position=Pos;
		Gadget[ID].ShowGadet.animation.Stop();
		Gadget[ID].ShowGadet.gameObject.SetActive(false);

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
	void Start()//show gadgets follow the camera
	{
		Transform MCamera=Camera.main.transform;
		for(int i=0;i<Gadget.Length;i++)
		{
			// The close-ups are parented to the camera, so they follow its zooms. Camera.main must
			// exist when Start runs.
			Gadget[i].ShowGadet.parent=MCamera;
		}
	}
	void SwitchEventPos(int ID)//set switches on/off pos
	{
		// The event and after-event objects swap places by 100 units. The direction depends on
		// SwitchOnOF before it is flipped, so this must run before the flag changes.
		Vector3 PosAfter=Switches[ID].SwitchAfterEvent.position;
		Vector3 PosEvent=Switches[ID].SwitchEvent.position;
		if(!Switches[ID].SwitchOnOF)
		{
			// Switching on brings the after-event object down 100 and lifts the event object 100;
			// switching off undoes both.
			PosAfter.y-=100;
			PosEvent.y+=100;
		}
		else
		{
			PosAfter.y+=100;
			PosEvent.y-=100;
		}
		Switches[ID].SwitchAfterEvent.position=PosAfter;
		Switches[ID].SwitchEvent.position=PosEvent;
	}
	public void SwitchOnOff(int ID)
	{
		if(!Menu.GUIPressed)//if player taps on pause button or back button, we couldnt click on switches
		{
			Animation AnimSwitch=Switches[ID].Switch.GetComponent<Animation>();
			string ClipName;
			if(Switches[ID].SwitchOnOF)
			{
				ClipName="close";
				AnimSwitch.AddClip(Switches[ID].SwitchOffAnim,ClipName);
			}
			else
			{
				ClipName="open";
				AnimSwitch.AddClip(Switches[ID].SwitchOnAnim,ClipName);
			}

			// A tap that comes while the lever animation is still playing changes nothing.
			if(!AnimSwitch.isPlaying)
			{
				if(Switches[ID].HasEvent)
				{
					SwitchEventPos(ID);
				}
				if(Switches[ID].HasAudio)
				{
					Switches[ID].SwitchSound.Play();
				}
				AnimSwitch.Play(ClipName);
				// The flag flips only when the animation actually starts, keeping it in step with
				// the lever.
				Switches[ID].SwitchOnOF=!Switches[ID].SwitchOnOF;
			}
		}
	}
}
