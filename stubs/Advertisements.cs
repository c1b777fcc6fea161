// Stand-in for Unity Ads (UnityEngine.Advertisements): there is no ad network here, so no ad is ever ready.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        /// <summary>
        /// Never ready here, unlike Unity Ads once an ad loads.
        /// </summary>
        public static bool IsReady()
        {
            return false;
        }

        public static void Show()
        {
        }
    }
}
