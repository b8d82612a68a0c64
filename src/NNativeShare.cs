using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine.UI;

public class NNativeShare : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    //Button Event
    public void Share()
    {
        //Start Coroutine TakeSSAndShare
        StartCoroutine(TakeSSAndShare());
    }

    //Capture Screenshot, Save, and Share
    IEnumerator TakeSSAndShare()
    {
        //Wait for graphics to render
        yield return new WaitForEndOfFrame();

        //Create a texture the size of the screen, RGB24 format
        Texture2D ss = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);

        //Read screen contents into the texture
        ss.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        // ReadPixels is valid only once the frame is drawn, which is why the end-of-frame wait
        // comes first.
        ss.Apply();

        //Write the returned byte array to a file in the temporary cache folder
        string filePath = Path.Combine(Application.temporaryCachePath, "shared img.png");
        // The fixed file name means each share overwrites the previous image.
        File.WriteAllBytes(filePath, ss.EncodeToPNG());

        // The PNG bytes are already on disk, and textures are not freed automatically, so it is
        // destroyed here.
        Destroy(ss);

        //Show Android Share Dialog Box
        new NativeShare()
            .AddFile(filePath)
            .SetSubject("Tarot Card Reading")
            .SetText(CreateCardContent.Instance.textShare)
            .Share();

        // Sent as soon as the dialog opens, whether or not the user completes the share.
        NAnalytic.SendEventCustom("Share", "Share");
    }
}
