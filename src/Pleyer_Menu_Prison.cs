/*
 * Handles player input and menu state for the prison level. Taps, drags and button presses on
 * scene objects are matched by name or tag and turned into gadget pickups, switch and code-bar
 * toggles, camera moves, pause, map and keypad actions. Start builds name-to-index dictionaries
 * from GList's arrays, and the finger and tap handlers use them to turn a selected object's name
 * into an index back into GList. Shared flags such as SetPause, Scaling, Showing, GUIPressed,
 * SetTitan and MenuDragging decide which branches run. Gadget_Number, saved to PlayerPrefs, is the
 * current puzzle step that the hints, the map and the timed GoThere camera jump all use.
 */
using UnityEngine;
using System.Collections.Generic;

public class Pleyer_Menu_Prison : MonoBehaviour
{
    public Camera_Move_Prison Cam;
    public GadgetsList_Prison GList;

    /// <summary>
    /// Four lookups from a scene object's name to its gadget index, one for each form of a gadget
    /// (world object, menu icon, event target, show copy). Start fills them; if two objects share a
    /// name, the later index wins because the indexer overwrites.
    /// </summary>
    private Dictionary<string, int> GadgetList = new Dictionary<string, int>();
    private Dictionary<string, int> MenuGadgetList = new Dictionary<string, int>();
    private Dictionary<string, int> EventGadgetList = new Dictionary<string, int>();
    private Dictionary<string, int> ShowGadgetList = new Dictionary<string, int>();
    public Transform Menu_Plane;

   //Buttons

    public GameObject PauseButton;
    /// <summary>
    /// Pause panel: Pause shows it and ResumeButton hides it again.
    /// </summary>
    public GameObject PauseObject;
    /// <summary>
    /// Pressed-state highlight that OnFingerDown moves just in front of the pause, back or hint
    /// button and OnFingerUp hides.
    /// </summary>
    public GameObject PauseActiveButton;
    public Transform ResumeButton;
    public Transform MainMenuButton;
    public Transform RestartButton;
    public Transform SounOffButton;
    /// <summary>
    /// Same pressed highlight, but for objects tagged PauseButtons.
    /// </summary>
    public GameObject ActiveButton;
    public GameObject HintButton;
    public Transform BackButton;
    /// <summary>
    /// Its text doubles as the sound state: SoundOffButton compares it with "sound:off" to decide
    /// which way to toggle.
    /// </summary>
    public TextMesh SoundText;

    // game logics
    public int Gadget_Number;
    /// <summary>
    /// Index into GList's switches of the last switch tapped, taken from SwitchesList.
    /// </summary>
    public int SwitchNumber;


    /// <summary>
    /// Camera-position markers, indexed the same as ArrPointofChangaPosition; the marker at the
    /// occupied position (arownumber) is hidden and the previously occupied one is shown again on
    /// each move.
    /// </summary>
    public GameObject[] ArrOfArrows;
    /// <summary>
    /// World positions the camera moves to, indexed by marker number; CamChangePosition and
    /// OnTapMain read it with that index.
    /// </summary>
    public Vector3[] ArrPointofChangaPosition;
    /// <summary>
    /// Marker name to marker index, so a tapped marker resolves to its camera position.
    /// </summary>
    private Dictionary<string, int> ArowList = new Dictionary<string, int>();
    /// <summary>
    /// Index of the camera position currently occupied; Start sets 12, and ShowMap uses it to place
    /// the map arrow.
    /// </summary>
    public int arownumber;
    private int currentarownumber;
    /// <summary>
    /// Contents of the OnGUI password field, compared with Password letter by letter.
    /// </summary>
    public string stringToEdit;

    /// <summary>
    /// Menu icon position saved when a drag starts, so a drop that misses can snap the icon back.
    /// </summary>
    private Vector3 Menu_Gadget_Start_Position;
    /// <summary>
    /// Half of the GUISettings.MyScreen reference size, subtracted in OnDrag so drag coordinates
    /// are centred on zero.
    /// </summary>
    private float Half_Of_Screen_Width;
    private float Half_Of_Screen_Height;

    public bool Coding;
    public bool FirstGadgetTaken;
    public bool MenuDragging;
    public bool SetPause;
    public bool SetTitan;
    public bool Scaling;
    public bool Showing;
    /// <summary>
    /// Set when a finger goes down on a GUI button or keypad key and cleared when a finger goes
    /// down on nothing; while set, OnTapMain skips world actions such as zooming, picking up and
    /// moving the camera.
    /// </summary>
    public bool GUIPressed;
    /// <summary>
    /// While true, OnGUI draws the password field; OnTapMain turns it on for the monitor and off
    /// for any other tap.
    /// </summary>
    public bool GUIStringOn;
    private string Password;
    
    /// <summary>
    /// One TextMesh per typed character; OnGUI writes up to eight slots.
    /// </summary>
    public TextMesh[] PasswordTexts;
    /// <summary>
    /// Letter colouring used by OnGUI: index 0 for a letter not in the password, 1 for one that is
    /// in it, 2 for one at the right position.
    /// </summary>
    public Material[] ArrMaterial;
    public GUISkin MyScin;
    public Font MyFont;

