/*
 * Loads the JSON text assets Settings/Drivers and Settings/Cars from Resources at Awake or Reset,
 * and answers colon-separated path lookups across them.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class ValueLoaderService : MonoBehaviour {


	private string[] _fileText;
	private string[] _files = new string[]{"Drivers", "Cars"};
	private List<JSONNode> valueFiles = new List<JSONNode>();

	public void Awake(){
		_fileText = new string[_files.Length];
		LoadFiles();
	}

	public void Reset()
	{
		_fileText = new string[_files.Length];
		LoadFiles();
	}

	private void LoadFiles(){

		valueFiles.Clear();

		for (int i =0; i < _files.Length; i++)
		{
			_fileText[i] = (Resources.Load("Settings/" + _files[i]) as TextAsset).text;
			valueFiles.Add(JSON.Parse(_fileText[i]));

		}
	}

	public void Test(){
		Debug.Log("ValueLoaderService");
	}

	/// <summary>
	/// Splits the name on ":" into keys; for example, "Cars:Speed" gives ["Cars", "Speed"]. Each
	/// file is walked key by key in load order, with Drivers first. The first result that is not
	/// null is returned, and null is returned if no file matches the whole path.
	/// </summary>
	public JSONNode GetObject(string name){

		List<string> names = new List<string>();

		int index = 0;
		do
		{
			index = name.IndexOf(":");

			if (index == -1)
			{
				names.Add(name);
				break;
			}

			names.Add(name.Substring(0, index));
			name = name.Remove(0, index +1 );


		}
		while(index != -1);

		JSONNode returnValue = null;
		for (int i =0; i < valueFiles.Count; i++)
		{
			returnValue = valueFiles[i];
			if(returnValue != null){
				for (int ii =0; ii < names.Count; ii++)
				{
					returnValue = returnValue[names[ii]];
					if(returnValue == null){
						break;
					}
				}
			}

	
			if(returnValue != null){
				break;
			}
		}

		
		return returnValue;
	}
}
