/*
 * Forwards game events, session start and end, user ID, cohort values, purchases and coupon checks
 * to the IgaworksUnityPluginAOS plugin through one singleton instance. Only InitPlugin wires the
 * coupon success and failure callbacks, so CheckCoupon results reach MessageManager.Notify only
 * after InitPlugin has been called.
 */
using UnityEngine;

public class IgaworkManager : CSingleton<IgaworkManager>
{
	public enum eCOHORT
	{
		Cohort1,
		Cohort2,
		Cohort3,
	}

	/// <summary>
	/// Private, so code outside the class cannot create instances with new.
	/// </summary>
	IgaworkManager()
	{
	}

	public void InitPlugin()
	{
		IgaworksUnityAOS.IgaworksUnityPluginAOS.InitPlugin();
		IgaworksUnityAOS.IgaworksUnityPluginAOS.OnSendCouponSucceed = OnSendCouponSucceed;
		IgaworksUnityAOS.IgaworksUnityPluginAOS.OnSendCouponFailed = OnSendCouponFailed;
	}

	public void firstTimeExperience(string UserActivity)
	{
		IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience ( UserActivity );
	}

	public void BuyItem(string itemName)
	{
		IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.buy ( itemName );
	}

	public void StartSession()
	{
		IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.startSession ();
	}

	public void EndSession()
	{
		IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.endSession ();
	}

	public void Cohort(eCOHORT eType, string value)
	{
		// COHORT_1 is the default, so Cohort1 and any value other than Cohort2 or Cohort3 map to
		// it; for example, Cohort3 maps to COHORT_3.
		IgaworksUnityAOS.IgaworksUnityPluginAOS.CohortVariable kCohortVariable = IgaworksUnityAOS.IgaworksUnityPluginAOS.CohortVariable.COHORT_1;

		if (eType == eCOHORT.Cohort2) {
			kCohortVariable = IgaworksUnityAOS.IgaworksUnityPluginAOS.CohortVariable.COHORT_2;
		} 
		else if (eType == eCOHORT.Cohort3) {
			kCohortVariable = IgaworksUnityAOS.IgaworksUnityPluginAOS.CohortVariable.COHORT_3;
		}

		IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.setCustomCohort(kCohortVariable, value);
	}

	public void Purchase(string productID, double price, string currency)
	{
		// The fourth argument is always passed as an empty string.
		IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.Commerce.purchase(productID, price, currency, string.Empty);
	}

	public void SetUserID(string userID)
	{
		IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.setUserId(userID);
	}

	public void CheckCoupon(string couponCode)
	{
		IgaworksUnityAOS.IgaworksUnityPluginAOS.Coupon.checkCoupon(couponCode);
	}

	void OnSendCouponSucceed(string msg, int itemKey, string itemName, long quantity)
	{
		// msg and itemKey are joined into one string, so "Granted" and 7 give "Granted7".
		MessageManager.Notify(msg + itemKey, itemName, quantity);
	}

	void OnSendCouponFailed(string msg)
	{
		MessageManager.Notify(msg);
	}
}