    public GameObject Map;
    /// <summary>
    /// Map markers indexed by gadget index; HideMap walks it with MapEvents' length, so it must be
    /// at least that long.
    /// </summary>
    public GameObject[] MapGadgets;
    /// <summary>
    /// Map markers for each gadget's event, indexed by gadget index.
    /// </summary>
    public GameObject[] MapEvents;
    public GameObject MapCodeBar;
    /// <summary>
    /// Map positions indexed by arownumber, one per camera position.
    /// </summary>
    public GameObject[] MapPlayerPositions;
    public GameObject MapArrow;
    public GameObject MapPassword;
    public TextMesh MapNeedToFind;
    /// <summary>
    /// Objective text per gadget index, shown by ShowMap for a gadget not yet used.
    /// </summary>
    private string[] MapEventsNames;
    

    /// <summary>
    /// Switch name to index in GList's switches, used for Switch and Pillow taps.
    /// </summary>
    private Dictionary<string, int> SwitchesList = new Dictionary<string, int>();

    /// <summary>
    /// Read for gadget 13 to choose the camera spot and map objective; not set in this class.
    /// </summary>
    public bool CodeBarsOpen;
    /// <summary>
    /// Read for gadget 14: once true, the camera and map move on to gadget 15.
    /// </summary>
    public bool PassworBrocken;
    /// <summary>
    /// Code-bar name to index for CodeBarsCoding.
    /// </summary>
    private Dictionary<string, int> BarList = new Dictionary<string, int>();

    private int GothereNum;

    bool android;
    string LevelName;

    /// <summary>
    /// Keypad presses since the display was last cleared; only the first four append a digit.
    /// </summary>
    int CodeCount;
    /// <summary>
    /// Index into GList.TitaniumCode of the code expected next; it advances after each correct
    /// entry and is never reset here.
    /// </summary>
    int CodeNumber;

    /// <summary>
    /// True when the gadget just before the selected one is still animating; this blocks hiding and
    /// showing the selected gadget.
    /// </summary>
    bool AnimPlaying;
    CytarenSdk sochosdk;

    /// <summary>
    /// Restores progress from PlayerPrefs and builds every name lookup the input handlers rely on,
    /// so it must finish before the first tap.
    /// </summary>
    void Start()
    {
        // A FirstTaken key means a gadget was already picked up in an earlier session; otherwise
        // the Hints object gets the prisonIntro message.
        if (PlayerPrefs.HasKey("FirstTaken"))
        {
			FirstGadgetTaken = true;
        }
        else
        {
            GameObject.Find("Hints").SendMessage("prisonIntro");
        }
        


        // GetInt returns 0 when the key is missing, so a fresh game starts at gadget 0.
        Gadget_Number = PlayerPrefs.GetInt("Gadget_number");

        if (PlayerPrefs.HasKey("FirstTaken"))
        {
            FirstGadgetTaken = true;
        }

        // Written only when missing; it becomes 1 when a gadget is used on its target and 0 when a
        // shown gadget goes back to the menu.
        if (!PlayerPrefs.HasKey("Used"))
        {
            PlayerPrefs.SetInt("Used", 0);
        }

        GList.ReadPlayerPrefs();
        Password = "escape3d";
        // Position 12 is the starting spot and also the fallback position in CamChangePosition;
        // its marker is hidden because the camera stands there.
        arownumber = 12;
        ArrOfArrows[arownumber].SetActive(false);
		PlayerPrefs.SetInt("PrisonIsNotNew",1);


        // Indexed by Gadget_Number in ShowMap, so 17 entries cover gadgets 0 to 16.
        MapEventsNames = new string[]
        {
            "Use the magnet to find a key",//0
            "use the key to open some door",//1
            "use the cheese to find a mouse",//2
            "use the nail to open some door",//3
            "use the key to open some door",//4
            "use the lockpick to open some door",//5
            "wet the paper",//6
            "use the wet paper to clean something",//7
            "use the card to open some doors",//8
            "Sharp the weight plate, using the stone",//9
            "Need to cut something",//10
            "use screwdriwer to unscrew something",//11
            " dig something ",//12
            "Connect contacts with wires",//13
            "Connect contacts with wires",//14
            string.Empty,//15
            "use the rope to climb up"//16
        };

        // Lets a tapped marker's name resolve to its index in OnTapMain.
        for (int i = 0; i < ArrOfArrows.Length; i++)
        {
            ArowList[GetArow(i).name] = i;
        }
        

        // Precomputed once for the drag mapping in OnDrag.
        Half_Of_Screen_Width = GUISettings.MyScreen.x / 2;
        Half_Of_Screen_Height = GUISettings.MyScreen.y / 2;

        // One loop fills all four gadget tables, so each GList gadget list needs at least
        // GadgetsCount entries.
        for (int i = 0; i < GList.GadgetsCount(); i++)
        {
            GadgetList[GList.GetGadget(i).name] = i;
            MenuGadgetList[GList.GetMenuGadget(i).name] = i;
            EventGadgetList[GList.GetEventGadget(i).name] = i;
            ShowGadgetList[GList.GetShowGadget(i).name] = i;
        }

        for (int i = 0; i < GList.Switches.Length; i++)
        {
            SwitchesList[GList.GetSwitch(i).name] = i;
        }


        for (int i = 0; i < GList.CodeBars.Length; i++)
        {
            BarList[GList.GetCodeBars(i).name] = i;
        }
        
    }
        
