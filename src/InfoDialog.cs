/*
 * Text dialog with OK and Cancel buttons, set up through chained SetTitle and SetMessage calls.
 * Either button plays the select sound and destroys the dialog. Callers that must act on OK
 * subscribe to the OK click stream, which fires alongside that handler.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using Belravio;
using Belravio.Audio;

public class InfoDialog : MonoBehaviour
{
    

    public enum DialogType
    {
        None,       
        /// <summary>
        /// OKCancelボタン
        /// </summary>
        OKCancel,

        /// <summary>
        /// OKのみ
        /// </summary>
        OKOnly,
    }

    [SerializeField]
    private Text titleText;
    [SerializeField]
    private Text messageText;
    [SerializeField]
    private Button okButton;
    [SerializeField]
    private Button cancelButton;

	// Use this for initialization
	public void Start () {
        okButton.OnClickAsObservable()
                .Subscribe(_ => 
                {
                    AudioManager.Instance.PlaySE(SE.se_select);
                    Destroy(gameObject);
                });

        cancelButton.OnClickAsObservable()
                .Subscribe(_ =>
                {
                    AudioManager.Instance.PlaySE(SE.se_select);
                    Destroy(gameObject);
                });
	}

    /// <summary>
    /// Returns the button's own click stream, so a subscription here reacts to OK in addition to
    /// the destroy set up in Start; cancel clicks are not exposed.
    /// </summary>
    public IObservable<Unit> OnOkClickAsObservable()
    {
        return okButton.OnClickAsObservable();
    }

    public InfoDialog SetTitle(string title)
    {
        titleText.text = title;
        return this;
    }

    public InfoDialog SetMessage(string message)
    {
        messageText.text = message;
        // A null or empty message turns the text element off; any other text turns it back on.
        messageText.SetActive(!string.IsNullOrEmpty(message));
        return this;
    }

    public void SetDialogType(DialogType type)
    {
        // Only OKOnly changes anything, by turning Cancel off; None and OKCancel leave both
        // buttons as they are.
        switch(type)
        {
            case DialogType.OKOnly:
                cancelButton.SetActive(false);
                break;
        }
    }
}
