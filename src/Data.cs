/*
 * Keeps the global language and music flags and the list of passed level numbers, and stores that
 * list as XML in a file under the app's persistent data path; load reads it back, and if reading
 * or parsing throws it calls save(1,false) to write a fresh file.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;
using XmlUtil;


public class Data : MonoBehaviour {
	public static string language;
	public static bool musicOff;
	
	public static List<int> LevelsIPassed;
	
	void Start () {
		LevelsIPassed=new List<int>();
		LevelsIPassed.Add(1);
	}
	
	/// <summary>
	/// Adds a level number only if it is not already listed, and gives 1 money only on that first
	/// add with a win; the whole list is rewritten each time, e.g. list [1,3] with save(5,true)
	/// writes [1,3,5] and adds money.
	/// </summary>
	public static void save(int number, bool win)
	{
		StreamWriter sw = new StreamWriter(Application.persistentDataPath+"/SaveLVs.sv");

		if (LevelsIPassed!=null)
		{
			if(!LevelsIPassed.Contains(number))
			{
				LevelsIPassed.Add(number);
				if (win)
				CheckSettings.addMoney(1);
			}
			
		}
		else
		{
			LevelsIPassed=new List<int>();
			LevelsIPassed.Add(number);
			
		}
		

		
		
		string data=XmlUtility.Obj2XmlStr(LevelsIPassed);
		
		sw.Write(data);
		sw.Close();
	}
	public static void load()
	{ 
		try{
			StreamReader sr = new StreamReader(Application.persistentDataPath+"/SaveLVs.sv");
			string data=sr.ReadToEnd();
			sr.Close();
			LevelsIPassed=XmlUtility.XmlStr2Obj<List<int>>(data);
			
		}
		catch (Exception)
		{
			save(1,false);
		}
		
	}
	
}
