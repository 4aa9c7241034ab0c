/*
 * Builds the player's pony GameObjects from saved Pony records and wires each one into the current
 * scene. LoadCharacters runs as a coroutine and builds the ponies one at a time: every pony on the
 * farm, and only the active pony elsewhere. GenerateCharacter waits for the shared
 * CharacterGenerator, creates the model and places it. It then runs color, component, data and
 * action setup in that order. The characters array is indexed like the Pony array, so slots for
 * ponies that were not built stay null. SavePoniesData writes the built ponies' transforms back
 * into DataManager's game container.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class CharactersManager : MonoBehaviour 
{
	/// <summary>
	/// Set in Awake; other managers reach this component through it.
	/// </summary>
	public static CharactersManager instance;
	
	public bool charactersLoaded;
	public GameObject[] characters;
	public RuntimeAnimatorController animatorController;
	public Texture2D normalEye;
	public Texture2D closedEye;
	public CameraFollow cf;
	public CameraController cc;
	public FollowTarget followPlayer;
	/// <summary>
	/// Used only on the farm, for a pony whose saved position is Vector3.zero. It needs at least as
	/// many entries as there are ponies.
	/// </summary>
	public Transform[] farmStartPoints;
	private CharacterGenerator generator;
	
	public float radius = 0.7f;
	public float speed = 3.5f;
	public float acceleration = 8.0f;
	public float angularSpeed = 1000.0f;
	public float height = 1.5f;
	public float baseOffset = -0.23f;
	
	public float eyeTimer = 2.0f;
	public float blinkTimer = 0.1f;
	public float secondBlinkDelay = 0.05f;
	/// <summary>
	/// Compared by exact name, including the instance suffixes, when AddComponents looks for the
	/// eye material.
	/// </summary>
	private string eyeMaterialName = "pony_eye_0-0 (Instance) (Instance)";
	
	/// <summary>
	/// startTime, endTime and duration only measure how long LoadCharacters took, so that it can
	/// enforce a minimum loading time.
	/// </summary>
	private float startTime;
	private float endTime;
	private float duration;
	
	private Dictionary<string, string> ponyMaterials;
	
	private void Awake()
	{
		instance = this;
		charactersLoaded = false;
	}
	
	private void Start()
	{
		
	}
	
	private void Update()
	{
		
	}
	
	/// <summary>
	/// Reports CharactersLoaded no sooner than one second after starting. For example, a 0.3 s load
	/// waits another 0.7 s, while a 1.2 s load reports at once.
	/// </summary>
	public IEnumerator LoadCharacters(Pony[] p)
	{
		startTime = Time.timeSinceLevelLoad;
		
		characters = new GameObject[p.Length];
		for(int i = 0; i < p.Length; i++)
		{
			if(Application.loadedLevelName == PWGlobal.Location["FARM"])
			{
				// Each pony is awaited before the next starts, because GenerateCharacter and
				// ConfigReady share the single generator field.
				yield return StartCoroutine(GenerateCharacter(p[i], i));
			}
			else
			{
				if(DataManager.instance.gc.info.activePony == i)
				{
					yield return StartCoroutine(GenerateCharacter(p[i], i));
				}
			}
		}
		if(Application.loadedLevelName == PWGlobal.Location["FARM"])
		{
			// Called only after every farm pony exists.
			ActionsManager.instance.PonySwitched();
		}
		endTime = Time.timeSinceLevelLoad;
		duration = endTime-startTime;
		if(duration > 1.0f)
		{
			LocationManager.instance.CharactersLoaded(true);
		}
		else
		{
			yield return new WaitForSeconds(1.0f-duration);
			LocationManager.instance.CharactersLoaded(true);
		}
	}
	
	public IEnumerator GenerateCharacter(Pony p, int i)
	{
		// Polls once per frame until the static generator reports it can be used. It then builds a
		// generator from the look config and waits for that config before calling Generate.
		while(!CharacterGenerator.ReadyToUse) 
		{
			yield return 0;
		}
		
		generator = CharacterGenerator.CreateWithConfig(p.customizedPonyLook);
		
		yield return StartCoroutine(ConfigReady());
		characters[i] = generator.Generate();
		characters[i].name = "Pony"+i;
		characters[i].tag = "Player";
		characters[i].layer = 10;
		if(Application.loadedLevelName == PWGlobal.Location["FARM"])
		{
			// Vector3.zero stands for "no saved position", so a new pony goes to
			// farmStartPoints[i]. A pony actually saved at the origin is also sent there.
			if(p.position == Vector3.zero)
			{
				characters[i].transform.position = farmStartPoints[i].position;
				characters[i].transform.rotation = farmStartPoints[i].rotation;
				characters[i].transform.localScale = p.scale;
			}
			else
			{
				characters[i].transform.position = p.position;
				characters[i].transform.eulerAngles = p.rotation;
				characters[i].transform.localScale = p.scale;
			}
		}
		else
		{
			// Outside the farm only the saved scale is applied. Placement of the active pony goes
			// through SetPonyData and LocationTeleportsManager.
			characters[i].transform.localScale = p.scale;
		}
		if(followPlayer != null && DataManager.instance.gc.info.activePony == i)
		{
			followPlayer.target = characters[i].transform;
		}
		// The order matters. LoadAction and the listener swap below rely on the
		// PonyMovementController and AudioListener that AddComponents adds.
		SetPonyColors(p, i);
		AddComponents(p, i);
		SetPonyData(p, i);
		LoadAction(p, i);
		if(DataManager.instance.gc.info.activePony == i)
		{
			SetCameraForMainCharacter(i);
			
			// Keeps one active listener: the camera's is switched off and the pony's, added
			// disabled by AddComponents, is switched on.
			Camera.main.GetComponent<AudioListener>().enabled = false;
			characters[i].GetComponent<AudioListener>().enabled = true;
		}
		if(MapManager.instance)
		{
			MapManager.instance.pony = characters[i];
		}
		if(DialogManager.instance)
		{
			DialogManager.instance.pony = characters[i];
		}
	}
	
	public IEnumerator ConfigReady()
	{
		while(!generator.ConfigReady) yield return 0;
	}
	
	/// <summary>
	/// Rebuilds ponyMaterials from the look config, then tints only the hair, tail, glasses and fur
	/// parts. Any other part names in the config are ignored.
	/// </summary>
	public void SetPonyColors(Pony p, int i)
	{
		CreateMaterialsDictionaryWithParams(p.customizedPonyLook);
		foreach (KeyValuePair<string, string> pair in ponyMaterials)
		{
	    	switch(pair.Key)
			{
				case "hair":
					SetColorOnPony(i, pair.Key, p.hairColor);
					break;
				case "tail":
					SetColorOnPony(i, pair.Key, p.tailColor);
					break;
				case "glasses":
					SetColorOnPony(i, pair.Key, p.glassesColor);
					break;
				case "fur":
					SetColorOnPony(i, pair.Key, p.furColor);
					break;
			}
		}
	}
	
	public void AddComponents(Pony p, int i)
	{
		Animator anim = characters[i].GetComponent<Animator>();
		anim.runtimeAnimatorController = animatorController;
		
		NavMeshAgent agent = characters[i].AddComponent<NavMeshAgent>();
		agent.radius = radius;
		agent.speed = speed;
		agent.acceleration = acceleration;
		agent.angularSpeed = angularSpeed;
		agent.height = height;
		agent.baseOffset = baseOffset;
		// -1 leaves every navmesh area walkable. farmType 1 clears bit 4: ~(1 << 4) = ~16, which
		// allows every area except area 4. farmType 2 clears bit 5 instead, and any other farmType
		// keeps all areas.
		int mask = -1;
		if(DataManager.instance.gc.info.farmType == 1)
		{
			int layer = (1 << 4);  // not walkable
			mask = ~layer;
		}
		else if(DataManager.instance.gc.info.farmType == 2)
		{
			int layer = (1 << 5);  // not walkable
			mask = ~layer;
		}
		agent.walkableMask = mask;
		
		PonyMovementController pmc = characters[i].AddComponent<PonyMovementController>();
		// Every pony gets the controller so that LoadAction can call it, but only the active
		// pony's controller runs.
		if(DataManager.instance.gc.info.activePony != i) pmc.enabled = false;
		
		EyeBlinkingController ebc = characters[i].AddComponent<EyeBlinkingController>();
		// Takes the first material whose name matches. If none matches, eyeMaterial is left
		// unassigned.
		for(int j = 0; j < characters[i].renderer.materials.Length; j++)
		{
			if(characters[i].renderer.materials[j].name == eyeMaterialName)
			{
				ebc.eyeMaterial = characters[i].renderer.materials[j];
				break;
			}
		}
		ebc.normalEye = normalEye;
		ebc.closedEye = closedEye;
		ebc.closedEyeColor = p.furColor;
		ebc.eyeTimer = eyeTimer;
		ebc.blinkTimer = blinkTimer;
		ebc.secondBlinkDelay = secondBlinkDelay;
		ebc.StartBlinking();
		
		// A trigger capsule plus a Rigidbody lets the pony raise trigger events. Gravity is off,
		// so the body does not pull the agent-driven pony down.
		CapsuleCollider capsule = characters[i].AddComponent<CapsuleCollider>();
		capsule.center = new Vector3(0.0f, 0.69f, 0.09f);
		capsule.radius = 0.69f;
		capsule.height = 1.4f;
		capsule.isTrigger = true;
		
		Rigidbody rb = characters[i].AddComponent<Rigidbody>();
		rb.useGravity = false;
		
		characters[i].AddComponent<LookAtTarget>();
		
		// Added disabled; while off it carves nothing out of the navmesh.
		NavMeshObstacle nmo = characters[i].AddComponent<NavMeshObstacle>();
		nmo.radius = 0.2f;
		nmo.height = 1.5f;
		nmo.carving = true;
		nmo.enabled = false;
		
		AudioListener al = characters[i].AddComponent<AudioListener>();
		al.enabled = false;
	}
	
	private void SetPonyData(Pony p, int i)
	{
		if(LocationTeleportsManager.instance != null && DataManager.instance.gc.info.activePony == i)
		{
			LocationTeleportsManager.instance.SetPonySpawnPoint(characters[i].transform);
		}
	}
	
	private void SetCameraForMainCharacter(int i)
	{
		cf.targetTransform = characters[i].transform;
		cc.target = characters[i];
		cf.enabled = true;
		cc.enabled = true;
	}
	
	/// <summary>
	/// The config is split on '|' and index 0 is skipped. Each odd index is a part name, and the
	/// next index is its material. For example, "x|hair|h1|fur|f2" gives hair→h1 and fur→f2. An
	/// unpaired last element is ignored, and a repeated part name makes Add throw.
	/// </summary>
	private void CreateMaterialsDictionaryWithParams(string generatorConfig)
	{
		ponyMaterials = new Dictionary<string, string>();

		string[] configArray = generatorConfig.Split('|');

		for(int i = 1; i < configArray.Length-1; ++i) 
		{
			if(i%2!=0)
			{
				string bodyPart = configArray[i];
				string material = configArray[i+1];
				ponyMaterials.Add(bodyPart, material);
			}
		}
	}
	
	private void SetColorOnPony(int i, string partOfPony, Color color)
	{
		// Every renderer material whose name is the mapped material plus the double instance
		// suffix gets the color, so several matches are all tinted.
		if(characters[i] != null & ponyMaterials.ContainsKey(partOfPony))
		{
			foreach(Material mtl in characters[i].renderer.materials)
			{
				if(mtl.name == ponyMaterials[partOfPony] + " (Instance) (Instance)"){
					mtl.color = color;
				}
			}
		}
	}
	
	/// <summary>
	/// Copies each built pony's transform into gc.ponies at the same index. Null slots leave that
	/// pony's stored values untouched, and gc.ponies must be at least as long as characters.
	/// </summary>
	public void SavePoniesData()
	{
		for(int i = 0; i < characters.Length; i++)
		{
			if(characters[i] != null)
			{
				DataManager.instance.gc.ponies[i].position = characters[i].transform.position;
				DataManager.instance.gc.ponies[i].rotation = characters[i].transform.eulerAngles;
				DataManager.instance.gc.ponies[i].scale = characters[i].transform.localScale;
			}
		}
	}
	
	/// <summary>
	/// Applies only on the farm, and sleeping is checked before showering. A sleeping pony resumes
	/// its action and is then hidden. A showering pony resumes but stays visible.
	/// </summary>
	public void LoadAction(Pony p, int i)
	{
		if(Application.loadedLevelName == PWGlobal.Location["FARM"])
		{
			if(p.sleeping == 1)
			{
				characters[i].GetComponent<PonyMovementController>().LoadAction();
				characters[i].SetActive(false);
			}
			else if(p.takingShower == 1)
			{
				characters[i].GetComponent<PonyMovementController>().LoadAction();
			}
		}
	}
}
