/*
 * Receives callbacks from the Muneris SDK's many features (virtual store, purchases, banner ads,
 * takeovers, push, crash report, app state, Facebook and others) and mostly just records them.
 * Each handler passes a colour name, its own MethodBase from MethodInfo.GetCurrentMethod and its
 * arguments to the private Log method. Log turns the colour name into a hex code, writes a short
 * line to the Unity console and sends a multi-line, colour-coded entry to LogController. Two
 * handlers go further: OnNewVersionAvailable also sends the user to the app store, and OnEvent
 * writes into the table it receives.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Muneris;
using Muneris.VirtualStore;
using Muneris.Takeover;
using Muneris.AppEvent;
using Muneris.AppVersionCheck;
using Muneris.BannerAd;
using Muneris.CrashReport;
using Muneris.PushNotification;
using Muneris.Facebook;
using Muneris.AppState;
using Muneris.Purchase;

/// <summary>
/// One instance can serve all of these callback interfaces. It keeps no fields, so handlers share
/// no state and may arrive in any order.
/// </summary>
public class MunerisLogCallback :
	IUntypedMessagecallback,
	ITextMessageCallback,
	IMunerisCallback,
	IPurchaseStatusCallback,
	IProductMessageCallback,
	IVirtualStoreCallback,
	IAppEventCallback,
	ITakeoverCallback,
	IAppVersionCheckCallback,
	IBannerAdCallback,
	ICrashReportCallback,
	IPushMessageCallback,
	IPushNotificationCallback,
	IAppStateCallback,
	IFacebookSessionCallback,
	IFacebookApiCallback,
	IFacebookDialogCallback
{
	#region Callbacks

	public void OnProductsQuery(List<Product> products, VirtualStoreException exception)
	{
		// The list is copied to an array and logged as a single parameter beside the exception. A
		// null list makes ToArray throw before anything is logged.
		Log("yellow", MethodInfo.GetCurrentMethod(), products.ToArray(), exception);
	}

	public void OnProductPackagesQuery(List<ProductPackage> productPackages, VirtualStoreException exception)
	{
		Log("yellow", MethodInfo.GetCurrentMethod(), productPackages.ToArray(), exception);
	}

	public void OnBannerAdInit (BannerAdEvent bannerAdEvent)
	{
		Log("brown", MethodInfo.GetCurrentMethod(), bannerAdEvent);
	}

	public void OnBannerAdLoad (BannerAdEvent bannerAdEvent, BannerAdResponse bannerAdResponse)
	{
		Log("brown", MethodInfo.GetCurrentMethod(), bannerAdEvent, bannerAdResponse);
	}

	public void OnBannerAdDismiss (BannerAdEvent bannerAdEvent)
	{
		Log("brown", MethodInfo.GetCurrentMethod(), bannerAdEvent);
	}

	public void OnBannerAdFail (BannerAdEvent bannerAdEvent, BannerAdException e)
	{
		Log("brown", MethodInfo.GetCurrentMethod(), bannerAdEvent, e);
	}

	public void OnNewVersionAvailable(NewAppVersion newAppVersion)
	{
		// GetCurrentMethod returns the running handler, so the log entry is labelled with this
		// callback's name. The new-version object itself is not passed to Log.
		Log("red", MethodInfo.GetCurrentMethod());
		// This handler acts as well as logs: it opens the app store for the new version right
		// after logging.
		newAppVersion.GoToAppStore();
	}

	public void OnPushMessageReceive(PushMessage pushMessage)
	{
		Log("yellow", MethodInfo.GetCurrentMethod(), pushMessage);
	}

	public void OnUntypedMessageReceive(Message message)
	{
		Log("olive", MethodInfo.GetCurrentMethod(), message);
	}

	public void OnTextMessageReceive(TextMessage textMessage)
	{	
		Log("olive", MethodInfo.GetCurrentMethod(), textMessage);
	}

	/// <summary>
	/// Either argument may be null; Log writes a null argument as the text "null" instead of
	/// failing.
	/// </summary>
	public void OnGooglePushRegister(string registrationId, GooglePushRegistrationException e)
	{	
		Log("white", MethodInfo.GetCurrentMethod(), registrationId, e);
	}
	
	public void OnGooglePushUnregister(string registrationId, GooglePushRegistrationException e)
	{	
		Log("white", MethodInfo.GetCurrentMethod(), registrationId, e);
	}
	
	public void OnApplePushRegister(string registrationId, ApplePushRegistrationException e)
	{	
		Log("white", MethodInfo.GetCurrentMethod(), registrationId, e);
	}

	public void OnPreviousSessionCrash()
	{	
		Log("yellow", MethodInfo.GetCurrentMethod());
	}

	public void OnPreviousCrashDetect()
	{	
		Log("yellow", MethodInfo.GetCurrentMethod());
	}

	// Backup and restore

	public void OnAppStateBackup(string owner, AppStateBackupException exception)
	{	
		Log("white", MethodInfo.GetCurrentMethod(), owner, exception);
	}

	public void OnAppStateRestore(string owner, AppStateRestoreException exception)
	{	
		Log("white", MethodInfo.GetCurrentMethod(), owner, exception);
	}
	
	public void OnAppStateConflict(string owner, AppStateConflict appStateConflict)
	{	
		Log("white", MethodInfo.GetCurrentMethod(), owner, appStateConflict);
	}
	
	public void OnProductMessageReceive(ProductMessage productMessage)
	{
		Log("green", MethodInfo.GetCurrentMethod(), productMessage);
	}

	public void OnEvent(string eventName, Hashtable args)
	{
		// The event name is added into the caller's own Hashtable so it shows up in the JSON dump.
		// This changes the table that was passed in, and Hashtable.Add throws if the key "(event
		// name)" is already present.
		args.Add("(event name)", eventName);
		Log("green", MethodInfo.GetCurrentMethod(), args);
	}

	public void OnProductPackagePurchase (ProductPackage productPackage, VirtualStoreException exception)
	{
		Log("green", MethodInfo.GetCurrentMethod(), productPackage, exception);
	}
	
	public void OnProductPackageDefer(ProductPackage productPackage, VirtualStoreException exception)
	{
		Log("green", MethodInfo.GetCurrentMethod(), productPackage, exception);
	}

	public void OnProductPackageRestore(List<ProductPackage> productPackages, VirtualStoreException exception)
	{
		Log("green", MethodInfo.GetCurrentMethod(), productPackages, exception);
	}
	
	public void OnProductPurchaseComplete(ProductPackage productPackage)
	{
		Log("green", MethodInfo.GetCurrentMethod(), productPackage);
	}
	
	public void OnProductPurchaseFail(ProductPackage productPackage, VirtualStoreException e)
	{
		Log("green", MethodInfo.GetCurrentMethod(), productPackage, e);
	}
	
	public void OnProductPurchaseCancel(ProductPackage productPackage)
	{
		Log("green", MethodInfo.GetCurrentMethod(), productPackage);
	}

	public void OnProductRestoreComplete(ArrayList productPackages)
	{
		Log("green", MethodInfo.GetCurrentMethod(), productPackages);
	}

	public void OnProductRestoreFail(VirtualStoreException e)
	{
		Log("green", MethodInfo.GetCurrentMethod(), e);
	}

	public void OnFacebookLogin(FacebookSessionException exception)
	{
		Log("red", MethodInfo.GetCurrentMethod(), exception);
	}

	public void OnFacebookLogout(FacebookSessionException exception)
	{
		Log("red", MethodInfo.GetCurrentMethod(), exception);
	}

	public void OnFacebookDialogRespond(Hashtable response, Hashtable cargo, FacebookDialogException exception)
	{
		Log("red", MethodInfo.GetCurrentMethod(), response, cargo);
	}

	public void OnFacebookApiRespond(Hashtable graphObject, Hashtable cargo, FacebookApiException exception)
	{
		Log("red", MethodInfo.GetCurrentMethod(), graphObject, cargo);
	}

	public void OnTakeoverRequestStart (TakeoverEvent takeoverEvent)
	{
		Log("red", MethodInfo.GetCurrentMethod(), takeoverEvent);
	}
	
	public void OnTakeoverLoaded (TakeoverEvent takeoverEvent)
	{
		Log("red", MethodInfo.GetCurrentMethod(), takeoverEvent);
	}
	
	public void OnTakeoverDismiss (TakeoverEvent takeoverEvent)
	{
		Log("red", MethodInfo.GetCurrentMethod(), takeoverEvent);
	}
	
	public void OnTakeoverFail (TakeoverEvent takeoverEvent, TakeoverException munerisException)
	{
		// Only the exception's Message string is logged, so this entry shows paramType:String
		// rather than the exception's type.
		Log("red", MethodInfo.GetCurrentMethod(), takeoverEvent, munerisException.Message);
	}
	
	public void OnTakeoveRequestEnd (TakeoverEvent takeoverEvent)
	{
		Log("red", MethodInfo.GetCurrentMethod(), takeoverEvent);
	}

	/* METHODS */
	private void Log(string color, MethodBase method, params object[] parameters)
	{	
		// The colour name is mapped to a six-digit hex code; for example "brown" gives 999900.
		// Names with no case, such as "yellow" used by several handlers, fall through to the
		// default FFFF00.
		string rgbColor;
		switch(color)
		{
			case "red":
				rgbColor = "FF0000";
				break;
			case "green":
				rgbColor = "00FF00";
				break;
			case "white":
				rgbColor = "FFFFFF";
				break;
			case "olive":
				rgbColor = "99FF00";
				break;
			case "brown":
				rgbColor = "999900";
				break;
			default:
				rgbColor = "FFFF00";
				break;
		}
		
		// Writes a brief line to the Unity console carrying the colour name and the method name.
		Debug.Log(string.Format("color {0} method {1} params{2}", color, method.Name, parameters));

		// Turns each parameter into one text. A null gives "null"; a Hashtable goes through its
		// toJson extension; anything else goes through ToString. Each non-null text is prefixed
		// with its runtime type name, for example a registration id string gives "paramType:String
		// value:" followed by the id. Select is lazy, so these texts are only built when ToArray
		// runs on the next line.
		IEnumerable<string> parameterTexts = parameters.Select(p => p == null? "null" : string.Format("paramType:{0} value:{1}", p.GetType().Name, p is Hashtable? (p as Hashtable).toJson() : p.ToString()));

		// Builds the LogController entry. {0} is the method name, {1} the parameter texts joined
		// by newlines, and {2} the hex colour, placed in brackets just before the method name. The
		// bracketed 999999 codes and [-] tokens around each part are embedded in the text as is.
		LogController.Log (string.Format ("*************[999999]\n [LogCallback] \n method:[-][{2}]{0}[-][999999] \n parameters:[-]{1}[999999] \n[-]*************", method.Name, string.Join("\n", parameterTexts.ToArray ()), rgbColor));
	}
	#endregion
}
