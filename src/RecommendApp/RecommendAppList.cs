/*
 * Downloads a JSON list of recommended apps and fills a scroll view with one row per app. Start
 * first checks that the row prefab and the content container are assigned. It then starts a
 * coroutine that requests the list again every second until a response parses. The parsed list
 * goes to a second coroutine, which creates a row for each entry, skips the one whose id equals
 * excludeAppId, and passes each row its entry.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using System.Collections.Generic;
using System;

namespace RecommendApp
{
    public class RecommendAppList : MonoBehaviour
    {
        const string jsonUrl = "https://recommend.example/recommend_apps/recommend-apps.json";

        [SerializeField]
        GameObject recommendAppRowPrefab;
        [SerializeField]
        GameObject scrollViewContent;

        [SerializeField]
        string excludeAppId;

        void Start()
        {
            if (recommendAppRowPrefab == null)
            {
                Debug.LogWarning("recommendAppRowPrefab is null");
                return;
            }

            if (scrollViewContent == null)
            {
                Debug.LogWarning("scrollViewContent is null");
                return;
            }

            StartCoroutine(loadRecommendApps());
        }

        IEnumerator loadRecommendApps()
        {
            while (true)
            {
                using (UnityWebRequest request = UnityWebRequest.Get(jsonUrl))
                {
                    yield return request.Send();
                    if (!request.isHttpError && !request.isNetworkError && request.responseCode == 200)
                    {
                        string json = request.downloadHandler.text;

                        try
                        {
                            var recommendInfo = JsonUtility.FromJson<RecommendInfo>(json);
                            setRecommendInfo(recommendInfo);
                            // Only a successful parse leaves the loop. HTTP errors, network errors
                            // and parse exceptions all fall through to the one-second wait, and
                            // the retries have no limit.
                            break;
                        }
                        catch (Exception e)
                        {
                            Debug.LogError(e);
                        }
                    }
                }

                yield return new WaitForSeconds(1f);
            }
        }

        void setRecommendInfo(RecommendInfo recommendInfo)
        {
            StartCoroutine(LoadImageCoroutine(recommendInfo));
        }

        IEnumerator LoadImageCoroutine(RecommendInfo recommendInfo)
        {
            foreach (var appInfo in recommendInfo.app_info)
            {
                if (excludeAppId == appInfo.id)
                {
                    continue;
                }

                var recommendAppRow = Instantiate(recommendAppRowPrefab).GetComponent<RecommendAppRow>();

                // Passing false keeps the row's own local layout values instead of preserving its
                // world position, which is what UI children under a layout need.
                recommendAppRow.transform.SetParent(scrollViewContent.transform, false);

                recommendAppRow.SetRecommendApp(appInfo);

                // Yielding once per row spreads the instantiation of a long list across frames.
                yield return 0;
            }
        }
    }
}
