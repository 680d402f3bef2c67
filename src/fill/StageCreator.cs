using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace fill
{
    /// <summary>
    /// Builds a stage from Resources/Stages/&lt;mode name&gt;.txt: one line a stage (level 1 stages
    /// 1 to 100, then level 2 ...), "columns rows start path": start is the cell index
    /// row * columns + column (row 0 at the top), path the moves U, D, L, R of the solution. The
    /// panels are the cells the path visits; the other cells of the grid are holes.
    /// </summary>
    public class StageCreator
    {
        private const float AppearDuration = 0.3f;

        private readonly List<Panel> panels = new List<Panel>();
        private string stageName;
        private int stageLevel;
        private int stageNumber;
        private Transform parent;
        private GameObject prefab;

        public int CountPanel { get; private set; }
        public Panel StartPanel { get; private set; }
        public Vector2 MatrixPanel { get; private set; }

        public void Clear()
        {
            foreach (Panel panel in panels)
            {
                if (panel)
                {
                    Object.Destroy(panel.gameObject);
                }
            }
            panels.Clear();
        }

        public StageCreator SetStageName(string name)
        {
            stageName = name;
            return this;
        }

        public StageCreator SetStageLevel(int level)
        {
            stageLevel = level;
            return this;
        }

        public StageCreator SetStageNumber(int number)
        {
            stageNumber = number;
            return this;
        }

        public StageCreator SetParent(Transform parent)
        {
            this.parent = parent;
            return this;
        }

        public StageCreator SetPrefab(GameObject prefab)
        {
            this.prefab = prefab;
            return this;
        }

        public void Create()
        {
            string[] lines = Resources.Load<TextAsset>("Stages/" + stageName).text.Split('\n');
            string[] fields = lines[(stageLevel - 1) * GameConst.MaxStage + stageNumber - 1].Trim().Split(' ');
            int columns = int.Parse(fields[0]);
            int rows = int.Parse(fields[1]);
            int start = int.Parse(fields[2]);
            string path = fields[3];

            MatrixPanel = new Vector2(columns, rows);
            CountPanel = path.Length + 1;

            // The panels are made along the solution path, so the order number is the path order.
            int column = start % columns;
            int row = start / columns;
            for (int order = 1; order <= CountPanel; order++)
            {
                GameObject obj = Object.Instantiate(prefab);
                obj.transform.SetParent(parent, false);
                obj.transform.localPosition = new Vector3(column, -row, 0f);
                obj.transform.localScale = Vector3.zero;
                Panel panel = obj.GetComponent<Panel>();
                panel.Init(column, row, order);
                panels.Add(panel);

                var appear = obj.transform.DOScale(1f, AppearDuration).SetEase(Ease.OutBack);
                if (order == 1)
                {
                    StartPanel = panel;
                    appear.OnComplete(() => GameController.Instance.CallbackFinishStartAnimation());
                }

                if (order < CountPanel)
                {
                    switch (path[order - 1])
                    {
                        case 'U': row--; break;
                        case 'D': row++; break;
                        case 'L': column--; break;
                        case 'R': column++; break;
                    }
                }
            }
        }
    }
}
