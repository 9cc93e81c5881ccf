/*
 * Saves and loads one saveDataStructure.DataGame as UTF-8 XML in a file under
 * Application.persistentDataPath. The _DataLevel getter lazily calls startCheck. That sets the
 * path, builds a default object and loads the file. If no file exists, the defaults are written
 * out. The isLoading and isSaving flags stop a second Load or Save from starting while one of the
 * same kind is running. Save and resetGameData rely on startCheck having set _FileLocation first.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

public class gameDataSaveLoad { 
	static string _FileLocation = string.Empty, _FileName = "GameDataPTB.txt";
	protected static saveDataStructure.DataGame dataLevel = null;
	static string _data = string.Empty;
	static bool isSaving = false, isLoading = false;
    
	public static saveDataStructure.DataGame _DataLevel {
		// The first read triggers loading. After that the cached object is returned.
		get { if (dataLevel==null) startCheck(); return dataLevel; }
		set { dataLevel = value; }
    }

	public static void startCheck() {
		_FileLocation = Application.persistentDataPath + "/" + _FileName;
		// Only the first call builds the default object and reads the file. Later calls just
		// refresh the path.
		if (dataLevel == null) {
			dataLevel = new saveDataStructure.DataGame();
			SaveValue.Instance.loadVariable();
			Load();
		}
	}
    
	public static void Load() {
		if (!isLoading) {
			try {
				isLoading = true; LoadXML();
			} catch (Exception ioe) {
				Debug.LogError(ioe.ToString()); 
				// An unreadable file is kept beside, so the next save does not write over the player's progress.
				File.Copy(_FileLocation, _FileLocation + ".bak", true);
			} finally { 
				isLoading = false; 
			}
		}
	}
    
	public static void Save() {
		if (!isSaving) {
			try {
				isSaving = true;
				_data = SerializeObject(dataLevel); CreateXML();
			} catch (Exception ioe) { 
				Debug.LogError(ioe.ToString());
			} finally { 
				isSaving = false; 
			}
		}
	}

    private static string UTF8ByteArrayToString(byte[] characters) {
        UTF8Encoding encoding = new UTF8Encoding();
        string constructedString = encoding.GetString(characters);
        return (constructedString);
    }
    
    private static byte[] StringToUTF8ByteArray(string pXmlString) {
        UTF8Encoding encoding = new UTF8Encoding();
        byte[] byteArray = encoding.GetBytes(pXmlString);
        return byteArray;
    }

	private static string SerializeObject(object pObject) {
		string xmlizedString = null;
		MemoryStream memoryStream = new MemoryStream();
		XmlSerializer xs = new XmlSerializer(typeof(saveDataStructure.DataGame));
        XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
        xs.Serialize(xmlTextWriter, pObject);
		// Reads the bytes written through the XmlTextWriter back from its underlying stream.
		memoryStream = (MemoryStream)xmlTextWriter.BaseStream;
		xmlizedString = UTF8ByteArrayToString(memoryStream.ToArray());
		return xmlizedString;
	}

    private static object DeserializeObject(string pXmlizedString) {
        XmlSerializer xs = new XmlSerializer(typeof(saveDataStructure.DataGame));
		MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(pXmlizedString));
		XmlReaderSettings settings = new XmlReaderSettings();
		// A null resolver stops the reader from fetching external DTDs or entities named in the
		// file.
		settings.XmlResolver = null;
		return xs.Deserialize(XmlReader.Create(memoryStream, settings));
	}

	private static void CreateXML()	{
		FileInfo t = new FileInfo(_FileLocation); StreamWriter stream;
		if(!t.Exists) stream = t.CreateText();
		else {
			t.Delete(); stream = t.CreateText();
		}
		stream.Write(_data); stream.Close();
  	}

 	private static void LoadXML() {
		if (File.Exists(_FileLocation)) {
			StreamReader r = File.OpenText(_FileLocation); string _info = r.ReadToEnd(); r.Close();
			dataLevel = (saveDataStructure.DataGame) DeserializeObject(_info);
		} else { Save(); }
	}

	public static void resetGameData() {
		FileInfo t = new FileInfo(_FileLocation);
		// Nothing happens when no file exists. Otherwise the file is removed and SaveValue writes
		// its own data again.
		if (t.Exists) { t.Delete(); SaveValue.Instance.saveToFile(); }
	}
}
