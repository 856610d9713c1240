// Stand-in for the ad service (UnityEngine.Advertisements). There is no ad network here: Show
// answers ShowResult.Failed at once; only a test's own call may make it answer Finished.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        internal static ShowResult answer = ShowResult.Failed;

        public static void Initialize(string gameId)
        {
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            if (showOptions != null && showOptions.resultCallback != null)
            {
                showOptions.resultCallback(answer);
            }
        }
    }
}
