/*
 * Turns touch gestures into tutorial actions. A finger-down on a menu gadget icon starts a drag,
 * the icon follows that finger, and on release a raycast decides whether the icon was dropped on
 * its event gadget or snaps back. Taps drive the pause menu, the back button and the code digits.
 * Start fills name-to-index dictionaries from GList, so a touched object's name maps to the gadget
 * index kept in Gadget_Number, which all handlers share. While SetPause is true, dragging and
 * gameplay taps are ignored.
 */
using UnityEngine;
using System.Collections.Generic;
using ValrarioUnityMobilePackage;

public class PMenuTutorial : MonoBehaviour {

	public Camera_MoveTutorial Cam;
	public GadgetsListTutorial GList;
	
	public Transform Menu_Plane;
	public GameObject PauseButton;
	public GameObject PauseObject;
	public GameObject PauseActiveButton;
	public Transform ResumeButton;
	public Transform MainMenuButton;
	public Transform RestartButton;
	public Transform SounOffButton;
	public GameObject ActiveButton;
	
	public Transform BackButton;
	
	public TextMesh SoundText;
	
	public TextMesh TutorialText;
	public Transform TutorialArrow;
	public Transform AccessCardObj;
	
	public Transform CardReaderObj;
	
	public Transform CardReader;
	/// <summary>
	/// Keyed by object name, so two gadgets with the same name keep only the higher index, because
	/// the indexer overwrites the earlier entry.
	/// </summary>
	Dictionary<string, int> GadgetList=new Dictionary<string, int>();
	Dictionary<string, int> MenuGadgetList=new Dictionary<string, int>();
	Dictionary<string, int> EventGadgetList=new Dictionary<string, int>();
	Dictionary<string, int> ShowGadgetList=new Dictionary<string, int>();
	
	public int Gadget_Number;
	Vector3 Menu_Gadget_Start_Position;

	float Half_Of_Screen_Width;
	float Half_Of_Screen_Height;

	public bool Coding;
	int dragFingerIndex;
	int dragFinger;

	public bool MenuDragging;
	public bool SetPause ;
	public bool Scaling; 
	public bool Showing; 
	
	
	CytarenSdk sochosdk2;
	
	void OnDrag(DragGesture gesture)
     {

	
		    if (gesture.Phase == ContinuousGesturePhase.Updated&& MenuDragging && !SetPause	
			&& gesture.Fingers[0].Index == dragFingerIndex)
			{
				
					
					Vector3 V3 = GList.GetMenuGadget(Gadget_Number).localPosition;
			        // Maps the screen position into the menu's local space, centred on zero: with
			        // Screen.width 1080, MyScreen.x 20 and a touch at x 540, V3.x is 540/1080*20 -
			        // 10 = 0.
			        V3.x = gesture.Position.x / Screen.width * GUISettings.MyScreen.x - Half_Of_Screen_Width;
			        V3.y = gesture.Position.y / Screen.height * GUISettings.MyScreen.y - Half_Of_Screen_Height;	
					GList.GetMenuGadget(Gadget_Number).localPosition= V3;
					
				
			
			}
		
		
			    
       }
	 void OnFingerDown(FingerDownEvent e)
     {
		
		if(e.Selection!=null)
		{
		
		      // A drag starts only on a name listed in MenuGadgetList and only when no drag is
		      // running, so a second finger cannot take over the icon.
		      if(e.Selection.name!="Menu_Plane"&&!MenuDragging&&MenuGadgetList.ContainsKey(e.Selection.name))
		      {
			
					
				     MenuDragging = true;
				     Gadget_Number=MenuGadgetList[e.Selection.name];
				     // Called with Gadget_Number+1. Each release path below makes the same call
				     // once more, so these calls stay paired.
				     GList.ScalePlaneOnOff(Gadget_Number+1);
					
			        // Later drag and finger-up events act only for this finger index.
			        dragFingerIndex = e.Finger.Index;
			        // Kept in world space so that a missed drop can put the icon back exactly
			        // where it started.
			        Menu_Gadget_Start_Position=GList.GetMenuGadget(Gadget_Number).position;
			    
		     }
			else if(e.Selection.name=="PauseButton")
			{
				
				
				Vector3 Pos=PauseButton.transform.position;
				Pos.z-=0.5f;
				PauseActiveButton.transform.position=Pos;
				PauseActiveButton.SetActive(true);
				
				
			}
			else if(e.Selection.name=="BackButton")
			{
				
				Vector3 Pos=BackButton.transform.position;
				Pos.z-=0.5f;
				PauseActiveButton.transform.position=Pos;
				PauseActiveButton.SetActive(true);
				
				
			}
			else if(e.Selection.tag=="PauseButtons")
			{

				Vector3 Pos=e.Selection.transform.position;
				Pos.y-=0.5f;
				ActiveButton.transform.position=Pos;
				ActiveButton.gameObject.SetActive(true);
				
				
			}
		}
     }
   
