// Stand-in for the IGAWorks / adbrix Android plugin (IgaworksUnityAOS): every call is only recorded
// in IgaworksUnityPluginAOS.calls and printed; no coupon answer ever comes back.
using System.Collections.Generic;

namespace IgaworksUnityAOS
{
	public class IgaworksUnityPluginAOS
	{
		/// <summary>Each call as "name arg1 arg2 ...", for a test to read.</summary>
		public static readonly List<string> calls = new List<string>();
		static void Record(params object[] call) { UnityEngine.StandInLog.Record(calls, "Igaworks", string.Join(" ", call)); }

		public delegate void SendCouponSucceedDelegate(string msg, int itemKey, string itemName, long quantity);
		public delegate void SendCouponFailedDelegate(string msg);
		public static SendCouponSucceedDelegate OnSendCouponSucceed;
		public static SendCouponFailedDelegate OnSendCouponFailed;
		public enum CohortVariable { COHORT_1, COHORT_2, COHORT_3 }

		public static void InitPlugin() { Record("InitPlugin"); }

		public class Common
		{
			public static void startSession() { Record("startSession"); }
			public static void endSession() { Record("endSession"); }
			public static void setUserId(string userId) { Record("setUserId", userId); }
		}

		public class Adbrix
		{
			public static void firstTimeExperience(string userActivity) { Record("firstTimeExperience", userActivity); }
			public static void buy(string activityName) { Record("buy", activityName); }
			public static void setCustomCohort(CohortVariable cohort, string value) { Record("setCustomCohort", cohort, value); }

			public class Commerce
			{
				public static void purchase(string productId, double price, string currency, string category) { Record("purchase", productId, price, currency, category); }
			}
		}

		public class Coupon
		{
			public static void checkCoupon(string couponCode) { Record("checkCoupon", couponCode); }
		}
	}
}
