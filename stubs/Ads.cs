// Stand-in for the engine's ad service (UnityEngine.Advertisements): there is no ad network here.
using System;

namespace UnityEngine.Advertisements
{
    /// <summary>How an ad ended.</summary>
    public enum ShowResult { Failed, Skipped, Finished }

    /// <summary>Options of Advertisement.Show.</summary>
    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    /// <summary>Shows no ad: the callback gets Failed at once, unless a test set the next answer.</summary>
    public static class Advertisement
    {
        static ShowResult? next;

        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result = next ?? ShowResult.Failed;
            next = null;
            options?.resultCallback?.Invoke(result);
        }

        /// <summary>For tests, not an engine API: the next Show answers with this result, later ones with Failed again.</summary>
        public static void AnswerNextShowWith(ShowResult result) => next = result;

        internal static void ResetAnswer() => next = null;
    }
}
