/*
 * Loads the aircraft list and each aircraft's liveries from semicolon-separated text files. It
 * applies a chosen livery texture to the matching material and remembers the choice in
 * PlayerPrefs. One instance survives scene loads and is reached through static methods. Start
 * reads the list from Resources before each aircraft's livery file, because the livery loader
 * walks that list. Parallel loaders read the same files from StreamingAssets, using WWW when the
 * path is a URL.
 */
using UnityEngine;
using System.Collections;
using System.IO;

/// <summary>
/// The three arrays run in parallel: index i gives the label, icon path and texture path of the
/// same livery.
/// </summary>
[System.Serializable]
public class CustomAircraft {
	public string prefabName;
	public bool fromResources;
	public string[] listOfLabels;
	public string[] listOfLiveryIcons;
	public string[] listOfLiveryTexture;
}

public class CustomAircraftController : MonoBehaviour {

	public Material[] listOfAircraftMaterial;
	
	/// <summary>
	/// Filled by the list loaders with CustomAircraft entries in text-file order; duplicate names
	/// are not removed.
	/// </summary>
	public System.Collections.ArrayList listOfCustomAircraft = new System.Collections.ArrayList();
	
	private static string ROOT_DIRECTORY = "Helicopter";
	private static string AIRCRAFT_LIST = "AircraftList.txt";
	private static string ICONS_FOLDER = "Icons";
	/// <summary>
	/// AIRCRAFT_NAME is replaced by the prefab name, so prefab Heli gives Heli-Textures.txt.
	/// </summary>
	private static string TEXTFILE_MASK = "AIRCRAFT_NAME-Textures.txt";
	/// <summary>
	/// Prefix of the PlayerPrefs key; the prefab name is appended, giving each aircraft its own
	/// saved index.
	/// </summary>
	private static string SAVED_TEXTURE = "SAVED_TEXTURE";
	
	/// <summary>
	/// Each livery record takes three consecutive fields, in the order icon, texture, label.
	/// </summary>
	private static int TEXTFILE_FIELDS_ROW_COUNT = 3;

	private Texture2D[] listOfIconTexture;
	private string rootDirectory;

	private static CustomAircraftController instance;
	/// <summary>
	/// Most static methods read instance, so they depend on this Awake having run; a later
	/// controller replaces the reference.
	/// </summary>
	void Awake () {
		DontDestroyOnLoad(gameObject);
		instance = this;
	}

	void Start () {
		LoadAircraftListFromResources();
		LoadTextfileInfoFromResources();
	}

	private void StartCoroutineLoadTextfileInfoFromStreamingAssets(){
		StartCoroutine(LoadTextfileInfoFromStreamingAssets());
	}
	
	public static System.Collections.ArrayList GetListOfCustomAircrafts(){
		return instance.listOfCustomAircraft;
	}
	
	/// <summary>
	/// Replaces the stored icon buffer with bufferSize new 1×1 placeholder textures and returns it;
	/// a size of zero gives an empty array.
	/// </summary>
	public static Texture2D[] CreateTextureBuffer(int bufferSize){
		instance.listOfIconTexture = null;
		instance.listOfIconTexture = new Texture2D[bufferSize];
		for(int index=0; index<instance.listOfIconTexture.Length; index++){
			Texture2D tex = new Texture2D(1, 1, TextureFormat.PVRTC_RGBA4, false);
			tex.anisoLevel = 9;
			tex.filterMode = FilterMode.Bilinear;
			tex.wrapMode = TextureWrapMode.Clamp;
			instance.listOfIconTexture[index] = tex;			
		}
		return instance.listOfIconTexture;
	}
	
