/*
 * XML shapes for saved world objects and backpack contents, used inside GameContainer. Each field
 * maps to its own element name. Each class has the public parameterless constructor that
 * XmlSerializer needs to rebuild it.
 */
using UnityEngine;
using System;

#region INTERNAL_INFO

[Serializable]
public class BuildedItem
{
		[System.Xml.Serialization.XmlElement("name")]
		public string name = string.Empty;
		
		[System.Xml.Serialization.XmlElement("id")]
		public int id;

		[System.Xml.Serialization.XmlElement("item")]
		public int item;
		
		[System.Xml.Serialization.XmlElement("category")]
		public int category;
		
		[System.Xml.Serialization.XmlElement("position")]
		public Vector3 position = Vector3.zero;
		
		[System.Xml.Serialization.XmlElement("rotation")]
		public Vector3 rotation = Vector3.zero;
		
		/// <summary>
		/// Scale defaults to zero, so a saved item needs its scale filled in to be visible at
		/// normal size.
		/// </summary>
		[System.Xml.Serialization.XmlElement("scale")]
		public Vector3 scale = Vector3.zero;
		
		[System.Xml.Serialization.XmlElement("price")]
		public int price;
		
		[System.Xml.Serialization.XmlElement("farmCapacity")]
		public int farmCapacity;
		
		[System.Xml.Serialization.XmlElement("poniesInside")]
		public int poniesInside;
		
		/// <summary>
		/// These three match PlantGrowController's fields of the same names and carry a crop's
		/// growth between saves.
		/// </summary>
		[System.Xml.Serialization.XmlElement("startGrowTime")]
		public DateTime startGrowTime;

		[System.Xml.Serialization.XmlElement("planted")]
		public int planted;

		[System.Xml.Serialization.XmlElement("ripePlant")]
		public int ripePlant;

		public BuildedItem()
		{
		}
}

[Serializable]
public class Backpack
{
		[System.Xml.Serialization.XmlArrayItemAttribute("foodItems")]
		public BackpackItem[] foodItems;
		
		[System.Xml.Serialization.XmlArrayItemAttribute("toysItems")]
		public BackpackItem[] toysItems;
		
		[System.Xml.Serialization.XmlArrayItemAttribute("giftsItems")]
		public BackpackItem[] giftsItems;
		
		[System.Xml.Serialization.XmlArrayItemAttribute("hygieneItems")]
		public BackpackItem[] hygieneItems;

		[System.Xml.Serialization.XmlArrayItemAttribute("backpackItems")]
		public System.Collections.Generic.List<BackpackItem> backpackItems = new System.Collections.Generic.List<BackpackItem>();
		
		public Backpack()
		{
		}
}

[Serializable]
public class BackpackItem
{
		[System.Xml.Serialization.XmlElement("id")]
		public int id;
		
		[System.Xml.Serialization.XmlElement("category")]
		public int category;
		
		[System.Xml.Serialization.XmlElement("quantity")]
		public int quantity;

		[System.Xml.Serialization.XmlElement("price")]
		public int price;

		/// <summary>
		/// -1 is the default when no array position has been recorded.
		/// </summary>
		[System.Xml.Serialization.XmlElement("indexInArray")]
		public int indexInArray = -1;
		
		public BackpackItem()
		{
		}
}
#endregion