     void OnFingerUp(FingerUpEvent e)
     {
		// Only one highlight is hidden per release. The pause/back highlight is checked before the
		// pause-menu highlight.
		if(PauseActiveButton.activeSelf)
		{
			PauseActiveButton.SetActive(false);
		}
		else if(ActiveButton.activeSelf)
		{
			ActiveButton.SetActive(false);
		}
		
	     if (dragFingerIndex == e.Finger.Index && MenuDragging && !SetPause&&MenuDragging&&e.Finger.Index == dragFingerIndex)
				{
					  MenuDragging = false;
					
					
					
					RaycastHit ray;
					
					// Casts from the release point to a distance of 1000. A drop counts only when
					// the hit transform is the event gadget with the dragged index.
					if(Physics.Raycast(Camera.main.ScreenPointToRay(new Vector3(e.Position.x,e.Position.y,0)),out ray,1000))
					{
					
					
					if(ray.transform==GList.GetEventGadget(Gadget_Number))
					{
					
					
					
						GList.MenuGadgetDisappear(Gadget_Number);
						TutorialArrow.gameObject.SetActive(false);
						TutorialText.gameObject.SetActive(false);
						CardReader.animation.Stop();
					 	// On a hit the scale plane is toggled back here, once, as on a miss below.
					 	GList.ScalePlaneOnOff(Gadget_Number+1);
					}
					else
					{
						// Dropped on some other object: the icon returns to its start position.
						GList.GetMenuGadget(Gadget_Number).position=Menu_Gadget_Start_Position;
				     	GList.ScalePlaneOnOff(Gadget_Number+1);
					}
					
					
					}
					else
					{
						
					
						
						// Nothing hit at all: same snap-back as a miss.
						GList.GetMenuGadget(Gadget_Number).position=Menu_Gadget_Start_Position;
				     	GList.ScalePlaneOnOff(Gadget_Number+1);
				    }
					
				
				}
     }

