/*
 * Runs the helicopter game's main menu and switches between the menu and play. Awake stores the
 * single instance behind the static helpers. Start builds the bottom bar of aircraft and store
 * buttons, then selects the last saved aircraft. Selecting an aircraft fills the mission list,
 * puts the aircraft and camera pivot on the first mission's helipad, and shows either Buy or Fly.
 * Player choices are kept in PlayerPrefs: the aircraft under LAST_SELECTED_AIRCRAFT and the
 * mission under MISSION_INDEX. Many methods read these keys back instead of keeping fields.
 * SetGameStatus moves the audio listener, cameras, HUD and music between the two modes.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

public class GameController : MonoBehaviour 
{	
	/// <summary>
	/// restore_purchase is pinned to 0 and the others follow as 1 to 4. OnMainBarButtonClicked and
	/// SetupButton branch on these values, read from each button's NGUIButtonListener.
	/// </summary>
	public enum ButtonType : int {restore_purchase = 0, remove_ads, pack, aircraft, mission};
	public enum GameStatus : int {main_menu, game_play, game_pause};

	/// <summary>
	/// Awake applies this time scale, so any slowdown left over from gameplay is reset when this
	/// scene starts.
	/// </summary>
	public static int MENU_TIMESCALE = 1;
	/// <summary>
	/// PlayerPrefs key for the selected mission's position in the current aircraft's list. A
	/// mission id is built as aircraft name, underscore, this index.
	/// </summary>
	public static string MISSION_INDEX = "MISSION_INDEX";
	public static string SPRITE_ICON = "Icon";
	public static string ICON_PREFIX = "icon_";
	public static string BUTTON_BUY = "LabelPrice";
	public static string LABEL_PRICE = "BUTTON_BUY";
	/// <summary>
	/// Child object names looked up with FindChild on bar and mission buttons. A renamed child in
	/// the prefab makes FindChild return null and the following GetComponent call throw.
	/// </summary>
	public static string SELECTED_OVERLAY = "SpriteSelected";
	public static string BUTTON_RESTORE_PURCHASES = "RestorePurchases";
	public static string BUTTON_REMOVE_ADS = "removeads";
	public static string AIRCRAFT_BUTTONS = "AIRCRAFT_BUTTONS";
	/// <summary>
	/// PlayerPrefs key that GetLastSelectedAircraft, SaveSelectedAircraft and the click handlers
	/// use for the chosen aircraft's prefab name.
	/// </summary>
	public static string CURRENT_MISSION = "CURRENT_MISSION";
	public static string LAST_SELECTED_AIRCRAFT = "LAST_SELECTED_AIRCRAFT";
	public static string LAST_SELECTED_LIVERY = "LAST_SELECTED_LIVERY";
	
	

	//PARA MISSIONLISTITEM.CS
	public static string MISSION_LABEL_HOUR = "LabelHour";
	public static string MISSION_LABEL_FLIGHT = "LabelFlight";
	public static string MISSION_LABEL_FROM = "LabelFrom";
	public static string MISSION_LABEL_TO = "LabelTo";
	public static string MISSION_ICON_LOCKER = "Locker";
	public static string MISSION_SELECTION_MARK = "SpriteSelected";
	//PARA MISSIONLISTITEM.CS
	
	public GameStatus gameStatus;
	public GameObject nguiHUD;
	public GameObject nguiMainMenu;
	public GameObject hideShadow;
	[HideInInspector] public GameObject nguiHUDInstance;
	public GameObject cameraAnimatorPivot;
	public GameObject[] listOfSpawnPoints;
	public GameObject aircraftMenu;
	public GameObject buttonMoreGas;
	
	public UISprite fuelIndicator;
	
	public GameObject prefabMainBarButton;
	public GameObject prefabListOfMissionsButton;

	public string[] listOfMainBarItemOrganization;

	public GameObject buttonFlyNow;
	public GameObject buttonBuyNow;
	public GameObject buttonQuit;
	public UILabel lableAircraftName;
	public GameObject labelWeaponIncluded;

	public UIGrid mainBarGrid;
	public UIGrid missionsGrid;
	
	/// <summary>
	/// Holds the current aircraft's Mission objects, indexed by mission index. FillMissionPanel
	/// rebuilds it, and SetupMissionButton and ChangeHelipad index into it, so it must be filled
	/// before either of them runs.
	/// </summary>
	private ArrayList arrayOfMissions =  new ArrayList();

	public CameraAnimationPlayer cameraAnimationPlayer;
	public MissionCreator missionCreator;
	
	/// <summary>
	/// Selection overlay of the highlighted bar button, kept so the next selection can hide it
	/// before showing its own.
	/// </summary>
	private UISprite lastSelectedOverlay;
	private bool resetGridObjectPosition;
	private bool mainBarStartPositionSet;

	[HideInInspector] public AircraftList aircraftList;

	/// <summary>
	/// Aircraft name waiting for the screen fade, stored by PrepareToSelectAircraft and read by
	/// OnFadeScreenAircraft when the fade calls back.
	/// </summary>
	private string nextPrefabName;
	private string[] nextLiveryInfo;

	private bool camerasAtivated;

	/// <summary>
	/// Set in Awake and used by the static members, so those can only be called after this
	/// component has woken.
	/// </summary>
	private static GameController instance;
	/// <summary>
	/// The aircraft last placed on a helipad. DisablePreviousTerminalAircraft parks it before
	/// another one is shown or a flight starts.
	/// </summary>
	private TerminalAircraft previousTerminalAircraft;

	public GameObject cameraMenu, cameraGamePlay;

	private void Awake()
	{
		// Awake runs before any Start, so the static helpers work by the time other scripts call
		// them.
		instance = this;
		Time.timeScale = MENU_TIMESCALE;
		// The menu camera gets its listener here. SetGameStatus checks for an existing listener
		// before adding one, so the main_menu switch in Start does not add a second.
		cameraMenu.AddComponent<AudioListener>();
	}

	// Use this for initialization
	void Start () 
	{		
		// The quit button is shown only on platforms that DevicePlatform does not report as
		// mobile.
		buttonQuit.SetActive(!DevicePlatform.IsMobile());
		// aircraftList is still null here, so the SelectAircraft call inside SetGameStatus returns
		// without doing anything. The real first selection comes from PrepareToSelectAircraft
		// below.
		SetGameStatus(GameStatus.main_menu);
		aircraftList = gameObject.AddComponent<AircraftList>();
		// Aircraft must be loaded before CreateNGUI, which makes one bar button per loaded
		// aircraft.
		aircraftList.LoadAircrafts();

		CreateNGUI();

		string lastSelectedAircraft = GetLastSelectedAircraft();		
		// On first selection the screen only fades out, and the fade callback then runs
		// SelectAircraft with this name.
		PrepareToSelectAircraft(lastSelectedAircraft, true);
		
		UpdateProductsStatus();

		UpdateFuelIndicator();

		// Delayed one second, apparently so the bar grid has laid out its buttons before it is
		// centred on the saved aircraft.
		Invoke("SetMainBarStartPosition", 1);
		// A banner is requested 0.1 s after start and then every 60 s while this object lives.
		InvokeRepeating("ShowAds", 0.1f, 60);
		// Clears the global audio pause that LoadingScene sets when it starts.
		AudioListener.pause = false;
	}

	void ShowAds()
	{
		PelroVex.ShowBanner();
	}

	/// <summary>
	/// Finds the bar button for the saved aircraft by removing the "_button" suffix from its name.
	/// It sends OnClick to centre the grid on that button, with the UIButton disabled while the
	/// message is sent. It then shows that button's selection overlay and records it for later
	/// hiding. If no button matches, nothing changes.
	/// </summary>
	void SetMainBarStartPosition()
	{
		string lastSelectedAircraft = GetLastSelectedAircraft();

		foreach (Transform item in mainBarGrid.transform) 
		{
			if(item.name.Replace("_button", string.Empty) == lastSelectedAircraft)
			{
				UIButton button = item.gameObject.GetComponent<UIButton>();
				button.isEnabled = false;
				UICenterOnClick click = item.gameObject.GetComponent<UICenterOnClick>();
				click.SendMessage("OnClick");
				button.isEnabled = true;

				lastSelectedOverlay = item.FindChild(SELECTED_OVERLAY).GetComponent<UISprite>();
				lastSelectedOverlay.enabled = true;
				break;
			}
		}
	}
	
	public static void UpdateFuelIndicator()
	{
		// The gas balance is cut to an int and padded to two digits to name the sprite. For
		// example, 7 gives "Fuel_07" and 12 gives "Fuel_12".
		int gas = (int)(Unibiller.GetCurrencyBalance(UnibillController.CURRENCY_GAS));
		string spriteName = "Fuel_" + ((gas < 10) ? "0" + gas : gas.ToString());

		instance.fuelIndicator.spriteName = spriteName;
	}

	/// <summary>
	/// A mission id is split on '_' and its second part is read as the index. Owning the
	/// all-products item unlocks everything. Index "0" is always open. Any other mission stays
	/// locked while its PlayerPrefs int, keyed by the full id, is 0, which is also the value when
	/// the key is unset. For example, "A_0" is open and "A_3" is locked until "A_3" holds a
	/// non-zero value.
	/// </summary>
	bool IsMissionLocked(string missionId)
	{
		if(InAppManager.OwnProduct(InAppManager.IAP_ALL_PRODUCTS))
			return false;
		else
		{
			string[] missionParts = missionId.Split('_');
			if(missionParts[1] == "0")
				return false;
			else
				return PlayerPrefs.GetInt(missionId) == 0;
		}
	}

	public void OnButtonMissionClicked(object sender)
	{
		// The sender is a mission row, named by SetupMissionButton with the mission id. Its second
		// '_' part is the index saved to MISSION_INDEX.
		string selectedItemName = ((GameObject)sender).name;
		string[] missionParts = selectedItemName.Split('_');

		PlayerPrefs.SetInt(MISSION_INDEX, int.Parse(missionParts[1]));

		foreach (Transform item in missionsGrid.transform) 
		{
			if(selectedItemName == item.name)
				item.FindChild(MISSION_SELECTION_MARK).GetComponent<UISprite>().enabled = true;
			else
				item.FindChild(MISSION_SELECTION_MARK).GetComponent<UISprite>().enabled = false;			
		}

		// The aircraft is read straight from PlayerPrefs, with no default, and moved to the newly
		// chosen mission's start helipad.
		TerminalAircraft terminalAircraft = aircraftList.GetAircraft(PlayerPrefs.GetString(LAST_SELECTED_AIRCRAFT));
		ChangeHelipad(terminalAircraft);
	}

	public void OnButtonFlyNowClicked()
	{
		// Rebuilds the same id format that IsMissionLocked and FillMissionPanel use, from the
		// saved aircraft and mission index.
		string currentMissionId = PlayerPrefs.GetString(LAST_SELECTED_AIRCRAFT) + "_" + PlayerPrefs.GetInt(MISSION_INDEX);
		if(IsMissionLocked(currentMissionId))
			OfferController.ShowOffer(OfferController.OfferType.all_products);
		else if (Unibiller.GetCurrencyBalance(UnibillController.CURRENCY_GAS) > 0) 
		{			
			// One unit of gas is spent per flight unless the infinite-gas PlayerPrefs flag is set.
			if(PlayerPrefs.GetInt(InAppManager.IAP_INFINITY_GAS) == 0)
			{
				Unibiller.DebitBalance(UnibillController.CURRENCY_GAS, 1);
				UpdateFuelIndicator();
			}

			SetGameStatus(GameStatus.game_play);

			// This flag makes SetGameStatus show an interstitial each time the player returns to
			// the main menu.
			PlayerPrefs.SetInt("JA_VOOU_UMA_MISSAO", 1);
			PlayerPrefs.Save();
		}
		else 
		{
			OfferController.ShowOffer(OfferController.OfferType.refuel);
		}
	}

	public static void FlyNow()
	{
		instance.OnButtonFlyNowClicked();
	}

	/// <summary>
	/// Static entry point that refreshes the bar after ownership changes. Each bar button's owned
	/// or buy sprite is set from InAppManager.OwnProduct, called with the button's full object
	/// name. The Buy and Fly buttons are set for the saved aircraft, then SelectAircraft rebuilds
	/// the selection view for it.
	/// </summary>
	public static void UpdateProductsStatus()
	{		
		foreach (Transform item in instance.mainBarGrid.transform) 
		{
			if(InAppManager.OwnProduct(item.name))
			{
				//AQUI SABE, PEGA O SPRITE DE BUY E O DE OWNED E ESCONDE O DE BUY
				item.FindChild("SpriteBuy").GetComponent<UISprite>().enabled = false;
				item.FindChild("SpriteOwned").GetComponent<UISprite>().enabled = true;
			}
			else
			{
				item.FindChild("SpriteBuy").GetComponent<UISprite>().enabled = true;
				item.FindChild("SpriteOwned").GetComponent<UISprite>().enabled = false;				
			}
		}

		bool owned = InAppManager.OwnProduct(instance.GetLastSelectedAircraft());
		instance.buttonBuyNow.SetActive(!owned);
		instance.buttonFlyNow.SetActive(owned);

		string currentAircraft = instance.GetLastSelectedAircraft();
		instance.SelectAircraft(currentAircraft);
	}

	/// <summary>
	/// After the first call, the screen fades in over the scene at depth 9 before the swap. On the
	/// first call it only fades out. In both cases ScreenFade calls OnFadeScreenAircraft on this
	/// object, which selects nextPrefabName.
	/// </summary>
	void PrepareToSelectAircraft(string nextPrefabName, bool firstTime = false)
	{
		this.nextPrefabName = nextPrefabName;
	   	if (!firstTime)
		{	
	    	ScreenFade.SetDepth(9);
	    	ScreenFade.Fade(gameObject, "OnFadeScreenAircraft", 0.05f);
	    }
	    else
	    {
			ScreenFade.FadeOut(gameObject, "OnFadeScreenAircraft", 0.005f);
	    }
	}

	void OnFadeScreenAircraft()
	{
		SelectAircraft(nextPrefabName);	
	}

	void SaveSelectedAircraft (string prefabName)
	{
		PlayerPrefs.SetString(LAST_SELECTED_AIRCRAFT, prefabName);
	}

	/// <summary>
	/// The button is named after the per-row id, and the selection mark shows when it equals the
	/// saved mission id.
	/// </summary>
	void SetupMissionButton(GameObject newButton, string currentMissionId, string missionId, int indexOfMission)
	{
		// The row's name is its mission id. OnButtonMissionClicked parses it back and compares it
		// to find the clicked row.
		newButton.name = missionId;
		//CONTROLA SE ESTÁ LOCKADO OU NÃO
		if(IsMissionLocked(missionId))
		{
			//MissionCell:
			newButton.transform.FindChild(MISSION_LABEL_HOUR).GetComponent<UILabel>().enabled = false;
			// A locked row hides its hour label and shows the lock icon. An open row does the
			// reverse.
			newButton.transform.FindChild(MISSION_ICON_LOCKER).GetComponent<UISprite>().enabled = true;
		}
		else
		{
			//MissionCell:
			newButton.transform.FindChild(MISSION_LABEL_HOUR).GetComponent<UILabel>().enabled = true;
			newButton.transform.FindChild(MISSION_ICON_LOCKER).GetComponent<UISprite>().enabled = false;
		}

		if(newButton.name == currentMissionId)
			newButton.transform.FindChild(MISSION_SELECTION_MARK).GetComponent<UISprite>().enabled = true;
		else
			newButton.transform.FindChild(MISSION_SELECTION_MARK).GetComponent<UISprite>().enabled = false;


		// Clicks on the row are routed to this controller.
		newButton.GetComponent<NGUIButtonListener>().target = gameObject;
		newButton.transform.FindChild(MISSION_LABEL_HOUR).GetComponent<UILabel>().text = ((Mission)arrayOfMissions[indexOfMission]).hour;
		newButton.transform.FindChild(MISSION_LABEL_FLIGHT).GetComponent<UILabel>().text = ((Mission)arrayOfMissions[indexOfMission]).textMission;
		// Both helipad labels show the display name that missionCreator gives for the mission's
		// start and end helipad ids.
		newButton.transform.FindChild(MISSION_LABEL_FROM).GetComponent<UILabel>().text = missionCreator.GetHelipadName(((Mission)arrayOfMissions[indexOfMission]).aeroportoInicial);
		newButton.transform.FindChild(MISSION_LABEL_TO).GetComponent<UILabel>().text = missionCreator.GetHelipadName(((Mission)arrayOfMissions[indexOfMission]).aeroportoFinal);

		// Rows alternate by index: even indices such as 0 and 2 get the light cell, odd indices
		// get the dark one.
		if (indexOfMission % 2 == 0)
			newButton.GetComponent<UISprite>().spriteName = "Mission_Cell_Light";
		else
			newButton.GetComponent<UISprite>().spriteName = "Mission_Cell_Dark";
	}

	/// <summary>
	/// Missions are loaded by increasing index until loadMission returns null. Existing rows are
	/// reused, new rows are added only for the missions beyond the current child count, and rows
	/// beyond the missions are removed.
	/// </summary>
	void FillMissionPanel(string prefabName){
		arrayOfMissions.Clear();
		int cont = 0;
		Mission mission;
		// cont counts loaded missions here, then it is reset and reused as the row index below.
		while((mission = MissionCreator.loadMission(prefabName, cont)) != null){
			arrayOfMissions.Add(mission);
			cont++;
		}

		cont = 0;
		// A mission index saved for an aircraft with more missions falls back to the first one.
		if(PlayerPrefs.GetInt(MISSION_INDEX) >= arrayOfMissions.Count)
			PlayerPrefs.SetInt(MISSION_INDEX, 0);
		string currentMissionId = prefabName + "_" + PlayerPrefs.GetInt(MISSION_INDEX);

		if(missionsGrid.transform.childCount > 0)
		{
			// After this loop cont is the smaller of the row count and the mission count. Any rows
			// added below continue from that index, so their ids follow on without a gap.
			for (; cont < missionsGrid.transform.childCount && cont < arrayOfMissions.Count; cont++) 
			{
				string missionId = prefabName + "_" + cont;
				SetupMissionButton(missionsGrid.transform.GetChild(cont).gameObject, currentMissionId, missionId, cont);
			}
			// When the grid has more rows than missions, the extra rows are removed.
			for (int extra = arrayOfMissions.Count; extra < missionsGrid.transform.childCount; extra++)
				Destroy(missionsGrid.transform.GetChild(extra).gameObject);
		}

		// When the grid already has at least as many rows as missions, this loop adds nothing.
		while(missionsGrid.transform.childCount < arrayOfMissions.Count)
		{
			GameObject newButton =  (GameObject)Instantiate(prefabListOfMissionsButton, Vector3.zero, Quaternion.identity);
			string missionId = prefabName + "_" + cont;

			SetupMissionButton(newButton, currentMissionId, missionId, cont);

			// New rows are parented after setup and given zero local position and unit scale.
			// Reposition then lays them out in the grid.
			newButton.transform.parent = missionsGrid.transform;
			newButton.transform.localPosition = Vector3.zero;
			newButton.transform.localScale = new Vector3(1, 1, 1);
			cont++;
		}
		missionsGrid.Reposition();
	}

	/// <summary>
	/// The previous aircraft is moved back under aircraftMenu and parked 100000 units out on every
	/// axis, so it is hidden without being deactivated. Its realtime cubemap is turned off, if it
	/// has one.
	/// </summary>
	void DisablePreviousTerminalAircraft()
	{
		if(previousTerminalAircraft != null && previousTerminalAircraft.aircraft != null)
		{
			previousTerminalAircraft.aircraft.transform.parent = aircraftMenu.transform;
			previousTerminalAircraft.aircraft.transform.position = new Vector3(100000, 100000, 100000);
			EnableRealtimeCubeMap(previousTerminalAircraft.aircraft, false);
		}
	}

	void ChangeHelipad(TerminalAircraft terminalAircraft)
	{
		int missionIndex = PlayerPrefs.GetInt(MISSION_INDEX);
		// Out-of-range indices are only logged. FillMissionPanel has already set an index at or
		// beyond the mission count back to 0.
		if(missionIndex < 0 || missionIndex > 9){
			Debug.Log(missionIndex);
		}
		// Reads the mission list filled by FillMissionPanel, so that must run first.
		// GameObject.Find only finds an active object with exactly this name, and the code below
		// assumes it exists.
		string missionHelipad = ((Mission)arrayOfMissions[missionIndex]).aeroportoInicial;
		GameObject newPosition = GameObject.Find(missionHelipad);

		// The camera pivot is attached to the helipad object with zero local offset and rotation,
		// so the menu camera follows the chosen mission's start point.
		cameraAnimatorPivot.transform.parent = newPosition.transform;
		cameraAnimatorPivot.transform.localPosition = Vector3.zero;
		cameraAnimatorPivot.transform.localRotation = Quaternion.identity;

		Transform helipad = newPosition.transform.FindChild("PivotHelipad");
		// The aircraft sits on the "PivotHelipad" child, aligned with that child's position and
		// rotation.
		terminalAircraft.aircraft.transform.parent = helipad;
		terminalAircraft.aircraft.transform.localPosition = Vector3.zero;
		terminalAircraft.aircraft.transform.localRotation = Quaternion.identity;		
	}

	/// <summary>
	/// Aircraft without a RealtimeCubemap component are left unchanged.
	/// </summary>
	void EnableRealtimeCubeMap(GameObject aircraft, bool activate)
	{
		RealtimeCubemap cubeMap = aircraft.GetComponent<RealtimeCubemap>();
		if(cubeMap != null){
			cubeMap.enabled = activate;
		}
	}
	
	/// <summary>
	/// Does nothing until aircraftList exists. Otherwise it parks the old aircraft, saves the new
	/// name, and fills the mission list before ChangeHelipad, which reads that list. It also sets
	/// the Buy or Fly button and the Buy button's price label, then points the menu camera's
	/// "Aircraft" animation at the new model.
	/// </summary>
	void SelectAircraft(string prefabName)
	{
        if (aircraftList != null)
        {         
        	DisablePreviousTerminalAircraft();

			SaveSelectedAircraft(prefabName);  

			// The weapon label is shown only for the Apache prefab.
			labelWeaponIncluded.SetActive(prefabName == AircraftInfo.APACHE);
			FillMissionPanel(prefabName);
			
			bool owned = InAppManager.OwnProduct(prefabName);

			buttonBuyNow.SetActive(!owned);
			buttonBuyNow.transform.GetChild(0).GetComponent<UILabel>().text = InAppManager.GetPrice(prefabName);
			buttonFlyNow.SetActive(owned);			

			TerminalAircraft terminalAircraft = aircraftList.GetAircraft(prefabName);
			// Recorded so that the next selection or the switch to gameplay parks this aircraft.
			previousTerminalAircraft = terminalAircraft;

			lableAircraftName.text = missionCreator.GetAircraftName(terminalAircraft.aircraft.name);

			///COLOCANDO A CAMERA APONTANDO PARA A AERONAVE 
			CameraAnimator.instance.SetRoot(terminalAircraft.aircraft, "Aircraft");

			cameraAnimationPlayer.StartCameraAnimation("Aircraft");

			ChangeHelipad(terminalAircraft);
    	}
	}

	public void OnButtonQuitClicked()
	{
		Debug.Log("PRESSED QUIT");
		Application.Quit();
	}
	
	/// <summary>
	/// Button names end in "_button", so stripping the suffix gives the product or aircraft name. A
	/// restore button restores purchases, and a button tagged BUTTON_BUY starts a purchase straight
	/// away. Any other button moves the selection overlay onto itself. An aircraft button then
	/// selects the aircraft, while a store item starts a purchase only if it is not already owned.
	/// </summary>
	public void OnMainBarButtonClicked(object sender)
	{
		GameObject clickedItem = (GameObject)sender;
		ButtonType buttonType = clickedItem.GetComponent<NGUIButtonListener>().buttonType;

		string purchaseName = clickedItem.name.Replace("_button", string.Empty);
		
		if(buttonType == ButtonType.restore_purchase)
			Unibiller.restoreTransactions();
		else if(clickedItem.tag == BUTTON_BUY)
			InAppManager.StartPurchase(purchaseName);
		else
		{
			//SELECIONE ESSE 
			if(lastSelectedOverlay != null)
				lastSelectedOverlay.enabled = false;
			
			//AQUI EU PEGO O FILHO E ATIVO O OVERLAY
			UISprite spriteItemOverlay = clickedItem.transform.FindChild(SELECTED_OVERLAY).GetComponent<UISprite>();
			spriteItemOverlay.enabled = true;
			lastSelectedOverlay = spriteItemOverlay;
			
			if(buttonType == ButtonType.aircraft)
			{
				SelectAircraft(purchaseName);
				// The aircraft is selected at once, and selected again by the fade callback after
				// the screen fades.
				PrepareToSelectAircraft(purchaseName, false);

				bool owned = InAppManager.OwnProduct(purchaseName);				
				if(owned)
					SaveSelectedAircraft(purchaseName);
			}
			else if(!InAppManager.OwnProduct(purchaseName))
			{
				InAppManager.StartPurchase(purchaseName);
			}
		}
	}

	

	/// <summary>
	/// Returns the saved aircraft name, or the Bell 47 prefab when nothing or an empty string is
	/// stored, so a first run always has an aircraft to show.
	/// </summary>
	string GetLastSelectedAircraft()
	{
		string savedInfo = PlayerPrefs.GetString(LAST_SELECTED_AIRCRAFT);
		if(savedInfo == null || savedInfo == string.Empty)
		{
			return AircraftInfo.BELL47;
		}		
		else
			return savedInfo;
	}
	
	/// <summary>
	/// Instantiates a bar button named "&lt;name&gt;_button" with the sprite "icon_&lt;name&gt;".
	/// For example, "X" gives "X_button" and "icon_X". Its click is routed to
	/// OnMainBarButtonClicked here. A restore button shows neither the buy nor the owned sprite,
	/// and other buttons start out showing buy until UpdateProductsStatus runs.
	/// </summary>
	GameObject SetupButton(string buttonName, ButtonType buttonType)
	{		
		GameObject newItem = (GameObject)Instantiate(prefabMainBarButton, Vector3.zero, Quaternion.identity);

		if(buttonType == ButtonType.restore_purchase)
		{
			newItem.transform.FindChild("SpriteBuy").GetComponent<UISprite>().enabled = false;
			newItem.transform.FindChild("SpriteOwned").GetComponent<UISprite>().enabled = false;
		}
		else
		{
			newItem.transform.FindChild("SpriteBuy").GetComponent<UISprite>().enabled = true;
			newItem.transform.FindChild("SpriteOwned").GetComponent<UISprite>().enabled = false;
		}

		newItem.name = buttonName + "_button";
		newItem.GetComponent<UISprite>().spriteName = ICON_PREFIX + newItem.name.Replace("_button", string.Empty);
		newItem.GetComponent<NGUIButtonListener>().target = gameObject;
		newItem.GetComponent<NGUIButtonListener>().functionTarget = "OnMainBarButtonClicked";
		newItem.GetComponent<NGUIButtonListener>().buttonType = buttonType;
		newItem.transform.parent = mainBarGrid.transform;
		newItem.transform.localScale = new Vector3(1, 1, 1);

		return newItem;
	}

	/// <summary>
	/// Buttons are created in the order of listOfMainBarItemOrganization. The AIRCRAFT_BUTTONS
	/// entry expands into one button per non-null loaded aircraft. The remove-ads entry is skipped
	/// when ads are not to be shown. Any entry that is not a known name becomes a pack button.
	/// </summary>
	void CreateNGUI()
	{
		for (int i = 0; i < listOfMainBarItemOrganization.Length; i++) 
		{
			if(listOfMainBarItemOrganization[i] == AIRCRAFT_BUTTONS)
			{				
				foreach (TerminalAircraft terminalAircraft in aircraftList.listOfTerminalAircraft)
				{
					if(terminalAircraft != null)
						SetupButton(terminalAircraft.prefabName, ButtonType.aircraft);
				}
			}			
			else
			{
				ButtonType buttonType;
				bool canShow = true;
				if(listOfMainBarItemOrganization[i] == BUTTON_RESTORE_PURCHASES)
					buttonType = ButtonType.restore_purchase;
				else if(listOfMainBarItemOrganization[i] == BUTTON_REMOVE_ADS)
				{
					canShow = PelroVex.ShouldShowAds();
					buttonType = ButtonType.remove_ads;
				}
				else
					buttonType = ButtonType.pack;

				if(canShow)
					SetupButton(listOfMainBarItemOrganization[i], buttonType);
			}
		}
		mainBarGrid.Reposition();
	}

	public void OnButtonMoreGasClicked()
	{
		// When a rewarded ad is ready, the fuel sale offer is shown. Otherwise the infinite-gas
		// purchase starts.
		if(PelroVex.isReadyRewarded())
			InAppManager.ShowSale(InAppManager.OFFER_FUEL);
		else
			InAppManager.StartPurchase(InAppManager.IAP_INFINITY_GAS);
	}

	public void OnButtonBuyNowClicked()
	{
		string lastSelectedAircraft = PlayerPrefs.GetString(LAST_SELECTED_AIRCRAFT);
		InAppManager.StartPurchase(lastSelectedAircraft);
	}
	
	/// <summary>
	/// Only one AudioListener is kept live at a time. Each branch destroys the listener on the
	/// outgoing camera and adds one to the incoming camera if it lacks one.
	/// </summary>
	public void SetGameStatus(GameStatus gameStatus)
	{
		this.gameStatus = gameStatus;
		
		if (this.gameStatus == GameStatus.main_menu)
		{
			if(PlayerPrefs.GetInt("JA_VOOU_UMA_MISSAO") == 1)
				PelroVex.ShowInterstitial();

			aircraftMenu.SetActive(true);
			hideShadow.GetComponent<Renderer>().enabled = false;

			nguiMainMenu.SetActive(true);

			AudioListener oldAudioListener = cameraGamePlay.GetComponent<AudioListener>();
			UnityEngine.Object.Destroy(oldAudioListener);
			AudioListener audioListener = cameraMenu.GetComponent<AudioListener>();

			if(audioListener == null)
			{
				cameraMenu.AddComponent<AudioListener>();
			}

			cameraMenu.SetActive(true);
			AudioCity audioCity = FindObjectOfType<AudioCity>();
			audioCity.playAudio(false);

			// The gameplay camera is detached from any parent before being disabled, so it cannot
			// stay attached to the aircraft it followed.
			cameraGamePlay.transform.parent = null;
			cameraGamePlay.SetActive(false);

			string currentAircraft = GetLastSelectedAircraft();
			// Reselects the saved aircraft, which puts it back on its helipad after gameplay
			// parked it.
			SelectAircraft(currentAircraft);

			gameObject.GetComponent<AudioSource>().loop = true;
			gameObject.GetComponent<AudioSource>().Play();
		}
		else if (gameStatus == GameStatus.game_play)
		{			

			aircraftMenu.SetActive(false);
			hideShadow.GetComponent<Renderer>().enabled = true;
			
			// Parks the menu aircraft before the HUD and gameplay cameras start.
			DisablePreviousTerminalAircraft();			

			nguiHUDInstance = (GameObject)Instantiate( nguiHUD );

			nguiMainMenu.SetActive(false);

			AudioListener audioListenerMenu = cameraMenu.GetComponent<AudioListener>();
			UnityEngine.Object.Destroy(audioListenerMenu);
			cameraMenu.SetActive(false);

			AudioListener audioListener = cameraGamePlay.GetComponent<AudioListener>();
			if(audioListener == null)
			{
				cameraGamePlay.AddComponent<AudioListener>();
			}

			cameraGamePlay.SetActive(true);

			ChangeCameraController cameraController = cameraGamePlay.GetComponent<ChangeCameraController>();
			cameraController.startingCameras();

			AudioCity audioCity = FindObjectOfType<AudioCity>();
			audioCity.playAudio(true);

			MissionCreator missionCreator = FindObjectOfType<MissionCreator>();
			// This local variable is found in the scene and hides the missionCreator field of the
			// same name.
			missionCreator.startGame();

			gameObject.GetComponent<AudioSource>().Stop();
		}
	}	

	void OnBackButtonPressed()
	{
		// Back quits from the main menu. In play or pause it calls PauseController.EnablePause
		// instead.
		if (gameStatus == GameStatus.main_menu) 
		{
			Application.Quit();
		}
		else	
		{
			PauseController.EnablePause();
		}
	}
}
