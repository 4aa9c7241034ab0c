/*
 * Converts save objects to and from indented UTF-8 XML text and writes, replaces and reads that
 * text as files. SerializeObject and DeserializeObject work on strings in memory, while CreateXML,
 * ModifyXML and LoadXML handle the disk side. Paths are built from a folder and a file name joined
 * with the platform's directory separator.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.IO;
using System.Text;
using System.Xml;

public class XmlSerializationHelper : MonoBehaviour
{
		string data;

		#region XML_SERIALIZING_METHODS
		/// <summary>
		/// The writer puts UTF-8 bytes into the memory stream, and those bytes are then decoded
		/// back into a .NET string.
		/// </summary>
		public static string SerializeObject(object pObject, Type type)
		{ 
				string XmlizedString = null;
				MemoryStream memoryStream = new MemoryStream ();
				XmlSerializer xs = new XmlSerializer (type);
				XmlTextWriter xmlTextWriter = new XmlTextWriter (memoryStream, Encoding.UTF8);
				// Indented output puts each element on its own line in the saved file.
				xmlTextWriter.Formatting = Formatting.Indented;
				xs.Serialize (xmlTextWriter, pObject);
				memoryStream = (MemoryStream)xmlTextWriter.BaseStream;
				XmlizedString = UTF8ByteArrayToString (memoryStream.ToArray ());

				return XmlizedString;
		}
		
		/// <summary>
		/// The string is turned back into UTF-8 bytes and parsed from that stream into an object of
		/// the given type, which the caller must cast.
		/// </summary>
		public static object DeserializeObject(string pXmlizedString, Type type)
		{ 
				XmlSerializer xs = new XmlSerializer (type);
				MemoryStream memoryStream = new MemoryStream (StringToUTF8ByteArray (pXmlizedString));
				XmlTextWriter xmlTextWriter = new XmlTextWriter (memoryStream, Encoding.UTF8);
				XmlTextReader xmlTextReader = new XmlTextReader (xmlTextWriter.BaseStream);
				// With no resolver, the reader fetches no external DTDs or entities.
				xmlTextReader.XmlResolver = null;
				// Only significant whitespace is kept, so the indentation added at save time is
				// skipped.
				xmlTextReader.WhitespaceHandling = WhitespaceHandling.Significant;
				xmlTextReader.Normalization = true;
				return xs.Deserialize (xmlTextReader);
		}

		/// <summary>
		/// Always writes a fresh file: an existing file of that name is deleted and replaced.
		/// </summary>
		public static void CreateXML(string data, string _fileLocation, string _fileName)
		{
				StreamWriter writer;
				FileInfo file = new FileInfo(_fileLocation + Path.DirectorySeparatorChar + _fileName);

				if(!file.Exists)
				{
						writer = file.CreateText();

				}else
				{
						file.Delete();
						writer = file.CreateText();
				}
		
				writer.Write(data);
				writer.Close();
		}

		public static void ModifyXML(string data, string _fileLocation, string _fileName, string _newFileName)
		{
				FileInfo file = new FileInfo(_fileLocation + Path.DirectorySeparatorChar + _fileName);
				FileInfo newFile = new FileInfo(_fileLocation + Path.DirectorySeparatorChar + _newFileName);

				// With no old file, nothing is written at all.
				if(file.Exists)
				{
						StreamWriter writer = newFile.CreateText();
						writer.Write(data);
						writer.Close();

						// The old file is deleted only once the new one is written, so a failed
						// write leaves the old save in place. A save within the same second keeps
						// the name, and so the file just written.
						if(_newFileName != _fileName)
						{
								file.Delete();
						}
				}else
				{
						return;
				}
		}

		/// <summary>
		/// Reads the whole file as text. A missing file makes File.OpenText throw.
		/// </summary>
		public static string LoadXML(string _fileLocation, string _fileName)
		{
				StreamReader r = File.OpenText(_fileLocation + Path.DirectorySeparatorChar + _fileName);
				string _info = r.ReadToEnd();
				r.Close();

				return _info;
		}
		#endregion
	
		#region HELPER_METHODS
		static string UTF8ByteArrayToString(byte[] characters)
		{ 
				UTF8Encoding encoding = new UTF8Encoding ();
				string constructedString = encoding. GetString (characters);
				return constructedString;
		}
	
		static byte[] StringToUTF8ByteArray(string pXmlString)
		{ 
				UTF8Encoding encoding = new UTF8Encoding ();
				byte[] byteArray = encoding.GetBytes (pXmlString);
				return byteArray;
		}
		#endregion
}