    /// <summary>
    /// Moves the camera to the spot for the current puzzle step. It picks a marker index, moves the
    /// main camera and Cam.ScalePivot there, aims at what should be done next, copies the rotation
    /// to Cam.Tmp and swaps which marker is hidden. GoThere schedules it between two camera
    /// toggles.
    /// </summary>
    void CamChangePosition ()
    {
        int arow;
        // Two tables: a used gadget sends the camera toward the next objective, an unused one
        // toward its own target. For example, gadget 5 unused goes to 1 and used goes to 6; any
        // unlisted number falls back to 12.
        if (GList.Gadget[Gadget_Number].GadgetUsed)
        {
            switch(Gadget_Number)
            {
                case 3:
                    arow = 16;
                    break;

                case 4:
                    arow = 14;
                    break;
                case 5:
                    arow = 6;
                    break;
                case 6:
                    arow = 22;
                    break;
                case 7:
                    arow = 1;
                    break;
                case 8:
                    arow = 7;
                    break;
                case 9:
                    arow = 7;
                    break;
                case 10:
                    arow = 14;
                    break;
                case 11:
                    arow = 22;
                    break;
                case 12:
                    arow = 7;
                    break;
                case 13:
                    // Gadget 13 once used depends on the code bars: spot 5 once they are open,
                    // spot 3 before.
                    if (CodeBarsOpen)
                    {
                        arow = 5;
                    }
                    else
                    {
                        arow = 3;
                    }
                    break;
                // Gadget 14 once used stays at spot 5 until the password is broken, then moves to
                // spot 2.
                case 14:
                    arow = 5;
                    if (PassworBrocken)
                    {
                        arow = 2;
                    }
                    break;
                case 15:
                    arow = 2;
                    break;
                default:
                    arow = 12;
                    break;
            };
            
        }
        else
        {
            // Before a gadget is used, the camera goes near the place it must be used; gadget 16
            // maps to spot 7.
            switch (Gadget_Number)
            {
                case 4:
                    arow = 18;
                    break;
                case 5:
                    arow = 1;
                    break;
                case 6:
                    arow = 22;
                    break;
                case 7:
                    arow = 1;
                    break;
                case 8:
                    arow = 4;
                    break;
                case 9:
                    arow = 7;
                    break;
                case 10:
                    arow = 14;
                    break;
                case 11:
                    arow = 22;
                    break;
                case 12:
                    arow = 7;
                    break;
                case 13:
                    arow = 3;
                    break;
                case 14:
                    arow = 5;
                    break;
                case 16:
                    arow = 7;
                    break;
                default:
                    arow = 12;
                    break;
            };
            
        }
        
        // The same point is given to the camera and to Cam's scale pivot, so a later zoom starts
        // from the new spot.
        Vector3 CameraPosition = ArrPointofChangaPosition[arow];
        GList.MCamera.position = CameraPosition;
        Cam.ScalePivot.position = CameraPosition;
        // Aim for an unused gadget: the gadget itself before any pickup, otherwise its event
        // target.
        if (!GList.Gadget[Gadget_Number].GadgetUsed)
        {
            if (FirstGadgetTaken == false)
            {
                GList.MCamera.transform.LookAt(GList.Gadget[Gadget_Number].Gadget);
            }
            else
            {
                GList.MCamera.transform.LookAt(GList.Gadget[Gadget_Number].Event_Gadget);
            }
        }
        else
        {
            // Aim for a used gadget: 11 and 13 face their own after-event object, 14 faces switch
            // 43 in its off or on form, and any other gadget faces the next gadget.
            if (Gadget_Number == 11 || Gadget_Number == 13)
            {
                GList.MCamera.transform.LookAt(GList.Gadget[Gadget_Number].Gadget_After_Event);
            }
            else if (Gadget_Number == 14)
            {
                if (!GList.Switches[43].SwitchOnOF)
                {
                    GList.MCamera.LookAt(GList.Switches[43].Switch);
                }
                else
                {
                    GList.MCamera.LookAt(GList.Switches[43].SwitchAfterEvent);
                }
            }
            else
            {
                GList.MCamera.transform.LookAt(GList.Gadget[Gadget_Number + 1].Gadget);
            }

            // Overrides the switch-43 aim chosen above, so once the password is broken the camera
            // faces gadget 15.
            if (Gadget_Number == 14 && PassworBrocken)
            {
                GList.MCamera.transform.LookAt(GList.Gadget[Gadget_Number + 1].Gadget);
            }
        }

        // Cam.Tmp takes the new orientation so it matches the moved camera.
        Cam.Tmp.transform.rotation = GList.MCamera.rotation;
        
        // Skipped when the spot does not change, so the current marker stays hidden.
        if (arow != arownumber)
        {
            ArrOfArrows[arownumber].SetActive(true);
            ArrOfArrows[arow].SetActive(false);
            arownumber = arow;
        }


    }
    /// <summary>
    /// Flips the main camera's active state; GoThere calls it twice to hide and then restore the
    /// view around the jump.
    /// </summary>
    void CameraOnOff()
    {
        if (GList.MCamera.gameObject.activeSelf)
        {
            GList.MCamera.gameObject.SetActive(false);
        }
        else
        {
            GList.MCamera.gameObject.SetActive(true);
        }
    }

    public GameObject GetArow(int ID)
    {
        return ArrOfArrows[ID];
    }

    /// <summary>
    /// Timeline: camera off at 0.2 s, move at 0.22 s, camera on at 0.4 s, so the jump happens while
    /// the camera is disabled.
    /// </summary>
    void GoThere()
    {
        Invoke("CameraOnOff", 0.2f);
        Invoke("CamChangePosition", 0.22f);
        Invoke("CameraOnOff", 0.4f);
    }

