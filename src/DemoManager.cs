/*
 * Limits play time in a demo build. The time played carries across runs: LoadData reads seconds
 * already played from an encrypted XML file in the streaming assets folder, and Update adds
 * RealTime.time on top. Scene indices 0 and 1 and the "Demo" scene do not count. Once the total
 * passes demoInMinutes, the "Demo" scene is loaded. On quit the running total is encrypted and
 * written back.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using System.Text;
using System.Security.Cryptography;
using System;

public class DemoManager : MonoBehaviour
{	
	public bool isDemo;
	public float demoInMinutes;
	private float startTime;
	private float currentTime;
	private bool over = false;
	
	private string filepath;
	private string data;
	
	private void Awake()
	{
		filepath = Application.streamingAssetsPath + Path.DirectorySeparatorChar + "util.xml";
		if(isDemo)
		{
			DontDestroyOnLoad(this.gameObject);
		}
	}
	
	private void Start()
	{
		InitStartTime();
	}
	
	private void Update()
	{
		// The over flag stops further checks once the limit has triggered.
		if(Application.loadedLevelName != "Demo" && Application.loadedLevel != 0 && Application.loadedLevel != 1 && !over)
		{
			// Saved seconds plus seconds since launch. For example, 600 saved plus 120 gives 720,
			// which exceeds demoInMinutes 10 (600 s) and loads Demo.
			currentTime = RealTime.time+startTime;
			if(IsDemoOver())
			{
				LoadDemoScene();
			}
		}
	}
	
	public bool InitStartTime()
	{
		// Returns false when the file is missing or unreadable; startTime then stays 0, so
		// counting starts from zero.
		bool isTime = LoadData();
		currentTime = startTime;
		return isTime;
	}
	
	public bool IsDemoOver()
	{
		// This local shadows the field, which is updated just below.
		bool over = false;
		if(currentTime > demoInMinutes*60)
		{
			over = true;
		}
		this.over = over;
		return over;
	}
	
	private void LoadDemoScene()
	{
		Application.LoadLevel("Demo");
	}
	
	private void CreateData(float param)
    {
        XmlDocument xmlDoc = new XmlDocument();
        // Builds <data><time>value</time></data>, encrypts the root's inner XML and replaces the
        // root's content with the Base64 text.
        XmlElement elmRoot = xmlDoc.CreateElement(string.Empty, "data", string.Empty);
        xmlDoc.AppendChild(elmRoot);
 
        XmlElement elmDatetime = xmlDoc.CreateElement(string.Empty, "time", string.Empty);
        elmRoot.AppendChild(elmDatetime);
        
        XmlText text1 = xmlDoc.CreateTextNode(param.ToString());
        elmDatetime.AppendChild(text1);
		
		XmlElement element1 = xmlDoc.DocumentElement;
		data = Encrypt(element1.InnerXml);
		element1.RemoveAll();
 
        //write the security string to the XML file.
        element1.InnerText = data;
        //save the security XML file.
        xmlDoc.Save(filepath);

    }

    private bool LoadData()
    {
        bool correctSecure = true;
        try
        {
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, Load fetches no external resources named in the file.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(filepath);
            XmlElement element1 = xmlDoc.DocumentElement;
			// Reverses CreateData: decrypts the root text, restores it as inner XML and parses the
			// time element. Any failure lands in the catch.
			data = Decrypt(element1.InnerText);
			element1.InnerXml = data;
			startTime = float.Parse(element1["time"].ChildNodes[0].Value);
			Debug.Log(startTime);
        }
        catch (Exception ex)
        {
            Debug.Log(ex + "");
            correctSecure = false;
        }
        return correctSecure;
    }

    private void SaveData()
    {
        CreateData(currentTime);
    }

    private void OnApplicationQuit()
    {
       // The total is written only here, when the application quits.
       SaveData();
    }
	
	/// <summary>
	/// Encrypts UTF-8 text with Rijndael in ECB mode with PKCS7 padding and returns Base64. Decrypt
	/// must use the same key, mode and padding to reverse it.
	/// </summary>
	public static string Encrypt(string toEncrypt)
	{
		byte[] keyArray = System.Text.UTF8Encoding.UTF8.GetBytes("YOUR-32-BYTE-ENCRYPTION-KEY-HERE");
		byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(toEncrypt);
		
		RijndaelManaged rDel = new RijndaelManaged();
		rDel.Key = keyArray;
		rDel.Mode = System.Security.Cryptography.CipherMode.ECB;
		rDel.Padding = System.Security.Cryptography.PaddingMode.PKCS7;

		ICryptoTransform cTransform = rDel.CreateEncryptor();
		byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
		return Convert.ToBase64String(resultArray, 0, resultArray.Length);
	}
	
	public static string Decrypt(string toDecrypt)
	{
		byte[] keyArray = System.Text.UTF8Encoding.UTF8.GetBytes("YOUR-32-BYTE-ENCRYPTION-KEY-HERE");
		byte[] toDecryptArray = System.Convert.FromBase64String(toDecrypt);
		
		RijndaelManaged rDel = new RijndaelManaged();
		rDel.Key = keyArray;
		rDel.Mode = System.Security.Cryptography.CipherMode.ECB;
		rDel.Padding = System.Security.Cryptography.PaddingMode.PKCS7;

		ICryptoTransform cTransform = rDel.CreateDecryptor();
		byte[] resultArray = cTransform.TransformFinalBlock(toDecryptArray, 0, toDecryptArray.Length);
		return UTF8Encoding.UTF8.GetString(resultArray);
	}
}
