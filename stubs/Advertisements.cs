// Stand-in for the ad SDK (UnityEngine.Advertisements), an ad service that is not rebuilt: it has
// no ads to show. Ready once initialised; a shown video reports watched unless a test set another result.
using System;

namespace UnityEngine.Advertisements {
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		static bool initialised;
		public static bool isSupported = true;
		public static bool allowPrecache;
		/// <summary>What the next shown video reports; only a test sets another.</summary>
		public static ShowResult result = ShowResult.Finished;

		public static void Initialize(string appId, bool testMode) { initialised = true; }
		public static bool isReady() => initialised;
		public static void Show(string zoneId, ShowOptions options) { options.resultCallback?.Invoke(result); }

		internal static void Reset() {
			initialised = false;
			isSupported = true;
			result = ShowResult.Finished;
		}
	}
}
