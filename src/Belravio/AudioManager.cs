/*
 * Plays background music and sound effects from clips listed in AudioConfig. It uses one
 * persistent GameObject holding a looping BGM AudioSource, an SE AudioSource and, if configured,
 * an AudioListener. OnInitialize must run first, since every other method uses the sources it
 * creates. Fades run as coroutines on an empty hidden behaviour; at most one is tracked in
 * executeingCoroutine, and each BGM call cancels it first, so fades never overlap.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Belravio
{
	///<summary>
	/// オーディオ管理クラス
	///</summary>
	public class AudioManager : ManagerBase<AudioManager>
	{
		public enum Type
		{
			BGM,
			SE,
		}
		
		private class AudioBehaviour : MonoBehaviour
		{
		}

		/// <summary>
		/// In seconds.
		/// </summary>
		public const float DefaultFadeTime = 1.0f;
		
		private AudioSource bgmSource;
		private AudioSource seSource;
		/// <summary>
		/// Enum ordinal of the current track, or -1 when there is none; PlayBGM uses it to skip
		/// restarting the same track.
		/// </summary>
		private int currentBGMIndex = -1;
		private Coroutine executeingCoroutine;
		
		private GameObject      gameObject;
		private AudioBehaviour  behaviour;

		AudioSource getAudioSource(Type type)
		{
			// Any type other than SE selects the BGM source.
			if (type == Type.SE)
			{
				return seSource;
			}
			return bgmSource;
		}
		
		private bool mute;

		public bool Mute
		{
			get { return mute; }
			// Mutes both sources together. Their volumes are left alone, so unmuting brings back
			// the previous levels.
			set
			{
				getAudioSource(Type.BGM).mute = value;
				getAudioSource(Type.SE).mute = value;
				mute = value;
			}
		}

		public override void OnInitialize()
		{
			gameObject = new GameObject("~" + GetType().Name);
			UnityEngine.Object.DontDestroyOnLoad(gameObject);

			behaviour = gameObject.AddComponent<AudioBehaviour>();
			bgmSource = gameObject.AddComponent<AudioSource>();
			bgmSource.loop = true;
			seSource = gameObject.AddComponent<AudioSource>();
			// Added only when configured, so a scene that already has its own listener does not
			// get a second one.
			if (AudioConfig.Instance.CreateAudioListener)
			{
				gameObject.AddComponent<AudioListener>();
			}

			bgmSource.playOnAwake = false;
			seSource.playOnAwake = false;
		}

		///<summary>
		/// BGM/SEのボリュームを取得する
		///</summary>
		///<param name="type">取得する対象の再生タイプ（BGMかSE）</param>
		public float GetVolume(Type type = Type.BGM)
		{
			return getAudioSource(type).volume;
		}

		///<summary>
		/// BGM/SEのボリュームを設定する
		///</summary>
		///<param name="volume">設定するボリューム</param>
		///<param name="type">設定する対象の再生タイプ（BGMかSE）</param>
		public void SetVolume(float volume, Type type = Type.BGM)
		{
			getAudioSource(type).volume = volume;
		}

		///<summary>
		/// BGMを再生する
		///</summary>
		///<param name="bgm">BGMの定数名称</param>
		public void PlayBGM(Audio.BGM bgm)
		{
			// A repeat request for the same track returns early, even when the track is paused, so
			// it neither restarts nor resumes.
			if (currentBGMIndex==(int)bgm)
			{
				return; // 同じBGMなら再生しない
			}
			currentBGMIndex = (int) bgm;
			cancelCoroutine();
			// The enum value indexes AudioList directly; for example, bgm_top (4) loads
			// AudioList[4].
			bgmSource.clip = AudioConfig.Instance.BGM.AudioList[(int) bgm];
			bgmSource.Play();
		}

		///<summary>
		/// BGMを停止する
		///</summary>
		public void StopBGM()
		{
			cancelCoroutine();
			bgmSource.Stop();
			bgmSource.clip = null;
			currentBGMIndex = -1;
		}

		///<summary>
		/// BGMを一時停止する
		///</summary>
		public void PauseBGM()
		{
			cancelCoroutine();
			bgmSource.Pause();
		}

		///<summary>
		/// 一時停止したBGMを再開する
		///</summary>
		public void ResumeBGM()
		{
			cancelCoroutine();
			bgmSource.UnPause();
		}

		///<summary>
		/// BGMを切り替える
		///</summary>
		///<param name="bgm">BGMの定数名称</param>
		public void ChangeBGM(Audio.BGM bgm)
		{
			// StopBGM clears currentBGMIndex first, so PlayBGM restarts the track even when it is
			// the one already playing.
			StopBGM();
			PlayBGM(bgm);
		}

		///<summary>
		/// BGMを再生する
		///</summary>
		///<param name="bgm">BGMの定数名称</param>
		public void PlayBGMWithFade(Audio.BGM bgm, float fadeTime = DefaultFadeTime, Action onCompleted = null)
		{
			// Unlike PlayBGM, there is no same-track check here; the clip restarts from silence.
			currentBGMIndex = (int) bgm;

			cancelCoroutine();
			bgmSource.clip = AudioConfig.Instance.BGM.AudioList[(int) bgm];
			bgmSource.Play();
			SetVolume(0, Type.BGM);
			executeingCoroutine = behaviour.StartCoroutine(fadeInBGM(fadeTime, onCompleted));
		}

		///<summary>
		/// BGMを停止する
		///</summary>
		public void StopBGMWithFade(float fadeTime = DefaultFadeTime, Action onCompleted = null)
		{
			cancelCoroutine();
			executeingCoroutine = behaviour.StartCoroutine(fadeOutBGM(fadeTime, onCompleted));
		}

		///<summary>
		/// BGMを切り替える
		///</summary>
		///<param name="bgm">BGMの定数名称</param>
		public void ChangeBGMWithFade(Audio.BGM bgm, float fadeTime = DefaultFadeTime, Action onCompleted = null)
		{
			// The fade-in starts from the fade-out's completion callback, so the switch takes two
			// fadeTimes, which is 2 s with the default.
			StopBGMWithFade(fadeTime, () => { PlayBGMWithFade(bgm, fadeTime, onCompleted); });
		}

		private IEnumerator fadeInBGM(float fadeTime, Action onCompleted = null)
		{
			var startTime = Time.unscaledTime;
			// Progress and waits both use real time, so the fade also ends while timeScale is 0.
			while (Time.unscaledTime < startTime + fadeTime)
			{
				// A linear ramp from 0 to 1, updated about 30 times a second. With fadeTime 2, the
				// volume is 0.25 at 0.5 s.
				var volume = (Time.unscaledTime - startTime)/fadeTime;
				SetVolume(volume);
				yield return new WaitForSecondsRealtime(1.0f/30);
			}

			// The fade-in always ends at volume 1. A fadeTime of 0 skips the loop and jumps
			// straight here.
			SetVolume(1.0f);
			executeingCoroutine = null;
			if (onCompleted!=null){onCompleted();}
		}

		private IEnumerator fadeOutBGM(float fadeTime, Action onCompleted = null)
		{
			var startTime  = Time.unscaledTime;
			var baseVolume = bgmSource.volume;
			while (Time.unscaledTime < startTime + fadeTime)
			{
				// Scales down from the volume at the start of the fade; a base of 0.8 over 2 s
				// gives 0.4 after 1 s.
				var volume = (1.0f-(Time.unscaledTime - startTime) / fadeTime) * baseVolume;
				SetVolume(volume);
				yield return new WaitForSecondsRealtime(1.0f/30);
			}

			// Once stopped, the volume goes back to where the fade started, so a later PlayBGM
			// without a fade is heard; the clip is cleared as in StopBGM.
			currentBGMIndex = -1;
			bgmSource.Stop();
			bgmSource.clip = null;
			SetVolume(baseVolume);
			executeingCoroutine = null;
			if (onCompleted!=null){onCompleted();}
		}

		void cancelCoroutine()
		{
			if (executeingCoroutine != null)
			{
				// A fade stopped here leaves the volume where it was and never calls its
				// onCompleted.
				behaviour.StopCoroutine(executeingCoroutine);
				executeingCoroutine = null;
			}
		}

		///<summary>
		/// 再生中のBGMクリップを取得する
		///</summary>
		///<returns></returns>
		public AudioClip GetPlayingBGMClip()
		{
			return bgmSource.clip;
		}

		///<summary>
		/// SEを再生する
		///</summary>
		///<param name="se">SEの定数名称</param>
		public void PlaySE(Audio.SE se)
		{
			var clip = AudioConfig.Instance.SE.AudioList[(int) se];
			// PlayOneShot lets several effects overlap on one source without cutting each other
			// off. The enum ordinal indexes the SE list, as it does for BGM.
			seSource.PlayOneShot(clip);
		}
	}
}
