using UnityEngine;
using System;

/// <summary>
/// Saved state of one AI pony in a location, made by PonyAIGenerator.
/// </summary>
[Serializable]
public class PonyAI : PonyBase
{
		/// <summary>
		/// Unique across all locations; friends are matched by it.
		/// </summary>
		[System.Xml.Serialization.XmlElement("id")]
		public int id;
		
		/// <summary>
		/// Comma-separated TOPIC_ keys, none of them in likesToTalkAbout.
		/// </summary>
		[System.Xml.Serialization.XmlElement("doesntLikeToTalkAbout")]
		public string doesntLikeToTalkAbout;
		
		/// <summary>
		/// 0 to 1000.
		/// </summary>
		[System.Xml.Serialization.XmlElement("friendshipLevel")]
		public int friendshipLevel;
		
		/// <summary>
		/// A PWGlobal.FriendshipStatus key, set once the friendship level first changes.
		/// </summary>
		[System.Xml.Serialization.XmlElement("friendshipStatus")]
		public string friendshipStatus;
		
		/// <summary>
		/// 0 or 1, reset every game day.
		/// </summary>
		[System.Xml.Serialization.XmlElement("talkedToday")]
		public int talkedToday;
		
		[System.Xml.Serialization.XmlElement("gotPresentToday")]
		public int gotPresentToday;
		
		public PonyAI()
		{
		}
		
		/// <summary>
		/// By id, as friends are matched, so a friend read back from a save is still found in the
		/// friend list.
		/// </summary>
		public override bool Equals(object obj)
		{
			PonyAI other = obj as PonyAI;
			return other != null && other.id == id;
		}
		
		public override int GetHashCode()
		{
			return id;
		}
}
