/*
 * Saves and loads the game container as XML files in a "Save" folder under persistentDataPath.
 * Each file name begins with a game id followed by underscores, and LoadFilesData rebuilds
 * parallel arrays of names and ids from the folder. LoadGame picks the file whose id equals
 * gameIdToLoad. SaveGame first gathers state from the managers when in a playable location, then
 * writes under a new timestamped name, replacing that game's file if one exists or creating a new
 * one.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;
using System.Security.Cryptography;

public class DataManager : MonoBehaviour
{
	public static DataManager instance;
	/// <summary>
	/// Static, so it keeps its value across scene loads; it must hold the id before LoadGame runs.
	/// </summary>
	public static string gameIdToLoad;
	
	public GameContainer gc;
	
	public string[] files;
	public string[] filesNames;
	public string[] parts;
	public List<string> ids;
	
	private string _data;
	private string _fileLocation;
	private string _fileName;
	
	private void Awake()
	{
		instance = this;
		_fileLocation = Application.persistentDataPath + Path.DirectorySeparatorChar + "Save";
	}
	
	private void Update()
	{
		
	}
	
	public GameContainer LoadGame()
	{
		LoadFilesData();
		
		// With no matching id, gc is returned unchanged.
		if(ids.Contains(gameIdToLoad))
		{
			int index = ids.IndexOf(gameIdToLoad);
			string fileName = filesNames[index] + ".xml";
			string xml = XmlSerializationHelper.LoadXML(_fileLocation, fileName);
			gc = (GameContainer)XmlSerializationHelper.DeserializeObject(xml, typeof(GameContainer));
		}
		return gc;
	}
	
	public void SaveGame()
	{
		// For example, "05032024_143000" for 14:30:00 on 5 March 2024.
		string timestamp = DateTime.Now.ToString("ddMMyyyy_HHmmss"); 
		
		if(Application.loadedLevelName == PWGlobal.Location["FARM"] ||  
			Application.loadedLevelName == PWGlobal.Location["CITY"] || 
			Application.loadedLevelName == PWGlobal.Location["PARK"] || 
			Application.loadedLevelName == PWGlobal.Location["EC"] || 
			Application.loadedLevelName == PWGlobal.Location["PONDS"] || 
			Application.loadedLevelName == PWGlobal.Location["FOREST"])
		{	
			// Only these six locations pull live state from the managers. Elsewhere gc is saved as
			// it stands.
			gc.info.dateTimeInfo = TimeManager.instance.time;
			gc.info.lastLocation = Application.loadedLevelName;
			gc.info.lastMinigame = string.Empty;
			gc.info.gameState = TimeManager.instance.state;
			TimeManager.instance.SaveWeatherData();
			CharactersManager.instance.SavePoniesData();
			BackpackManager.instance.SaveBackpack();
			if(Application.loadedLevelName == PWGlobal.Location["FARM"])
			{
				BuildManager.instance.SaveBuildedItems();
			}
		}
		
		LoadFilesData();
		if(ids.Contains(gc.gameId))
		{
			int index = ids.IndexOf(gc.gameId);
			string fileName = filesNames[index] + ".xml";
			// For example, gameId "7" gives "0007_Save_<timestamp>.xml". Both the existing name
			// and this new name are passed to ModifyXML. int.Parse throws if gameId is not
			// numeric.
			_fileName = int.Parse(gc.gameId).ToString("D4") + "_Save_" + timestamp + ".xml";
			_data = XmlSerializationHelper.SerializeObject(gc, typeof(GameContainer));
			XmlSerializationHelper.ModifyXML(_data, _fileLocation, fileName, _fileName);
		}
		else
		{
			_fileName = int.Parse(gc.gameId).ToString("D4") + "_Save_" + timestamp + ".xml";
			_data = XmlSerializationHelper.SerializeObject(gc, typeof(GameContainer));
			XmlSerializationHelper.CreateXML(_data, _fileLocation, _fileName);
		}
	}
	
	public void LoadFilesData()
	{
		// If the folder does not exist, files, filesNames and ids keep their previous values.
		if(System.IO.Directory.Exists(Application.persistentDataPath + Path.DirectorySeparatorChar + "Save"))
		{
			files = System.IO.Directory.GetFiles(Application.persistentDataPath + Path.DirectorySeparatorChar + "Save");
			filesNames = new string[files.Length];
			ids = new List<string>();
			for(int i = 0; i < files.Length; i++)
			{
				filesNames[i] = Path.GetFileNameWithoutExtension(files[i]);
				parts = filesNames[i].Split('_');
				// The id is the text before the first underscore, so "0007_Save_x" gives "0007".
				// It is compared as a plain string.
				ids.Add(parts[0]);
			}
		}
	}
}
