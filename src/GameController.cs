/*
 * Runs an endless side-scrolling run. Start builds pools of scenery tiles, clouds, opponent
 * patterns and gold coins, and Update then moves whatever has scrolled off the left edge to the
 * right end of its row. Update only acts when the player controller's pause flag and the game-over
 * flag are clear and nine warm-up frames have passed. It then adds a point every 15 counted
 * frames, pans the second camera, and recycles roads, back layers and opponents. Opponent patterns
 * come from a fixed type sequence and are topped up to three active. ShowGameOver stores the score
 * and loads the HighScores scene.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Start, Update and ShowGameOver use the inherited audio property, so this object needs an
/// AudioSource.
/// </summary>
public class GameController : MonoBehaviour
{

	/// <summary>
	/// Reference x position for recycling opponents and coins and for placing the first pattern.
	/// </summary>
	public GameObject m_player;
	/// <summary>
	/// Cloned four times. Each tile's width is taken from its localScale.x when tiles are laid end
	/// to end.
	/// </summary>
	public GameObject m_road1Prefab ;
	public GameObject m_skyPrefab;
	/// <summary>
	/// Each of the five cloud prefabs is cloned twice, giving a pool of ten clouds.
	/// </summary>
	public GameObject m_cloudePrefab1;
	public GameObject m_cloudePrefab2;
	public GameObject m_cloudePrefab3;
	public GameObject m_cloudePrefab4;
	public GameObject m_cloudePrefab5;
	public GameObject m_backLayer2Prefab;
	public GameObject m_backLayer3PreFab;
	public GameObject m_groundLayerPreFab;


	public GameObject m_patern1Prefab;
	public GameObject m_patern2Prefab;
	public GameObject m_patern3Prefab;
	public GameObject m_patern4Prefab;
	public GameObject m_patern5Prefab;
	public GameObject m_patern6Prefab;
	public GameObject m_patern7Prefab;
	public GameObject m_patern8Prefab;
	public GameObject m_patern9Prefab;
	public GameObject m_patern10Prefab;
	public GameObject m_patern11Prefab;
	public GameObject m_patern12Prefab;


	public GameObject m_gameOverPrefab;
	public GameObject m_MenuButtonPrefab;
	public GameObject m_RetryButtonPrefab;

	public GameObject m_PauseButton;
	/// <summary>
	/// Must carry a PlayerController. That controller's m_bPaused is the pause state Update reads.
	/// </summary>
	public GameObject m_Character;

	/// <summary>
	/// Template cloned twenty times into m_goldCoins at Start.
	/// </summary>
	public GameObject m_GoldCoin;

	/// <summary>
	/// Each scenery list is a row ordered left to right. Index 0 is the leftmost tile, and
	/// recycling moves it to the end.
	/// </summary>
	ArrayList m_roads         =   new ArrayList();
	ArrayList m_skylayer      =   new ArrayList();
	ArrayList m_back2Layers   =   new ArrayList();
	ArrayList m_back3Layers   =   new ArrayList();
	ArrayList m_groundLayers  =   new ArrayList();
	/// <summary>
	/// Clouds move between this inactive pool and m_cloudeInGameLayer, the active clouds in
	/// left-to-right order.
	/// </summary>
	ArrayList m_cloudePrefabs  =  new ArrayList();
	ArrayList m_cloudeInGameLayer = new ArrayList();

	/// <summary>
	/// Coins move between this inactive pool and m_goldCoinsInGameLayer, the active ones.
	/// </summary>
	ArrayList m_goldCoins = new ArrayList();
	ArrayList m_goldCoinsInGameLayer = new ArrayList();

	/// <summary>
	/// Pattern types, 1-based, consumed in order by AddNextpaternOfOpponents. The first 38 entries
	/// are used once each. After that the index stays on the last entry, so type 8 repeats forever.
	/// </summary>
	int[] m_paternSequence = {1,1,1,2,1,2,2,3,3,2,1,3,3,5,5,6,5,6,6,7,6,7,6,7,8,6,7,8,8,7,8,7,8,7,7,8,8,8,8};

	/// <summary>
	/// X positions where the Load methods place the first tile of a row. m_backLayer3Start also
	/// seeds the ground row.
	/// </summary>
	public float m_road1Start = 0.0f;
	public float m_backLayer2Start = 0.0f;
	public float m_backLayer3Start = 0.0f;

	public float m_road1Min ;
	public float m_backLayerMin;

	public float m_speed;

	/// <summary>
	/// Per-track heights, copied with the Z values below into m_trackInfos by Settracks.
	/// </summary>
	public float m_track1Y ;
	public float m_track2Y ;
	public float m_track3Y;
	public float m_track4Y ;

	public float m_track1Z = -7.0f;
	public float m_track2Z = -9.0f;
	public float m_track3Z = -11.0f;
	public float m_track4Z = -13.0f;

	public TextMesh m_highScoreTextMesh;
	public TextMesh m_scoreTextMesh;

	/// <summary>
	/// Set only by ShowGameOver. Once true it stops Update and makes later ShowGameOver calls
	/// return at once.
	/// </summary>
	bool m_bGameOver;
	/// <summary>
	/// Once true it stays true and freezes m_paternSequenceIndex.
	/// </summary>
	bool m_bAllPaternsCompleted;
	/// <summary>
	/// Units per second that camera2 moves along its own x axis.
	/// </summary>
	public float m_backCameraSpeed;

	private PlayerController m_PlayerController;
	/// <summary>
	/// Gap between the last flagged child of one pattern and the root of the next.
	/// </summary>
	public int m_paternDistance;
	private int m_paternSequenceIndex;
	/// <summary>
	/// Reused every frame. Only x is written, so y and z stay zero.
	/// </summary>
	private Vector3 m_backCameraTraslationVector = Vector3.zero;

	/// <summary>
	/// camera1 is the reference for recycling road and ground tiles. camera2 is the reference for
	/// clouds and back layers 2 and 3, and Update pans it independently.
	/// </summary>
	public Camera m_camera1;
	public Camera m_camera2;

	/// <summary>
	/// Counts unpaused frames so that the first nine return early from Update.
	/// </summary>
	int m_updateCount = 0;


	bool m_bPaused ;

	/// <summary>
	/// Frame counter that wraps at 15. Each wrap adds one point.
	/// </summary>
	int m_scoreUpdateTime;
	int m_score = 0;

	/// <summary>
	/// Four TrackInfo entries, in track order 1 to 4, filled by Settracks.
	/// </summary>
	ArrayList m_trackInfos = new ArrayList();

	/// <summary>
	/// Eight ArrayLists of idle Pattern objects. Index is pattern type minus one.
	/// </summary>
	ArrayList m_oponents = new ArrayList();
	/// <summary>
	/// Active patterns, oldest first. Index 0 is the one checked for retirement and scoring.
	/// </summary>
	ArrayList m_oponentsInGameLayer = new ArrayList();

	public GameObject m_ratingScreenPrefab;
	public GameObject m_ratingScreenWithoutAdsPrefab;
	// Use this for initialization
	void Awake()
	{
		// Score timing counts frames. At 60 fps, one point every 15 frames is four points per
		// second.
		Application.targetFrameRate = 60;
	}

	void Start () 
	{
		m_scoreTextMesh.text = "Score: 0" ;
		// The key is built by string concatenation, giving "TGHighScore0Score". The best score
		// defaults to 0 when the key is absent.
		m_highScoreTextMesh.text = ("Best: " + PreviewLabs.PlayerPrefs.GetInt("TGHighScore" + 0 + "Score",0));
		// Pools must exist before LoadBackGroundLayers positions and activates them.
		CreateBackGroundLayers();
		LoadBackGroundLayers();

		Settracks();
		// Patterns must be created before AddNextpaternOfOpponents, which does nothing while
		// m_oponents is empty.
		CreatePaterns();

		// Update dereferences m_PlayerController on its first line, so this must run before the
		// first Update.
		m_PlayerController = m_Character.GetComponent<PlayerController>();

		// Three patterns are queued at start. Each one after the first is chained m_paternDistance
		// past the previous pattern's last child.
		AddNextpaternOfOpponents();
		AddNextpaternOfOpponents();
		AddNextpaternOfOpponents();

		// When this pool is empty, passing an opponent still scores but no coin appears.
		for (int i = 0 ; i < 20 ; i++)
		{
			GameObject goldCoin = (GameObject)Instantiate(m_GoldCoin, m_GoldCoin.transform.position, m_GoldCoin.transform.rotation);
			goldCoin.SetActive(false);
			m_goldCoins.Add(goldCoin);
		}

		if(SoundManager.IsSoundEnabled())
		{
			audio.Play();
		}
		else
		{
			audio.Stop();
		}
	}
	void Update () 
	{
		// Escape pauses and shows the rating screen once. It is ignored while already paused or
		// after game over, and ContinueFromPausedState clears the pause.
		if(Input.GetKeyDown(KeyCode.Escape) && !m_PlayerController.m_bPaused && !m_bGameOver)
		{
			m_PlayerController.m_bPaused = true;
			Instantiate(m_ratingScreenPrefab);
		}
		if(m_PlayerController.m_bPaused)
		{
			return;
		}
		
		if(m_bGameOver==true)
		{
			return;
		}

		// The counter is incremented before the comparison, so frames 1 to 9 return here and frame
		// 10 is the first to run.
		if(++m_updateCount < 10)
		{
			return;
		}
		// Coin cleanup runs every counted frame. Scoring and the proximity check run only on the
		// 15-frame tick.
		RemoveGoldCoinsOufScreen();
		m_scoreUpdateTime++;
		if(m_scoreUpdateTime == 15)
		{
			m_score ++;
			m_scoreUpdateTime = 0;
			// The text is set before CheckForOpponentDistanceFromPuppy. Its +10 bonus therefore
			// shows on the next tick.
			m_scoreTextMesh.text = "Score: " + m_score;
			CheckForOpponentDistanceFromPuppy();
		}
		
		// Multiplying by deltaTime makes m_backCameraSpeed a per-second rate, independent of frame
		// rate.
		m_backCameraTraslationVector.x = m_backCameraSpeed * Time.deltaTime;
		m_camera2.transform.Translate(m_backCameraTraslationVector);

		//check if need to removee road1 panels from the back
		UpdateRoad();
		UpdateBackLayers();
		UpdateOpponents();

	}

	//sets position and Zplacement
	public void Settracks()
	{
		// Tracks are added in order 1 to 4, so list index 0 is track 1.
		TrackInfo trackInfo1 = new TrackInfo();
		trackInfo1.m_y = m_track1Y;
		trackInfo1.m_z = m_track1Z;
		m_trackInfos.Add(trackInfo1);


		TrackInfo trackInfo2 = new TrackInfo();
		trackInfo2.m_y = m_track2Y ;
		trackInfo2.m_z = m_track2Z ;
		m_trackInfos.Add(trackInfo2);


		TrackInfo trackInfo3 = new TrackInfo();
		trackInfo3.m_y = m_track3Y;
		trackInfo3.m_z = m_track3Z;
		m_trackInfos.Add(trackInfo3);


		TrackInfo trackInfo4 = new TrackInfo();
		trackInfo4.m_y = m_track4Y ;
		trackInfo4.m_z = m_track4Z;
		m_trackInfos.Add(trackInfo4);
	}



	#region AllTypesOfLayers
	public void LoadRoads()
	{
		// Roads start at the fixed x of -33, not m_road1Start. With tiles 20 wide they land at
		// -33, -13, 7 and 27. Road clones are created active, so no SetActive call is needed here.
		float pos_x  = -33 ;
		for(int i = 0 ; i < m_roads.Count ; i++)
		{
			GameObject gameObj = (GameObject)m_roads[i];
			gameObj.transform.position = new Vector3(pos_x , gameObj.transform.position.y ,  gameObj.transform.position.z );
			// The next tile starts where this one ends, which assumes localScale.x equals the
			// tile's world width.
			pos_x += gameObj.transform.localScale.x;
		}
	}

	public void LoadSkyLayer()
	{
		float pos_x = m_road1Start;
		for(int i = 0 ; i < m_skylayer.Count ; i++)
		{
			GameObject gameObj = (GameObject)m_skylayer[i];
			gameObj.transform.position = new Vector3(pos_x , gameObj.transform.position.y ,  gameObj.transform.position.z );
			// Tiles are created inactive and become visible only when laid out here.
			gameObj.SetActive(true);
			pos_x += gameObj.transform.localScale.x;
		}
	}
	public void LoadBackLayer2()
	{
		float pos_x = m_backLayer2Start;
		for(int i = 0 ; i < m_back2Layers.Count ; i++)
		{
			GameObject gameObj = (GameObject)m_back2Layers[i];
			gameObj.transform.position = new Vector3(pos_x , gameObj.transform.position.y ,  gameObj.transform.position.z );
			gameObj.SetActive(true);
			pos_x += gameObj.transform.localScale.x;
		}
	}

	public void LoadBackLayer3()
	{
		float pos_x = m_backLayer3Start;
		for(int i = 0 ; i < m_back3Layers.Count ; i++)
		{
			GameObject gameObj = (GameObject)m_back3Layers[i];
			gameObj.transform.position = new Vector3(pos_x , gameObj.transform.position.y ,  gameObj.transform.position.z );
			gameObj.SetActive(true);
			pos_x += gameObj.transform.localScale.x;
		}
	}

	public void LoadgroundLayer()
	{
		// The ground row starts from m_backLayer3Start, the same origin as back layer 3.
		float pos_x = m_backLayer3Start;
		for(int i = 0 ; i < m_groundLayers.Count ; i++)
		{
			GameObject gameObj = (GameObject)m_groundLayers[i];
			gameObj.transform.position = new Vector3(pos_x , gameObj.transform.position.y ,  gameObj.transform.position.z );
			gameObj.SetActive(true);
			pos_x += gameObj.transform.localScale.x;
		}
	}

	public void LoadCloudes()
	{
		float pos_x = 5;
		// Takes the pool head six times; with ten pooled clouds, four stay idle for recycling.
		// Pool order means two clouds from each of the first three prefabs are placed.
		for(int i = 0 ; i < 6 && m_cloudePrefabs.Count > 0 ; i++)
		{
			// The int overload of Random.Range excludes the maximum, so y is 4, 5, 6 or 7.
			float Y_position = Random.Range(4,8) ;
			GameObject gameObj = (GameObject)m_cloudePrefabs[0];
			gameObj.transform.position = new Vector3(pos_x , Y_position ,  gameObj.transform.position.z );
			gameObj.SetActive(true);
			m_cloudeInGameLayer.Add(gameObj);
			m_cloudePrefabs.RemoveAt(0);
			// Clouds are spaced three of their own widths apart.
			pos_x += gameObj.transform.localScale.x * 3;
		}
	}

	//place road panels 
	public void UpdateRoad()
	{
		// Only the leftmost tile is checked, so at most one road tile is recycled per frame.
		if(m_roads.Count > 0)
		{
			GameObject gameObject = (GameObject)m_roads[0];
			if(gameObject.renderer.isVisible == false)
			{
				// Being invisible alone would also match tiles still off screen to the right. The
				// x test restricts recycling to tiles that have passed the camera.
				if(gameObject.transform.position.x < m_camera1.transform.position.x)
				{
					m_roads.RemoveAt(0);
					GameObject lastObj = (GameObject)m_roads[m_roads.Count - 1];
					// The tile is placed at the last tile's x plus its width, keeping the row
					// contiguous.
					gameObject.transform.position = new Vector3(lastObj.transform.position.x + lastObj.transform.localScale.x , gameObject.transform.position.y , gameObject.transform.position.z);
					m_roads.Add(gameObject);
				}
			}
		}
	}

	public void UpdateBackLayers()
	{
		if(m_cloudeInGameLayer.Count > 0)
		{
			GameObject cloudObj = (GameObject)m_cloudeInGameLayer[0];
			if(cloudObj.renderer.isVisible == false)
			{
				if(cloudObj.transform.position.x < m_camera2.transform.position.x)
				{
				
					cloudObj.SetActive(false);
					// The cloud is returned to the pool before the random pick. The same cloud can
					// therefore be chosen again as its own replacement.
					m_cloudePrefabs.Add(cloudObj);
					m_cloudeInGameLayer.RemoveAt(0);
					GameObject lastObj = (GameObject)m_cloudeInGameLayer[m_cloudeInGameLayer.Count - 1];
					// The int Random.Range excludes Count, so every pooled cloud can be picked.
					GameObject cloudGOtoAdd = (GameObject)m_cloudePrefabs[Random.Range(0 ,m_cloudePrefabs.Count)] ;
					cloudGOtoAdd.SetActive(true);
					m_cloudePrefabs.Remove(cloudGOtoAdd) ;
					// Recycled clouds sit higher than the initial ones: y is 7, 8 or 9.
					float Y_position = Random.Range(7,10) ;
					cloudGOtoAdd.transform.position = new Vector3(lastObj.transform.position.x + lastObj.transform.localScale.x *3 , Y_position , cloudGOtoAdd.transform.position.z);
					m_cloudeInGameLayer.Add(cloudGOtoAdd);
				}
			}
		}


		//for ground layer
		if(m_groundLayers.Count > 0)
		{
		GameObject gameObject = (GameObject)m_groundLayers[0];
		if(gameObject.renderer.isVisible == false)
		{
			// The ground uses camera1 like the road. Back layers 2 and 3 below use camera2, which
			// Update pans at its own speed.
			if(gameObject.transform.position.x < m_camera1.transform.position.x)
			{
				m_groundLayers.RemoveAt(0);
				GameObject lastObj = (GameObject)m_groundLayers[m_groundLayers.Count - 1];
				gameObject.transform.position = new Vector3(lastObj.transform.position.x + lastObj.transform.localScale.x , gameObject.transform.position.y , gameObject.transform.position.z);
				m_groundLayers.Add(gameObject);
				}
			}
		}
		//for back layer2
		if(m_back2Layers.Count > 0)
		{
		GameObject gameObject = (GameObject)m_back2Layers[0];
		if(gameObject.renderer.isVisible == false)
		{
			if(gameObject.transform.position.x < m_camera2.transform.position.x)
			{
				m_back2Layers.RemoveAt(0);
				GameObject lastObj = (GameObject)m_back2Layers[m_back2Layers.Count - 1];
				gameObject.transform.position = new Vector3(lastObj.transform.position.x + lastObj.transform.localScale.x , gameObject.transform.position.y , gameObject.transform.position.z);
				m_back2Layers.Add(gameObject);
				}
			}
		}

		//for back layer 3
		if(m_back3Layers.Count > 0)
		{
			GameObject gameObject = (GameObject)m_back3Layers[0];
			if(gameObject.renderer.isVisible == false)
		   {
			  if(gameObject.transform.position.x < m_camera2.transform.position.x)
			  {
					m_back3Layers.RemoveAt(0);
					GameObject lastObj = (GameObject)m_back3Layers[m_back3Layers.Count - 1];
					gameObject.transform.position = new Vector3(lastObj.transform.position.x + lastObj.transform.localScale.x , gameObject.transform.position.y , gameObject.transform.position.z);
					m_back3Layers.Add(gameObject);
			 	}
			}
		}

	}

	//create all gamelayers 
	public void CreateBackGroundLayers()
	{
		//layer road1
		for (int i = 0 ; i < 4 ; i++)
		{
		// Road tiles take this object's rotation and stay active. The other rows are created
		// inactive until their Load method runs.
		GameObject gameObj = (GameObject)Instantiate(m_road1Prefab , m_road1Prefab.transform.position , transform.rotation);
		m_roads.Add(gameObj);
		}

		//layer back layer 2
		for (int i = 0 ; i < 4 ; i++)
		{
			GameObject gameObj = (GameObject)Instantiate(m_backLayer2Prefab , m_backLayer2Prefab.transform.position , transform.rotation);
			gameObj.SetActive(false);
			m_back2Layers.Add(gameObj);
		}

		for (int i = 0 ; i < 4 ; i++)
		{
			GameObject gameObj = (GameObject)Instantiate(m_backLayer3PreFab , m_backLayer3PreFab.transform.position , transform.rotation);
			gameObj.SetActive(false);
			m_back3Layers.Add(gameObj);
		}

		//ground layer
		for (int i = 0 ; i < 4 ; i++)
		{
			GameObject gameObj = (GameObject)Instantiate(m_groundLayerPreFab , m_groundLayerPreFab.transform.position , transform.rotation);
			gameObj.SetActive(false);
			m_groundLayers.Add(gameObj);
		}

		//clouds
		for (int i = 0 ; i < 2 ; i++)
		{
			// Clouds keep their prefab's rotation, unlike the tile rows.
			GameObject gameObj = (GameObject)Instantiate(m_cloudePrefab1 , m_cloudePrefab1.transform.position , m_cloudePrefab1.transform.rotation);
			gameObj.SetActive(false);
			m_cloudePrefabs.Add(gameObj);
		}

	

		for (int i = 0 ; i < 2 ; i++)
		{
			GameObject gameObj = (GameObject)Instantiate(m_cloudePrefab2 , m_cloudePrefab2.transform.position , m_cloudePrefab2.transform.rotation);
			gameObj.SetActive(false);
			m_cloudePrefabs.Add(gameObj);
		}

		for (int i = 0 ; i < 2 ; i++)
		{
			GameObject gameObj = (GameObject)Instantiate(m_cloudePrefab3 , m_cloudePrefab3.transform.position , m_cloudePrefab3.transform.rotation);
			gameObj.SetActive(false);
			m_cloudePrefabs.Add(gameObj);
		}

		for (int i = 0 ; i < 2 ; i++)
		{
			GameObject gameObj = (GameObject)Instantiate(m_cloudePrefab4 , m_cloudePrefab4.transform.position , m_cloudePrefab4.transform.rotation);
			gameObj.SetActive(false);
			m_cloudePrefabs.Add(gameObj);
		}


		for (int i = 0 ; i < 2 ; i++)
		{
			GameObject gameObj = (GameObject)Instantiate(m_cloudePrefab5 , m_cloudePrefab5.transform.position , m_cloudePrefab5.transform.rotation);
			gameObj.SetActive(false);
			m_cloudePrefabs.Add(gameObj);
		}
	}	

	//loads all gamelayers
	public void LoadBackGroundLayers()
	{
		// Order within this list does not matter. Each row uses only its own start x and tile
		// widths.
		LoadRoads();
		LoadBackLayer2();
		LoadBackLayer3();
		LoadgroundLayer();
		LoadCloudes();
	}

	#endregion AllTypesOfLayers

	#region AddingOpponents
	public void UpdateOpponents()
	{
		if(m_oponentsInGameLayer.Count > 0)
		{
			// Only the oldest pattern can retire, so at most one pattern returns to its pool per
			// frame.
			Pattern oldestPattern  = (Pattern)m_oponentsInGameLayer[0];
			
			//for this pattern cehck if last child is out of the screen on the left side
			for(int i = 0 ; i <  oldestPattern.m_opponentTransforms.Count ; i++)
			{
				Transform opponentTransform = (Transform)oldestPattern.m_opponentTransforms[i];
				// A pattern is judged by its child flagged m_bLastChild, presumably its rearmost
				// opponent.
				if(opponentTransform.GetComponent<Opponent>().m_bLastChild)
				{
					// m_opponents and m_opponentTransforms are filled in parallel by
					// CreatePaterns, so index i names the same opponent in both.
					GameObject lastTrackObject = (GameObject)oldestPattern.m_opponents[i];
					if(lastTrackObject.renderer.isVisible == false)
					{
						if(opponentTransform.position.x < m_player.transform.position.x)
						{
						   oldestPattern.m_patterGO.SetActive(false);
						   // The pattern goes back to the pool list for its type, at index
						   // m_paternType minus one.
						   ArrayList patList = (ArrayList)m_oponents[oldestPattern.m_paternType-1];
						   patList.Add(oldestPattern);
						   m_oponentsInGameLayer.Remove(oldestPattern);
						   // Stops scanning after the retire, since the pattern is no longer in
						   // the active list.
						   break;
						}
					}
				}
			} 
		}
				   
		// Adds at most one pattern per frame to restore three active patterns.
		if(m_oponentsInGameLayer.Count < 3)
		{
			AddNextpaternOfOpponents();
		}		   
	}

	public Transform lastOpponent()
	{
		return null;
	}

	/// <summary>
	/// Returns true only if every child transform is invisible and not ahead of the player.
	/// </summary>
	public bool CheckOpponentIsOutOfView(GameObject opponent)
	{
		bool bOutOfView = true;
		// With the default arguments this returns the object's own transform plus active
		// descendants.
		Transform[] transforms = opponent.GetComponentsInChildren<Transform>();
		for(int i = 0 ; i < transforms.Length ; i++)
		{
			Transform tempTransform = transforms[i];
			if(tempTransform != null)
			{
				if(tempTransform.renderer.isVisible || tempTransform.transform.position.x > m_player.transform.position.x)
				{
					bOutOfView = false;
					break;
				}
			}
		}
		return bOutOfView;
	}

	public void AddNextpaternOfOpponents()
	{
		// Worked trace with 39 entries: the call at index 37 uses entry 37 and advances to 38.
		// Every later call sees 38 >= 38, sets the flag and reuses entry 38 without advancing.
		if(m_paternSequenceIndex >= m_paternSequence.Length-1)
		{
			m_bAllPaternsCompleted = true;
		}
		int paternType= 0;
		if(m_bAllPaternsCompleted)
		{
		    paternType = m_paternSequence[m_paternSequenceIndex];
		}
		else
		{
			paternType = m_paternSequence[m_paternSequenceIndex] ;
			m_paternSequenceIndex ++;
		}

		if(m_oponents.Count > 0 )
		{
			// Type values are 1-based while the list of pools is 0-based.
			ArrayList paternList = (ArrayList)m_oponents[paternType - 1];
			if(paternList.Count == 0)
			{
				Debug.Log("=======paternList  pattern List is zero========");
			}

			Pattern pattern = (Pattern)paternList[0];
			// Default placement is m_paternDistance plus 15 ahead of the player. It is used only
			// when no pattern is active.
			pattern.m_patterGO.transform.position = new Vector3(m_player.transform.position.x + m_paternDistance + 15 , pattern.m_patterGO.transform.position.y , pattern.m_patterGO.transform.position.z);
			pattern.m_patterGO.SetActive(true);
			if(m_oponentsInGameLayer.Count > 0  )
			{
				Pattern lastPattern = (Pattern)m_oponentsInGameLayer[m_oponentsInGameLayer.Count - 1];
				for(int i = 0 ; i < lastPattern.m_opponentTransforms.Count ; i++)
				{
					Transform tempTransform = (Transform)lastPattern.m_opponentTransforms[i];
					if(tempTransform.GetComponent<Opponent>().m_bLastChild)
					{
						// Chains after the newest active pattern. With a last child at x = 40 and
						// m_paternDistance = 20, the new root goes to x = 60. If several children
						// are flagged, the last one in list order wins.
						pattern.m_patterGO.transform.position = new Vector3( tempTransform.position.x + m_paternDistance , pattern.m_patterGO.transform.position.y, pattern.m_patterGO.transform.position.z );
					}
				}
			}
			m_oponentsInGameLayer.Add(pattern);
			// Removing the pattern from its pool marks it as in use until UpdateOpponents returns
			// it.
			paternList.RemoveAt(0);

		}
	}
	
	#endregion AddingOpponents
	
	#region Score
	
	public void CheckForOpponentDistanceFromPuppy()
	{
		// Only the oldest active pattern is tested, on each 15-frame score tick.
		if(m_oponentsInGameLayer.Count > 0)
		{
			Pattern oldestPattern  = (Pattern)m_oponentsInGameLayer[0];
			
			for(int i = 0 ; i <  oldestPattern.m_opponentTransforms.Count ; i++)
			{
				Transform opp = (Transform)oldestPattern.m_opponentTransforms[i];

				// The opponent must have just been passed. Example: player at x = 10, z = -9 and
				// opponent at x = 8, z = -11 give dx 2 < 3 and dz 2 <= 4, so 10 points are
				// awarded.
				if(opp.position.x < m_player.transform.position.x)
				{
					if(Mathf.Abs(opp.position.x - m_player.transform.position.x) < 3)
					{
						if(Mathf.Abs(opp.position.z - m_player.transform.position.z) <= 4)
						{
							if(m_goldCoins.Count > 0)
							{
								GameObject goldGO = (GameObject)m_goldCoins[0];
								// The coin appears 4 units above the passed opponent, at its x and
								// z.
								goldGO.transform.position = new Vector3(opp.position.x , opp.position.y + 4 , opp.position.z);
								goldGO.SetActive(true);
								m_goldCoinsInGameLayer.Add(goldGO);
								m_goldCoins.RemoveAt(0);
							}
							// Each qualifying opponent in the pattern scores separately, whether
							// or not a coin was available.
							m_score += 10;
						}
					}
				}
			}
		}
	}
	
	public void RemoveGoldCoinsOufScreen()
	{
		for(int i = 0 ; i < m_goldCoinsInGameLayer.Count ; i++)
		{
			GameObject gameobj = (GameObject)m_goldCoinsInGameLayer[i];
			if(gameobj.renderer.isVisible == false)
			{
				if(gameobj.transform.position.x < m_player.transform.position.x)
				{
					gameobj.SetActive(false);
					m_goldCoins.Add(gameobj);
					m_goldCoinsInGameLayer.RemoveAt(i);
					// RemoveAt shifts later coins down one place. Stepping back re-examines index
					// i so the next coin is not skipped.
					i--;
				}
			}
		}
	}
	
	#endregion Score
	
	#region GameOver
	
	public void ShowGameOver()
	{
		// Guards against the several triggers that can arrive before the scene changes.
		if(m_bGameOver)
		{
			return;
		}
		
		// Stores a replay flag and the final score in the PlayerPrefs store, flushing each write.
		PreviewLabs.PlayerPrefs.SetInt("ShowReplay", 1);
		PreviewLabs.PlayerPrefs.Flush();
        PreviewLabs.PlayerPrefs.SetInt("CurrentScore",m_score);
		PreviewLabs.PlayerPrefs.Flush();
		
		// Set before LoadLevel so Update stops all game logic during the remaining frames of this
		// scene.
		m_bGameOver = true;
	    audio.Stop();


		// Loads by name, so a scene called HighScores must be in the build.
		Application.LoadLevel("HighScores");
	}
	/// <summary>
	/// Entry point that forwards to ShowGameOver, so the game-over guard applies to it too.
	/// </summary>
	public void TriggeredDueToPlayer()
	{
		ShowGameOver();
	}
	#endregion GameOver
	
	#region Patterns
	
	/// <summary>
	/// Each block clones a prefab three times into a pool. Prefabs 1, 2 and 3 become types 1 to 3,
	/// and prefabs 6 to 10 become types 4 to 8. Add order sets each pool's index in m_oponents.
	/// </summary>
	public void CreatePaterns()
	{
		//pattern1
		ArrayList pern1List = new ArrayList() ;
		
		for (int i = 0 ; i < 3 ; i++)
		{
			GameObject gameOObj = (GameObject)Instantiate( m_patern1Prefab , m_patern1Prefab.transform.position , m_patern1Prefab.transform.rotation ) ;
			Pattern patern = new Pattern();
			patern.m_patterGO =  gameOObj;
			patern.m_paternType = 1 ;
			// Includes the clone itself and every active descendant. Only transforms carrying an
			// Opponent component are kept below.
			Transform[] opponentsInPattern = gameOObj.GetComponentsInChildren<Transform>() ;
			
			foreach(Transform opp in opponentsInPattern)
			{
				if(opp.GetComponent<Opponent>())
				{
					patern.m_opponentTransforms.Add(opp);
				}
			}
			
			// Builds the GameObject list in the same order as the transforms. UpdateOpponents
			// depends on this pairing.
			for(int j = 0 ; j < patern.m_opponentTransforms.Count ; j++)
			{
				Transform opponentTrans = (Transform)patern.m_opponentTransforms[j];
				patern.m_opponents.Add(opponentTrans.gameObject);
			}
			
			// Patterns wait inactive in the pool until AddNextpaternOfOpponents places and
			// activates them.
			patern.m_patterGO.SetActive(false);
			pern1List.Add(patern);
		}
		m_oponents.Add(pern1List);
		
		//Pattern2
		ArrayList pern2List = new ArrayList() ;
		
		for (int i = 0 ; i < 3 ; i++)
		{
			GameObject gameOObj = (GameObject)Instantiate(m_patern2Prefab , m_patern2Prefab.transform.position , m_patern2Prefab.transform.rotation) ;
			Pattern patern = new Pattern();
			patern.m_patterGO =  gameOObj;
			patern.m_paternType = 2 ;
			Transform[] opponentsInPattern = gameOObj.GetComponentsInChildren<Transform>() ;
			
			foreach(Transform opp in opponentsInPattern)
			{
				if(opp.GetComponent<Opponent>())
				{
					patern.m_opponentTransforms.Add(opp);
				}
			}
			
			for (int j = 0 ; j < patern.m_opponentTransforms.Count ; j++)
			{
				Transform opponentTrans = (Transform)patern.m_opponentTransforms[j];
				patern.m_opponents.Add(opponentTrans.gameObject);
			}
			
			
			patern.m_patterGO.SetActive(false);
			pern2List.Add(patern);
		}
		m_oponents.Add(pern2List);
		
		//pattern3
		ArrayList pern3List = new ArrayList() ;
		
		for (int i = 0 ; i < 3 ; i++)
		{
			GameObject gameOObj = (GameObject)Instantiate(m_patern3Prefab , m_patern3Prefab.transform.position , m_patern3Prefab.transform.rotation) ;
			Pattern patern = new Pattern();
			patern.m_patterGO =  gameOObj;
			patern.m_paternType = 3 ;
			Transform[] opponentsInPattern = gameOObj.GetComponentsInChildren<Transform>() ;
			
			foreach(Transform opp in opponentsInPattern)
			{
				if(opp.GetComponent<Opponent>())
				{
					patern.m_opponentTransforms.Add(opp);
				}
			}
			
			for (int j = 0 ; j < patern.m_opponentTransforms.Count ; j++)
			{
				Transform opponentTrans = (Transform)patern.m_opponentTransforms[j];
				patern.m_opponents.Add(opponentTrans.gameObject);
			}
			
			
			patern.m_patterGO.SetActive(false);
			pern3List.Add(patern);
		}
		m_oponents.Add(pern3List);
		
		
		//pattern6
		ArrayList pern6List = new ArrayList() ;
		
		for (int i = 0 ; i < 3 ; i++)
		{
			GameObject gameOObj = (GameObject)Instantiate(m_patern6Prefab , m_patern6Prefab.transform.position , m_patern6Prefab.transform.rotation) ;
			Pattern patern = new Pattern();
			patern.m_patterGO =  gameOObj;
			// Prefab 6 is stored as type 4, matching its position as the fourth pool.
			patern.m_paternType = 4 ;
			Transform[] opponentsInPattern = gameOObj.GetComponentsInChildren<Transform>() ;
			
			foreach(Transform opp in opponentsInPattern)
			{
				if(opp.GetComponent<Opponent>())
				{
					patern.m_opponentTransforms.Add(opp);
				}
			}
			
			for (int j = 0 ; j < patern.m_opponentTransforms.Count ; j++)
			{
				Transform opponentTrans = (Transform)patern.m_opponentTransforms[j];
				patern.m_opponents.Add(opponentTrans.gameObject);
			}
			
			
			patern.m_patterGO.SetActive(false);
			pern6List.Add(patern);
		}
		m_oponents.Add(pern6List);
		
		//pattern7
		ArrayList pern7List = new ArrayList() ;
		
		for (int i = 0 ; i < 3 ; i++)
		{
			GameObject gameOObj = (GameObject)Instantiate(m_patern7Prefab , m_patern7Prefab.transform.position , m_patern7Prefab.transform.rotation) ;
			Pattern patern = new Pattern();
			patern.m_patterGO =  gameOObj;
			patern.m_paternType = 5 ;
			Transform[] opponentsInPattern = gameOObj.GetComponentsInChildren<Transform>() ;
			
			foreach(Transform opp in opponentsInPattern)
			{
				if(opp.GetComponent<Opponent>())
				{
					patern.m_opponentTransforms.Add(opp);
				}
			}
			
			for (int j = 0 ; j < patern.m_opponentTransforms.Count ; j++)
			{
				Transform opponentTrans = (Transform)patern.m_opponentTransforms[j];
				patern.m_opponents.Add(opponentTrans.gameObject);
			}
			
			
			patern.m_patterGO.SetActive(false);
			pern7List.Add(patern);
		}
		m_oponents.Add(pern7List);
		
		
		
		//pattern8
		ArrayList pern8List = new ArrayList() ;
		
		for (int i = 0 ; i < 3 ; i++)
		{
			GameObject gameOObj = (GameObject)Instantiate(m_patern8Prefab , m_patern8Prefab.transform.position , m_patern8Prefab.transform.rotation) ;
			Pattern patern = new Pattern();
			patern.m_patterGO =  gameOObj;
			patern.m_paternType = 6 ;
			Transform[] opponentsInPattern = gameOObj.GetComponentsInChildren<Transform>() ;
			
			foreach(Transform opp in opponentsInPattern)
			{
				if(opp.GetComponent<Opponent>())
				{
					patern.m_opponentTransforms.Add(opp);
				}
			}
			
			for (int j = 0 ; j < patern.m_opponentTransforms.Count ; j++)
			{
				Transform opponentTrans = (Transform)patern.m_opponentTransforms[j];
				patern.m_opponents.Add(opponentTrans.gameObject);
			}
			
			
			patern.m_patterGO.SetActive(false);
			pern8List.Add(patern);
		}
		m_oponents.Add(pern8List);
		
		
		
		//pattern9
		ArrayList pern9List = new ArrayList() ;
		
		for (int i = 0 ; i < 3 ; i++)
		{
			GameObject gameOObj = (GameObject)Instantiate(m_patern9Prefab , m_patern9Prefab.transform.position , m_patern9Prefab.transform.rotation) ;
			Pattern patern = new Pattern();
			patern.m_patterGO =  gameOObj;
			patern.m_paternType = 7 ;
			Transform[] opponentsInPattern = gameOObj.GetComponentsInChildren<Transform>() ;
			
			foreach(Transform opp in opponentsInPattern)
			{
				if(opp.GetComponent<Opponent>())
				{
					patern.m_opponentTransforms.Add(opp);
				}
			}
			
			for (int j = 0 ; j < patern.m_opponentTransforms.Count ; j++)
			{
				Transform opponentTrans = (Transform)patern.m_opponentTransforms[j];
				patern.m_opponents.Add(opponentTrans.gameObject);
			}
			
			
			patern.m_patterGO.SetActive(false);
			pern9List.Add(patern);
		}
		m_oponents.Add(pern9List);
		
		
		//pattern10
		ArrayList pern10List = new ArrayList() ;
		
		for (int i = 0 ; i < 3 ; i++)
		{
			GameObject gameOObj = (GameObject)Instantiate(m_patern10Prefab , m_patern10Prefab.transform.position , m_patern10Prefab.transform.rotation) ;
			Pattern patern = new Pattern();
			patern.m_patterGO =  gameOObj;
			patern.m_paternType = 8 ;
			Transform[] opponentsInPattern = gameOObj.GetComponentsInChildren<Transform>() ;
			
			foreach(Transform opp in opponentsInPattern)
			{
				if(opp.GetComponent<Opponent>())
				{
					patern.m_opponentTransforms.Add(opp);
				}
			}
			
			for (int j = 0 ; j < patern.m_opponentTransforms.Count ; j++)
			{
				Transform opponentTrans = (Transform)patern.m_opponentTransforms[j];
				patern.m_opponents.Add(opponentTrans.gameObject);
			}
			
			
			patern.m_patterGO.SetActive(false);
			pern10List.Add(patern);
		}
		m_oponents.Add(pern10List);
		
		
		
	}
	#endregion Patterns
	
	#region pause
	
	/// <summary>
	/// Clearing the controller's flag lets Update resume with its frame counters where they
	/// stopped.
	/// </summary>
	public void ContinueFromPausedState()
	{
		Debug.Log("ContinueFromPausedState");
		m_PlayerController.m_bPaused = false ;
	}



}
	#endregion pause