    /// <summary>
    /// Moves the dragged menu icon under the finger; only the finger that started the drag counts,
    /// and nothing moves while paused.
    /// </summary>
    void OnDrag(DragGesture gesture)
    {
        if (gesture.Phase == ContinuousGesturePhase.Updated && MenuDragging && !SetPause && gesture.Fingers[0].Index == dragFingerIndex)
        {
            Vector3 pos = GList.GetMenuGadget(Gadget_Number).transform.localPosition;
            // Screen pixels become reference units centred on zero. With MyScreen.x of 800 on a
            // 1600-pixel screen, a finger at x=1200 gives 1200/1600*800-400 = 200. z is kept.
            pos.x = (gesture.Position.x) / Screen.width * GUISettings.MyScreen.x - Half_Of_Screen_Width;
            pos.y = (gesture.Position.y) / Screen.height * GUISettings.MyScreen.y - Half_Of_Screen_Height;
            GList.GetMenuGadget(Gadget_Number).transform.localPosition = pos;
        }

    }

    /// <summary>
    /// Starts a menu drag or shows a pressed highlight, and sets GUIPressed for the buttons that
    /// should block world taps.
    /// </summary>
    void OnFingerDown(FingerDownEvent e)
    {

        
        if (e.Selection != null)
        {
            // A registered menu icon starts a drag only when no drag is in progress, so a second
            // finger cannot take over.
            if (e.Selection.name != "Menu_Plane" && MenuDragging == false && MenuGadgetList.ContainsKey(e.Selection.name))
            {
                MenuDragging = true;
                Gadget_Number = MenuGadgetList[e.Selection.name];
                // Gadget 10 hides the pillow scale planes instead of toggling its own scale plane;
                // OnFingerUp turns them back on.
                if (Gadget_Number != 10)
                {
                    GList.ScalePlaneOnOff(Gadget_Number);
                }
                else
                {
                    GList.ScalePlanesPilows.SetActive(false);
                }
                // Remembered so OnDrag and OnFingerUp act only on this finger.
                dragFingerIndex = e.Finger.Index;
                Menu_Gadget_Start_Position = GList.GetMenuGadget(Gadget_Number).transform.position;
            }
            else
            {
                // Pause, back and hint each set GUIPressed and show the highlight half a unit
                // nearer along z; return skips the tag checks below.
                switch (e.Selection.name)
                {
                    case "PauseButton":
                        {
                            GUIPressed = true;
                            Vector3 InWorld = e.Selection.transform.position;
                            InWorld.z -= 0.5f;
                            PauseActiveButton.transform.position = InWorld;
                            PauseActiveButton.SetActive(true);
                            return;
                        }
                        
                    case "BackButton":
                        {
                            GUIPressed = true;
                            Vector3 InWorld = e.Selection.transform.position;
                            InWorld.z -= 0.5f;
                            PauseActiveButton.transform.position = InWorld;
                            PauseActiveButton.SetActive(true);
                            return;
                        }
                    case "HintButton":
                        {
                            GUIPressed = true;
                            Vector3 InWorld = e.Selection.transform.position;
                            InWorld.z -= 0.5f;
                            PauseActiveButton.transform.position = InWorld;
                            PauseActiveButton.SetActive(true);
                            return;
                        }
                }

                // Tagged buttons use their own highlights: ActiveButton for pause-menu buttons and
                // TitaniumActive for keypad keys. Neither sets GUIPressed here.
                if (e.Selection.tag == "PauseButtons")
                {

                    
                    Vector3 InWorld = e.Selection.transform.position;
                    InWorld.z -= 0.5f;
                    ActiveButton.transform.position = InWorld;
                    ActiveButton.gameObject.SetActive(true);

                }
                else if (e.Selection.tag == "Numbers")
                {
                    
                    Vector3 InWorld = e.Selection.transform.position;
                    InWorld.z -= 0.5f;
                    GList.TitaniumActive.transform.position = InWorld;
                    GList.TitaniumActive.SetActive(true);

                }
            }

        }
        else
        {
            // A touch on nothing clears GUIPressed, which enables world taps in OnTapMain again;
            // touching an object that is not a button leaves the flag as it was.
            GUIPressed = false;
        }
        



        
    }
    /// <summary>
    /// Finger index recorded at drag start and compared in OnDrag and OnFingerUp.
    /// </summary>
    int dragFingerIndex;
    int dragFinger;

