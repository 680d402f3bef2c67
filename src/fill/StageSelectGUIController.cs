/*
 * Builds the stage-select screen for the mode and level chosen in GameManager. Awake copies them,
 * Start writes the header labels and trophy, then ConfigureButtonState adds one cell per stage and
 * wires taps. A tapped stage number is stored back in GameManager before the Game scene loads.
 * Back returns to the main scene on this mode's page.
 */
using UnityEngine;
using Belravio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Belravio.Audio;

namespace fill
{
	/// <summary>
	/// ステージ選択GUIコントローラ
	/// </summary>
	public class StageSelectGUIController : MonoBehaviour
	{
		[SerializeField]
		GameObject objTextMode;
		[SerializeField]
		GameObject objTextLevel;
		[SerializeField]
		GameObject objTextCompleteCount;
		[SerializeField]
		GameObject objImageToophy;

		[SerializeField]
		StageSelectScrollView scrollView;

		[SerializeField]
		HintStageMaster hintStageMaster;

		StageMode stageMode;
		int level;

		void Awake()
		{
			stageMode = GameManager.Instance.PlayStageMode;
			level = GameManager.Instance.PlayStageLevel;
		}

		void Start()
		{
			objTextMode.GetComponent<Text>().text = stageMode.GetName();
			objTextLevel.GetComponent<Text>().text = string.Format("Level {0}", level);
			objTextLevel.GetComponent<Text>().color = ColorUtil.GetStageColor(GameManager.Instance.PlayStageMode, GameManager.Instance.PlayStageLevel);

			var completeCount = stageMode.GetCompleteCount(level);
			objTextCompleteCount.GetComponent<Text>().text = string.Format("{0} / {1}", completeCount, GameConst.MaxStage);

			// The trophy shows only once the complete count reaches MaxStage.
			objImageToophy.SetActive(completeCount >= GameConst.MaxStage);

			ConfigureButtonState();
		}

		/// <summary>
		/// ボタンの状態の決定
		/// </summary>
		void ConfigureButtonState()
		{
			var unlockedMaxStageNum = StageModeExtension.GetUnlockedMaxStage(stageMode, level);
			var completeState = stageMode.GetCompleteState(level);
			var stageColor      = ColorUtil.GetStageColor(stageMode, level);

			// ヒントステージの取得
			var gameManager    = GameManager.Instance;
			var hintStage      = hintStageMaster[gameManager.PlayStageMode];	//< そのモードのヒントステージを取得
			// Levels start at 1 and the list at index 0, so level 1 reads entry 0.
			var hintStageIdx   = gameManager.PlayStageLevel - 1;				//< playのステージを取得 start:1, index:0
			var hintStageParam = hintStage[hintStageIdx];						//< ヒントステージ情報
			var hintStageList  = hintStageParam.hintStageList;					//< ヒントステージ情報

			for( int i = 0; i < GameConst.MaxStage; i++ )
			{
				int stageNumber = (i + 1);

				var isHint      = hintStageList.Contains(stageNumber);
				var isRelease   = stageNumber <= unlockedMaxStageNum;
				var isComplete  = completeState[i];
				
				StageSelectCell.CellType type;
				// Completion outranks unlocking. With unlockedMaxStageNum 5, a completed stage 3
				// is Clear, an uncompleted stage 4 is Open and stage 6 is Lock.
				if(isComplete)
				{
					type = StageSelectCell.CellType.Clear;
				}
				else
				if(isRelease)
				{
					type = StageSelectCell.CellType.Open;
				}
				else
				{
					type = StageSelectCell.CellType.Lock;
				}

				scrollView.AddElement(type, stageNumber, completeState[i], isHint, stageColor);
			}

			scrollView.OnCellClickEvent += ScrollViewOnCellClickEvent;

			var itemInfoObject = ItemInfoObject.Instance;
			// Room for the banner is kept only when the remove-ads item is not owned.
			scrollView.SetUpBottomSize(!itemInfoObject.HasRemoveAdsItem);
		}

		static void ScrollViewOnCellClickEvent(int stageNumber)
		{
			GameManager.Instance.PlayStageNumber = stageNumber;
			SceneManager.LoadScene("Game");
		}

		/// <summary>
		/// 戻るボタン
		/// </summary>
		public void OnClickBack()
		{
			AudioManager.Instance.PlaySE(SE.se_select);
		
			GameManager.Instance.MainPageIndex = stageMode.GetPageIndex();
			SceneHelper.LoadMainScene();
		}
	}
}
