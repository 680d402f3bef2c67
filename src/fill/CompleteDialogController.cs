using System;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

namespace fill
{
    /// <summary>
    /// The stage-complete dialog: Next runs the handler it was shown with and closes the dialog.
    /// </summary>
    public class CompleteDialogController : MonoBehaviour
    {
        [SerializeField]
        private Button nextButton;

        private Action onNext;

        private void Start()
        {
            nextButton.OnClickAsObservable().Subscribe(_ => Next()).AddTo(this);
        }

        /// <summary>
        /// With waitForResultDialogs the dialog starts not interactable, until the result dialogs
        /// shown over it have closed.
        /// </summary>
        public void Setup(Action onNextClick, bool waitForResultDialogs)
        {
            onNext = onNextClick;
            Interactable(!waitForResultDialogs);
        }

        public void Interactable(bool enable)
        {
            nextButton.interactable = enable;
        }

        private void Next()
        {
            if (onNext != null)
            {
                onNext();
            }
            Destroy(gameObject);
        }
    }
}
