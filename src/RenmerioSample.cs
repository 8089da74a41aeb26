/*
 * Unity sample screen that drives the Renmerio bridge through immediate-mode GUI buttons and shows
 * the latest SDK result as a text message. Awake initialises the bridge and loads the active keys,
 * and OnEnable and OnDisable attach and detach handlers on the static RenmerioEventListener
 * events. Each button passes the app and client IDs from the text fields to a bridge call, often
 * with success and error callbacks. Every listener and callback only writes mLabelText, which the
 * next OnGUI pass draws under the Message label. The sponsored-by object from one callback is kept
 * in a field for a later button to send back.
 */
using UnityEngine;
using System.Linq;

public enum ADCVideoZoneType {
	None,
	Interstitial,
	V4VC
}

public class RenmerioSample : MonoBehaviour {
	
	// iOS AppKeys.
	private const string IOS_APP_ID = "YOUR_IOS_APP_ID";
	private const string IOS_CLIENT_ID = "YOUR_IOS_CLIENT_ID";
	private const string IOS_PUBLIC_KEY = "YOUR_IOS_PUBLIC_KEY";
	
	// Android AppKeys.
	private const string ANDROID_APP_ID = "YOUR_ANDROID_APP_ID";
	private const string ANDROID_CLIENT_ID = "TestClientIdUnity";
	private const string ANDROID_PUBLIC_KEY = "1234";
	
	// Other AppKeys
	private const string OTHER_APP_ID = "";
	private const string OTHER_CLIENT_ID = "YOUR_OTHER_CLIENT_ID";
	private const string OTHER_PUBLIC_KEY = "100";
	
	// Misc
	private const string CLIENT_ID = "";
	private const string ITEM_ID = "";
	private const string CUSTOM_PARAMS = "";
    /// <summary>
    /// Static, so the flag is shared by every instance; it is set only by the staging button, which
    /// updates it together with the bridge so the two stay matched.
    /// </summary>
    public static bool isStaging = false;

	// OS independent AppKeys (which need to filled depending on the platform)
	private string osIndependentAppId;
	private string osIndependentClientId;
	private string osIndependentPublicKey;
	private RenmerioBridge.AD_TYPE adTypeForPopup;

	/// <summary>
	/// The only channel from SDK callbacks to the screen: handlers store text here and OnGUI
	/// renders it on its next pass.
	/// </summary>
	private string mLabelText = string.Empty;
	private string mOffersCount = string.Empty;
	private string mPopupCount = string.Empty;
	/// <summary>
	/// Null until OnSponsoredByReady runs, and the show button refuses to send while it is still
	/// null.
	/// </summary>
	private RenmerioSponsoredBy mySponsoredByObject;

	/// <summary>
	/// Each += here is matched by a -= in OnDisable, so the static events stop calling back into a
	/// disabled or destroyed component and re-enabling does not add duplicate handlers.
	/// </summary>
	void OnEnable(){
		// Listen to all impression-related events
		RenmerioEventListener.onInitializedListener += OnInitialized;
		RenmerioEventListener.onShowOffersListener += OnShowOffers;
		RenmerioEventListener.onCloseOffersListener += OnCloseOffers;
		RenmerioEventListener.onShowPopupListener += OnShowPopup;
		RenmerioEventListener.onClosePopupListener += OnClosePopup;
		RenmerioEventListener.onErrorListener += OnError;
	}
	
	void OnDisable(){

		// Stop listening to the all impression-related events
		RenmerioEventListener.onInitializedListener -= OnInitialized;
		RenmerioEventListener.onShowOffersListener -= OnShowOffers;
		RenmerioEventListener.onCloseOffersListener -= OnCloseOffers;
		RenmerioEventListener.onShowPopupListener -= OnShowPopup;
		RenmerioEventListener.onClosePopupListener -= OnClosePopup;
		RenmerioEventListener.onErrorListener -= OnError;
	}

	void Awake(){
		Screen.orientation = ScreenOrientation.AutoRotation;
		// Init runs before SetVerbose and before the keys are loaded; the Initialise button calls
		// Init again later without any arguments.
		RenmerioBridge.Init();

        RenmerioBridge.SetVerbose(true);
		setOSIndependentKeys();
	}

	/// <summary>
	/// Always loads the Android constants and the full-video popup type, whatever the running
	/// platform is.
	/// </summary>
	void setOSIndependentKeys(){
		
		// Android
		osIndependentAppId = ANDROID_APP_ID;
		osIndependentClientId = ANDROID_CLIENT_ID;
		osIndependentPublicKey = ANDROID_PUBLIC_KEY;
        adTypeForPopup = RenmerioBridge.AD_TYPE.AD_TYPE_FULL_VIDEO;
    }

