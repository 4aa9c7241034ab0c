/*
 * Saves a small PNG avatar of the current pony by rendering a dedicated camera into an offscreen
 * texture. TakeHiResShot only raises a flag. The next LateUpdate renders, reads the pixels back,
 * writes the file named by ScreenShotName and clears the flag, so one call yields one file.
 */
using UnityEngine;
using System.IO;

public class ScreenShotManager : MonoBehaviour {

	public static ScreenShotManager instance;
	
	public Camera scCamera;
	
    public int resWidth = 200; 
    public int resHeight = 200;
 
    private bool takeHiResShot;

	private string avatarsPath;
	
	// Use this for initialization
	void Awake () 
	{
		instance = this;
		
		avatarsPath = Application.persistentDataPath + Path.DirectorySeparatorChar + "Avatars";
	}
	
    public string ScreenShotName(int width, int height)
    {
        // The path is the Avatars folder, then the game id, then the pony index, for example
        // Avatars/<gameId>/2.png.
        return string.Format("{0}/{1}/{2}.png",avatarsPath, ScenarioChooser.instance.gc.gameId, PonyCreatorManager.instance.currentPonyIndex.ToString());
    }

    public void TakeHiResShot() 
    {
        takeHiResShot = true;
    }
 
    void LateUpdate() 
    {
        if (takeHiResShot) 
        {
            RenderTexture rt = new RenderTexture(resWidth, resHeight, 24);
            scCamera.targetTexture = rt;
            Texture2D screenShot = new Texture2D(resWidth, resHeight, TextureFormat.RGB24, false);
            scCamera.Render();
            // ReadPixels copies from the active render texture, so rt must be made active after
            // rendering and reset afterwards.
            RenderTexture.active = rt;
            screenShot.ReadPixels(new Rect(0, 0, resWidth, resHeight), 0, 0);
            // Detaching the target texture lets the camera render normally again once the shot is
            // taken.
            scCamera.targetTexture = null;
            RenderTexture.active = null;
            Destroy(rt);
            byte[] bytes = screenShot.EncodeToPNG();
            Destroy(screenShot);
            string filename = ScreenShotName(resWidth, resHeight);
            System.IO.File.WriteAllBytes(filename, bytes);
            Debug.Log(string.Format("Took screenshot to: {0}", filename));
            takeHiResShot = false;
        }
    }

}