    /// <summary>
    /// Hides the pressed highlights and, for the dragging finger, ends the drag by raycasting under
    /// the finger to see where the icon was dropped.
    /// </summary>
    void OnFingerUp(FingerUpEvent e)
    {
        
        
        //buttons
        if (PauseActiveButton.activeSelf)
        {
            // If both highlights are showing, only PauseActiveButton is hidden on this release.
            PauseActiveButton.SetActive(false);
        }        
        else if (ActiveButton.activeSelf)
        {
            ActiveButton.SetActive(false);
        }

        // HasTitaniumActive is tested first, so TitaniumActive is touched only when GList reports
        // one.
        if (GList.HasTitaniumActive && GList.TitaniumActive.activeSelf)
        {
            GList.TitaniumActive.SetActive(false);
        }
        
        //dragging detector
 
        if (dragFingerIndex == e.Finger.Index && MenuDragging && !SetPause)
        {
            // Clearing MenuDragging first means a second release of the same finger does nothing.
            if (MenuDragging && e.Finger.Index == dragFingerIndex)
            {
                MenuDragging = false;

                RaycastHit rayHit;

                // The ray comes from the main camera through the release point and checks
                // colliders up to 1000 units away.
                if (Physics.Raycast(Camera.main.ScreenPointToRay(new Vector3(e.Position.x, e.Position.y, 0f)), out rayHit, 1000f))
                {
                    print(rayHit.transform.name);
                    // The drop succeeds only if the ray hits this gadget's own event target.
                    if (rayHit.transform == GList.GetEventGadget(Gadget_Number))
                    {

                        // On success the use is saved, the gadget is marked used and its menu icon
                        // removed.
                        PlayerPrefs.SetInt("Used", 1);
                        GList.Gadget[Gadget_Number].GadgetUsed = true;
                        GList.MenuGadgetDisappear(Gadget_Number);
                        GList.ScalePlaneOnOff(Gadget_Number);

                        // Gadgets 3 and 4 also open switches 4 and 9: the clip is added under the
                        // name "open" before it is played, and the switch is marked on.
                        if (Gadget_Number == 3)
                        {
                            
                            Animation AN = GList.Switches[4].Switch.GetComponent<Animation>();
                            AN.AddClip(GList.Switches[4].SwitchOnAnim, "open");
                            AN.Play("open");
                 
                            GList.Switches[4].SwitchOnOF = true;
                        }
                        if (Gadget_Number == 4)
                        {
                            
                            Animation AN = GList.Switches[9].Switch.GetComponent<Animation>();
                            AN.AddClip(GList.Switches[9].SwitchOnAnim, "open");
                            AN.Play("open");
                       
                            GList.Switches[9].SwitchOnOF = true;
                        }

                    }
                    else
                    {
                        // A miss snaps the icon back; gadget 10 can still cut a pillow or duvet by
                        // tag before snapping back.
                        if (Gadget_Number == 10)
                        {
                            if (rayHit.transform.tag == "Pillow")
                            {
                                GList.CutPillow(rayHit.transform);
                            }
                            else if (rayHit.transform.tag == "Duvet")
                            {
                                GList.CutDuvet(rayHit.transform);
                            }
                            GList.GetMenuGadget(Gadget_Number).transform.position = Menu_Gadget_Start_Position;
                            GList.ScalePlaneOnOff(Gadget_Number);
                            GList.ScalePlanesPilows.SetActive(true);
                        }
                        else
                        {
                            GList.GetMenuGadget(Gadget_Number).transform.position = Menu_Gadget_Start_Position;
                        }
                    }
                    // After any hit the scale plane is toggled again and the pillow planes are
                    // turned back on for gadget 10.
                    GList.ScalePlaneOnOff(Gadget_Number);
                    if (Gadget_Number == 10)
                    {
                        GList.ScalePlanesPilows.SetActive(true);
                    }
                }
                else
                {
                    // The ray hit nothing: snap the icon back and restore the planes as above.
                    GList.GetMenuGadget(Gadget_Number).transform.position = Menu_Gadget_Start_Position;
                    GList.ScalePlaneOnOff(Gadget_Number);
                    if (Gadget_Number == 10)
                    {
                        GList.ScalePlanesPilows.SetActive(true);
                    }
                }


            }
           
        }
        
    }

    /// <summary>
    /// Shows the password field while GUIStringOn is set, colours each typed letter by how it
    /// matches, and unlocks on an exact match.
    /// </summary>
    void OnGUI()
    {

        
        
        
            // The field holds at most 8 characters and sits centred 100 px below the screen
            // middle.
            if (GUIStringOn)
            {
                GUI.skin = MyScin;
                stringToEdit = GUI.TextField(new Rect(Screen.width / 2 - 100, Screen.height / 2 + 100, 200, 50), stringToEdit, 8);
                if (stringToEdit.Length > 0)
                {
                    int length = stringToEdit.Length;
                    char ch;
                    for (int i = 0; i < length; i++)
                    {
                        // Each letter fills its slot with material 1 if the password contains it
                        // anywhere, else 0, then 2 if it matches the same position. If the
                        // password were "cat", typing "tax" would colour t as 1, a as 2 and x as
                        // 0.
                        string Letter = stringToEdit[i].ToString();
                        PasswordTexts[i].text = Letter;
                        if (Password.Contains(Letter))
                        {
                            PasswordTexts[i].renderer.material = ArrMaterial[1];
                        }
                        else
                        {
                            PasswordTexts[i].renderer.material = ArrMaterial[0];
                        }

                        // Indexed by typed position; the 8-character field limit keeps i below the
                        // password's length.
                        ch = Password[i];
                        if (ch.ToString() == Letter)
                        {
                            PasswordTexts[i].renderer.material = ArrMaterial[2];
                        }
                    }

                    // Slots past the typed length are blanked, so deleted characters disappear.
                    if (length < 8)
                    {
                        for (int i = length; i < 8; i++)
                        {
                            PasswordTexts[i].text = string.Empty;
                        }
                    }
                }
                // For an empty field the loop above does not run, so slot 0, the last one left
                // after deleting, is cleared here.
                if (stringToEdit == string.Empty)
                {
                    PasswordTexts[0].text = string.Empty;
                }
                // An exact match closes the field and hands off to GList.PasswordEnter.
                if (stringToEdit == Password)
                {
                    GUIStringOn = false;
                    GList.PasswordEnter();
                }
            }
        



        




    }

