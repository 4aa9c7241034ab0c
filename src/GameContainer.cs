/*
 * Holds one whole saved game as the XML root element "GameContainer": an id string that starts as
 * "0", the general info, the ponies and their AI state, the built items and the backpack. Each
 * array is written with the item element name given in its attribute.
 */
using UnityEngine;
using System;

[Serializable]
[System.Xml.Serialization.XmlRootAttribute("GameContainer")]
public class GameContainer
{
		[System.Xml.Serialization.XmlElement("gameId")]
		public string gameId = "0";
		
		[System.Xml.Serialization.XmlElement("generalInfo")]
		public GeneralInfo info;
		
		[System.Xml.Serialization.XmlArrayItemAttribute("pony")]
		public Pony[] ponies;
		
		[System.Xml.Serialization.XmlElement("poniesAI")]
		public PoniesAI poniesAI;
		
		[System.Xml.Serialization.XmlArrayItemAttribute("buildedItem")]
		public BuildedItem[] buildedItems;
		
		[System.Xml.Serialization.XmlElement("backpack")]
		public Backpack backpack;
}
