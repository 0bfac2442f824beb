using UnityEngine;

/// <summary>
/// Holds shared constants, mostly PlayerPrefs key names, store links and user messages, plus static
/// helpers for opening pages, drawing outlined labels and measuring a signed turn angle. The key
/// strings are only names: the values live in PlayerPrefs and are read by other scripts, as
/// TurnPointManager reads keyCompetitionMode.
/// </summary>
public class Utils {
    public static string IOS_FULL_AppStoreURL = "https://apps.example/ios/full";
    public static string IOS_FREE_AppStoreURL = "https://apps.example/ios/free";
    public static string AND_FULL_AppStoreURL = "https://apps.example/android/full";
    public static string AND_FREE_AppStoreURL = "https://apps.example/android/free";

    public static string AMA_FULL_AppStoreURL = "https://apps.example/amazon/full";
    public static string AMA_FREE_AppStoreURL = "https://apps.example/amazon/free";

    public static string gameVersion = "v1.5.7";

   /// <summary>
   /// Each key's value equals its field name; changing a string means values already stored under
   /// the old name are no longer found.
   /// </summary>
   public static string keyDemoMode = "keyDemoMode";
   public static string keyLocationName = "keyLocationName";
   public static string keyCompetitionMode = "keyCompetitionMode";
   public static string keyEnableRobotMode = "keyEnableRobotMode";
   public static string keyRequestInstructor = "keyRequestInstructor";
   public static string keyReturnMessage = "keyReturnMessage";
   public static string keyPlayOnline = "keyPlayOnline";
   public static string keySkipSplash = "keySkipSplash";
   public static string keyPlayerName = "keyPlayerName";
   public static string keyLastJoinedPlayer = "keyLastJoinedPlayer";
   public static string keyTextureResolution = "keyTextureResolution";
   public static string keyCloseMaxDistance = "keyCloseMaxDistance";
   public static string keyCameraShakingEffect = "keyCameraShakingEffect";
   public static string keyMiddleMaxDistance = "keyMiddleMaxDistance";
   public static string keyFarMaxDistance = "keyFarMaxDistance";
   public static string keyBackgroundMaxDistance = "keyBackgroundMaxDistance";
   public static string keyThermalVisualDistance = "keyThermalVisualDistance";
   public static string keyEnableHeadNod = "keyEnableHeadNod";
	public static string keyViewPanXSense = "keyViewPanXSense";
	public static string keyViewPanYSense = "keyViewPanYSense";
	public static string keyViewPanZoomSense = "keyViewPanZoomSense";
	public static string keyViewDefaultFOV = "keyViewDefaultFOV";

   public static string keyTerrainLOD0MaxDistance = "keyTerrainLOD0MaxDistance";
   public static string keyTerrainLOD1MaxDistance = "keyTerrainLOD1MaxDistance";
   public static string keyTerrainLOD2MaxDistance = "keyTerrainLOD2MaxDistance";
   public static string keyTerrainLOD3MaxDistance = "keyTerrainLOD3MaxDistance";

   public static string keyCloudMaxDistance = "keyCloudMaxDistance";

   /// <summary>
   /// Each message contains a newline, so it shows on two lines.
   /// </summary>
   public static string msgFailedToConnect = "Failed to connect.\nCheck your internet connection!";
   public static string msgFailedToJoinGame = "Failed to join game.\nCheck your internet connection!";
   public static string msgFailedToCreateGame = "Failed to create game.\nCheck your internet connection!";
   public static string msgConnectionFailed = "Internet connection failed.\nGame disconnected!";
   public static string msgFailedToObtainClearance = "Unable to obtain clearance.\nPlease retry.";

   public static string keyPlayerPrefabPathOffline = "keyPlayerPrefabPathOffline";
   public static string keyPlayerPrefabPathNetwork = "keyPlayerPrefabPathNetwork";
   public static string keyAppStoreURL = "keyAppStoreURL";
   public static string keyAppStoreURL_Full="keyAppStoreURL_Full";

   /// <summary>
   /// The link is read from PlayerPrefs at call time, so the value stored under keyAppStoreURL
   /// decides which page opens.
   /// </summary>
   public static void OpenAppStorePage()
   {
      Application.OpenURL( PlayerPrefs.GetString(keyAppStoreURL));
   }

   public static void OpenAppStorePage_Full()
   {
      Application.OpenURL( PlayerPrefs.GetString(keyAppStoreURL_Full));
   }

   /// <summary>
   /// Opens a fixed web page through Application.OpenURL.
   /// </summary>
   public static void OpenFacebook()
   {
      Application.OpenURL("https://social.example/page");
   }

   /// <summary>
   /// Pixel offset of the outline copies drawn by DrawOutline.
   /// </summary>
   private static float outLineFactor = 1.0f;
   /// <summary>
   /// Draws the text four times in outColor, shifted one outline step left, right, up and down,
   /// then once in place in inColor. The style passed in is changed by this call and keeps inColor
   /// as its normal text color.
   /// </summary>
   public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor, Color inColor)		
   {
      GUIStyle backupStyle = style;
      style.normal.textColor = outColor;
      position.x -= 1*outLineFactor;
      GUI.Label(position, text, style);
      position.x += 2*outLineFactor;
      GUI.Label(position, text, style);
      position.x -= 1*outLineFactor;
      position.y -= 1*outLineFactor;
      GUI.Label(position, text, style);
      position.y += 2*outLineFactor;
      GUI.Label(position, text, style);
      position.y -= 1*outLineFactor;
      style.normal.textColor = inColor;
      GUI.Label(position, text, style);
      style = backupStyle;
   }

   // determine angle of rotation on y to aim the character at the target position
   // assume fwd and target position are on XZ plane.
   public static float ContAngle(Vector3 fwd, Vector3 targetDir, Vector3 upDir)
   {   
      // Vector3.Angle is unsigned, from 0 to 180, and AngleDir supplies the side. For fwd (0,0,1),
      // target (1,0,0) and up (0,1,0) the result is +90, and with target (-1,0,0) it is -90.
      // Aligned or opposite vectors give 0 or 180.
      float angle = Vector3.Angle(fwd, targetDir);

      if(AngleDir(fwd, targetDir, upDir) == -1) 
      {
         return -angle;
      }
      else
      {
         return angle;
      }
   }


   //returns  1 for right, -1 for left and 0 when aligned.
   static float AngleDir(Vector3 fwd, Vector3 targetDir, Vector3 up)
   {
      // The cross product points along up when the target lies clockwise of fwd seen from above,
      // so its dot with up gives the side.
      Vector3 perp = Vector3.Cross(fwd, targetDir);
      float dir = Vector3.Dot(perp, up);

      if (dir > 0.0f)
      {
         return 1.0f;
      }
      else if (dir < 0.0f)
      {
         return -1.0f;
      }
      else
      {
         return 0.0f;
      }
   }

	
}
