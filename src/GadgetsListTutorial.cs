using UnityEngine;
using ValrarioUnityMobilePackage;

/// <summary>
/// Holds the level's gadgets and moves them by y: +100 puts one out of reach, -100 brings one in.
/// </summary>
public class GadgetsListTutorial : MonoBehaviour
{
	[SerializeField]
	public GadgetType1[] Gadget;//inspector array to choose all prefab

	public AudioSource TakeGadgetAudio;// sound of taking gadget
	public ParticleSystem TakeGadgetParticle;// particle of taking gadget

	public TextMesh[] CodeText; //three number of code
	public string CodeNumber; //static code number
	public Transform CodePlane; //plane that appear when you are taking code
	public AudioSource CodeClickAudio;// sound of code clicking
	public PMenuTutorial Menu;// player menu script
	public TextMesh GadgetName;//gadget name that apears when you are taking gadget

	public void Coding(int ID)//code digit ID steps up by one, 9 wraps to 0
	{
		int Number;
		// Text that is not a number leaves Number at 0, so the click shows 1.
		int.TryParse(CodeText[ID].text,out Number);
		Number++;
		if(Number>9)
		{
			Number=0;
		}
		CodeText[ID].text=Number.ToString();
		CodeClickAudio.Play();

		// The code is checked after each click, e.g. "4"+"0"+"7" matches a CodeNumber of "407".
		if(CodeText[0].text+CodeText[1].text+CodeText[2].text==CodeNumber)
		{
			// The code plane goes back up by the 1000 it came down, and the "Code" gadget is used.
			Vector3 Pos=CodePlane.position;
			Pos.y+=1000;
			CodePlane.position=Pos;
			Menu.Coding=false;
			MenuGadgetDisappear(Menu.Gadget_Number);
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
	public void MenuGadgetAppear(int ID)
	{
		Vector3 Pos=Menu.Menu_Plane.position;
		// The menu gadget sits 5 less in z than the menu plane.
		Pos.z-=5;
		Gadget[ID].Menu_Gadget.position=Pos;
	}
	public void MenuGadgetDisappear(int ID)//item used at its target
	{
		// The scale plane turns on here; ScalePlaneOnOff toggles it later.
		Gadget[ID].ScaleCameraPlane.gameObject.SetActive(true);
		Vector3 Pos=Gadget[ID].Menu_Gadget.position;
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
				Pos=Gadget[ID].Event_Gadget.position;
				Pos.y+=100;
				Gadget[ID].Event_Gadget.position=Pos;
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

		// Gadgets wait 100 units above their place; using one brings the next one down.
		if(ID<Gadget.Length-1)
		{
			Pos=Gadget[ID+1].Gadget.position;
			Pos.y-=100;
			Gadget[ID+1].Gadget.position=Pos;
		}
	}
	public void ScalePlaneOnOff(int ID)
	{
		// The menu passes the gadget's index plus one, so past the last gadget nothing is toggled.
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
	public void ShowGadget(int ID)//show gadget in center of screen,where you read the description
	{
		Menu.BackButton.gameObject.SetActive(false);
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
	public void ShowGadgetDisappear(int ID)//disappear previous showing gadget
	{
		Menu.BackButton.gameObject.SetActive(false);

		// The show gadget is raised 100 and then deactivated.
		Vector3 Pos=Gadget[ID].ShowGadet.position;
		Pos.y+=100;

		TakeGadgetAudio.Play();
		TakeGadgetParticle.Play();

		Gadget[ID].ShowGadet.position=Pos;
		Gadget[ID].ShowGadet.animation.Stop();
		Gadget[ID].ShowGadet.gameObject.SetActive(false);

		GadgetName.gameObject.SetActive(false);
		Menu.Showing=false;
	}
	void Start()//show gadgets follow the camera
	{
		Transform MCamera=Camera.main.transform;
		for(int i=0;i<Gadget.Length;i++)
		{
			// Setting parent keeps each world position; from then on they move with the camera.
			Gadget[i].ShowGadet.parent=MCamera;
		}
	}
}
