/*
 * Data classes for the recommended-app JSON, marked Serializable so that JsonUtility fills them by
 * matching field names. Each AppInfo carries subtitles for each language and icon and store URLs
 * for each platform. Its text properties choose among these using Environment.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RecommendApp
{
    [Serializable]
    public class RecommendInfo
    {
        public List<AppInfo> app_info;
    }

    [Serializable]
    public class AppInfo
    {
        public string id;
        public string title;
        public SubTitle sub_title;
        public IconUrl icon_url;
        public StoreUrl store_url;

        /// <summary>
        /// JsonUtility reads fields only, so these properties take no part in parsing and pick
        /// their value again on each access.
        /// </summary>
        public string sub_title_text
        {
            get
            {
                // Only Japanese gets the jp subtitle; every other system language falls back to
                // en.
                switch (Environment.Language)
                {
                    case SystemLanguage.Japanese:
                        return sub_title.jp;
                    default:
                        return sub_title.en;
                }
            }
        }

        public string icon_url_text
        {
            get
            {
                // Every platform other than iPhone, including the editor and desktop builds, gets
                // the android URL.
                switch (Environment.Platform)
                {
                    case RuntimePlatform.IPhonePlayer:
                        return icon_url.ios;
                    default:
                        return icon_url.android;
                }
            }
        }

        public string store_url_text
        {
            get
            {
                switch (Environment.Platform)
                {
                    case RuntimePlatform.IPhonePlayer:
                        return store_url.ios;
                    default:
                        return store_url.android;
                }
            }
        }
    }

    [Serializable]
    public class SubTitle
    {
        public string jp;
        public string en;
    }

    [Serializable]
    public class IconUrl
    {
        public string ios;
        public string android;
    }

    [Serializable]
    public class StoreUrl
    {
        public string ios;
        public string android;
    }
}
