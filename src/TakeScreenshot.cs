/*
 * Captures the screen to a PNG and, outside the editor, sends it to other Android apps through an
 * ACTION_SEND intent. shareScreenshot starts the capture coroutine only when none is running. The
 * coroutine waits one second, then waits for the end of the frame, reads the full screen into a
 * texture, and saves it as a PNG under a timestamped name in persistent data. It then starts an
 * intent carrying the file URI, a store link from Settings.instance and a subject.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class TakeScreenshot : MonoBehaviour {

	[Header("Managers")]
	private bool isProcessing;
	public float startX;
	public float startY;
	public int valueX;
	public int valueY;

	public void shareScreenshot()
	{
		if(!isProcessing)
			StartCoroutine(captureScreenshot());
	}

	public IEnumerator captureScreenshot()
	{
		isProcessing = true;

		yield return new WaitForSeconds(1);

		// wait for graphics to render
		yield return new WaitForEndOfFrame();

		// create the texture
		Texture2D screenTexture = new Texture2D(Screen.width,Screen.height);
		// put buffer into texture
		screenTexture.ReadPixels(new Rect(0 , 0, Screen.width, Screen.height), 0 ,0);
		screenTexture.Apply();

		// convert to png
		byte[] dataToSave = screenTexture.EncodeToPNG();
		// The PNG bytes are already extracted, so the texture is destroyed here to free its memory
		// before the file is written.
		Destroy(screenTexture);

		// save our file
		string destination = Path.Combine(Application.persistentDataPath, System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");
		File.WriteAllBytes(destination, dataToSave);

		if(!Application.isEditor)
		{
			// block to open the file and share it ------------START
			AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
			intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
			AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
			AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse","file://" + destination);
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
			// Needs a Settings object whose Awake has already run, because Settings.instance is
			// read here.
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "Download: " + Settings.instance.GetStoreLink());
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "Fidget Spinner");
			intentObject.Call<AndroidJavaObject>("setType", "image/png");
			AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			currentActivity.Call("startActivity", intentObject);
			// block to open the file and share it ------------END
		}

		isProcessing = false;
	}
}