	/// <summary>
	/// Case-sensitive exact match on prefab name; the first match wins, and null means none was
	/// found.
	/// </summary>
	public static CustomAircraft GetCustomAircraft(string prefabName){
		foreach(CustomAircraft customAircraft in instance.listOfCustomAircraft){
			if(customAircraft.prefabName == prefabName){
				return customAircraft;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Substring match on the material name: prefab Heli matches a material named HeliBody, and the
	/// first in array order wins.
	/// </summary>
	private Material GetAircraftMaterial(string prefabName){
		foreach(Material material in listOfAircraftMaterial){
			 if(material.name.Contains(prefabName)){
				 return material;
			 }
		}
		return null;
	}
	
	/// <summary>
	/// The choice is saved before it is applied. Resources aircraft get the loaded texture at once.
	/// Others get an empty 1×1 texture right away, which the WWW coroutine fills when its download
	/// ends.
	/// </summary>
	public static void ChangeAircraftTexture(string prefabName, int indexOfTexture){
		Material aircraftMaterial = instance.GetAircraftMaterial(prefabName);
		CustomAircraft customAircraft = GetCustomAircraft(prefabName);
		if(aircraftMaterial){
			SaveCurrentAircraftTexture(prefabName, indexOfTexture);
			if(customAircraft.fromResources){
				aircraftMaterial.mainTexture = GetTexture(customAircraft.listOfLiveryTexture[indexOfTexture]);
			}else{
				Texture2D tex = new Texture2D(1, 1, TextureFormat.PVRTC_RGBA4, false);
				tex.anisoLevel = 9;
				tex.filterMode = FilterMode.Bilinear;
				tex.wrapMode = TextureWrapMode.Clamp;
				GetTexture(tex, customAircraft.listOfLiveryTexture[indexOfTexture]);
				aircraftMaterial.mainTexture = tex;
			}
		}else{
			Debug.LogError("No material found for aircraft " + prefabName);
		}
	}
	
	private IEnumerator LoadAircraftListFromStreamingAssets(GameObject callbackTarget, string callbackTargetFucntion){
		// Stored for LoadTextfileInfoFromStreamingAssets, which builds its paths from it, so this
		// loader must run first.
		rootDirectory = Path.Combine(Application.streamingAssetsPath, ROOT_DIRECTORY);
		string textfilePath = Path.Combine(rootDirectory, AIRCRAFT_LIST);
		Debug.Log("textfilePath: " + textfilePath);

		string textfileContent;
		// A path containing :// is fetched with WWW while the coroutine waits; any other path is
		// read synchronously from disk.
		if(textfilePath.Contains("://")){
			WWW www = new WWW(textfilePath);
			yield return www;
			textfileContent = www.text;
		}else{
			textfileContent = File.ReadAllText(textfilePath);			
		}
		
		if(textfileContent != null){
			string[] listDirectoryInfo = textfileContent.Trim().Split(';');
			foreach(string directoryName in listDirectoryInfo){
				// Blank pieces, such as the one after a trailing semicolon, are skipped, and names
				// are trimmed.
				if(directoryName.Trim().Length > 0){
					CustomAircraft customAircraft = new CustomAircraft();
					customAircraft.fromResources = false;
					customAircraft.prefabName = directoryName.Trim();
					listOfCustomAircraft.Add(customAircraft);
				}
			}
			// The callback is sent by method name, and only after every entry has been added.
			callbackTarget.SendMessage(callbackTargetFucntion);			
		}else{
			Debug.LogError("Aircraft list not found at: " + textfilePath);
		}		
	}
	
	private void LoadAircraftListFromResources(){
		// Resources paths omit the extension, so this loads Helicopter/AircraftList.
		string textfilePath = ROOT_DIRECTORY + "/" + AIRCRAFT_LIST.Replace(".txt", string.Empty);
		TextAsset textAsset = (TextAsset)Resources.Load(textfilePath, typeof(TextAsset));
		if(textAsset != null){
			string[] listDirectoryInfo = textAsset.text.Trim().Split(';');
			foreach(string directoryName in listDirectoryInfo){
				if(directoryName.Trim().Length > 0){
					CustomAircraft customAircraft = new CustomAircraft();
					customAircraft.fromResources = true;
					customAircraft.prefabName = directoryName.Trim();
					listOfCustomAircraft.Add(customAircraft);
				}
			}
		}else{
			Debug.LogError("Aircraft list not found at: " + textfilePath);
		}
	}
	
	public static Texture2D GetTexture(string texturePath){
		// Every ".png" in the path is removed, since Resources lookups take no extension.
		texturePath = texturePath.Replace(".png", string.Empty);
		return instance.LoadTextureFromResource(texturePath);
	}

	/// <summary>
	/// Returns before the image arrives; the given texture is filled when the coroutine finishes.
	/// </summary>
	public static void GetTexture(Texture2D texture2D, string texturePath){
		instance.StartCoroutine(instance.LoadTextureFromStreamingAssets(texture2D, texturePath));
	}
	
	private  Texture2D LoadTextureFromResource(string texturePath){
		Texture2D texture2D = (Texture2D)Resources.Load(texturePath, typeof(Texture2D));
		if(texture2D != null){
			return texture2D;
		}else{
			Debug.LogError("Image not found: " + texturePath);
		}
		return null;
	}
	
	/// <summary>
	/// On success, the downloaded image replaces the texture's contents; on error, the texture is
	/// left as it was and the error is logged.
	/// </summary>
	private IEnumerator LoadTextureFromStreamingAssets(Texture2D texture2D, string texturePath){
		WWW data = new WWW (texturePath);
		yield return data;
		if (string.IsNullOrEmpty (data.error)) {
			data.LoadImageIntoTexture (texture2D);
		} else {
			Debug.LogError (data.error);
		}
	}
	
	private void LoadTextfileInfoFromResources(){
		foreach(CustomAircraft customAircraft in listOfCustomAircraft)
		{
			// For prefab Heli, this reads Helicopter/Heli/Heli-Textures from Resources, joined
			// with the platform separator.
			string aircraftDirectory = Path.Combine(ROOT_DIRECTORY, customAircraft.prefabName);
			
			string textfileName = TEXTFILE_MASK.Replace("AIRCRAFT_NAME", customAircraft.prefabName);
			textfileName = textfileName.Replace(".txt", string.Empty);
			string textfilePath = Path.Combine(aircraftDirectory, textfileName);
			TextAsset textAsset = (TextAsset)Resources.Load(textfilePath, typeof(TextAsset));
			if(textAsset != null){
				string[] listOfData = textAsset.text.Trim().Split(';');
				// Integer division drops a trailing partial record: 7 fields give 2 records, and
				// the seventh field is ignored.
				int recordCount = listOfData.Length / TEXTFILE_FIELDS_ROW_COUNT;
				customAircraft.listOfLabels = new string[recordCount];
				customAircraft.listOfLiveryIcons = new string[recordCount];
				customAircraft.listOfLiveryTexture = new string[recordCount];
				
				int indexOfRecord = 0;
				// Stops once fewer than three fields remain, so the index never passes
				// recordCount.
				for(int i=0; i + TEXTFILE_FIELDS_ROW_COUNT <= listOfData.Length; i += TEXTFILE_FIELDS_ROW_COUNT){
					customAircraft.listOfLabels[indexOfRecord] = listOfData[i+2].Trim();
					customAircraft.listOfLiveryTexture[indexOfRecord] = Path.Combine(aircraftDirectory, listOfData[i+1].Trim());
					// Icons sit in an Icons subfolder with .png removed. Texture paths keep the
					// name as written until GetTexture strips it.
					customAircraft.listOfLiveryIcons[indexOfRecord] = Path.Combine(aircraftDirectory, ICONS_FOLDER);
					customAircraft.listOfLiveryIcons[indexOfRecord] = Path.Combine(customAircraft.listOfLiveryIcons[indexOfRecord], listOfData[i].Trim().Replace(".png", string.Empty));
					indexOfRecord++;
				}
				
			}
		}
	}

	private IEnumerator LoadTextfileInfoFromStreamingAssets(){
		foreach(CustomAircraft customAircraft in listOfCustomAircraft)
		{
			string aircraftDirectory = Path.Combine(rootDirectory, customAircraft.prefabName);
			
			string textfileName = TEXTFILE_MASK.Replace("AIRCRAFT_NAME", customAircraft.prefabName);
			// Unlike the Resources loader, the .txt extension is kept because this is a file path.
			string textfilePath = Path.Combine(aircraftDirectory, textfileName);

			string textfileContent;
			if(textfilePath.Contains("://")){
				WWW www = new WWW(textfilePath);
				yield return www;
				textfileContent = www.text;
			}else{
				textfileContent = File.ReadAllText(textfilePath);			
			}

			if(textfileContent != null){
				string[] listOfData = textfileContent.Trim().Split(';');
				int recordCount = listOfData.Length / TEXTFILE_FIELDS_ROW_COUNT;
				customAircraft.listOfLabels = new string[recordCount];
				customAircraft.listOfLiveryIcons = new string[recordCount];
				customAircraft.listOfLiveryTexture = new string[recordCount];
				
				int indexOfRecord = 0;
				for(int i=0; i + TEXTFILE_FIELDS_ROW_COUNT <= listOfData.Length; i += TEXTFILE_FIELDS_ROW_COUNT){
					customAircraft.listOfLabels[indexOfRecord] = listOfData[i+2].Trim();
					if(Application.platform == RuntimePlatform.Android){
						customAircraft.listOfLiveryIcons[indexOfRecord] = Path.Combine(aircraftDirectory, listOfData[i].Trim());
						Debug.Log("Icon: " + customAircraft.listOfLiveryIcons[indexOfRecord]);
						customAircraft.listOfLiveryTexture[indexOfRecord] = Path.Combine(aircraftDirectory, listOfData[i+1].Trim());
						Debug.Log("Texture: " + customAircraft.listOfLiveryTexture[indexOfRecord]);
					}else{
						customAircraft.listOfLiveryIcons[indexOfRecord] = "file://" + Application.streamingAssetsPath + "/" + 
							ROOT_DIRECTORY + "/" + customAircraft.prefabName + "/"  + listOfData[i].Trim();
						customAircraft.listOfLiveryTexture[indexOfRecord] = "file://" + Application.streamingAssetsPath + "/" + 
							ROOT_DIRECTORY + "/" + customAircraft.prefabName + "/"  + listOfData[i+1].Trim();
					}
					indexOfRecord++;
				}
				
			}
		}
	}
	
	private static void SaveCurrentAircraftTexture(string prefabName, int indexOfTexture){
		// Stored as index plus one, so the 0 returned for a missing key means no saved choice;
		// index 0 is saved as 1.
		PlayerPrefs.SetInt(SAVED_TEXTURE + prefabName, indexOfTexture + 1);
	}
	
	/// <summary>
	/// Reapplies each saved livery; aircraft without a key read 0 and are left as they are.
	/// </summary>
	public static void RestoreSavedAircraftsTexture(){
		foreach(CustomAircraft customAircraft in instance.listOfCustomAircraft){
			int savedTexturePreference = PlayerPrefs.GetInt(SAVED_TEXTURE + customAircraft.prefabName);
			if(savedTexturePreference > 0){
				ChangeAircraftTexture(customAircraft.prefabName, savedTexturePreference - 1);
			}
		}
	}
}
