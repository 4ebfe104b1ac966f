// Stand-in for the Muneris SDK (ads, purchases, push, Facebook), which can't be had here: the
// namespaces and types that src/MunerisLogCallback.cs names. The callbacks are empty interfaces,
// the events plain classes, and the exceptions derive from System.Exception.
using System;

namespace Muneris
{
	public interface IMunerisCallback { }
	public interface IUntypedMessagecallback { }
	public interface ITextMessageCallback { }
	public class Message { }
	public class TextMessage : Message { }
}

namespace Muneris.VirtualStore
{
	public interface IVirtualStoreCallback { }
	public interface IProductMessageCallback { }
	public class Product { }
	public class ProductPackage { }
	public class ProductMessage : Muneris.Message { }
	public class VirtualStoreException : Exception { public VirtualStoreException(string message) : base(message) { } }
}

namespace Muneris.Purchase
{
	public interface IPurchaseStatusCallback { }
}

namespace Muneris.AppEvent
{
	public interface IAppEventCallback { }
}

namespace Muneris.Takeover
{
	public interface ITakeoverCallback { }
	public class TakeoverEvent { }
	public class TakeoverException : Exception { public TakeoverException(string message) : base(message) { } }
}

namespace Muneris.AppVersionCheck
{
	public interface IAppVersionCheckCallback { }

	public class NewAppVersion
	{
		// Only says that the store would open; there is no store here.
		public void GoToAppStore()
		{
			Console.WriteLine("The app store would open here for the new version.");
		}
	}
}

namespace Muneris.BannerAd
{
	public interface IBannerAdCallback { }
	public class BannerAdEvent { }
	public class BannerAdResponse { }
	public class BannerAdException : Exception { public BannerAdException(string message) : base(message) { } }
}

namespace Muneris.CrashReport
{
	public interface ICrashReportCallback { }
}

namespace Muneris.PushNotification
{
	public interface IPushMessageCallback { }
	public interface IPushNotificationCallback { }
	public class PushMessage : Muneris.Message { }
	public class GooglePushRegistrationException : Exception { public GooglePushRegistrationException(string message) : base(message) { } }
	public class ApplePushRegistrationException : Exception { public ApplePushRegistrationException(string message) : base(message) { } }
}

namespace Muneris.Facebook
{
	public interface IFacebookSessionCallback { }
	public interface IFacebookApiCallback { }
	public interface IFacebookDialogCallback { }
	public class FacebookSessionException : Exception { public FacebookSessionException(string message) : base(message) { } }
	public class FacebookApiException : Exception { public FacebookApiException(string message) : base(message) { } }
	public class FacebookDialogException : Exception { public FacebookDialogException(string message) : base(message) { } }
}

namespace Muneris.AppState
{
	public interface IAppStateCallback { }
	public class AppStateConflict { }
	public class AppStateBackupException : Exception { public AppStateBackupException(string message) : base(message) { } }
	public class AppStateRestoreException : Exception { public AppStateRestoreException(string message) : base(message) { } }
}
