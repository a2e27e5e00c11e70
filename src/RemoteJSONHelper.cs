/*
 * Downloads a remote JSON config and fills adsConf from its integer fields, then downloads a
 * second JSON document and stores its "huawei" integer in huaweiConfigs. getAllConf starts the
 * chain as coroutines. A failed request or parse leaves adsConf null or huaweiConfigs at -1. Both
 * URLs get a random query string appended.
 */
using System.Collections;
using UnityEngine;

public class RemoteJSONHelper : MonoBehaviour
{
	[HideInInspector]
	public AdsRemoteController adsConf;
	[HideInInspector]
	public int huaweiConfigs = -1;
	public void getAllConf()
	{
		StartCoroutine(StartParse());
	}
	
	IEnumerator StartParseHuawei()
	{
		string url = "https://config.example/huawei_lostmaze.json";
		WWW www = new WWW(sURLAntiCacheRandomizer(url));
		yield return www;
		if (www.error == null)
		{
			try
			{
				LitJson.JsonData jsonvale = LitJson.JsonMapper.ToObject(www.text);
				huaweiConfigs = (int)jsonvale["huawei"];
			}
			catch
			{
				Debug.Log("Processjson error." + www.error);
				huaweiConfigs = -1;
			}
		}
		else
		{
			Debug.Log("StartParse ERROR: " + www.error);
			huaweiConfigs = -1;
		}
	}
	
	IEnumerator StartParse()
	{
		string url = "https://config.example/lostmaze.json";
		WWW www = new WWW(sURLAntiCacheRandomizer(url));
		yield return www;
		if (www.error == null)
		{
			Processjson(www.text);
		}
		else
		{
			Debug.Log("StartParse ERROR: " + www.error);
			//water this to null that mean use default ads conf
			adsConf = null;
		}
		
		// Runs whether or not the first request succeeded, so huaweiConfigs is always set after
		// adsConf.
		StartCoroutine(StartParseHuawei());
	}
	
	void Processjson(string jsonString)
	{
		try
		{
			LitJson.JsonData jsonvale = LitJson.JsonMapper.ToObject(jsonString);
			adsConf = new AdsRemoteController();
			adsConf.VID_P = (int)jsonvale["VID_P"];
			adsConf.PR = (int)jsonvale["PR"];
			adsConf.DUOMENG = (int)jsonvale["DUOMENG"];
			adsConf.STAR3_JUMP = (int)jsonvale["STAR3_JUMP"];
			// HOMEADS is optional and falls back to 0, while a failure on any of the four fields
			// above discards the whole config.
			try
			{
				adsConf.HOMEADS = (int)jsonvale["HOMEADS"];
			}
			catch
			{
				adsConf.HOMEADS = 0;
			}
		}
		catch
		{
			Debug.Log("Processjson error.");
			adsConf = null;
		}
	}
	
	private string sURLAntiCacheRandomizer(string url)
	{
		string sRandomNumber = string.Empty;
		// Each Range call yields 1000000 to 7999999; 1234567 and 7654321 concatenate to
		// "?p=12345677654321".
		sRandomNumber += UnityEngine.Random.Range(1000000, 8000000);
		sRandomNumber += UnityEngine.Random.Range(1000000, 8000000);
		string sfinal = url + "?p=" + sRandomNumber;
		return sfinal;
	}

}
public class AdsRemoteController
{
	public int VID_P = 0;
	public int PR = 0;
	public int DUOMENG = 0;
	public int STAR3_JUMP = 0;
	public int HOMEADS = 0;
}
