/*
 * Displays one recommended app. SetRecommendApp fills the title and subtitle, stores the entry for
 * the button, and starts loading the icon. Start wires the button to open the entry's store URL.
 * The icon stays hidden until its download succeeds; the download is retried every second. The
 * icon is then made into a sprite and faded in over 0.4 seconds.
 */
using System.Collections;
using DG.Tweening;
using Belravio;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace RecommendApp
{
    public class RecommendAppRow : MonoBehaviour
    {
        [SerializeField]
        Button button;
        [SerializeField]
        Text titleText;
        [SerializeField]
        Text subTitleText;
        [SerializeField]
        Image iconImage;

        AppInfo appInfo;

        void Start()
        {
            if (button != null)
            {
                button.onClick.AddListener(() =>
                {
                    if (appInfo != null)
                    {
                        // Clicks before SetRecommendApp has been called do nothing, because
                        // appInfo is still null.
                        Application.OpenURL(appInfo.store_url_text);
                    }
                });
            }
        }

        public void SetRecommendApp(AppInfo appInfo)
        {
            this.appInfo = appInfo;

            if (titleText != null)
            {
                titleText.text = appInfo.title;
            }

            if (subTitleText != null)
            {
                subTitleText.text = appInfo.sub_title_text;
            }

            if (iconImage != null)
            {
                iconImage.gameObject.SetActive(false);
                StartCoroutine(loadIconImage(appInfo.icon_url_text));
            }
        }

        IEnumerator loadIconImage(string iconImageUrl)
        {
            while (true)
            {
                // Disposing the request also disposes its download handler.
                using (UnityWebRequest request = UnityWebRequest.Get(iconImageUrl))
                {
                    // The true argument requests a readable texture, so its pixel data stays
                    // accessible from script.
                    var downloadHandler = new DownloadHandlerTexture(true);
                    request.downloadHandler = downloadHandler;

                    yield return request.Send();
                    if (!request.isHttpError && !request.isNetworkError && request.responseCode == 200)
                    {
                        var texture2D = downloadHandler.texture;
                        // A Vector2.zero pivot puts the pivot at the bottom-left corner, and 1
                        // pixel per unit sizes the sprite by its pixel dimensions.
                        iconImage.sprite = Sprite.Create(texture2D, new Rect(0, 0, texture2D.width, texture2D.height), Vector2.zero, 1f);
                        break;
                    }
                }

                yield return new WaitForSeconds(1f);
            }

            // The image starts fully transparent so that the fade from 0 to 1 is visible.
            iconImage.SetAlpha(0);
            iconImage.SetActive(true);
            iconImage.DOFade(1, 0.4f);
        }
    }
}