     void OnTap(TapGesture gesture)
     {
		
		if(gesture.Selection!=null)
		{
		
			if(!SetPause)
			{
		      if(gesture.Selection.name=="PauseButton")
			  {
				 
				 Pause();
				  
			  }
			  
			    if(gesture.Selection.name=="BackButton")
			  {
				  Cam.UscalingCamera=true;
				  BackButton.gameObject.SetActive(false);
			  }
			  
			  // Objects tagged Code pass digit indexes 0 to 2 according to their name. Other names
			  // are ignored.
			  if(gesture.Selection.tag=="Code")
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
			  	  
			   // While paused, only the pause-menu buttons react, matched by object name.
			   switch(gesture.Selection.name)
				  {
					  case "PauseToMainMenuButton":
					  //on main
					  Application.LoadLevel("main");
					  SetPause=false;
					  break;
					  
					   
					  case "ResumeButton":
					   PauseObject.gameObject.SetActive(false);
					   PauseButton.gameObject.SetActive(true);
					   SetPause=false;
					   Cam.MovingCamera=true;
					  break;
					  
					   case "SoundOffButton":
					  // Only the label flips between the two texts. No audio setting is changed
					  // here.
					  if(SoundText.text=="sound:off")
					  {
						  SoundText.text="sound:on";
					  }
					  else
					  {
						  SoundText.text="sound:off";
					  }
					   
					  break;	  
				  }
		  }	
		}
     }
	void OnTapMain(TapGesture gesture)
	{
		
			if(gesture.Selection!=null)
			{ 
				
				
				if(!SetPause)
				{
					
					
					// While a gadget is being shown, any tap closes it. The same tap then goes on
					// to the checks below.
					if(Showing)
					{
						GList.MenuGadgetAppear(Gadget_Number);
						GList.ShowGadgetDisappear(Gadget_Number);
						BackButton.gameObject.SetActive(false);
						TutorialText.gameObject.SetActive(true);
						Invoke("UscalingCam",0.1f);
						
					}
					
					if(gesture.Selection.tag=="Scale")
					{
						Cam.ScalingCamera=true;
						Cam.ScalePlane= gesture.Selection;
					}
					
					else if(gesture.Selection.tag=="Code"&&!Coding)
					  {
						  Coding=true;
						  // Needs a gadget named Code in GadgetList; without that entry the
						  // dictionary lookup throws.
						  Gadget_Number=GadgetList["Code"];
						  Vector3 Pos=GList.CodePlane.position;
						  Pos.y-=1000;
						  GList.CodePlane.position=Pos;
						 
						  GList.MenuGadgetAppear(Gadget_Number);
						  
					  }
					
					
					// Picking up a gadget in the scene only works while Scaling is set and the
					// tapped name is a known gadget.
					if(Scaling&&GadgetList.ContainsKey(gesture.Selection.name))
					{
						
						Gadget_Number=GadgetList[gesture.Selection.name];
						TutorialArrow.parent=CardReaderObj;
						CardReader.animation.Play();
						TutorialText.text="Drag Access card icon on cardreader";
						TutorialText.gameObject.SetActive(false);
						GList.GadgetDisappear(Gadget_Number);
						BackButton.gameObject.SetActive(false);
						// Objects tagged Code are not passed to ShowGadget.
						if(gesture.Selection.tag!="Code")
						{
						GList.ShowGadget(Gadget_Number);
						}
						
					}
					
				}
			}
		
		
	}
	
	void Pause()
	{
		
		
		PauseButton.SetActive(false);
		   
		 PauseObject.gameObject.SetActive(true);
		 // Setting SetPause sends later taps to the pause-menu branch of OnTap and blocks
		 // dragging.
		 SetPause=true;
				  
		CytarenSdk.Instance.ShowInterstitial();
	}
	 void Start () 
	 {
		 

		
		
		 Half_Of_Screen_Width=GUISettings.MyScreen.x/2;
        Half_Of_Screen_Height=GUISettings.MyScreen.y/2;
		
		TutorialArrow.parent=	AccessCardObj;
		TutorialArrow.animation.Play();
		
		 // Index i is stored under each of the four object names of gadget i, so any of them
		 // resolves to the same gadget.
		 for(int i=0;i<GList.GadgetsCount();i++)
		 {
			  GadgetList[GList.GetGadget(i).name]=i;
		      MenuGadgetList[GList.GetMenuGadget(i).name]=i;
			  EventGadgetList[GList.GetEventGadget(i).name]=i;
		      ShowGadgetList[GList.GetShowGadget(i).name]=i;
		 }
	 }
	 /// <summary>
	 /// Called through Invoke 0.1 seconds after a shown gadget is closed, so the camera starts
	 /// unscaling a little after the tap.
	 /// </summary>
	 void UscalingCam()
	 {
		  Cam.UscalingCamera=true;
	 }
}
