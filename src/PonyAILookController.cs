using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The switchable parts of a ready-made pony model (the AI ponies and the HUD portraits). AIManager
/// and the look managers show one hair, tail and glasses by index, hide or remove blanket, cilia,
/// glasses and tattoo, and set the textures and colours of the parts' materials.
/// </summary>
public class PonyAILookController : MonoBehaviour {

	public Transform blanket;
	public Transform cilia;
	public Transform tattoo;
	public Transform fur;
	public Transform[] glasses;
	public Transform[] hairs;
	public Transform[] tails;
	
	/// <summary>
	/// There is no model art, so the parts are made here: a child with its own renderer each, and one
	/// glasses, hair and tail for each element of those, in the elements' order.
	/// </summary>
	void Awake () {
		blanket = AddPart("pony_blanket");
		cilia = AddPart("pony_cilia");
		tattoo = AddPart("pony_tattoo");
		fur = AddPart("pony_fur");
		glasses = AddParts("glasses");
		hairs = AddParts("hair");
		tails = AddParts("tail");
	}
	
	Transform[] AddParts (string category) {
		List<CharacterElement> elements = CharacterGenerator.sortedElements["pony"][category];
		Transform[] parts = new Transform[elements.Count];
		for (int i = 0; i < elements.Count; i++) {
			parts[i] = AddPart(elements[i].name);
		}
		return parts;
	}
	
	Transform AddPart (string name) {
		GameObject part = new GameObject(name);
		part.AddComponent<MeshRenderer>();
		part.transform.parent = transform;
		part.transform.localPosition = Vector3.zero;
		return part.transform;
	}
}
