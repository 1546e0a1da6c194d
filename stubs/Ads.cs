// Stand-in for the ad service (AMEvents.Ad). No ad network is reached: an ad of each kind is ready
// while none of its kind is showing; Show raises Impression and the ad stays open until the player
// closes it (the host's "ad close"), which raises Closed, a watched rewarded video Success first.
using System;
using UnityEngine;

namespace AMEvents
{
    public static class Ad
    {
        public static event Action CrossClicked;
        internal static bool crossEnabled;

        /// <summary>Records whether the ad shows its cross.</summary>
        public static void EnableCross(bool enabled) => crossEnabled = enabled;

        /// <summary>The player clicks the ad's cross.</summary>
        internal static void ClickCross() => CrossClicked?.Invoke();

        /// <summary>The player closes the open ads, a rewarded one watched to the end.</summary>
        internal static void Close()
        {
            RewardedVideo.Close();
            Interstitial.Close();
        }

        public static class Interstitial
        {
            public static event Action Impression, Closed;
            internal static bool showing;

            public static bool IsReady() => !showing;

            /// <summary>Nothing shows once the ads are disabled.</summary>
            public static void Show()
            {
                if (showing || Banner.IsAdDisabled()) return;
                showing = true;
                Debug.Log("[ad] interstitial shown");
                Impression?.Invoke();
            }

            internal static void Close()
            {
                if (!showing) return;
                showing = false;
                Closed?.Invoke();
            }
        }

        public static class RewardedVideo
        {
            public static event Action Impression, Closed;
            public static event Action<int> Success;
            internal static bool showing;

            public static bool IsReady() => !showing;

            public static void Show()
            {
                if (showing) return;
                showing = true;
                Debug.Log("[ad] rewarded video shown");
                Impression?.Invoke();
            }

            /// <summary>The service grants no coins of its own; the game decides the reward.</summary>
            internal static void Close()
            {
                if (!showing) return;
                showing = false;
                Success?.Invoke(0);
                Closed?.Invoke();
            }
        }

        public static class Banner
        {
            internal static bool visible, disabled;

            public static void SetBannerVisible(bool value) => visible = value && !disabled;
            public static bool IsAdDisabled() => disabled;

            /// <summary>Turns the ads off for good: no banner and no interstitial.</summary>
            public static void DisableAd()
            {
                disabled = true;
                visible = false;
            }
        }
    }
}
