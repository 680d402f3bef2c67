/*
 * Shop cell for one hint product. It holds a purchase id plus a price and name that it also writes
 * to its two labels, and it exposes its button's clicks. ShopDialog assigns these values from the
 * item master and performs the purchase on click.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

/// <summary>
/// ショップの項目一つ一つに付けるクラス
/// </summary>
public class ShopItemCell : MonoBehaviour
{
    [SerializeField]
    private Text priceText;

    [SerializeField]
    private Text hintNumberText;

    [SerializeField]
    private Button button;

    /// <summary>
    /// Serialized default that the PurchaseItemId setter can replace at runtime.
    /// </summary>
    [SerializeField]
    private string purchaseItemId;

    /// <summary>
    /// ローカライズされた値段
    /// 実際の値段情報を格納
    /// </summary>
    private string localizedPrice;
    private string localProductName;
    private Action<string> onClick;

    public event Action<string> OnClick
    {
        add
        {
            onClick += value;
        }
        remove
        {
            onClick -= value;
        }
    }


    public string PurchaseItemId
    {
        get
        {
            return purchaseItemId;
        }
        set
        {
            purchaseItemId = value;
        }
    }

    public string LocalizedPrice
    {
        get
        {
            return localizedPrice;
        }

        set
        {
            // Setting the price stores it and shows it at once; the name setter does the same with
            // the hint-number label.
            localizedPrice = value;
            priceText.text = value;
        }
    }

    public string LocalProductName
    {
        get
        {
            return localProductName;
        }

        set
        {
            localProductName = value;
            hintNumberText.text = value;
        }
    }

    private void Start()
    {
    }

    public void Awake()
    {
        // Both labels start blank, so a cell that receives no product shows no price or name.
        priceText.text = string.Empty;
        hintNumberText.text = string.Empty;
    }

    public IObservable<Unit> OnClickAsObservable()
    {
        return button.OnClickAsObservable();
    }
}
