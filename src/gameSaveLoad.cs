using System.IO;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

public class gameSaveLoad {
	/// <summary>
	/// The levels the editor saved, under persistentDataPath; until there are some, the shipped
	/// level file in Resources.
	/// </summary>
	static string _FileName = "LevelSoal";
	static saveSoalStructure.SusunanSoal dataSoal = null;

	public static saveSoalStructure.SusunanSoal _DataSoal {
		get { if (dataSoal==null) Load(); return dataSoal; }
		set { dataSoal = value; }
	}

	static string _FileLocation { get { return Application.persistentDataPath + "/" + _FileName + ".txt"; } }

	static void Load() {
		string _info;
		if (File.Exists(_FileLocation)) _info = File.ReadAllText(_FileLocation);
		else _info = (Resources.Load(_FileName, typeof(TextAsset)) as TextAsset).text;
		XmlReaderSettings settings = new XmlReaderSettings();
		// With no resolver, external entities and DTDs in the file are not fetched.
		settings.XmlResolver = null;
		XmlSerializer xs = new XmlSerializer(typeof(saveSoalStructure.SusunanSoal));
		dataSoal = (saveSoalStructure.SusunanSoal) xs.Deserialize(XmlReader.Create(new StringReader(_info), settings));
	}

	public static void Save() {
		StreamWriter stream = File.CreateText(_FileLocation);
		new XmlSerializer(typeof(saveSoalStructure.SusunanSoal)).Serialize(stream, _DataSoal);
		stream.Close();
	}
}
