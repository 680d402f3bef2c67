/*
 * Sets the localized title of the recommended-app screen. Clicking the close button plays the
 * select sound and loads the Main scene.
 */
using System;
using Belravio;
using Belravio.Audio;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UniRx;
using RecommendApp;

public class RecommendAppGUIController : MonoBehaviour {

	[SerializeField]
	private Button buttonClose;
	[SerializeField]
	private Text titileText;

	void Start () {
		titileText.text = TextManager.Instance.GetText (TextData.recommend_app_title);
		buttonClose.OnClickAsObservable().Subscribe (_ => {
			AudioManager.Instance.PlaySE(SE.se_select);
			SceneManager.LoadScene("Main");
		});
	}
}
