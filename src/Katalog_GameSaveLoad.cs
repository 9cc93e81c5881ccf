/*
 * Loads the catalogue from an XML file under persistentDataPath into a StoreAppData the first time
 * _StoreAppData is read; later reads reuse it until it is set again.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

public class Katalog_GameSaveLoad {
	/// <summary>
	/// The catalogue file sits under persistentDataPath; with none the product list is empty.
	/// </summary>
	static string _FileName = "KatalogDataPTB.txt";
	protected static Katalog_DataStructure.StoreAppData storeAppData = null;

	public static Katalog_DataStructure.StoreAppData _StoreAppData {
		get { if (storeAppData == null) Load(); return storeAppData; }
		set { storeAppData = value; }
	}

	public static void Load() {
		string _FileLocation = Application.persistentDataPath + "/" + _FileName;
		// An empty instance is stored first, so a missing file or a failed parse leaves an empty
		// product list rather than null, and the getter does not try again.
		storeAppData = new Katalog_DataStructure.StoreAppData();
		if (!File.Exists(_FileLocation)) return;
		try {
			XmlReaderSettings settings = new XmlReaderSettings();
			// With no resolver, external references in the file are not fetched while it is read.
			settings.XmlResolver = null;
			XmlReader r = XmlReader.Create(_FileLocation, settings);
			storeAppData = (Katalog_DataStructure.StoreAppData) new XmlSerializer(typeof(Katalog_DataStructure.StoreAppData)).Deserialize(r);
			r.Close();
		} catch (Exception ioe) {
			Debug.LogError(ioe.ToString());
		}
	}
}
