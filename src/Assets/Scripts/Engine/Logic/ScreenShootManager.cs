/*
 * Captures the screen to a JPG in the folder that Amanda.GetFolderToWrite returns, keeps the
 * texture and optionally shows it in a panel. TakeScreenShootButtonClicked stores both callbacks
 * and runs the pre-capture one right away. It then starts a coroutine that waits two end-of-frame
 * points, reads the pixels and reports success or failure through the post-capture callback. Only
 * one texture is held at a time: it is destroyed before the next capture and in OnDestroy.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using UnityEngine.UI;

public class ScreenShootManager : MonoBehaviour {

	public static ScreenShootManager Instance;
		
	public delegate void OnPostScreenshotTaked(bool screenshotTaked);
	public event OnPostScreenshotTaked onScreenshotTaked;	
	public delegate void OnPreScreenshotTake();
	public event OnPreScreenshotTake onPreScreenshotTake;

	private	Texture2D		screenshotTexture;
	public Text 			textMessageDebug;
	public string 			screenshootNamePrefix = "screenshot";
	public GameObject 		panelToShowScreenshot;
	public Image 			imgInPanelScreenshot;
	string 					lastScreenshootPath = null;
	
	// Use this for initialization
	public void Awake () {
		// A duplicate is destroyed but does not return early, so its panel is still hidden in the
		// same call.
		if(Instance == null) {
			DontDestroyOnLoad (gameObject);
			Instance = this;
		} else if (Instance != this) {
			Destroy (gameObject);
		}
		if(panelToShowScreenshot != null){
			panelToShowScreenshot.SetActive(false);
		}
	}
	
	public string GetLastScreenshotPath(){
		return lastScreenshootPath;
	}
	
	public void TakeScreenShootButtonClicked(OnPreScreenshotTake onPreScreenshotTake, OnPostScreenshotTaked onScreenshotTaked){
		if(textMessageDebug != null){
			textMessageDebug.text +="Screenshot Button Clicked!!";
		}else{
			Log.W("LOG: textMessage is null!");
		}
		// Assigning replaces any earlier handlers on these events, and passing null clears them.
		this.onScreenshotTaked = onScreenshotTaked;
		this.onPreScreenshotTake = onPreScreenshotTake;
		
		if(onPreScreenshotTake != null){
			Log.D ("screenshot: Se muestra el perfil");
			onPreScreenshotTake();
		}
		StartCoroutine(takeScreenshootHardWay());
	}
	
	
	
	public IEnumerator takeScreenshootHardWay(){
		// The two waits let at least one whole frame render after the pre-capture callback, so its
		// UI changes appear in the image.
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		// The old texture is freed and the path cleared first, so a failed capture leaves no stale
		// path.
		if(screenshotTexture != null){
			Destroy(screenshotTexture);
			lastScreenshootPath = null;
        }
        string folder = Amanda.GetFolderToWrite();
		// If no folder is available, nothing is captured and the callback receives false.
		if(folder != string.Empty){
			Rect dimensions = new Rect (0,0,Screen.width, Screen.height);
			screenshotTexture = new Texture2D (Screen.width, Screen.height, TextureFormat.RGB24, false);
			screenshotTexture.ReadPixels (dimensions, 0, 0, false);
			screenshotTexture.Apply ();
			byte[] bytes = screenshotTexture.EncodeToJPG();
			// The name is fixed, so each capture overwrites the same file.
			string newFileName = screenshootNamePrefix + ".jpg";
			string filename = folder + "/" + newFileName;
			lastScreenshootPath = filename; 
			File.WriteAllBytes (filename, bytes);
			Log.D (string.Format ("Took screenshot to: {0}", filename));
			
			if(panelToShowScreenshot != null) {
				panelToShowScreenshot.SetActive(true);
			}
			// The sprite covers the whole texture with its pivot at the bottom-left corner.
			Sprite temp= Sprite.Create(screenshotTexture, new Rect(0,0,Screen.width,Screen.height),new Vector2(0,0));
			if(imgInPanelScreenshot != null){
				imgInPanelScreenshot.sprite = temp;
			}
			if(onScreenshotTaked != null){
				onScreenshotTaked(true);
			}
		}else{
			if(onScreenshotTaked != null){
				onScreenshotTaked(false);
			}
		}
	}
	
	public Texture2D getScreenshotTaked(){ 
		return screenshotTexture;
	}
	
	void setScreenshotTaked(Texture2D txture){
		screenshotTexture = txture;
	}
	
	void OnDestroy(){
		Destroy(screenshotTexture);
		Log.D("ScreenshotManager.OnDestroy()");
	}
}
