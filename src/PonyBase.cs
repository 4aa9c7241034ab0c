using UnityEngine;
using System;

/// <summary>
/// What a player pony (Pony) and an AI pony (PonyAI) have in common: who it is and how it looks.
/// TimeManager.CalculatePonyAge takes either through this class.
/// </summary>
[Serializable]
public class PonyBase
{
		/// <summary>
		/// Null until the pony has been made; the pony creator counts its ponies by this.
		/// </summary>
		[System.Xml.Serialization.XmlElement("name")]
		public string name;
		
		/// <summary>
		/// 0 female, 1 male (PWGlobal.PonySex).
		/// </summary>
		[System.Xml.Serialization.XmlElement("sex")]
		public int sex;
		
		[System.Xml.Serialization.XmlElement("age")]
		public int age;
		
		/// <summary>
		/// Age on the birthday; every month of game time since then adds one.
		/// </summary>
		[System.Xml.Serialization.XmlElement("startAge")]
		public int startAge;
		
		[System.Xml.Serialization.XmlElement("birthday")]
		public DateTime birthday;
		
		[System.Xml.Serialization.XmlElement("aspirations")]
		public string aspirations;
		
		/// <summary>
		/// An index into PWGlobal.Occupation.
		/// </summary>
		[System.Xml.Serialization.XmlElement("occupation")]
		public int occupation;
		
		[System.Xml.Serialization.XmlElement("maritalStatus")]
		public string maritalStatus = "MS_SINGLE";
		
		/// <summary>
		/// TOPIC_ keys: a comma-separated list for an AI pony, the favourite topic or "None" for a
		/// player pony.
		/// </summary>
		[System.Xml.Serialization.XmlElement("likesToTalkAbout")]
		public string likesToTalkAbout = "None";

		/// <summary>
		/// Look parts, as indexes of the elements; -1 means the part is left out.
		/// </summary>
		[System.Xml.Serialization.XmlElement("fur")]
		public int fur;
		
		[System.Xml.Serialization.XmlElement("hair")]
		public int hair;
		
		[System.Xml.Serialization.XmlElement("tail")]
		public int tail;
		
		[System.Xml.Serialization.XmlElement("blanket")]
		public int blanket;
		
		[System.Xml.Serialization.XmlElement("cilia")]
		public int cilia;
		
		[System.Xml.Serialization.XmlElement("glasses")]
		public int glasses;
		
		[System.Xml.Serialization.XmlElement("tattoo")]
		public int tattoo;
		
		[System.Xml.Serialization.XmlElement("eyes")]
		public int eyes;
		
		[System.Xml.Serialization.XmlElement("furColor")]
		public Color furColor;
		
		[System.Xml.Serialization.XmlElement("hairColor")]
		public Color hairColor;
		
		[System.Xml.Serialization.XmlElement("tailColor")]
		public Color tailColor;
		
		[System.Xml.Serialization.XmlElement("glassesColor")]
		public Color glassesColor;
		
		/// <summary>
		/// The look config for CharacterGenerator ("pony|category|element|...").
		/// </summary>
		[System.Xml.Serialization.XmlElement("customizedPonyLook")]
		public string customizedPonyLook;
		
		public PonyBase()
		{
		}
}
