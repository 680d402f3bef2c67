/*
 * Asset holding audio settings, that is whether to create an AudioListener plus the BGM and SE
 * clip lists, loaded lazily from Resources like AppConfig.
 */
using UnityEngine;

namespace Belravio
{

public class AudioConfig : ScriptableObject
{
	public bool CreateAudioListener = true;

	[System.Serializable]
	public class AudioListConfig{
		public AudioClip[] AudioList;
	}

	#region Singleton 
	static AudioConfig _instance;
	public static AudioConfig Instance{
		get{
			if(_instance == null)
			{
				// 設定ファイルを読み込む
				_instance = Resources.Load<AudioConfig>("AudioConfig");
			}
			return _instance;
		}
	}
	#endregion
		
	public AudioListConfig BGM;
	public AudioListConfig SE;
}
}
