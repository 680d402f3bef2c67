/*
 * Sets up one button per level of a mode. A click stores the mode and level in GameManager and
 * loads StageSelect. Each level also shows its completed count out of GameConst.MaxStage, plus a
 * complete image when the count reaches it. The three arrays are read by the same index and must
 * line up.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Belravio;
using TelleLor;
using Belravio.Audio;

namespace fill
{
    public class LevelButtons : MonoBehaviour
    {
        [SerializeField]
        StageMode stageMode;

        [SerializeField]
        GameObject[] objButtonLevels;

        [SerializeField]
        GameObject[] objTextCompleteCounts;

        [SerializeField]
        GameObject[] objImageCompletes;

        void Start()
        {
            for (int i = 0; i < objButtonLevels.Length; i++)
            {
                // Levels are 1-based, so index 0 is level 1; copying the value into a local gives
                // each listener its own level.
                int level = i + 1;
                var objButton = objButtonLevels[i];
                var button = objButton.GetComponent<Button>();
                // Clearing first leaves this listener as the only one on the button.
                button.onClick.RemoveAllListeners();
                button.onClick.AddListener(() =>
                {
                    AudioManager.Instance.PlaySE(SE.se_select);
                    GameManager.Instance.PlayStageMode = stageMode;
                    GameManager.Instance.PlayStageLevel = level;
                    SceneManager.LoadScene("StageSelect");
                });

                var objText = objTextCompleteCounts[i];
                int complete = stageMode.GetCompleteCount(level);
                objText.GetComponent<Text>().text = string.Format("{0} / {1}", complete, GameConst.MaxStage);

                // For example, with a complete count equal to MaxStage the image shows; with one
                // less it is hidden.
                if (complete >= GameConst.MaxStage)
                {
                    objImageCompletes[i].SetActive(true);
                }
                else
                {
                    objImageCompletes[i].SetActive(false);
                }
            }
        }
    }
}
