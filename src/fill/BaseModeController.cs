/*
 * Shared base for the per-mode menu screens. Under the Main scene, Awake hides the content until
 * Main calls CompleteLoadedMainScene. Start shows the mode's completed-stage total out of 500 and
 * shows a trophy once that total is reached. CurrentItemElement finds the purchasable unlock item
 * for a mode.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Belravio;
using TelleLor.iOS;
using Belravio.Audio;
using UniRx;

namespace fill
{
    public abstract class BaseModeController : MonoBehaviour
    {
        [SerializeField]
        GameObject objContent;

        [SerializeField]
        GameObject prefabEventSystem;

        [SerializeField]
        StageMode stageMode;

        [SerializeField]
        GameObject objTextCompletCount;

        [SerializeField]
        GameObject objImageTrophy;

        /// <summary>
        /// Name of the root object that the Main scene finds and reparents after loading this
        /// mode's scene.
        /// </summary>
        public abstract string RootObjectName
        {
            get;
        }

        void Awake()
        {
            // When the scene is opened on its own, it creates its own event system from the
            // prefab.
            if (SceneManager.GetActiveScene().name == "Main")
            {
                // メインシーンからの遷移
                objContent.SetActive(false);
            }
            else
            {
                // テスト用(各シーン個別に開く)
                Instantiate(prefabEventSystem);
            }
        }

        protected virtual void Start()
        {
            int complete = stageMode.GetCompleteCountSummary();
            int max = 500;
            objTextCompletCount.GetComponent<Text>().text = string.Format("{0} / {1}", complete, max);
            // For example, a total of 500 shows "500 / 500" with the trophy, while 499 hides the
            // trophy.
            objImageTrophy.SetActive(complete >= max);
        }

        /// <summary>
        /// メインシーンのロードが完了した時に呼ばれる
        /// </summary>
        public void CompleteLoadedMainScene()
        {
            objContent.SetActive(true);
        }

        /// <summary>
        /// Keeps the IAP master entries that are unlock-mode items whose extra data maps to the
        /// given mode, and returns the first one, or the default value if none matches.
        /// </summary>
        protected static IAPItemMaster.ItemElement CurrentItemElement(StageMode mode)
        {
            var iapManager = IAPManager.Instance;
            var master = iapManager.IAPItemMaster;
            return master.Where(item => item.Category == IAPItemMaster.ItemElement.ItemCategory.UnLockMode)
                .Where(item => item.ExtraAsStageMode() == mode)
                .FirstOrDefault();
        }
    }
}
