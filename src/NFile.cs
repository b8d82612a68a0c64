using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class NFile
{
    /// <summary>
    /// The text's non-empty lines, without their line ends.
    /// </summary>
    public static List<string> TextAssetToList(TextAsset textAsset)
    {
        return textAsset.text.Split('\n').Select(line => line.TrimEnd('\r')).Where(line => line.Trim().Length > 0).ToList();
    }
}