    /// <summary>
    /// Handles taps on world objects while not paused: password monitor, code bars, switches,
    /// returning a shown gadget, zooming, picking up gadgets and moving between camera spots.
    /// </summary>
    void OnTapMain(TapGesture gesture)
    {

        
        
        if (gesture.Selection != null)
        {
            string Tag = gesture.Selection.tag;
            if (SetPause == false)
            {
                // Any tap other than the monitor closes the password field.
                if (!GUIPressed && gesture.Selection.name == "MonitorInsertCode")
                {
                    GUIStringOn = true;
                }
                else
                {
                    GUIStringOn = false;
                }
                
                // BarList's indexer throws KeyNotFoundException if a CodeBars-tagged object is not
                // registered in it.
                if (Tag == "CodeBars")
                {
                    GList.CodeBarsCoding(BarList[gesture.Selection.name]);
                    
                }
                else if (Tag == "Switch" || Tag == "Pillow")
                {
                    // Unregistered Switch or Pillow names are ignored.
                    if (SwitchesList.ContainsKey(gesture.Selection.name))
                    {
                        SwitchNumber = SwitchesList[gesture.Selection.name];
                        GList.SwitchOnOff(SwitchNumber);
                    }
                    

                }

                // While a gadget is being shown, any tap returns it to the menu and resets Used.
                // Titanium keys stay shown; any other gadget is hidden, the back button goes away
                // and Cam is told to unscale after 0.1 s.
                if (Showing)
                {
                    GList.MenuGadgetAppear(Gadget_Number);
                    PlayerPrefs.SetInt("Used", 0);


                    if (GList.Gadget[Gadget_Number].Gadget.name != "TitaniumKey" && GList.Gadget[Gadget_Number].Gadget.name != "TitaniumKey1")
                    {
                        GList.ShowGadgetDisappear(Gadget_Number);
                        BackButton.gameObject.SetActive(false);
                        Invoke("UscalingCam", 0.1f);
                    }
                    



                }

                // A Scale-tagged object starts the camera zoom toward it when no zoom is active.
                if (!GUIPressed)
                {
                    if (Tag == "Scale" && Scaling == false && SetPause == false && GUIPressed == false)
                    {
                        Cam.ScalingCamera = true;
                        Cam.ScalePlane = gesture.Selection.transform;
                    }
                }
                

                // While zoomed, tapping a registered gadget makes it the current step and saves it
                // at once.
                if (Scaling && !GUIPressed)
                {
                    if (GadgetList.ContainsKey(gesture.Selection.name))
                    {
                        Gadget_Number = GadgetList[gesture.Selection.name];
                        PlayerPrefs.SetInt("Gadget_number", Gadget_Number);


                        if (FirstGadgetTaken == false)
                        {
                            FirstGadgetTaken = true;
                            PlayerPrefs.SetInt("FirstTaken", 1);
                        }
                        

                        // If the previous gadget's animation is still playing, pickup is blocked
                        // so that animation is not skipped.
                        AnimPlaying = false;
                        if (Gadget_Number > 0 && GList.Gadget[Gadget_Number - 1].HasAnimation)
                        {
                            if (GList.Gadget[Gadget_Number - 1].GadgetAnimation.isPlaying)
                            {
                                AnimPlaying = true;
                            }
                            else
                            {
                                AnimPlaying = false;
                            }
                        }
                        
                        // Gadget_Number is already updated and saved even when AnimPlaying blocks
                        // the pickup. Code-tagged gadgets are never hidden or shown here, and
                        // titanium keys are shown without being hidden.
                        if (Tag != "Code" && !AnimPlaying)
                        {
                            if (gesture.Selection.name != "TitaniumKey" && gesture.Selection.name != "TitaniumKey1")
                            {
                                GList.GadgetDisappear(Gadget_Number);
                            }
                            
                            GList.ShowGadget(Gadget_Number);
                        }
                        
                        
                    }
                }
                
                
                
                
                        // Moving between camera spots is allowed only when not zoomed, coding or
                        // showing, and no GUI press is active.
                        if (Scaling == false &&
                            Coding == false &&
                            Showing == false 
                            && !GUIPressed
                            )
                        {
                            if (Tag == "CameraChangePosition")
                            {
                                
                                // The tapped marker is hidden and the old one shown; Cam moves
                                // through ElsePivot. The marker name must be in ArowList.
                                currentarownumber = arownumber;
                                arownumber = ArowList[gesture.Selection.name];
                                ArrOfArrows[arownumber].SetActive(false);
                                ArrOfArrows[currentarownumber].SetActive(true);
                                Vector3 CameraPosition = ArrPointofChangaPosition[arownumber];
                                Cam.ElsePivot.position = CameraPosition;
                                Cam.CameraChangePosition();                           
                            }
                        }

            }
        }
        

    }

    /// <summary>
    /// Closes the map: hides every overlay that ShowMap may have turned on, then unpauses, frees
    /// the camera and restores the hint button.
    /// </summary>
    private void HideMap()
    {
        if (MapNeedToFind.gameObject.activeSelf)
        {
            MapNeedToFind.gameObject.SetActive(false);
        }

        // Walks both arrays with MapEvents' length, since ShowMap can activate an entry in either
        // one.
        for (int i = 0; i < MapEvents.Length; i++)
        {
            if (MapEvents[i].activeSelf)
            {
                MapEvents[i].SetActive(false);
            }
            if (MapGadgets[i].activeSelf)
            {
                MapGadgets[i].SetActive(false);
            }
        }
        if (MapCodeBar.activeSelf)
        {
            MapCodeBar.SetActive(false);
        }
        if (MapPassword.activeSelf)
        {
            MapPassword.gameObject.SetActive(false);
        }
        // Undoes the pause that tsShowHint set, so OnTap goes back to handling normal buttons.
        Map.SetActive(false);
        SetPause = false;
        Cam.MovingCamera = true;
        HintButton.SetActive(true);
    }

