using System;
using System.Collections.Generic;
using Belravio;
using Belravio.Audio;
using DG.Tweening;
using UnityEngine;

namespace fill
{
    /// <summary>
    /// One cell of the stage. It is filled while it is in the drag history; the history is the
    /// path drawn so far, the start panel first.
    /// </summary>
    public class Panel : MonoBehaviour
    {
        [SerializeField]
        private SpriteRenderer spriteRenderer;

        [SerializeField]
        private GameObject objHint;

        private int column;
        private int row;

        public int OrderNum { get; private set; }

        public void Init(int column, int row, int orderNum)
        {
            this.column = column;
            this.row = row;
            OrderNum = orderNum;
            SetFilled(false);
            objHint.SetActive(false);
        }

        public void SetStartPanel(List<Panel> history)
        {
            SetFilled(true);
            history.Add(this);
        }

        public void UpdatePanel(List<Panel> history, int count, bool isHint)
        {
            // Going back onto a panel of the path empties every panel after it; a hint does this
            // on the start panel to take the path back to the start.
            int index = history.IndexOf(this);
            if (index >= 0)
            {
                for (int i = index + 1; i < history.Count; i++)
                {
                    history[i].SetFilled(false);
                }
                history.RemoveRange(index + 1, history.Count - index - 1);
                return;
            }

            if (isHint || history.Count >= count)
            {
                return;
            }

            // Only an empty panel next to the end of the path (up, down, left or right) is filled.
            Panel last = history[history.Count - 1];
            if (Math.Abs(column - last.column) + Math.Abs(row - last.row) != 1)
            {
                return;
            }

            SetFilled(true);
            history.Add(this);
            AudioManager.Instance.PlaySE(SE.se_color_fill);
        }

        public void ShowHint(Panel prevPanel)
        {
            objHint.SetActive(true);
        }

        public void CompletePanel()
        {
            transform.DOScale(0.8f, 0.2f)
                     .SetEase(Ease.OutBack)
                     .OnComplete(() => GameController.Instance.CallbackFinishCompleteAnimation());
        }

        private void SetFilled(bool filled)
        {
            spriteRenderer.color = filled ? GameController.Instance.PanelColor : Color.white;
        }
    }
}