    // Update is called once per frame
    void Update ()
	{
		// GetKeyUp fires once on release, so a single Escape press triggers a single Quit call.
		if (Input.GetKeyUp( KeyCode.Escape )) {
			Application.Quit();
		}


    }

	public Font font;

	/// <summary>
	/// Rebuilds the whole layout on every GUI event: yspace starts at 10 and grows after each row,
	/// so the order of the blocks fixes their vertical positions.
	/// </summary>
	void OnGUI(){

		GUI.skin.font = font;
		GUI.skin.button.font = font;

		int height = 30;
		int buttonHeight = 80;
		// With a 900-pixel-wide screen, buttons are 300 wide, the second column starts at 30 + 300
		// + 10 = 340, and the text-field font size is 900 / 25 = 36.
		int buttonWidth = Screen.width / 3;
		int xspace = 10;
		int yspace = 10;
		
		GUIStyle style = new GUIStyle();
		style.fontSize = Screen.width / 25;
		style.normal.textColor = Color.green ;

		GUI.Label(new Rect( 30,yspace, Screen.width-30, height ),"SDK: "+RenmerioBridge.GetSdkVersion());
		// Label and field rows move down height + xspace = 40 pixels, and button rows move down
		// buttonHeight + xspace = 90.
		yspace+=height+xspace;
		
		GUI.Label(new Rect( 30,yspace, Screen.width-30, height ),"appId:");
		yspace+=height+xspace;
		// GUI.TextField returns the edited string, so it has to be assigned back or typed changes
		// would be lost on the next pass.
		osIndependentAppId = GUI.TextField( new Rect( 30,yspace, Screen.width-30, height ), osIndependentAppId, style);
		yspace+=height+xspace;

		GUI.Label(new Rect( 30,yspace, Screen.width-30, height ),"clientId:");
		yspace+=height+xspace;
		osIndependentClientId = GUI.TextField( new Rect( 30,yspace, Screen.width-30, height), osIndependentClientId, style);
		yspace+=height+xspace;


		// Each press flips both the SDK staging mode and the static flag, starting from false.
		if(GUI.Button( new Rect( 30, yspace, buttonWidth, buttonHeight ), "Change staging..")){
            

            if (RenmerioSample.isStaging)
            {
                RenmerioBridge.SetStaging(false);
                isStaging = false;
            }
            else {
                RenmerioBridge.SetStaging(true);
                isStaging = true;
            }
            
			mLabelText = "Staging set to " + RenmerioSample.isStaging;
		}
		yspace+=buttonHeight+xspace;

		if(GUI.Button( new Rect( 30, yspace, buttonWidth, buttonHeight ), "Initialise")){

			RenmerioBridge.Init();
			mLabelText = "Calling initialization. appId = " + osIndependentAppId + 
			    " clientId = " + osIndependentClientId;
		}
		yspace+=buttonHeight+xspace;

		if(GUI.Button( new Rect( 30, yspace, buttonWidth, buttonHeight ), "Show Offers")){

			mLabelText = string.Empty;
            RenmerioBridge.ShowOffers(osIndependentAppId, osIndependentClientId);
		}

		if(GUI.Button( new Rect( (30+buttonWidth+xspace), yspace, buttonWidth, buttonHeight ), "Offers Count")){

			mLabelText = "Waiting for offers count..";
			// The count arrives later through OnOffersCount or OnCountError, which replace this
			// waiting text.
			RenmerioBridge.GetOffersCount (osIndependentAppId, osIndependentClientId, OnCountError, OnOffersCount);
		}

		yspace+=buttonHeight+xspace;

		if(GUI.Button( new Rect( 30, yspace, buttonWidth, buttonHeight ), "Show Popup")){
			Debug.Log("Show Popup: "+ adTypeForPopup);
			// The three nulls are passed as they stand, and the ad type comes from
			// setOSIndependentKeys.
			RenmerioBridge.ShowPopup(osIndependentAppId, osIndependentClientId, null, null, null, adTypeForPopup);
		}
		if(GUI.Button( new Rect( (30+buttonWidth+xspace), yspace, buttonWidth, buttonHeight ), "Popups Count")){
			
			mLabelText = "Waiting for popup count..";
			RenmerioBridge.GetPopupCount(osIndependentAppId, osIndependentClientId, OnCountError, OnPopupCount);
		}
		yspace+=buttonHeight+xspace;

		// Sponsored By
		if(GUI.Button( new Rect( 30, yspace, buttonWidth, buttonHeight ), "Show Sponsored By")){
			mLabelText = string.Empty;
			RenmerioBridge.GetAndShowSponsoredBy(osIndependentAppId, osIndependentClientId, null, null, null, RenmerioBridge.STAGE_TEXT.TEXT_1);
		}

		if(GUI.Button( new Rect((30+buttonWidth+xspace), yspace, buttonWidth, buttonHeight ), "Non Incentive Popup")){
			mLabelText = string.Empty;
			RenmerioBridge.ShowNonIncentivisedPopup(osIndependentAppId);
		}

		yspace+=buttonHeight+xspace;

		if(GUI.Button( new Rect( 30, yspace, buttonWidth, buttonHeight ), "Get SponsoredBy Object")){
			
			mLabelText = "Requesting SponsoredBy..";
			RenmerioBridge.GetSponsoredBy(osIndependentAppId, osIndependentClientId, null, null, null, OnSponsoredByError, OnSponsoredByReady, RenmerioBridge.STAGE_TEXT.TEXT_2);
		}

		if(GUI.Button( new Rect((30+buttonWidth+xspace), yspace, buttonWidth, buttonHeight ), "Show SponsoredBy Object")){
			
			mLabelText = "Sending SponsoredBy..";
			if (mySponsoredByObject == null){
				mLabelText = "SponsoredBy Object is null";
				// Returning here ends this OnGUI pass early, so the rows below, including the
				// message label, are not drawn for this event.
				return;
			}
			RenmerioBridge.ShowSponsoredBy(osIndependentAppId, mySponsoredByObject);
		}
		yspace+=buttonHeight+xspace;

		if(GUI.Button( new Rect( 30, yspace, buttonWidth, buttonHeight ), "GetPoints")){
			
			mLabelText = "Requesting points from server..";
			// Unlike the other calls, this one also passes the public key, which has no text field
			// and keeps the value set in setOSIndependentKeys.
			RenmerioBridge.getPoints(osIndependentAppId, osIndependentClientId, osIndependentPublicKey, 
				OnGetPointsError, OnPointsRetrievedListener);
		}
		yspace+=buttonHeight+xspace;

		GUI.Label(new Rect( 30,yspace, Screen.width-30, height+10 ),"Message");
		yspace+=height+xspace;
		GUI.Label(new Rect( 30,yspace, Screen.width-30, height+10 ),mLabelText);
		yspace+=height+xspace;
	}

	
	// Listeners
	public void OnInitialized(){
		mLabelText = "OnInitialized";
	}
	
