using UnityEngine;

/// <summary>
/// Four times a second, scrolls the minimap texture to follow the aircraft and places the player
/// and target markers on the pause map.
/// </summary>
public class TGMinimap2 : MonoBehaviour 
{
    public Transform playerPin;			// The transform which represents the players position on the minimap.
     public Material map;
    public GameObject mapObject;
    private Vector2 terrainSize;		// The size of the terrain whose heightmap is displayed on the minimap.
  
	private ChopperController aircraft;				// The object (player) which will be tracked by the minimap.
	private Vector2 minimapPosition;	// Position on the minimap.
	private float   max      = 1;		// Maximum value in minimap coords.
    private float   min;				// Minimum value in minimap coords.
	private float   tiling   = 1;		// Minimap texture tiling.
    private Vector2 w2mReturn;
    public GameObject heroPause;
    public GameObject targetPause;
    private Vector3 playerRotation = Vector3.zero;

    void Start()
    {
        int terrainx = 8750;
          terrainSize = new Vector2(terrainx,terrainx);
        InvokeRepeating("MapUpdate", .25f, .25f);
    }

    Vector2 WorldToMinimap(Vector3 worldPosition)
    {
        // World x or z becomes 0..1 across the terrain with the origin at its centre; x 0 gives
        // 0.5, x 4375 gives 1.
        w2mReturn.x = worldPosition.x / terrainSize.x + .5f;
        w2mReturn.y = worldPosition.z / terrainSize.y + .5f;
        return w2mReturn;
    }

    void MapUpdate()
    {
        if (aircraft == null)
        {
            // The first call only finds objects and places the target marker, then returns;
            // tracking starts on the next tick.
            aircraft = (ChopperController)GameObject.FindObjectOfType(typeof(ChopperController));

            MissionCreator mc = (MissionCreator)GameObject.FindObjectOfType(typeof(MissionCreator));

            Vector2 pointMark = new Vector2 ( mc.GetPadFinalPosition().x/terrainSize.x, 
                                              mc.GetPadFinalPosition().z/terrainSize.y);

            // Pause map positions are the world fraction times 700, centred on the origin.
            targetPause.transform.localPosition = pointMark * 700;

            return;
        }

        
		// Texture tiling.
		tiling = map.mainTextureScale.x;
		// Tiling 0.5 gives min -0.25 and max 0.75, so the offset spans the whole texture whatever
		// the tiling.
		min    = -tiling / 2;
		max    = 1 - tiling / 2;

		// Convert world position to minimap position.
		minimapPosition.x = Mathf.Lerp(min, max, aircraft.transform.position.x / terrainSize.x + .5f);
		minimapPosition.y = Mathf.Lerp(min, max, aircraft.transform.position.z / terrainSize.y + .5f);

		// Update minimap.
		map.mainTextureOffset = minimapPosition;

		// Yaw becomes a z rotation, negated because screen z rotation runs opposite to yaw seen
		// from above.
		playerRotation.z = -aircraft.transform.rotation.eulerAngles.y;
		playerPin.transform.eulerAngles = playerRotation;

        minimapPosition.x = minimapPosition.x * 350;
        minimapPosition.y = minimapPosition.y * 350 ;


        Vector2 worldPauseMap = new Vector2(aircraft.transform.position.x / terrainSize.x, aircraft.transform.position.z / terrainSize.y);
        worldPauseMap = worldPauseMap * 700;
        heroPause.transform.localPosition = worldPauseMap;
        heroPause.transform.eulerAngles = playerRotation;
    }
}
