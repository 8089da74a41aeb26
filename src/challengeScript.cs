/*
 * Lets the player browse nearby players or friends one card at a time and start a race against the
 * one shown. Start fills loadingScript's shared arrow styles and sets the starting indices.
 * Whenever the local resettingEntries flag is set, Update loads a map page into the web view and
 * calls getPlayers or getFriends. Their coroutines fetch JSON from the server and store each entry
 * in PlayerPrefs under 1-based keys. OnGUI shows a spinner while loadingScript.resettingEntries or
 * loadingWait is set, then reveals the map and draws the card, arrows, mode toggle and back
 * button. Card changes run as a slide state machine in changeDirection and changeX, and each index
 * change sends moveTo to the map page.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Layout sizes, styles, mode flags and fetched lists come from static members of loadingScript.
/// This component holds only the selection, slide and spinner state.
/// </summary>
public class challengeScript : MonoBehaviour
{
		public Texture menuBG;
		public Texture panelBG;
		public Texture2D arrow;
		public Texture2D arrow_flip;
		public Texture2D arrow_selected;
		public Texture2D arrow_selected_flip;
		public Texture notif_alert; 
		public Texture backIcon;
		public Texture location_online;
		public Texture location_offline;
		public Texture profile_pic_border;
		// Public Speed of the Rotation
		public int speed;
		/// <summary>
		/// Read once in Start. The drawing code reads the count from PlayerPrefs each time instead,
		/// so a later fetch does not refresh this copy.
		/// </summary>
		int totalNeighbours ;
		/// <summary>
		/// Frame number of the last Escape press that was handled. Starting at -1 lets a press on
		/// the very first frame count.
		/// </summary>
		int escapeFrame = -1;
		/// <summary>
		/// Zero-based index of the nearby player on the card. That entry's PlayerPrefs keys use
		/// index + 1, so index 0 reads PlayerName1, PlayerScore1 and so on.
		/// </summary>
		int neighbourSelected ; 
		/// <summary>
		/// Zero-based index of the friend on the card, keyed the same way but with the FriendPlayer
		/// prefix.
		/// </summary>
		int friendSelected ; 
		public Font font;
		/// <summary>
		/// Opacity of the card text and picture. It drops by 2 × frame time per call while a slide
		/// goes out, rises while it comes in, and is set back to 1 when the slide ends.
		/// </summary>
		float newAlpha = 1f;
		/// <summary>
		/// Fraction of the screen width at which the rank label starts. Start chooses it by dpi and
		/// width.
		/// </summary>
		float rankFactor = 0.4f;
		/// <summary>
		/// Asks Update to reload the map and the list for the current mode, and Update clears it
		/// after one pass. It is separate from loadingScript.resettingEntries, which keeps the
		/// loading screen up.
		/// </summary>
		bool resettingEntries ;
		/// <summary>
		/// Half a block height, subtracted from the vertical centre when placing the card. Start
		/// reads it from loadingScript again.
		/// </summary>
		float commonY = loadingScript.blockHeight / 2;
		private Vector3 startPos;
		private Vector3 endPos;
		private Vector3 swipe;
		/// <summary>
		/// Slide state. 0 is idle, 1 and 2 are the outgoing and incoming halves of a move to the
		/// next entry, and 3 and 4 are the same for the previous entry.
		/// </summary>
		int changeDirection;
		/// <summary>
		/// Horizontal pixel offset added to each card label during a slide.
		/// </summary>
		int changeX;
		private Vector2 pivotPoint;
		/// <summary>
		/// Spinner angle in degrees, raised by one per OnGUI call. It also serves as the loading
		/// screen's timer, which ends at 500.
		/// </summary>
		int rotAngle;
		public Texture2D spinner;
		float _ratioW = (float)Screen.width / 1080;
		//make a constant 1080p width
		
		float _ratioH = (float)Screen.height / 1920;
		
		Color oldColor;
		private float oldAlpha;
		/// <summary>
		/// Counts findNearby replies that start with "-1" on Android. It persists across retries
		/// and goes back to 0 at three.
		/// </summary>
		int errorCount;
		
		/// <summary>
		/// Runs before the first Update. The arrow textures go into loadingScript's shared button
		/// styles, the selection starts on the stored best picks, and resettingEntries is set so
		/// the first Update loads the map and the list.
		/// </summary>
		void Start ()
		{
				loadingScript.setCurrencyBarShowStatus (false);
		loadingScript.arrowButtonStyle.normal.background = arrow;
				loadingScript.arrowButtonStyle.active.background=arrow_selected;
				loadingScript.arrowButtonStyle.hover.background = arrow;
				loadingScript.arrowButtonStyle.alignment = TextAnchor.MiddleCenter;
				
				loadingScript.arrowFlipButtonStyle.normal.background = arrow_flip;
				loadingScript.arrowFlipButtonStyle.active.background=arrow_selected_flip;
				loadingScript.arrowFlipButtonStyle.hover.background = arrow_flip;
				loadingScript.arrowFlipButtonStyle.alignment = TextAnchor.MiddleCenter;
				totalNeighbours = PlayerPrefs.GetInt ("totalNeighbours");
				rotAngle = 0;
				resettingEntries = true;
				commonY = loadingScript.blockHeight / 2;
				// The card starts on the picks from the last computed fetch. A fresh fetch
				// overwrites these indices when its reply arrives.
				neighbourSelected = loadingScript.bestNeighbour;
				friendSelected = loadingScript.bestFriend;
				
				Debug.Log ("BestNeighbour:" + neighbourSelected + "<<" + friendSelected);
				
				// Dense or wide screens start the rank label at 45% of the width and others at
				// 70%. For example, a 720-wide screen gets 0.45, while a 480-wide 240 dpi screen
				// gets 0.7.
				if (Screen.dpi > 400 || Screen.width >= 720) {
						rankFactor = 0.45f;
				} else {
						rankFactor = 0.7f;
				}
				loadingScript.setupMap ("challengeScene");
				adjustFontSizes ();
				
		}

		private void adjustFontSizes ()
		{
		}
		
		/// <summary>
		/// Does work only on a frame where resettingEntries is set. It builds the map page URL,
		/// starts the list fetch for the current mode, and switches OnGUI to its loading branch by
		/// raising loadingScript.resettingEntries.
		/// </summary>
		void Update ()
		{
				if (resettingEntries) {
						string url;
						// The height trimmed off the screen for hgt depends on dpi and screen
						// height. A 420 dpi, 1920-tall screen asks for 1920 - 1070 = 850, and a
						// 240 dpi, 1080-tall screen for 1080 - 270 = 810. dst is written with the
						// invariant culture so the decimal mark is a '.' on every device locale.
						if (Screen.dpi >= 401) {
								url = loadingScript.serverURL + "/NearbyMap?uid=" + PlayerPrefs.GetInt ("Id") + "&" + loadingScript.locationQuery () + "&wth=" + (Screen.width - 200) + "&hgt=" + (Screen.height - 1070) + "&dst=" + Screen.dpi.ToString (System.Globalization.CultureInfo.InvariantCulture);
						} else if (Screen.dpi > 300) {
								url = loadingScript.serverURL + "/NearbyMap?uid=" + PlayerPrefs.GetInt ("Id") + "&" + loadingScript.locationQuery () + "&wth=" + Screen.width + "&hgt=" + (Screen.height - 570) + "&dst=" + Screen.dpi.ToString (System.Globalization.CultureInfo.InvariantCulture);
						} else if (Screen.dpi > 200) {
								if (Screen.height > 1200) {
										url = loadingScript.serverURL + "/NearbyMap?uid=" + PlayerPrefs.GetInt ("Id") + "&" + loadingScript.locationQuery () + "&wth=" + Screen.width + "&hgt=" + (Screen.height - 470) + "&dst=" + Screen.dpi.ToString (System.Globalization.CultureInfo.InvariantCulture);
								} else {
										url = loadingScript.serverURL + "/NearbyMap?uid=" + PlayerPrefs.GetInt ("Id") + "&" + loadingScript.locationQuery () + "&wth=" + Screen.width + "&hgt=" + (Screen.height - 270) + "&dst=" + Screen.dpi.ToString (System.Globalization.CultureInfo.InvariantCulture);
										Debug.Log ("Inside here");
								}
						} else {
								url = loadingScript.serverURL + "/NearbyMap?uid=" + PlayerPrefs.GetInt ("Id") + "&" + loadingScript.locationQuery () + "&wth=" + Screen.width + "&hgt=" + (Screen.height - 470) + "&dst=" + Screen.dpi.ToString (System.Globalization.CultureInfo.InvariantCulture);
						}
						// Nearby mode (location true) sends pub=0 and friends mode sends pub=1.
						if (loadingScript.location) {
								url = url + "&pub=0";
						} else {
								url = url + "&pub=1";
						}
						Debug.Log ("URL" + url);
						// The editor has no web view, so only the nearby list is fetched there,
						// whatever the mode.
						if ((Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)) {
								getPlayers ();
								resettingEntries = false;
								loadingScript.resettingEntries = true;
						} else {
								// The page loads hidden, and OnGUI shows it once the spinner
								// finishes. moveTo is sent now and again at that point, each time
								// with the index current at that moment.
								WebViewObject.Instance.SetInvisible ();
								WebViewObject.Instance.LoadURL (url);
								if (loadingScript.location) {	
										getPlayers ();
										WebViewObject.Instance.EvaluateJS ("moveTo(" + neighbourSelected + ");");	
								} else {
										getFriends ();
										WebViewObject.Instance.EvaluateJS ("moveTo(" + friendSelected + ");");	
								}
								// Clearing the local flag prevents a second fetch on the next
								// frame. The shared flag holds the loading screen until OnGUI
								// clears it.
								resettingEntries = false;
								loadingScript.resettingEntries = true;
						}
				} 
						

		}

		//Display the Buttons and other Elements on GUI
		void OnGUI ()
		{
				
				// During a slide newAlpha changes by 2 × frame time per call, so the fade passes
				// through the 0.8–0.9 band and the transition sound plays there. It can play on
				// several calls while alpha stays inside the band.
				if (newAlpha >= 0.8f && newAlpha <= 0.9f) {
						GameObject gsObj = GameObject.FindGameObjectWithTag ("gamesoundfx");
						if (gsObj != null) {
								gsObj.GetComponent<gameSoundFXScript> ().playTransitionSound ();
						}
				}
				// The loading screen stays while the shared reset flag is up or a fetch coroutine
				// still holds loadingWait at 1.
				if (loadingScript.resettingEntries || loadingScript.loadingWait == 1) {
						float _ratioW = (float)Screen.width / 1080; //make a constant 1080p width
		    
						float _ratioH = (float)Screen.height / 1920; //make a constant 1920p height
						// Because 1080 * _ratioW equals Screen.width, and likewise for height, the
						// background covers the whole screen.
						GUI.DrawTexture (new Rect (0, 0, 1080 * _ratioW, 1920 * _ratioH), menuBG);
			
			
						if (loadingScript.location) {
								GUI.Box (new Rect (Screen.width / 2 - loadingScript.blockWidth / 0.65f, (Screen.height >> 1) + loadingScript.blockHeight * 2.25f + loadingScript.blockHeight / 2, loadingScript.blockWidth * 3, loadingScript.blockHeight), "Herding Nearby Players", loadingScript.centeredStyle);
						} else {
								GUI.Box (new Rect (Screen.width / 2 - loadingScript.blockWidth / 0.65f, (Screen.height >> 1) + loadingScript.blockHeight * 2.25f + loadingScript.blockHeight / 2, loadingScript.blockWidth * 3, loadingScript.blockHeight), "Calling your Friends", loadingScript.centeredStyle);
						}
						// The spinner turns while rotAngle is under 500, and beyond 500 for as
						// long as loadingWait is 1. A mode switch sets rotAngle to 300, so that
						// loading screen lasts about 200 calls once the data is in.
						if (rotAngle < 500 || loadingScript.loadingWait == 1) {
			
								// The point to pivot the GUI arround
								pivotPoint = new Vector2 (Screen.width / 2, Screen.height / 2);
						
								// Rotate around the point pivotPoint
								GUIUtility.RotateAroundPivot (rotAngle, pivotPoint);
						
								// Draws the Rotating Image
								GUI.DrawTexture (new Rect (Screen.width / 2 - 32, Screen.height / 2 - 32, 64, 64), spinner);
				
								// Increasing the angle

								rotAngle++;
						} else {
								// rotAngle goes back to 0 for the next load. Clearing the shared
								// flag below moves OnGUI to the card branch on its next call.
								rotAngle = 0;
								if ((Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)) {
										loadingScript.resettingEntries = false;
										
								} else {
										Debug.Log ("Set visible" + neighbourSelected + "<<" + friendSelected);
										// The web view is shown with a fourth margin picked by dpi
										// and height. For example, a 420 dpi screen over 1800 tall
										// gets 870, and a 240 dpi screen up to 1200 tall gets 370.
										if (Screen.dpi > 450) {
												WebViewObject.Instance.SetVisibleWithMargins (0, 0, 0, 1070);
										} else if (Screen.dpi > 400) {
												if (Screen.height > 1800) {
														WebViewObject.Instance.SetVisibleWithMargins (0, 0, 0, 870);
												} else {
														WebViewObject.Instance.SetVisibleWithMargins (0, 0, 0, 810);
												}
										} else if (Screen.dpi > 300) {
												WebViewObject.Instance.SetVisibleWithMargins (0, 0, 0, 570);
										} else if (Screen.dpi > 200) {
												if (Screen.height > 1200) {
														WebViewObject.Instance.SetVisibleWithMargins (0, 0, 0, 570);
												} else {
														WebViewObject.Instance.SetVisibleWithMargins (0, 0, 0, 370);
												}
										} else {
												WebViewObject.Instance.SetVisibleWithMargins (0, 0, 0, 460);
										}
										// moveTo is sent again now that the page is visible, so
										// the map centres on the selected entry.
										if (loadingScript.location) {
												WebViewObject.Instance.EvaluateJS ("moveTo(" + neighbourSelected + ");");	
										} else {
												WebViewObject.Instance.EvaluateJS ("moveTo(" + friendSelected + ");");	
										}
										loadingScript.resettingEntries = false;
								}
				
						}
				} 
		else {
			
						oldColor = GUI.color;
						oldAlpha = GUI.color.a;
						float changeFactor = 0;
						// changeFactor spaces the arrows around the centre: the left arrow sits 3
						// factors left of centre and the right arrow 1 factor right. With
						// blockWidth 200 on a 400 dpi screen the factor is 100, which puts the
						// left arrow at width/2 - 300.
						if (Screen.dpi > 350) {
								changeFactor = loadingScript.blockWidth / 2;
						} else {
								changeFactor = loadingScript.blockWidth / 2.5f;
						}
						// The panel is 80% of the screen width and centred, so on a 1080-wide
						// screen it starts at x = 540 - 432 = 108.
						GUI.DrawTexture (new Rect (Screen.width / 2 - Screen.width * 0.8f / 2, (Screen.height >> 1) - commonY + loadingScript.blockHeight, Screen.width * 0.8f, loadingScript.blockHeight * 4), panelBG);
						
						// First half of a move to the next entry. The card slides left by speed
						// each call until it is half a screen off, then jumps to +half, the index
						// advances and the map is moved. With width 1080 and speed 30, 18 calls
						// reach -540, changeX becomes 540, and state 2 brings it back to 0 in 18
						// more.
						if (changeDirection == 1) {
								changeX -= speed;		
								if (Mathf.Abs (changeX) >= Screen.width / 2) {
										changeX = Screen.width / 2;
										changeDirection = 2;
										if (loadingScript.location) {
												neighbourSelected ++;
										} else {
												friendSelected ++;
										}
										if (loadingScript.location) {
												WebViewObject.Instance.EvaluateJS ("moveTo(" + neighbourSelected + ");");	
										} else {
												WebViewObject.Instance.EvaluateJS ("moveTo(" + friendSelected + ");");	
										}

								}
						} else if (changeDirection == 2) {
								// Second half: the card slides in from the right until changeX is
								// no longer positive, then it snaps to 0, the state goes idle and
								// full opacity returns.
								if (changeX > 0) {
										changeX -= speed;
								} else {
										changeX = 0;
										changeDirection = 0;
										newAlpha = 1f;
								}		
						} else if (changeDirection == 3) {
								// This mirrors the next-entry slide. The card moves right until
								// half a screen, jumps to minus half, the index drops by one and
								// the map follows.
								changeX += speed;		
								if (changeX >= Screen.width / 2) {
										changeX = -(Screen.width / 2);
										changeDirection = 4;
										if (loadingScript.location) {
												neighbourSelected--;
										} else {
												friendSelected --;
										}
										if (loadingScript.location) {
												WebViewObject.Instance.EvaluateJS ("moveTo(" + neighbourSelected + ");");	
										} else {
												WebViewObject.Instance.EvaluateJS ("moveTo(" + friendSelected + ");");	
										}

								}
						} else if (changeDirection == 4) {
								// The card slides in from the left and stops at exactly 0 with
								// full opacity.
								changeX += speed;
								if (changeX >= 0) {
										changeX = 0;
										changeDirection = 0;
										newAlpha = 1f;
								}		
						}
						
						// Card text is drawn only when the stored count is positive. The count
						// comes from PlayerPrefs, so it reflects the last stored fetch or cache.
						if (loadingScript.location) {
								if (PlayerPrefs.GetInt ("totalNeighbours") > 0) {
										GUI.color = new Color (1, 1, 1, newAlpha);
										// Rank is shown 1-based, so index 2 displays "Rank :3".
										GUI.Label (new Rect (Screen.width * rankFactor + changeX, (Screen.height >> 1) - commonY + loadingScript.blockHeight * 1.05f + loadingScript.blockHeight / 2, loadingScript.styleWithoutText.fontSize * 13, loadingScript.blockHeight / 2), "Rank :" + (neighbourSelected + 1), loadingScript.styleWithoutText);
										
										// Names longer than 13 characters are cut to their first
										// 12 plus "...". Shorter names get a box of fontSize per
										// character, centred by subtracting half its width.
										if (PlayerPrefs.GetString ("PlayerName" + (neighbourSelected + 1)).Length > 13) {
												GUI.Label (new Rect (Screen.width / 2 - loadingScript.styleWithoutText.fontSize * 13 / 2 + changeX, (Screen.height >> 1) - commonY + loadingScript.blockHeight * 2.05f + loadingScript.blockHeight / 2, loadingScript.styleWithoutText.fontSize * 13, loadingScript.blockHeight / 2), PlayerPrefs.GetString ("PlayerName" + (neighbourSelected + 1)).Substring (0, 12) + "...", loadingScript.styleWithoutText);
										} else {
												GUI.Label (new Rect (Screen.width / 2 - loadingScript.styleWithoutText.fontSize * PlayerPrefs.GetString ("PlayerName" + (neighbourSelected + 1)).Length / 2 + changeX, (Screen.height >> 1) - commonY + loadingScript.blockHeight * 2.05f + loadingScript.blockHeight / 2, loadingScript.styleWithoutText.fontSize * PlayerPrefs.GetString ("PlayerName" + (neighbourSelected + 1)).Length, loadingScript.blockHeight / 2), PlayerPrefs.GetString ("PlayerName" + (neighbourSelected + 1)), loadingScript.styleWithoutText);
										}
										// The box width is (digits + 8) × fontSize, where the 8
										// covers "Score : ". A score of 1234 at fontSize 20 gives
										// 240 pixels, starting 120 left of centre plus changeX.
										GUI.Label (new Rect (Screen.width / 2 - (PlayerPrefs.GetInt ("PlayerScore" + (neighbourSelected + 1)).ToString ().Length + 8) * loadingScript.styleWithoutText.fontSize / 2 + changeX, (Screen.height >> 1) - commonY + loadingScript.blockHeight * 2.75f + loadingScript.blockHeight / 2, (PlayerPrefs.GetInt ("PlayerScore" + (neighbourSelected + 1)).ToString ().Length + 8) * loadingScript.styleWithoutText.fontSize, loadingScript.blockHeight / 2), "Score : " + PlayerPrefs.GetInt ("PlayerScore" + (neighbourSelected + 1)), loadingScript.styleWithoutText);
										// Same sizing, using 7 for the characters of "Loot : ".
										GUI.Label (new Rect (Screen.width / 2 - (PlayerPrefs.GetInt ("PlayerXP" + (neighbourSelected + 1)).ToString ().Length + 7) * loadingScript.styleWithoutText.fontSize / 2 + changeX, (Screen.height >> 1) - commonY + loadingScript.blockHeight * 3.25f + loadingScript.blockHeight / 2, (PlayerPrefs.GetInt ("PlayerXP" + (neighbourSelected + 1)).ToString ().Length + 7) * loadingScript.styleWithoutText.fontSize, loadingScript.blockHeight / 2), "Loot : " + PlayerPrefs.GetInt ("PlayerXP" + (neighbourSelected + 1)), loadingScript.styleWithoutText);
										GUI.color = new Color (1, 1, 1, 1);
									 
										// Race copies the shown entry's id, loot and score into
										// Op_id, Loot and Op_Score, sets the loading text and
										// currency bar, and passes the upgrades scene name to
										// setBG.
										if (GUI.Button (new Rect (Screen.width / 2f - loadingScript.blockWidth / 1.3f, Screen.height * 0.85f, loadingScript.blockWidth * 1.6f, loadingScript.blockHeight * 1.2f), "Race!", loadingScript.style)) {
				  
												GameObject gsObj = GameObject.FindGameObjectWithTag ("gamesoundfx");
												if (gsObj != null) {
														gsObj.GetComponent<gameSoundFXScript> ().playClickSound ();
												}
												loadingScript.setFlurryEvent ("ChallengeSceneRaceButtonClick");
					
												// While the purchase screen status is true, a press
												// only plays the click and logs the event. Nothing
												// is stored and the scene does not change.
												if (loadingScript.getPurchaseScreenStatus ()) {
														return;
												}
                
												loadingScript.removeMap ();
												PlayerPrefs.SetInt ("Op_id", PlayerPrefs.GetInt ("PlayerId" + (neighbourSelected + 1)));
												PlayerPrefs.SetInt ("Loot", PlayerPrefs.GetInt ("PlayerXP" + (neighbourSelected + 1)));
												PlayerPrefs.SetInt ("Op_Score", PlayerPrefs.GetInt ("PlayerScore" + (neighbourSelected + 1)));
												Debug.Log ("Id: " + PlayerPrefs.GetInt ("PlayerId" + (neighbourSelected + 1)) + "<<" + PlayerPrefs.GetInt ("Op_id"));
												loadingScript.loadingText = "Generating Vehicles...";
												loadingScript.setCurrencyBarShowStatus (true);
												loadingScript.setBG (true, "upgradesScene", 200, false);
								  
										}
								} else {
										// With no nearby entries only this message appears, and
										// index 0 fails both arrow tests, so no arrows are drawn.
										GUI.Box (new Rect (Screen.width / 2 - loadingScript.blockWidth / 2, (Screen.height >> 1) - commonY + loadingScript.blockHeight * 2 + loadingScript.blockHeight / 2, loadingScript.blockWidth * 2, loadingScript.blockHeight / 2), "No Players Found. Try Again Later.", loadingScript.styleWithoutText);
								}
						} else {
								// Friends mode draws the same card from the FriendPlayer keys and
								// friendSelected.
								if (PlayerPrefs.GetInt ("totalFriends") > 0) {
										GUI.color = new Color (1, 1, 1, newAlpha);
										GUI.Label (new Rect (Screen.width * rankFactor + changeX, (Screen.height >> 1) - commonY + loadingScript.blockHeight * 1.05f + loadingScript.blockHeight / 2, loadingScript.styleWithoutText.fontSize * 13, loadingScript.blockHeight / 2), "Rank :" + (friendSelected + 1), loadingScript.styleWithoutText);
										if (PlayerPrefs.GetString ("FriendPlayerName" + (friendSelected + 1)).Length > 13) {
												GUI.Label (new Rect (Screen.width / 2 - loadingScript.styleWithoutText.fontSize * 13 / 2 + changeX, (Screen.height >> 1) - commonY + loadingScript.blockHeight * 2.05f + loadingScript.blockHeight / 2, loadingScript.styleWithoutText.fontSize * 13, loadingScript.blockHeight / 2), PlayerPrefs.GetString ("FriendPlayerName" + (friendSelected + 1)).Substring (0, 12) + "...", loadingScript.styleWithoutText);
										} else {
												GUI.Label (new Rect (Screen.width / 2 - loadingScript.styleWithoutText.fontSize * PlayerPrefs.GetString ("FriendPlayerName" + (friendSelected + 1)).Length / 2 + changeX, (Screen.height >> 1) - commonY + loadingScript.blockHeight * 2.05f + loadingScript.blockHeight / 2, loadingScript.styleWithoutText.fontSize * PlayerPrefs.GetString ("FriendPlayerName" + (friendSelected + 1)).Length, loadingScript.blockHeight / 2), PlayerPrefs.GetString ("FriendPlayerName" + (friendSelected + 1)), loadingScript.styleWithoutText);
										}
										GUI.Label (new Rect (Screen.width / 2 - (PlayerPrefs.GetInt ("FriendPlayerScore" + (friendSelected + 1)).ToString ().Length + 8) * loadingScript.styleWithoutText.fontSize / 2 + changeX, (Screen.height >> 1) - commonY + loadingScript.blockHeight * 2.75f + loadingScript.blockHeight / 2, (PlayerPrefs.GetInt ("FriendPlayerScore" + (friendSelected + 1)).ToString ().Length + 8) * loadingScript.styleWithoutText.fontSize, loadingScript.blockHeight / 2), "Score : " + PlayerPrefs.GetInt ("FriendPlayerScore" + (friendSelected + 1)), loadingScript.styleWithoutText);
										GUI.Label (new Rect (Screen.width / 2 - (PlayerPrefs.GetInt ("FriendPlayerXP" + (friendSelected + 1)).ToString ().Length + 7) * loadingScript.styleWithoutText.fontSize / 2 + changeX, (Screen.height >> 1) - commonY + loadingScript.blockHeight * 3.25f + loadingScript.blockHeight / 2, (PlayerPrefs.GetInt ("FriendPlayerXP" + (friendSelected + 1)).ToString ().Length + 7) * loadingScript.styleWithoutText.fontSize, loadingScript.blockHeight / 2), "Loot : " + PlayerPrefs.GetInt ("FriendPlayerXP" + (friendSelected + 1)), loadingScript.styleWithoutText);
										GUI.color = new Color (1, 1, 1, 1);
									 
										// Same hand-off as the nearby Race button, but reading the
										// FriendPlayer keys.
										if (GUI.Button (new Rect (Screen.width / 2f - loadingScript.blockWidth / 1.3f, Screen.height * 0.85f, loadingScript.blockWidth * 1.6f, loadingScript.blockHeight * 1.2f), "Race!", loadingScript.style)) {
												GameObject gsObj = GameObject.FindGameObjectWithTag ("gamesoundfx");
												if (gsObj != null) {
														gsObj.GetComponent<gameSoundFXScript> ().playClickSound ();
												}
												loadingScript.setFlurryEvent ("ChallengeSceneRaceButtonClick");
												if (loadingScript.getPurchaseScreenStatus ()) {
														return;
												}
												loadingScript.removeMap ();
												PlayerPrefs.SetInt ("Op_id", PlayerPrefs.GetInt ("FriendPlayerId" + (friendSelected + 1)));
												PlayerPrefs.SetInt ("Loot", PlayerPrefs.GetInt ("FriendPlayerXP" + (friendSelected + 1)));
												PlayerPrefs.SetInt ("Op_Score", PlayerPrefs.GetInt ("FriendPlayerScore" + (friendSelected + 1)));
												Debug.Log ("Id: " + PlayerPrefs.GetInt ("FriendPlayerId" + (friendSelected + 1)) + "<<" + PlayerPrefs.GetInt ("Op_id"));
												loadingScript.loadingText = "Generating Vehicles...";
												loadingScript.setCurrencyBarShowStatus (true);
												loadingScript.setBG (true, "upgradesScene", 200, false);
										}
								} else {
					
										// The label width of 16 × fontSize matches the 16
										// characters of the message.
										GUI.Label (new Rect (Screen.width / 2 - loadingScript.styleWithoutText.fontSize * 16 / 2, (Screen.height >> 1) - commonY + loadingScript.blockHeight * 2 + loadingScript.blockHeight / 2, loadingScript.styleWithoutText.fontSize * 16, loadingScript.blockHeight / 2), "No Friends Found", loadingScript.styleWithoutText);
										// Invite leaves the map, passes the home scene to setBG,
										// then opens a Facebook app request dialog with the app id
										// and message held in data.
										if (GUI.Button (new Rect (Screen.width / 2f - loadingScript.blockWidth / 1.3f, Screen.height * 0.85f, loadingScript.blockWidth * 1.6f, loadingScript.blockHeight * 1.2f), "Invite", loadingScript.style)) {
												GameObject gsObj = GameObject.FindGameObjectWithTag ("gamesoundfx");
												if (gsObj != null) {
														gsObj.GetComponent<gameSoundFXScript> ().playClickSound ();
												}
												loadingScript.removeMap ();
												loadingScript.setBG (false, "homeScene", 200, true);
												
												var data = new Dictionary<string, string> () {
							{ "app_id", "YOUR_FACEBOOK_APP_ID" },
							{ "message", "A race is no race without a challenger, Race me! on Nitro Rush!!" }
						};										
						FacebookCombo.showDialog("apprequests", data);
										}
								}
						}
						// Mode toggle: the icon shows the current mode, and pressing it switches
						// to the other mode and sets resettingEntries so the next Update reloads.
						if (loadingScript.location) {
                
								if (GUI.Button (new Rect (loadingScript.blockWidth / 2.35f, (Screen.height >> 1) - commonY + loadingScript.blockHeight * 0.85f + loadingScript.blockHeight / 2, loadingScript.blockWidth /1.25f, loadingScript.blockWidth /2.5f), location_online, loadingScript.styleWithoutText)) {
										GameObject gsObj = GameObject.FindGameObjectWithTag ("gamesoundfx");
										if (gsObj != null) {
												gsObj.GetComponent<gameSoundFXScript> ().playClickSound ();
										}
										Debug.Log ("Facebook Status:" + loadingScript.isLoggedInFB);
										// When already logged in, the mode switches straight to
										// friends. rotAngle 300 shortens the coming spinner, and
										// the map is hidden until it reloads.
										if (loadingScript.isLoggedInFB) {
												loadingScript.facebook_alert = 0;
												loadingScript.location = false;
												loadingScript.fb = true;
												neighbourSelected = 0;
												friendSelected = 0;
												rotAngle = 300;
												WebViewObject.Instance.SetInvisible ();
												resettingEntries = true;
										} else {
												// When not logged in, a phone starts the login and
												// switches mode in this same call, without waiting
												// here for a login result and without touching
												// rotAngle or the map. Other platforms ignore the
												// press beyond the click sound.
												if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
														string[] readPermissions = new string[] {
				"user_friends",
				"email"
			};

														FacebookCombo.loginWithReadPermissions (readPermissions);

														neighbourSelected = 0;
														friendSelected = 0;
														loadingScript.location = false;
														loadingScript.fb = true;
														resettingEntries = true;
												}
		     							 
										}
										
								}
						} else {
								if (GUI.Button (new Rect (loadingScript.blockWidth / 2.35f, (Screen.height >> 1) - commonY + loadingScript.blockHeight * 0.85f + loadingScript.blockHeight / 2, loadingScript.blockWidth /1.25f, loadingScript.blockWidth /2.5f), location_offline, loadingScript.styleWithoutText)) {
										GameObject gsObj = GameObject.FindGameObjectWithTag ("gamesoundfx");
										if (gsObj != null) {
												gsObj.GetComponent<gameSoundFXScript> ().playClickSound ();
										}
										// Switching back to nearby resets both selections to 0,
										// hides the map and requests a reload. A fresh fetch then
										// moves the selection to bestNeighbour, while a cached
										// list keeps 0.
										loadingScript.location = true;
										loadingScript.fb = false;
										neighbourSelected = 0;
										friendSelected = 0;
										rotAngle = 300;
										WebViewObject.Instance.SetInvisible ();
										resettingEntries = true;
		    				 
								}
						}
						// The badge is drawn beside the toggle while facebook_alert is 1. Only the
						// logged-in branch of the toggle sets it back to 0.
						if (loadingScript.facebook_alert == 1) {
								GUI.DrawTexture (new Rect (loadingScript.blockWidth / 0.95f, (Screen.height >> 1) - commonY + loadingScript.blockHeight * 0.85f + loadingScript.blockHeight / 2, loadingScript.blockWidth / 7, loadingScript.blockWidth / 7), notif_alert);
						}

						if (loadingScript.location) {
								// The left arrow appears only above the first entry and the right
								// arrow only below the last. With 5 neighbours, index 4 shows only
								// the left arrow.
								if (neighbourSelected > 0) {
										if (GUI.Button (new Rect (Screen.width / 2 - changeFactor * 3, (Screen.height >> 1) + loadingScript.blockHeight / 0.35f, loadingScript.blockWidth, loadingScript.blockHeight), string.Empty, loadingScript.arrowButtonStyle)) {
						
												GameObject gsObj = GameObject.FindGameObjectWithTag ("gamesoundfx");
												if (gsObj != null) {
														gsObj.GetComponent<gameSoundFXScript> ().playClickSound ();
												}
												// 3 starts a slide to the previous entry. The index
												// itself changes only at the halfway point.
												changeDirection = 3;
										}
								}
				
								if (neighbourSelected < PlayerPrefs.GetInt ("totalNeighbours") - 1) {
										if (GUI.Button (new Rect (Screen.width / 2 + changeFactor * 1, (Screen.height >> 1) + loadingScript.blockHeight / 0.35f, loadingScript.blockWidth, loadingScript.blockHeight), string.Empty, loadingScript.arrowFlipButtonStyle)) {
						
												GameObject gsObj = GameObject.FindGameObjectWithTag ("gamesoundfx");
												if (gsObj != null) {
														gsObj.GetComponent<gameSoundFXScript> ().playClickSound ();
												}
												// 1 starts a slide to the next entry, with the index
												// changing halfway through.
												changeDirection = 1;
										}
								}
						} else {
								// The same arrow rules apply here, with the upper bound taken from
								// totalFriends.
								if (friendSelected > 0) {
										if (GUI.Button (new Rect (Screen.width / 2 - changeFactor * 3, (Screen.height >> 1) + loadingScript.blockHeight / 0.35f, loadingScript.blockWidth, loadingScript.blockHeight), string.Empty, loadingScript.arrowButtonStyle)) {
						
												GameObject gsObj = GameObject.FindGameObjectWithTag ("gamesoundfx");
												if (gsObj != null) {
														gsObj.GetComponent<gameSoundFXScript> ().playClickSound ();
												}
												changeDirection = 3;
										}
								}
				
								if (friendSelected < PlayerPrefs.GetInt ("totalFriends") - 1) {
										if (GUI.Button (new Rect (Screen.width / 2 + changeFactor * 1, (Screen.height >> 1) + loadingScript.blockHeight / 0.35f, loadingScript.blockWidth, loadingScript.blockHeight), string.Empty, loadingScript.arrowFlipButtonStyle)) {
						
												GameObject gsObj = GameObject.FindGameObjectWithTag ("gamesoundfx");
												if (gsObj != null) {
														gsObj.GetComponent<gameSoundFXScript> ().playClickSound ();
												}
												changeDirection = 1;
										}
								}
						}

						if (loadingScript.location) {
								if (PlayerPrefs.GetInt ("totalNeighbours") > 0) {
										GUI.color = new Color (1, 1, 1, 1);
					
										// The border is 10 pixels larger than the picture, and the
										// picture is drawn 5 pixels in on each side so the border
										// frames it evenly.
										GUI.DrawTexture (new Rect ((Screen.width >> 1) - loadingScript.blockHeight / 2, (Screen.height >> 1) - commonY + loadingScript.blockHeight*0.92f + loadingScript.blockHeight / 2, loadingScript.blockHeight + 10, loadingScript.blockHeight + 10), profile_pic_border);
					
										// Only the picture follows the fade, because the border
										// above was already drawn at full opacity.
										if (changeDirection != 0) {
							
												if (changeDirection == 1 || changeDirection == 3) {
														newAlpha -= Time.deltaTime * 2f;
								
												} else if (changeDirection == 2 || changeDirection == 4) {
														newAlpha += Time.deltaTime * 2f;
								
												}
												GUI.color = new Color (1, 1, 1, newAlpha);
							
										}
										// The picture array is indexed by the 0-based selection.
										// Each slot holds the placeholder texture set at fetch
										// time unless something replaces it.
										if (loadingScript.neighbourProfiles != null) {
												GUI.DrawTexture (new Rect ((Screen.width >> 1) - loadingScript.blockHeight / 2 + 5, (Screen.height >> 1) - commonY + loadingScript.blockHeight*0.92f + loadingScript.blockHeight / 2 + 5, loadingScript.blockHeight, loadingScript.blockHeight), loadingScript.neighbourProfiles [neighbourSelected]);
										}
										GUI.color = new Color (1, 1, 1, 1);
					
							
								} 
						} else {
								if (PlayerPrefs.GetInt ("totalFriends") > 0) {
										GUI.color = new Color (1, 1, 1, 1);
					
										GUI.DrawTexture (new Rect ((Screen.width >> 1) - loadingScript.blockHeight / 2, (Screen.height >> 1) - commonY + loadingScript.blockHeight*0.92f + loadingScript.blockHeight / 2, loadingScript.blockHeight + 10, loadingScript.blockHeight + 10), profile_pic_border);
					
										if (changeDirection != 0) {
							
												// The fade steps match the nearby branch: down while
												// going out, up while coming in.
												if (changeDirection == 2 || changeDirection == 4) {
								
														newAlpha += Time.deltaTime * 2f;
												} else if (changeDirection == 1 || changeDirection == 3) {
								
														newAlpha -= Time.deltaTime * 2f;
												}
												GUI.color = new Color (1, 1, 1, newAlpha);
							
							
										}
										if (loadingScript.friendsProfile != null) {
												GUI.DrawTexture (new Rect ((Screen.width >> 1) - loadingScript.blockHeight / 2 + 5, (Screen.height >> 1) - commonY + loadingScript.blockHeight*0.92f + loadingScript.blockHeight / 2 + 5, loadingScript.blockHeight, loadingScript.blockHeight), loadingScript.friendsProfile [friendSelected]);
										}
										if (changeDirection != 0) {
												GUI.color = new Color (1, 1, 1, 1);
										}
					
							
								} 
						}
						
						// Escape is the Android back key. It does the same as the on-screen back
						// button, once a frame however often OnGUI runs.
						if (Input.GetKeyDown (KeyCode.Escape) && escapeFrame != Time.frameCount) {
								escapeFrame = Time.frameCount;
								GameObject gsObj = GameObject.FindGameObjectWithTag ("gamesoundfx");
								if (gsObj != null) {
										gsObj.GetComponent<gameSoundFXScript> ().playClickSound ();
								}
								WebViewObject.Instance.SetInvisible ();
								loadingScript.setBG (false, "homeScene", 200, true);
								Debug.Log ("Back button Clicked");
						}
						// The back icon is a square of width/10. On a 1080 × 1920 screen it is 108
						// pixels at x 864 and y 1728, because the integer division by 4 runs
						// before the 3.6 factor.
						if (GUI.Button (new Rect (Screen.width - Screen.width / 5 / 2 * 2, Screen.height / 4 * 3.6f, Screen.width / 5 / 2, Screen.width / 5 / 2), backIcon, loadingScript.styleWithoutText)) {
							 
								GameObject gsObj = GameObject.FindGameObjectWithTag ("gamesoundfx");
								if (gsObj != null) {
										gsObj.GetComponent<gameSoundFXScript> ().playClickSound ();
								}
								WebViewObject.Instance.SetInvisible ();
								loadingScript.setBG (false, "homeScene", 200, true);
								
								Debug.Log ("Back button Clicked");
						}
						
				}
		}
		
		/// <summary>
		/// Starts a nearby fetch unless the cache test or offline mode returns first. For a real
		/// request it zeroes the stored count and best pick, raises loadingWait so the spinner
		/// waits, and hands the WWW to the coroutine overload.
		/// </summary>
		private void getPlayers ()
		{
		
				System.DateTime dateTime = System.DateTime.Now;
				// lastNeighbourTime holds DateTime.ToBinary as text, written after a successful
				// fetch. A missing value, shorter than 2 characters, skips the cache test.
				if (PlayerPrefs.GetString ("lastNeighbourTime").Length > 1) {	
						
						long temp = Convert.ToInt64 (PlayerPrefs.GetString ("lastNeighbourTime"));
						System.DateTime newAdTime = System.DateTime.FromBinary (temp);
						TimeSpan diff = dateTime.Subtract (newAdTime);
						Debug.Log ("Diff" + diff.TotalHours);
						// With more than ten neighbours stored and a last fetch under ten minutes
						// old, the stored list is kept. Only placeholder pictures are rebuilt, and
						// no request is sent.
						if (PlayerPrefs.GetInt ("totalNeighbours") > 10) {
								if (diff.TotalMinutes < 10) {
										loadingScript.neighbourProfiles = new Texture[PlayerPrefs.GetInt ("totalNeighbours")];
												
										for (int idx=0; idx<PlayerPrefs.GetInt("totalNeighbours");idx++) {
												loadingScript.neighbourProfiles [idx] = Resources.Load ("fbempty", typeof(Texture2D)) as Texture2D;
																 
										} 
										// This path leaves loadingWait alone, so the spinner ends
										// on its rotAngle count alone.
										return;
								}
						}
				} 
				// Offline mode returns before any stored value is cleared, so the previous list
				// stays.
				if (loadingScript.isOffline) {
						return;
				}
				loadingScript.bestNeighbour = 0;
				// Zeroing the count first means a reply that stores nothing leaves an empty list
				// rather than the old one.
				PlayerPrefs.SetInt ("totalNeighbours", 0);
				string url = loadingScript.serverURL + "/findNearby?";
				url = url + "uid=" + PlayerPrefs.GetInt ("Id");
				url = url + "&" + loadingScript.locationQuery ();
				Debug.Log ("@url--> " + url);
		
				// loadingWait at 1 holds the spinner past rotAngle 500 until the coroutine sets it
				// back to 0.
				loadingScript.loadingWait = 1;
		
				WWW tmpRequest = new WWW (url);
		
				StartCoroutine (getPlayers (tmpRequest));
		}

		/// <summary>
		/// Waits for the request to finish, then handles three outcomes: a reply starting with
		/// "-1", a JSON list, or a transport error.
		/// </summary>
		IEnumerator getPlayers (WWW _www)
		{
				yield return _www;
		
				if (_www.error == null) {
						Debug.Log ("-----@server call---------getPlayers--------> SUCCESS!--->data---> " + _www.text);
						// Trimming stops surrounding whitespace from defeating the "-1" test.
						string strReturn = _www.text.Trim ();
						
						// On Android, the third "-1" reply in a row shows the maintenance dialog
						// and resets the count. Earlier ones retry at once. Other platforms stop
						// the spinner on the empty list.
						if (strReturn.StartsWith ("-1")) {
								 errorCount++;
								if (Application.platform == RuntimePlatform.Android) {
										if (errorCount == 3) {
												errorCount=0;
												// The maintenance dialog is shown through a Java
												// singleton via Unity's Android bridge. loadingWait
												// and both error counts are cleared so the spinner
												// stops.
												using (AndroidJavaClass _MyActivityClass = new AndroidJavaClass ("com.lanmeno.nitrorush.LocationClass")) {
														Debug.Log ("Inside getPlayers Maintenance");
														using (AndroidJavaObject _plugin = _MyActivityClass.CallStatic<AndroidJavaObject> ("instance")) {
																loadingScript.loadingWait = 0;
																loadingScript.networkErrorCount = 0;
																PlayerPrefs.SetInt ("totalNeighbours", 0);
																_plugin.Call ("showMaintenanceDialog");
																Debug.Log ("Post checking connectivity");
						
														}
												}
										} else {
												// A retry calls the full getPlayers, so the cache
												// test and offline check run again first.
												getPlayers();
										}
								} else {
										// Other platforms simply stop waiting. totalNeighbours is
										// already 0 from the request step, so the card shows the
										// empty message.
										loadingScript.loadingWait = 0;
								}
						} else {
								loadingScript.loadingWait = 0;
								loadingScript.networkErrorCount = 0;
								// SimpleJSON parses the reply. N.Count is the number of entries,
								// and N[idx]["field"].Value reads each field as text.
								var N = SimpleJSON.JSON.Parse (strReturn);
			
								Debug.Log ("Total Entries:" + N.Count);
								PlayerPrefs.SetInt ("totalNeighbours", N.Count);
								// With this timestamp, a getPlayers call within ten minutes reuses
								// the list if it has more than ten entries.
								PlayerPrefs.SetString ("lastNeighbourTime", System.DateTime.Now.ToBinary ().ToString ());
								// One placeholder is created per entry so that picture lookups by
								// index stay in range.
								loadingScript.neighbourProfiles = new Texture[N.Count];
								for (int idx=0; idx<N.Count; idx++) {
										loadingScript.neighbourProfiles [idx] = Resources.Load ("fbempty", typeof(Texture2D)) as Texture2D;
										
								}
								loadingScript.bestNeighbour = -1;
								for (int idx=0; idx<N.Count; idx++) {
				
										PlayerPrefs.SetInt ("PlayerId" + (idx + 1), int.Parse (N [idx] ["id"].Value));
										// The round trip through ASCII turns each non-ASCII
										// character into '?'. A field that fails to parse throws
										// and ends the coroutine partway, after the count has
										// already been stored.
										PlayerPrefs.SetString ("PlayerName" + (idx + 1), System.Text.Encoding.ASCII.GetString (System.Text.Encoding.ASCII.GetBytes (N [idx] ["social_name"].Value)));
										PlayerPrefs.SetFloat ("PlayerLatt" + (idx + 1), float.Parse (N [idx] ["latt"].Value, System.Globalization.CultureInfo.InvariantCulture));
										PlayerPrefs.SetFloat ("PlayerLonn" + (idx + 1), float.Parse (N [idx] ["lonn"].Value, System.Globalization.CultureInfo.InvariantCulture));
										PlayerPrefs.SetFloat ("PlayerDist" + (idx + 1), float.Parse (N [idx] ["distance"].Value, System.Globalization.CultureInfo.InvariantCulture));
										PlayerPrefs.SetInt ("PlayerScore" + (idx + 1), int.Parse (N [idx] ["score"].Value));
										PlayerPrefs.SetInt ("PlayerLevel" + (idx + 1), int.Parse (N [idx] ["level"].Value));
										PlayerPrefs.SetInt ("PlayerXP" + (idx + 1), int.Parse (N [idx] ["xp"].Value));
										PlayerPrefs.SetString ("PlayerFBUID" + (idx + 1), N [idx] ["fbuid"].Value);
										PlayerPrefs.SetString ("PlayerGameCenter" + (idx + 1), N [idx] ["gamecenter"].Value);
										// The first entry in reply order scoring below
										// profile_top_score becomes the pick. With a top score of
										// 500 and scores 900, 700, 450, 300, index 2 is picked and
										// shown as Rank 3.
										if (loadingScript.profile_top_score > PlayerPrefs.GetInt ("PlayerScore" + (idx + 1)) && loadingScript.bestNeighbour == -1) {
												Debug.Log ("Top Neighbour Score :" + loadingScript.profile_top_score + "<<" + PlayerPrefs.GetInt ("PlayerScore" + (idx + 1)) + "<<" + (idx + 1));
												loadingScript.bestNeighbour = idx;
										}
								}
								// If nobody scores below the player, the last entry is chosen (0 for
								// an empty list). The card opens on the pick.
								if (loadingScript.bestNeighbour == -1) {
										loadingScript.bestNeighbour = Mathf.Max (0, N.Count - 1);
								}
								neighbourSelected = loadingScript.bestNeighbour;
						}
						
						// The picture request goes to the entry at neighbourPic + 1, with
						// gotNeighbourPic as the callback. It also runs after "-1" replies, using
						// whatever PlayerFBUID is stored.
						Facebook.instance.fetchProfileImageForUserId (PlayerPrefs.GetString ("PlayerFBUID" + (loadingScript.neighbourPic + 1)), loadingScript.gotNeighbourPic);
						
				} else {
						// Transport errors retry up to three times: at counts 0, 1 and 2 the count
						// rises and getPlayers runs again. A failure at 3 switches to offline mode
						// and passes upgradesScene to setBG. Any successful reply resets the count
						// to 0.
						if (loadingScript.networkErrorCount >= 3) {
								loadingScript.setOfflineMode ();
								loadingScript.setFlurryEvent ("GetFriendsFailureNoInternet" + loadingScript.networkErrorCount);
								loadingScript.setBG (false, "upgradesScene", 200, true);
						} else if (loadingScript.networkErrorCount < 3) {
								loadingScript.setFlurryEvent ("GetFriendsFailure" + loadingScript.networkErrorCount);
								
								loadingScript.networkErrorCount++;
								getPlayers ();
						}
						Debug.Log ("-----@server call---------getPlayers--------> ERROR!--->data---> " + _www.error);
				}
		}
		
		
		
		/// <summary>
		/// Starts a friends fetch. There is no cache here, and offline mode returns at once.
		/// Otherwise the best pick is cleared, loadingWait is raised and the coroutine overload
		/// takes the request.
		/// </summary>
		private void getFriends ()
		{
				if (loadingScript.isOffline) {
						return;
				}
				loadingScript.bestFriend = 0;
				string url = loadingScript.serverURL + "/findFriends?";
				url = url + "uid=" + PlayerPrefs.GetInt ("Id");
				url = url + "&" + loadingScript.locationQuery ();
				
				Debug.Log ("@url--> " + url);
				loadingScript.loadingWait = 1;
				loadingScript.loadingText = "Loading your friends...";
				
				WWW tmpRequest = new WWW (url);
		
				StartCoroutine (getFriends (tmpRequest));
		}

		/// <summary>
		/// Handles the friends reply. Unlike the nearby reply, "-1" means an empty list with no
		/// retry, and no timestamp is stored.
		/// </summary>
		IEnumerator getFriends (WWW _www)
		{
				yield return _www;
		
				if (_www.error == null) {
						Debug.Log ("-----@server call---------getFriends--------> SUCCESS!--->data---> " + _www.text);
						string strReturn = _www.text;
						
						if (strReturn.StartsWith ("-1")) {
								loadingScript.loadingWait = 0;
								loadingScript.networkErrorCount = 0;
								PlayerPrefs.SetInt ("totalFriends", 0);
						} else {
								loadingScript.loadingWait = 0;
								loadingScript.networkErrorCount = 0;
								var N = SimpleJSON.JSON.Parse (strReturn);
			
								Debug.Log ("Total Entries:" + N.Count);
								PlayerPrefs.SetInt ("totalFriends", N.Count);
								loadingScript.friendsProfile = new Texture[N.Count];
								for (int idx=0; idx<N.Count; idx++) {
										loadingScript.friendsProfile [idx] = Resources.Load ("fbempty", typeof(Texture2D)) as Texture2D;
										
								} 
								loadingScript.bestFriend = -1;
								for (int idx=0; idx<N.Count; idx++) {
										PlayerPrefs.SetInt ("FriendPlayerId" + (idx + 1), int.Parse (N [idx] ["id"].Value));
										PlayerPrefs.SetString ("FriendPlayerName" + (idx + 1), System.Text.Encoding.ASCII.GetString (System.Text.Encoding.ASCII.GetBytes (N [idx] ["social_name"].Value)));
										PlayerPrefs.SetFloat ("FriendPlayerLatt" + (idx + 1), float.Parse (N [idx] ["latt"].Value, System.Globalization.CultureInfo.InvariantCulture));
										PlayerPrefs.SetFloat ("FriendPlayerLonn" + (idx + 1), float.Parse (N [idx] ["lonn"].Value, System.Globalization.CultureInfo.InvariantCulture));
										PlayerPrefs.SetFloat ("FriendPlayerDist" + (idx + 1), float.Parse (N [idx] ["distance"].Value, System.Globalization.CultureInfo.InvariantCulture));
										PlayerPrefs.SetInt ("FriendPlayerScore" + (idx + 1), int.Parse (N [idx] ["score"].Value));
										PlayerPrefs.SetInt ("FriendPlayerLevel" + (idx + 1), int.Parse (N [idx] ["level"].Value));
										PlayerPrefs.SetInt ("FriendPlayerXP" + (idx + 1), int.Parse (N [idx] ["xp"].Value));
										PlayerPrefs.SetString ("FriendPlayerFBUID" + (idx + 1), N [idx] ["fbuid"].Value);
										// -1 marks "not chosen yet": the first friend scoring
										// below profile_top_score is picked.
										if (loadingScript.profile_top_score > PlayerPrefs.GetInt ("FriendPlayerScore" + (idx + 1)) && loadingScript.bestFriend == -1) {
												Debug.Log ("Top Friend Score :" + loadingScript.profile_top_score + "<<" + PlayerPrefs.GetInt ("FriendPlayerScore" + (idx + 1)) + "<<" + (idx + 1));
												loadingScript.bestFriend = idx;
										}
								}

								// With no such friend the first is chosen. The card opens on the pick.
								if (loadingScript.bestFriend == -1) {
										loadingScript.bestFriend = 0;
								}
								friendSelected = loadingScript.bestFriend;

								// profilePicLoaded restarts at 0 before the first friend's picture
								// is requested, and gotFriendPic receives the result.
								loadingScript.profilePicLoaded = 0;
								Facebook.instance.fetchProfileImageForUserId (PlayerPrefs.GetString ("FriendPlayerFBUID1"), loadingScript.gotFriendPic);
						}
				} else {
						// Every failure logs an event. Counts 0 to 2 retry through getFriends,
						// while at 3 errorMsg is set and no further request is made.
						loadingScript.setFlurryEvent ("GetFriendsFailure" + loadingScript.networkErrorCount);
						
						if (loadingScript.networkErrorCount >= 3) {
								
								loadingScript.errorMsg = "Unable to connect to Mothership. Try again.";
						} else if (loadingScript.networkErrorCount < 3) {
								
								loadingScript.networkErrorCount++;
								getFriends ();
						}
						
						Debug.Log ("-----@server call---------getFriends--------> ERROR!--->data---> " + _www.error);
				}
		}

}
