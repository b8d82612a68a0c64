/*
 * Holds one card's data as public fields with no behaviour: an index, a sprite, two names, and
 * text strings for each reading position and topic.
 */
using UnityEngine;

public class CardData {

    public int index;

    public Sprite sprite;
	
	public string nameTH;
	public string nameENG;

    /// <summary>
    /// The suffixes one to ten number the reading positions in order.
    /// </summary>
    public string present1;
    public string influences2;

    public string possibleOutcome3;
    public string past4;

    public string immediatePast5;
    public string immediateFuture6;

    public string solveProblems7;
    public string surroundings8;

    public string hopes9;
    public string conclusion10;

    public string love;
    public string work;
    public string health;

    public string loveYou;
    public string lovePartner;

    public string lovePast;
    public string lovePresent;
    public string loveFuture;
}
