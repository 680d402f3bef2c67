/*
 * Configurable panel with a title, a message, an incentive button and a purchase button. Callers
 * fill it through chained setters and subscribe to the two click streams to handle clicks
 * themselves, since the panel attaches no behavior to either button. Show and Hide only toggle the
 * object's active state.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;

public class LockPanelController : MonoBehaviour
{
    public enum LockPanelType
    {
        None,
        /// <summary>
        /// 課金パネルだけ表示
        /// </summary>
        PurchaseButtonOnly,

        /// <summary>
        /// 報酬動画ボタンは課金ボタンの上に表示する
        /// </summary>
        InsentiveAndPurchaseButton,
    }

    [SerializeField]
    private Text titleText;

    [SerializeField]
    private Text messageText;

    [SerializeField]
    private Button insentiveButton;

    [SerializeField]
    private Text insentiveButtonLabelText;

    [SerializeField]
    private Button pusrchaseButton;
    [SerializeField]
    private Image purchaseButtonImage;

    [SerializeField]
    private Text purchaseButtonLabelText;
    

    [SerializeField]
    private Text priceButtonLabelText;



    public RectTransform RectTransform
    {
        get
        {
            return this.transform as RectTransform;
        }
    }

    /// <summary>
    /// Raw button stream: every subscriber gets each click for as long as the button exists.
    /// </summary>
    public IObservable<Unit> OnClickInsentiveAsObservable()
    {
        return insentiveButton.OnClickAsObservable();
    }

    public IObservable<Unit> OnClickPusrchaseAsObservable()
    {
        return pusrchaseButton.OnClickAsObservable();
    }

    public void Show()
    {
        this.SetActive(true);
    }

    public void Hide()
    {
        this.SetActive(false);
    }


    /// <summary>
    /// Only PurchaseButtonOnly has an effect, hiding the incentive button; no branch turns it back
    /// on, so later calls with other types leave it hidden.
    /// </summary>
    public LockPanelController SetType(LockPanelType type)
    {
        switch(type)
        {
            case LockPanelType.PurchaseButtonOnly:
                this.insentiveButton.SetActive(false);
                break;
        }

        return this;
    }

    public LockPanelController SetTitleText(string text)
    {
        titleText.text = text;
        return this;
    }

    public LockPanelController SetMessageText(string text)
    {
        messageText.text = text;
        return this;
    }

    public LockPanelController SetInsenticeButtonLabel(string text)
    {
        insentiveButtonLabelText.text = text;

        return this;
    }

    /// <summary>
    /// Sets the purchase label, the separate price text and the tint of the purchase button's image
    /// in one call.
    /// </summary>
    public LockPanelController SetPurchaseButtonLabelAndColor(string label,string price,Color color)
    {
        purchaseButtonLabelText.text = label;
        priceButtonLabelText.text = price;
        purchaseButtonImage.color = color;
        return this;
    }
}
