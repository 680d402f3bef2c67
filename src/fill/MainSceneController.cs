/*
 * Builds the main menu by loading the four mode scenes additively in parallel coroutines. Each
 * coroutine waits for its scene and finds the mode controller by its type name. It then moves the
 * controller's root object under the matching placeholder here, shows the content and unloads the
 * mode scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace fill
{
    public class MainSceneController : MonoBehaviour
    {
        [SerializeField]
        GameObject objSceneBeginner;

        [SerializeField]
        GameObject objSceneExpert;

        [SerializeField]
        GameObject objSceneProfessional;

        [SerializeField]
        GameObject objSceneMaster;

        void Start()
        {
            StartCoroutine(LoadModeScene<BeginnerGUIController>("Beginner", objSceneBeginner));
            StartCoroutine(LoadModeScene<ExpertGUIController>("Expert", objSceneExpert));
            StartCoroutine(LoadModeScene<ProfessionalGUIController>("Professional", objSceneProfessional));
            StartCoroutine(LoadModeScene<MasterGUIController>("Master", objSceneMaster));
        }

        /// <summary>
        /// モードシーンをロード.
        /// </summary>
        /// <returns>The mode scene.</returns>
        /// <param name="sceneName">Scene name.</param>
        /// <param name="parent">Parent.</param>
        IEnumerator LoadModeScene<T>(string sceneName, GameObject parent) where T : BaseModeController
        {
            AsyncOperation ao = SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);
            // Checks at each frame end until the additive load finishes, so the mode scene's
            // objects exist for the lookups below.
            while (!ao.isDone)
            {
                yield return new WaitForEndOfFrame();
            }

            // The lookup works only if the controller's game object is named exactly like its
            // class, for example ExpertGUIController.
            var controller = GameObject.Find(typeof(T).Name).GetComponent<T>();
            var obj = GameObject.Find(controller.RootObjectName);
            obj.transform.SetParent(parent.transform);
            obj.transform.localPosition = new Vector2(0f, 0f);

            // 終了処理
            controller.CompleteLoadedMainScene();
            // The root object now sits under a parent in this scene, so unloading the mode scene
            // leaves it in place.
            SceneManager.UnloadSceneAsync(sceneName);
        }
    }
}