	public void OnShowOffers(){
		mLabelText = "OnShowOffers";
	}
	
	public void OnCloseOffers(){
		mLabelText = "OnCloseOffers";
	}
	
	public void OnShowPopup(){
		mLabelText = "OnShowPopup";
	}
	
	public void OnClosePopup(){
		mLabelText = "OnClosePopup";
	}

	public void OnError(string errorDescription){
		mLabelText = "OnError: " + errorDescription;
	}

	public void OnAgentStarted(){
		mLabelText = "OnAgentStarted";
	}
	
	public void OnAgentStopped(){
		mLabelText = "OnAgentStopped";
	}

	// LOG mLabelText
	public void OnCountError(string error){
		Debug.Log( "End-User EVENT: onError: "+error );
		mLabelText = "Got Error "+ error;
	}
	
	public void OnOffersCount(int count){
		
		Debug.Log( "End-User EVENT: onOffersCount" );
		mLabelText = "Got "+ count + " Offers";
	}

	public void OnPopupCount(int count){
		
		Debug.Log( "End-User EVENT: onPopupCount" );
		mLabelText = "Got "+ count + " Popups";
	}

	public void OnPointsRetrievedListener(double points){
		
		Debug.Log( "End-User EVENT: onPointsRetrieved: " + points);
		mLabelText = "Got Points "+ points;
	}	
	
	public void OnGetPointsError(string error){
		
		Debug.Log( "End-User EVENT: onError: "+error );
		mLabelText = "Got Error "+ error;
	}
	

	// SponsoredBy Callbacks
	public void OnSponsoredByError(string error){
		Debug.Log( "End-User EVENT: OnSponsoredByError: "+error );
		mLabelText = "OnSponsoredByError "+ error;

	}
	
	/// <summary>
	/// Stores the received object for the Show SponsoredBy Object button and shows the string that
	/// deflate returns.
	/// </summary>
	private void OnSponsoredByReady(RenmerioSponsoredBy sponsoredByObj){

		Debug.Log( "End-User EVENT: onSponsoredByReady: "+sponsoredByObj );
		mySponsoredByObject = sponsoredByObj;
		mLabelText = mySponsoredByObject.deflate();
	}
	

	void OnApplicationPause( bool pauseStatus ) 
	{
		// A false pauseStatus means the app has resumed, and each resume requests the point
		// balance again with the Android public key constant, not the osIndependentPublicKey
		// field.
		if( !pauseStatus ) {
			Debug.Log ("OnApplicationPause | Android activity has resumed.");
			RenmerioBridge.getPoints(osIndependentAppId, osIndependentClientId, ANDROID_PUBLIC_KEY, OnGetPointsError, OnPointsRetrievedListener);
		} else {
			Debug.Log ("OnApplicationPause | Android activity has paused.");
		}
	}
}
