/*
 * Shows the saved ponies on the main menu, each at its own slot transform and parented under
 * world. LoadCharacters first destroys ponies left from an earlier call, then builds each pony in
 * turn. The slot's particle emitter is on while its pony is generated and off once it is set up.
 * Ponies here get only the animator controller, colors and eye blinking, with no navigation,
 * physics or audio.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class CharactersManagerMainMenu : MonoBehaviour 
{
	public static CharactersManagerMainMenu instance;
	
	public bool charactersLoaded;
	public GameObject[] characters;
	public RuntimeAnimatorController animatorController;
	public Texture2D normalEye;
	public Texture2D closedEye;
	public CameraFollow cf;
	public CameraController cc;
	public Transform[] poniesPositions;
	public Transform world;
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
	private string eyeMaterialName = "pony_eye_0-0 (Instance) (Instance)";
	
	private Dictionary<string, string> ponyMaterials;
	
	/// <summary>
	/// One emitter per slot, taken from each position's children in Awake. An entry is null when
	/// its slot has no emitter.
	/// </summary>
	private ParticleEmitter[] slotParticles;
	
	private void Awake()
	{
		instance = this;
		charactersLoaded = false;
		// slotParticles stays null when there are no positions, and ActivateParticles then cannot be used.
		// There must be at least as many positions as ponies.
		if(poniesPositions != null && poniesPositions.Length > 0)
		{
			slotParticles = new ParticleEmitter[poniesPositions.Length];
			for(int i = 0; i < poniesPositions.Length; i++)
			{
				slotParticles[i] = poniesPositions[i].gameObject.GetComponentInChildren<ParticleEmitter>();
			}
		}
	}
	
	private void Start()
	{
		
	}
	
	private void Update()
	{
		
	}
	
	public IEnumerator LoadCharacters(Pony[] p)
	{
		// Destroys the previous ponies before the array is replaced on the next line.
		ClearCharacters();
		
		characters = new GameObject[p.Length];
		for(int i = 0; i < p.Length; i++)
		{
			ActivateParticles(i, true);
			yield return StartCoroutine(GenerateCharacter(p[i], i));
		}
	}
	
	public void ClearCharacters()
	{
		if(characters != null && characters.Length > 0)
		{
			for(int i = 0; i < characters.Length; i++)
			{
				DestroyObject(characters[i]);
			}
		}
	}
	
	/// <summary>
	/// Writes emit only when it changes. i must be a valid slot index with an emitter.
	/// </summary>
	public void ActivateParticles(int i, bool state)
	{
		if(slotParticles[i].emit != state){
			slotParticles[i].emit = state;
		}
	}
	
	public IEnumerator GenerateCharacter(Pony p, int i)
	{
		while(!CharacterGenerator.ReadyToUse) 
		{
			yield return 0;
		}
		
		generator = CharacterGenerator.CreateWithConfig(p.customizedPonyLook);
		
		yield return StartCoroutine(ConfigReady());
		characters[i] = generator.Generate();
		// Every menu pony gets the same name, unlike the indexed names on the farm.
		characters[i].name = "Pony";
		characters[i].tag = "Player";
		characters[i].layer = 10;
		
		// The slot supplies position, rotation and scale; the Pony's saved transform values are
		// not used here. Setting the parent afterwards keeps that world placement.
		characters[i].transform.position = poniesPositions[i].position;
		characters[i].transform.rotation = poniesPositions[i].rotation;
		characters[i].transform.localScale = poniesPositions[i].localScale;
		characters[i].transform.parent = world;
		SetPonyColors(p, i);
		AddComponents(p, i);
		// Particles stop only after colors and blinking are set up.
		ActivateParticles(i, false);
	}
	
	public IEnumerator ConfigReady()
	{
		while(!generator.ConfigReady) yield return 0;
	}
	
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
		
		EyeBlinkingController ebc = characters[i].AddComponent<EyeBlinkingController>();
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
	}
	
	/// <summary>
	/// Same parsing as in CharactersManager: skip index 0, then read odd indices as part names
	/// paired with the next element as material. For example, "x|fur|f2" gives fur→f2.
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
	
	/// <summary>
	/// Tints every material named as the mapped material plus the double instance suffix.
	/// </summary>
	private void SetColorOnPony(int i, string partOfPony, Color color)
	{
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
}
