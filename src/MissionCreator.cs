/*
 * Runs one helicopter mission from setup to completion. startGame reads the chosen aircraft and
 * mission index from PlayerPrefs, parses that mission's text resource, spawns the aircraft on the
 * start pad and places a spotlight marker at the destination pad. A repeating timer rescales that
 * marker with the remaining distance. checkMissionComplete ends the mission near the pad by
 * recording it in PlayerPrefs and tearing the scene down back to the menu. padInicial and padFinal
 * are set by startGame and read by most other methods, so startGame has to run first.
 * createMissions writes random mission files in the format loadMission reads.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using System.IO;

public class MissionCreator : MonoBehaviour {
	/// <summary>
	/// Parallel to helicoptersNames: GetAircraftName matches an entry here and returns the name at
	/// the same index, so both arrays need the same order and length.
	/// </summary>
	public GameObject[] helicopteros;
	public string[] helicoptersNames;
	public string nomeHelicoptero;
	
	/// <summary>
	/// Parallel to helpadsNames in the same way, and searched by name in startGame to find the
	/// start and end pads.
	/// </summary>
	public GameObject[] helipoints;
	public string[] helpadsNames;
	
	public GameObject holofoteFinal;
	GameObject holofoteFinalInstanciado;
	
	GameObject helicopteroIntanciado;
	public int indiceHelicoptero;
	
	/// <summary>
	/// Indices into helipoints; if no pad name matches the mission, they keep their previous value,
	/// which is 0 before the first match.
	/// </summary>
	int padInicial;
	int padFinal;
	
	bool gameFinished;
	
	public static bool alreadyTakeOff = false;
	
	public void startGame()
	{
		gameFinished = false;

		nomeHelicoptero = PlayerPrefs.GetString(GameController.LAST_SELECTED_AIRCRAFT);
		int index = PlayerPrefs.GetInt(GameController.MISSION_INDEX);
		
		Mission mission = loadMission(nomeHelicoptero, index);
		
		// Names are compared exactly, and when several pads share a name the last match wins.
		for(int i = 0; i < helipoints.Length; i++)
		{
			if(helipoints[i].name.Equals(mission.aeroportoInicial))
			{
				padInicial = i;
			}
			if(helipoints[i].name.Equals(mission.aeroportoFinal))
			{
				padFinal = i;
			}		
		}		
		

		// The prefab comes from Resources/Helicopter/<aircraft name> and takes the start pad's
		// position and rotation.
		GameObject heli = (GameObject)Resources.Load("Helicopter/" + nomeHelicoptero);
		helicopteroIntanciado = (GameObject)Instantiate(heli, helipoints[padInicial].transform.position, helipoints[padInicial].transform.rotation);

		
		// Spawned at ground height (y = 0) under the pad; atualizaHolofote moves it to the pad's
		// full position on its first tick.
		holofoteFinalInstanciado = (GameObject)Instantiate(holofoteFinal, new Vector3(helipoints[padFinal].transform.position.x, 0, helipoints[padFinal].transform.position.z), Quaternion.identity);
		
		// The marker is first updated after 0.5 s and then every 0.1 s for the rest of the
		// mission.
		InvokeRepeating("atualizaHolofote", 0.5f, 0.1f);
	
		// Calibra o helicoptero
		Invoke("Calibrate", 2);
	}

	void Calibrate() {
		CalibrationManager.Calibrate();
	}

	/// <summary>
	/// The match ignores case, and an empty string is returned when no object has that name.
	/// </summary>
	public string GetAircraftName(string prefabName) {
		for (int i = 0; i < helicopteros.Length; i++) {
			if (helicopteros[i].name.ToLower() == prefabName.ToLower()) {
				return helicoptersNames[i];
			}
		}

		return string.Empty;
	}

	public string GetHelipadName(string prefabName) {
		for (int i = 0; i < helipoints.Length; i++) {
			if (helipoints[i].name.ToLower() == prefabName.ToLower()) {
				return helpadsNames[i];
			}
		}

		return string.Empty;
	}

	public Vector3 GetPadFinalPosition() {
		return helipoints[padFinal].transform.position;
	}

	/// <summary>
	/// Scale is the horizontal distance divided by 500 and capped at 5. At 1000 units the scale is
	/// 2, and at 3000 it is 6, capped to 5. At 100 units or less (scale ≤ 0.2) the marker is
	/// hidden. The y scale is never changed.
	/// </summary>
	void atualizaHolofote()
	{
		if(helicopteroIntanciado != null && holofoteFinalInstanciado != null) 
		{
			holofoteFinalInstanciado.transform.position = helipoints[padFinal].transform.position;
			
			Vector2 heliPos = new Vector2(helicopteroIntanciado.transform.position.x, helicopteroIntanciado.transform.position.z);
			Vector2 endPadPos = new Vector2(helipoints[padFinal].transform.position.x, helipoints[padFinal].transform.position.z);
			float distancia = Vector2.Distance(heliPos, endPadPos);
			
			float scale = distancia / 500;
			scale = scale > 5 ? 5 : scale;
			
			if(scale <= 0.2f)
			{
				holofoteFinalInstanciado.SetActive(false);
			}
			else 
			{
				holofoteFinalInstanciado.SetActive(true);
				holofoteFinalInstanciado.transform.localScale = new Vector3(scale, holofoteFinalInstanciado.transform.localScale.y, scale);
			}
		}
	}
	
	/// <summary>
	/// Reads Resources/Mission/&lt;aircraft&gt;/Mission_NN, with the index padded to two digits (3
	/// → "03", 12 → "12"). It returns null when that asset does not exist.
	/// </summary>
	public static Mission loadMission(string nomeAviao, int index)
	{
		Mission m = new Mission();
		m.aircraft = nomeAviao;
		
		string indexStr = index < 10 ? "0"+index : string.Empty + index;
		
		string path = "Mission/"+nomeAviao+"/Mission_"+indexStr;
		TextAsset txt = Resources.Load(path) as TextAsset;
		if(txt == null) {
			return null;
		}
		// The lines are read in a fixed order (text, type, hour, from, to, event, waypoint,
		// angle), and each value is the text between the first and second '='.
		string[] lines = txt.text.Split('\n');
		int iLine = 0;
		
		m.textMission = lines[iLine++].Split(new char[]{'='})[1];
		m.missionType = lines[iLine++].Split(new char[]{'='})[1].ToLower();
		m.hour = lines[iLine++].Split(new char[]{'='})[1];
		m.aeroportoInicial = lines[iLine++].Split(new char[]{'='})[1];
		m.aeroportoFinal = lines[iLine++].Split(new char[]{'='})[1];		
		m.variavelEvento = lines[iLine++].Split(new char[]{'='})[1];
		m.waypoints = new ArrayList();
		
		// Reading this line moves past it, so the ANGLE value comes from the next line.
		string wp = lines[iLine++].Split(new char[]{'='})[1];

		string angleStr = lines[iLine++].Split(new char[]{'='})[1];

		// Any angle containing an underscore, such as the RUNWAY_ANGLE written by createMissions,
		// is replaced by the string "-999".
		m.angle = angleStr.IndexOf("_") >= 0 ? "-999" : angleStr;
		
		return m;
	}
	
	/// <summary>
	/// Writes ten files, Mission_00 to Mission_09, for each helicopter. The hour is 6–17
	/// (Random.Range excludes its int maximum) and the minutes are 0–50 in steps of 5, so hour 7
	/// and minute 5 give "07:05".
	/// </summary>
	public void createMissions()
	{
		for(int iAviao = 0; iAviao < helicopteros.Length; iAviao++)
		{
			Debug.Log("Criando arquivo: "+ helicopteros[iAviao].name);
			

			for(int iFile = 0; iFile < 10; iFile++)
			{
				
				string fileText = "MISSION_TEXT="+helicopteros[iAviao].name+" mission\n";
				fileText += "MISSION_TYPE=normal\n";
				
				int hora = Random.Range(6, 18);
				int min = Random.Range(0, 11) * 5;
				
				string stringHora = hora < 10 ? "0"+hora : hora+string.Empty;
				string stringMinuto = min < 10 ? "0"+min : min+string.Empty;
				
				fileText += "HOUR="+stringHora+":"+stringMinuto+"\n";
				
				int padInicio = Random.Range(0, helipoints.Length);
				int padEnd = Random.Range(0, helipoints.Length);
				// If both pads come out the same, the end moves to the next pad and wraps to 0.
				// With 4 pads and both at 3, the end becomes 0.
				padEnd = padEnd == padInicio ? padEnd+1 >= helipoints.Length ? 0 : padEnd+1 : padEnd;
				
				fileText += "FROM="+helipoints[padInicio].name+"\n";
				fileText += "TO="+helipoints[padEnd].name+"\n";
				fileText += "EVENT_VARIABLE=0\n";
				fileText += "WAYPOINT=0,0,0\n";
				fileText += "ANGLE=RUNWAY_ANGLE\n";
				
				string indice = iFile < 10 ? "0"+iFile : iFile+string.Empty;
				
				// Directories are created once per helicopter, before its first file.
				if(iFile == 0)
				{
					if(!Directory.Exists("Assets/Resources/Mission"))
					{
						Directory.CreateDirectory("Assets/Resources/Mission");
					}
					if(!Directory.Exists("Assets/Resources/Mission/"+helicopteros[iAviao].name))
					{
						Directory.CreateDirectory("Assets/Resources/Mission/"+helicopteros[iAviao].name);
					}
				}
				// The files live under Assets/Resources so that Resources.Load can find them by
				// path without the .txt extension.
				File.WriteAllText("Assets/Resources/Mission/"+helicopteros[iAviao].name+"/Mission_"+indice+".txt", fileText);
			}
		}
		Debug.Log("TERMINOU DE GERAR AS MISSOES");
	}
	
	// verifica se a missao foi completada
	public void checkMissionComplete() {
		// Uses full 3D distance. Under 30 units the mission completes. From 30 up to 500 a hint is
		// shown. Beyond that nothing happens.
		float dist = Vector3.Distance(helicopteroIntanciado.transform.position, helipoints[padFinal].transform.position);
		if(dist < 30)
		{
			MissionCompleteLabel completeLabel = FindObjectOfType<MissionCompleteLabel>();
			completeLabel.setEnable(true);
			// Repeated calls may schedule several completions; the gameFinished flag in
			// missionCompleted lets only the first one act.
			Invoke("missionCompleted", 5);
		}
		else if(dist < 500)
		{
			PlayerInfosHud hud = FindObjectOfType<PlayerInfosHud>();
			hud.setText("Land your helicopter closer to the helipad to finish this mission!");
		}
	}
	
	// Missao completa
	public void missionCompleted()
	{
		if(!gameFinished)
		{

			gameFinished = true;
			// Marks the next mission as unlocked, e.g. index 2 sets "<aircraft>_3" to 1.
			string key = nomeHelicoptero+"_"+(PlayerPrefs.GetInt(GameController.MISSION_INDEX)+1);

			PlayerPrefs.SetInt(key, 1);

			InAppManager.UpdateGas(1);
			Debug.Log("Mission Creator - missionCompleted  ");
			backToMenu();
		}
	}
	
	public void backToMenu()
	{
		// killCurrentGame destroys the spawned objects and the HUD, then switches GameController
		// to the main menu.
		Invoke("killCurrentGame", 0.1f);
	}
	
	public GameObject getHelicopter()
	{
		return helicopteroIntanciado;
	}
	
	public GameObject getFinalHelipad()
	{
		return helipoints[padFinal];
	}


	void killCurrentGame() 
	{				
		Destroy(helicopteroIntanciado);
		
		if(holofoteFinalInstanciado != null)
		{
			Destroy(holofoteFinalInstanciado);
		}

		GameController gc = FindObjectOfType<GameController>();
		Destroy(gc.nguiHUDInstance);
		
		gc.SetGameStatus(GameController.GameStatus.main_menu);
	}
}
