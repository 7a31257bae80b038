/*
 * Binds a Java ad-event listener interface so that C# code can implement its callbacks. Each
 * Register attribute ties a method to its Java name and JNI signature, and names the handler on
 * ITalvivikAdListenerInvoker that the runtime uses to route Java calls to the managed
 * implementation. Every callback receives one Java string.
 */
using System;

using Android.Runtime;


namespace Com.Talvivik.Android {
	// The ITalvivikAdListener interface contains callback methods that may be triggered
	// due to user interaction with ads.
	//
	[Register ("com/talvivik/android/TalvivikAdListener", "", "Com.Talvivik.Android.ITalvivikAdListenerInvoker")]
	public interface ITalvivikAdListener : IJavaObject {
		// Called when an ad was clicked by the user.
		//
		[Register ("onAdClicked", "(Ljava/lang/String;)V", "GetOnAdClicked_Ljava_lang_String_Handler:Com.Talvivik.Android.ITalvivikAdListenerInvoker, Talvivik")]
		void OnAdClicked (string p0);

		[Register ("onAdClosed", "(Ljava/lang/String;)V", "GetOnAdClosed_Ljava_lang_String_Handler:Com.Talvivik.Android.ITalvivikAdListenerInvoker, Talvivik")]
		void OnAdClosed (string p0);

		[Register ("onAdOpened", "(Ljava/lang/String;)V", "GetOnAdOpened_Ljava_lang_String_Handler:Com.Talvivik.Android.ITalvivikAdListenerInvoker, Talvivik")]
		void OnAdOpened (string p0);

		[Register ("onApplicationExit", "(Ljava/lang/String;)V", "GetOnApplicationExit_Ljava_lang_String_Handler:Com.Talvivik.Android.ITalvivikAdListenerInvoker, Talvivik")]
		void OnApplicationExit (string p0);

		[Register ("onRenderFailed", "(Ljava/lang/String;)V", "GetOnRenderFailed_Ljava_lang_String_Handler:Com.Talvivik.Android.ITalvivikAdListenerInvoker, Talvivik")]
		void OnRenderFailed (string p0);

		[Register ("onRendered", "(Ljava/lang/String;)V", "GetOnRendered_Ljava_lang_String_Handler:Com.Talvivik.Android.ITalvivikAdListenerInvoker, Talvivik")]
		void OnRendered (string p0);

		[Register ("onVideoCompleted", "(Ljava/lang/String;)V", "GetOnVideoCompleted_Ljava_lang_String_Handler:Com.Talvivik.Android.ITalvivikAdListenerInvoker, Talvivik")]
		void OnVideoCompleted (string p0);

		/// <summary>
		/// This is the only callback with a second argument, a TalvivikAdType, and the only one
		/// that returns a value: the trailing Z in its signature is a Java boolean handed back to
		/// the Java caller. The other callbacks end in V and return nothing.
		/// </summary>
		[Register ("shouldDisplayAd", "(Ljava/lang/String;Lcom/talvivik/android/TalvivikAdType;)Z", "GetShouldDisplayAd_Ljava_lang_String_Lcom_talvivik_android_TalvivikAdType_Handler:Com.Talvivik.Android.ITalvivikAdListenerInvoker, Talvivik")]
		bool ShouldDisplayAd (string p0, TalvivikAdType p1);

		[Register ("spaceDidFailToReceiveAd", "(Ljava/lang/String;)V", "GetSpaceDidFailToReceiveAd_Ljava_lang_String_Handler:Com.Talvivik.Android.ITalvivikAdListenerInvoker, Talvivik")]
		void SpaceDidFailToReceiveAd (string p0);

		[Register ("spaceDidReceiveAd", "(Ljava/lang/String;)V", "GetSpaceDidReceiveAd_Ljava_lang_String_Handler:Com.Talvivik.Android.ITalvivikAdListenerInvoker, Talvivik")]
		void SpaceDidReceiveAd (string p0);

	}
}
