/*
 * Shop cell for the remove-ads product, with price, title and subtitle labels and a button whose
 * clicks it passes on as a stream. It mirrors the hint cell, except that the product name goes to
 * the title label.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

/// <summary>
/// 広告を削除するボタンようのクラス
/// </summary>
public class ShopItemTitleSubCell : MonoBehaviour
{
    [SerializeField]
    private Text priceText;

    [SerializeField]
    private Text title;

    [SerializeField]
    private Text subTitle;

    [SerializeField]
    private Button button;

    /// <summary>
    /// ShopDialog reads this id on click and never assigns it, so the serialized value is the one
    /// purchased.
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
            title.text = value;
        }
    }

    private void Start()
    {
    }

    public void Awake()
    {
        priceText.text = string.Empty;
        title.text = string.Empty;
        // No member writes the subtitle after this, so it stays blank.
        subTitle.text = string.Empty;
    }

    public IObservable<Unit> OnClickAsObservable()
    {
        return button.OnClickAsObservable();
    }
}
