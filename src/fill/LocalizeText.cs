/*
 * On Start, sets the required Text component to whatever TextManager returns for the serialized
 * key; the text is set once and not refreshed afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

namespace fill
{
    /// <summary>
    /// 多言語化対応したテキストを表示するクラス
    /// </summary>
    [RequireComponent(typeof(Text))]
    public class LocalizeText : MonoBehaviour
    {
        /// <summary>
        /// 多言語化対応キー
        /// </summary>
        [SerializeField]
        private string localizationKey;

        void Start()
        {
            Text textComponent = GetComponent<Text>();

            textComponent.text = TextManager.Instance.GetText(localizationKey);

        }
    }
}
