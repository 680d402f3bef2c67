using System;
using System.Collections.Generic;
using UnityEngine;

namespace fill
{
	/// <summary>
	/// Hint stages of each mode (in StageMode order), then of each level (index = level - 1).
	/// </summary>
	public class HintStageMaster : ScriptableObject
	{
		[Serializable]
		public class ModeParam
		{
			public List<LevelParam> levelList = new List<LevelParam>();
		}

		[Serializable]
		public class LevelParam
		{
			public List<int> hintStageList = new List<int>();
		}

		[SerializeField]
		private List<ModeParam> modeList = new List<ModeParam>();

		public List<LevelParam> this[StageMode mode]
		{
			get { return modeList[(int)mode].levelList; }
		}
	}
}
