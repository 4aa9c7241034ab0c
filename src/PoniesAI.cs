using UnityEngine;
using System;

/// <summary>
/// The AI ponies of the five locations other than the farm.
/// </summary>
[Serializable]
public class PoniesAI
{
		[System.Xml.Serialization.XmlArrayItemAttribute("ponyAI")]
		public PonyAI[] poniesAICity;
		
		[System.Xml.Serialization.XmlArrayItemAttribute("ponyAI")]
		public PonyAI[] poniesAIPark;
		
		[System.Xml.Serialization.XmlArrayItemAttribute("ponyAI")]
		public PonyAI[] poniesAIEntCenter;
		
		[System.Xml.Serialization.XmlArrayItemAttribute("ponyAI")]
		public PonyAI[] poniesAIPonds;
		
		[System.Xml.Serialization.XmlArrayItemAttribute("ponyAI")]
		public PonyAI[] poniesAIForest;
		
		public PoniesAI()
		{
		}
}
