/*
 * Keeps one static settings record in memory and persists it as XML in Settings.sv under the
 * persistent data path. load reads and deserialises the file, and on any exception it builds
 * defaults and writes them instead. Both paths then push the values into static fields of other
 * classes through setSettings. saveSettings goes the other way, copying those static fields back
 * before writing. Money and owned items are changed directly on the record and saved at once.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using XmlUtil;

public class CheckSettings : MonoBehaviour {

	public static _settings setting;

	public static void save()
	{
		// Each call overwrites the whole file with the full record.
		StreamWriter wr = new StreamWriter(Application.persistentDataPath+"/Settings.sv");
		string xmlSave = XmlUtility.Obj2XmlStr(setting);
		wr.Write(xmlSave);
		wr.Close();
	}

	public static void load()
	{
		// Any exception in this block, whether from reading, parsing or setSettings, falls through
		// to fresh defaults, which then replace the file.
		try
		{
			StreamReader rd = new StreamReader(Application.persistentDataPath+"/Settings.sv");
			string xmlLoad = rd.ReadToEnd();
			rd.Close();
			setting = XmlUtility.XmlStr2Obj<_settings>(xmlLoad);
			setSettings();
			}
			catch(System.Exception)
			{
				makeStartSettings();
			}

	}

	private static void makeStartSettings()
	{
		setting  = new _settings();
		setting.color = 0;
		setting.skins =0;
		setting.bases = 0;
		setting.sound = true;
		setting.bonuses = true;
		setting.help = true;
		setting.getSkins = false;
		setting.getBases = false;
		setting.language = "english";
		setting.money = 0;
		setting.haveSkin = new List<int>();
		setting.haveBase = new List<int>();
		save(); 
		setSettings();
	}

	public static void addMoney(int count)
	{
		setting.money += count;
		save();
	}

	public static void buySomething(int count)
	{
		// There is no bound check here, so money goes below zero when count exceeds the balance.
		setting.money -= count;
		save();
	}
	
	public static void buySkin(int skin)
	{
		// The ownership list behaves as a set: buying an owned item again adds nothing but still
		// saves.
		if(!setting.haveSkin.Contains(skin))
		{
			setting.haveSkin.Add(skin);
		}
		save();
	}
	
	public static void buyBase(int _base)
	{
		if(!setting.haveBase.Contains(_base))
		{
			setting.haveBase.Add(_base);
		}
		save();
	}


	private static void setSettings()
	{
		Data.language = setting.language; 
		Home.startColor = setting.color;
		Home.type = setting.skins;
		Home.baseType = setting.bases;
		Data.musicOff = !setting.sound;
		RandomFlower.noFlower = !setting.bonuses;
		HelpBar.notWork = !setting.help;
		SettingButtons.getBases = setting.getBases;
		SettingButtons.getSkins  = setting.getSkins;

	}
	
	public static void saveSettings()
	{
		setting.language = Data.language;
		setting.color = Home.startColor;
		setting.skins = Home.type;
		setting.bases = Home.baseType;
		setting.sound = !Data.musicOff;
		setting.bonuses = !RandomFlower.noFlower;
		setting.help = !HelpBar.notWork;
		setting.getBases = SettingButtons.getBases;
		setting.getSkins = SettingButtons.getSkins;
		save();
	}

	/// <summary>
	/// setting is a struct value, so edits must go through the static field itself, as every method
	/// here does, and not through a copied local.
	/// </summary>
	public struct _settings
	{
		public int color;
		public int skins ;
		public int bases ;
		public string language;
		public bool sound ;
		public bool bonuses;
		public bool help;
		public bool getSkins;
		public bool getBases ;
		public int money;
		public List<int> haveSkin ;
		public List<int> haveBase;
	}

}