    void LoadLevel()
    {
        Application.LoadLevel(LevelName);
    }




    /// <summary>
    /// Handles button taps in three groups: keypad keys when SetTitan is set, in-game buttons when
    /// not paused, and pause and map buttons when paused.
    /// </summary>
    void OnTap(TapGesture gesture)
    {
        
        
        if (gesture.Selection != null)
        {
            string name = gesture.Selection.name;
            // The keypad block runs before the pause checks, so one tap can also fall through to
            // the matching pause branch below.
            if (SetTitan)
            {
                if (name == "PauseButton")
                {
                    Pause();
                }

                if (gesture.Selection.tag == "Numbers")
                {
                    switch (gesture.Selection.name)
                    {
                        // C clears the display and count, Off closes the keypad, and any other key
                        // appends its own name.
                        case "C":
                            GList.Titaniumtext.text = string.Empty;
                            CodeCount = 0;
                            break;
                        case "Off":
                            TitaniumOff();
                            break;
                        default:
                            // The count rises before the test, so only four presses append; a
                            // fifth press is ignored until C resets the count.
                            CodeCount++;
                            if (CodeCount < 5)
                            {
                                GList.Titaniumtext.text = GList.Titaniumtext.text + gesture.Selection.name;
                                // A match shows "Right !", marks the gadget used, closes after 0.5
                                // s, moves on to the next code and removes both forms of the
                                // gadget.
                                if (GList.Titaniumtext.text == GList.TitaniumCode[CodeNumber])
                                {
                                    GList.Titaniumtext.text = "Right !";
                                    GList.Gadget[Gadget_Number].GadgetUsed = true;
                                    Invoke("TitaniumOff", 0.5f);
                                    CodeNumber++;
                                    GList.GadgetDisappear(Gadget_Number);
                                    GList.MenuGadgetDisappear(Gadget_Number);
                                }
                            }
                            break;
                    }
                    // Keypad presses set GUIPressed so OnTapMain's world actions stay blocked
                    // until a finger lands on empty space.
                    GUIPressed = true;
                }
            }

            if (SetPause == false)
            {
                switch (name)
                {
                    case "PauseButton":
                        {

                            Pause();
                            break;
                        }
                    // Leaves the zoomed view by asking Cam to unscale.
                    case "BackButton":
                        {
                            Cam.UscalingCamera = true;
                            BackButton.gameObject.SetActive(false);
                            break;
                        }
                    default:
                        break;
                }
                // The hint id is the gadget number followed by 1 if used, else 0: gadget 7 unused
                // sends "70", gadget 12 used sends "121".
                if (name == "HintButton")
                {
                    string Hintsnumber = string.Empty + Gadget_Number;
                    print("Gadget_Number" + Gadget_Number);
                    if (GList.Gadget[Gadget_Number].GadgetUsed)
                    {
                        Hintsnumber += "1";
                    }
                    else
                    {
                        Hintsnumber += "0";
                    }

                    GameObject.Find("Hints").SendMessage("helperClicked", Hintsnumber);
                }
            }
            else if (SetPause)
            {
                
                
                switch (name)
                {
                    case "PauseToMainMenuButton":
                        {
                            // From the pause menu, steps up to 10 load the "main" scene; later
                            // steps send showGameOverScreen to the Panel-GameOver object.
                            if (Gadget_Number <= 10)
                            {
                                Application.LoadLevel("main");
                            }
                            else
                            {
                                GameObject.Find("Panel-GameOver").SendMessage("showGameOverScreen");
                            }
                            
                            break;
                        }
                    case "ResumeButton":
                        {

                            // Resuming brings back the back button when zoomed, otherwise the hint
                            // button.
                            PauseObject.SetActive(false);
                            PauseButton.SetActive(true);
                            SetPause = false;
                            Cam.MovingCamera = true;
                            if (!Scaling)
						    {
                            	HintButton.SetActive(true);
                        	}
							if (Scaling)
							{
								BackButton.gameObject.SetActive(true);	
							}
                            break;
                        }
                    case "MapResumeButton":
                        {
                            HideMap();

                            break;
                        }
                    case "GoThereButton":
                        {
                            // HideMap fires at 0.2 s, the same moment GoThere first turns the
                            // camera off.
                            Invoke("HideMap", 0.2f);

                            GoThere();
                            break;
                        }
                    case "SoundOffButton":
                        {
                            // Any text other than "sound:off" counts as on, so the first press
                            // mutes; volume switches between 0 and 1.
                            if (SoundText.text == "sound:off")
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
                        }
                    case "RestartButton":
                        {
                            // GList's saved progress is cleared before the current scene is
                            // reloaded.
                            GList.DeletePlayerPrefs();
                            Application.LoadLevel(Application.loadedLevel);

                            break;
                        }
                    default:
                        break;
                }
            }
        }
        

    }
    /// <summary>
    /// Delay target for OnTapMain, so Cam starts unscaling 0.1 s after a shown gadget is put away.
    /// </summary>
    void UscalingCam()
    {
        Cam.UscalingCamera = true;
    }
    /// <summary>
    /// Closes the keypad menu if GList has one, replaces the pause button with the pause panel,
    /// requests an interstitial from the SDK instance, hides the hint button and leaves keypad
    /// mode.
    /// </summary>
    void Pause()
    {
		if (GList.HasHitanium && GList.TitaniumMenu.activeSelf)
		{
			GList.TitaniumMenu.SetActive(false);
		}
		PauseButton.SetActive(false);
        PauseObject.gameObject.SetActive(true);

        CytarenSdk.Instance.ShowInterstitial();
        
        HintButton.SetActive(false);
        SetPause = true;
		
		if (SetTitan)
		{
			SetTitan = false;
		}
    }
    /// <summary>
    /// Closes the keypad and its gadget label, clears the display, count, SetTitan and Showing, and
    /// restores the back button; CodeNumber is kept.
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
    /// Opens the map with an arrow for the camera's spot and facing, and marks the current
    /// objective together with its text.
    /// </summary>
    void ShowMap()
    {
        if (BackButton.gameObject.activeSelf)
        {
            BackButton.gameObject.SetActive(false);
        }
        HintButton.SetActive(false);

        Map.SetActive(true);
        
        Vector3 MapArrowRotVector = new Vector3(0, 0, 0);
        // The arrow sits on the map point for the current camera spot and copies only the camera's
        // yaw, with x and z rotation set to zero.
        Vector3 MapArrowPosVector = MapPlayerPositions[arownumber].transform.position;
        Quaternion MapArrowPos = GList.MCamera.rotation;

        MapArrow.transform.position = MapArrowPosVector;
        MapArrowRotVector.y = MapArrowPos.eulerAngles.y;
        MapArrowPos.eulerAngles = MapArrowRotVector;
        MapArrow.transform.localRotation = MapArrowPos;

                        // Objective order: the first pickup before anything is taken, then an
                        // unused gadget's event, then special steps for 13 (code bars) and 14
                        // (switch 43, then password), otherwise the next gadget.
                        if (FirstGadgetTaken == false)
                        {
                            MapGadgets[0].SetActive(true);
                            MapNeedToFind.gameObject.SetActive(true);
                            MapNeedToFind.text = "Need to find : magnet";
                    }
                        else
                        {
                            if (!GList.Gadget[Gadget_Number].GadgetUsed)
                            {
                                MapEvents[Gadget_Number].SetActive(true);
                                MapNeedToFind.gameObject.SetActive(true);
                                MapNeedToFind.text = MapEventsNames[Gadget_Number];
                            }
                            else
                            {
                                if (Gadget_Number == 13)
                                {
                                    if (CodeBarsOpen == false)
                                    {
                                        MapCodeBar.SetActive(true);
                                        MapNeedToFind.gameObject.SetActive(true);
                                        MapNeedToFind.text = "Need to find :  numbers";
                                    }
                                    else
                                    {
                                        MapGadgets[Gadget_Number + 1].SetActive(true);
                            MapNeedToFind.gameObject.SetActive(true);
                                    string Need;
                                    // The label prefers the gadget's Gadget_Name and falls back to
                                    // its object name when that is empty.
                                    if (GList.Gadget[Gadget_Number + 1].Gadget_Name != string.Empty)
                                    {
                                        Need = GList.Gadget[Gadget_Number + 1].Gadget_Name;
                                    }
                                    else
                                    {
                                        Need = GList.Gadget[Gadget_Number + 1].Gadget.name;
                                    }
                                    MapNeedToFind.text = "Need to find : " + Need; 
                                    }
                                }
                                else
                                {
                                    if (Gadget_Number == 14)
                                    {
                                        if (!GList.Switches[43].SwitchOnOF)
                                        {
                                            MapEvents[14].SetActive(true);
                                            MapNeedToFind.gameObject.SetActive(true);
                                            MapNeedToFind.text = "turn on the switch";
                                        }
                                        else
                                        {
                                            if (!PassworBrocken)
                                            {
                                                MapPassword.SetActive(true);
                                                MapNeedToFind.gameObject.SetActive(true);
                                                MapNeedToFind.text = "crack the password";
                                            }
                                            else
                                            {
                                                MapGadgets[Gadget_Number + 1].SetActive(true);
                                                MapNeedToFind.gameObject.SetActive(true);
                                    string Need;
                                    if (GList.Gadget[Gadget_Number + 1].Gadget_Name != string.Empty)
                                    {
                                        Need = GList.Gadget[Gadget_Number + 1].Gadget_Name;
                                    }
                                    else
                                    {
                                        Need = GList.Gadget[Gadget_Number + 1].Gadget.name;
                                    }
                                    MapNeedToFind.text = "Need to find : " + Need; 
                                            }
                                        }
                                    }
                                    else
                                    {
                                        MapGadgets[Gadget_Number + 1].SetActive(true);
                            MapNeedToFind.gameObject.SetActive(true);
                                    string Need;
                                    if (GList.Gadget[Gadget_Number + 1].Gadget_Name != string.Empty)
                                    {
                                        Need = GList.Gadget[Gadget_Number + 1].Gadget_Name;
                                    }
                                    else
                                    {
                                        Need = GList.Gadget[Gadget_Number + 1].Gadget.name;
                                    }
                                    MapNeedToFind.text = "Need to find : " + Need; 

                                    }

                                }


                            }

                        }
    }

    void Update()
    {
    }

    /// <summary>
    /// Pauses and freezes the camera, then opens the map after 0.15 s; it is closed through
    /// MapResumeButton or GoThereButton, both handled in OnTap's paused branch.
    /// </summary>
    void tsShowHint()
    {
        SetPause = true;
        Cam.MovingCamera = false;
        Invoke("ShowMap", 0.15f);
    }
}
