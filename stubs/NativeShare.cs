// Stand-in for the NativeShare plug-in: the phone's share sheet is not here, so Share prints the subject,
// the text and the file as the share sheet would receive them.
using UnityEngine;

public class NativeShare
{
    string subject = "", text = "", file = "";

    public NativeShare AddFile(string filePath) { file = filePath; return this; }

    public NativeShare SetSubject(string subject) { this.subject = subject; return this; }
    public NativeShare SetText(string text) { this.text = text; return this; }
    public void Share() => Debug.Log("Share sheet: " + subject + "\n" + text + "\nfile: " + file);
}
