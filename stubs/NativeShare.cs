// Stand-in for the NativeShare plug-in: the phone's share sheet is not here, so Share prints the subject
// and the text as the share sheet would receive them.
using UnityEngine;

public class NativeShare
{
    string subject = "", text = "";

    public NativeShare SetSubject(string subject) { this.subject = subject; return this; }
    public NativeShare SetText(string text) { this.text = text; return this; }
    public void Share() => Debug.Log("Share sheet: " + subject + "\n" + text);
}
