using UnityEngine;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Builds a character from a config of "character|category|element|category|element|...", e.g.
/// "pony|eye|pony_eye_0-0|fur|pony_fur_0-1|hair|pony_hair_5|tail|pony_tail_2". Pairs may come in
/// any order and categories may be missing. The elements are game data: CharacterElements.txt,
/// next to the game's assembly, read the first time the class is used.
/// </summary>
public class CharacterGenerator {

	/// <summary>
	/// Elements per character and category, sorted by name, so element i of a category is the one
	/// whose name ends in i and toggle indexes can be used as list indexes.
	/// </summary>
	public static Dictionary<string, Dictionary<string, List<CharacterElement>>> sortedElements;
	
	/// <summary>
	/// The config as "category|index|..." without the character, index being the element's place in
	/// its sorted list, e.g. "eye|0|fur|1|hair|5|tail|2".
	/// </summary>
	public string charCustomLook;
	
	private string character;
	private List<string> categories;
	private List<string> elementNames;
	private bool configReady;
	
	static CharacterGenerator () {
		string file = Path.Combine(Path.GetDirectoryName(typeof(CharacterGenerator).Assembly.Location), "CharacterElements.txt");
		sortedElements = new Dictionary<string, Dictionary<string, List<CharacterElement>>>();
		
		foreach (string line in File.ReadAllLines(file)) {
			string name = line.Trim();
			if (name.Length == 0 || name.StartsWith("#")) {
				continue;
			}
			// "pony_fur_0-1" is character "pony", category "fur".
			string[] parts = name.Split('_');
			if (!sortedElements.ContainsKey(parts[0])) {
				sortedElements.Add(parts[0], new Dictionary<string, List<CharacterElement>>());
			}
			if (!sortedElements[parts[0]].ContainsKey(parts[1])) {
				sortedElements[parts[0]].Add(parts[1], new List<CharacterElement>());
			}
			sortedElements[parts[0]][parts[1]].Add(new CharacterElement(name));
		}
		
		foreach (Dictionary<string, List<CharacterElement>> characterElements in sortedElements.Values) {
			foreach (List<CharacterElement> list in characterElements.Values) {
				list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
			}
		}
	}
	
	/// <summary>
	/// True once the element lists are read, which happens by itself on first use.
	/// </summary>
	public static bool ReadyToUse {
		get { return sortedElements != null; }
	}
	
	public static CharacterGenerator CreateWithConfig (string config) {
		CharacterGenerator generator = new CharacterGenerator();
		generator.PrepareConfig(config);
		return generator;
	}
	
	/// <summary>
	/// True once a config is prepared; Generate may then be called.
	/// </summary>
	public bool ConfigReady {
		get { return configReady; }
	}
	
	/// <summary>
	/// Reads the config at once: GetConfig and charCustomLook answer for it as soon as this returns.
	/// </summary>
	public void PrepareConfig (string config) {
		string[] tokens = config.Split('|');
		character = tokens[0];
		categories = new List<string>();
		elementNames = new List<string>();
		charCustomLook = string.Empty;
		
		for (int i = 1; i + 1 < tokens.Length; i += 2) {
			List<CharacterElement> list = sortedElements[character][tokens[i]];
			int index = -1;
			for (int j = 0; j < list.Count; j++) {
				if (list[j].name == tokens[i + 1]) {
					index = j;
				}
			}
			
			categories.Add(tokens[i]);
			elementNames.Add(tokens[i + 1]);
			if (charCustomLook.Length > 0) {
				charCustomLook += "|";
			}
			charCustomLook += tokens[i] + "|" + index;
		}
		
		configReady = true;
	}
	
	public string GetConfig () {
		string config = character;
		for (int i = 0; i < categories.Count; i++) {
			config += "|" + categories[i] + "|" + elementNames[i];
		}
		return config;
	}
	
	/// <summary>
	/// A new character object with an Animator (its controller is set by the caller) and the parts
	/// of the prepared config.
	/// </summary>
	public GameObject Generate () {
		GameObject root = new GameObject(character);
		root.AddComponent<Animator>();
		root.AddComponent<SkinnedMeshRenderer>();
		return Generate(root);
	}
	
	/// <summary>
	/// Rebuilds the parts of a character made by Generate in place; the object, its transform and
	/// its other components stay.
	/// </summary>
	public GameObject Generate (GameObject root) {
		// All parts share the root's one renderer, one material each. There is no art, so a
		// material is blank and known by its name: its element's, as the part's own renderer
		// instanced it, so renderer.materials on the root names it "<element> (Instance) (Instance)".
		Material[] materials = new Material[elementNames.Count];
		for (int i = 0; i < elementNames.Count; i++) {
			materials[i] = new Material(Shader.Find("Diffuse"));
			materials[i].name = elementNames[i] + " (Instance)";
		}
		root.GetComponent<SkinnedMeshRenderer>().materials = materials;
		return root;
	}
}
