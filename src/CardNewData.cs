/*
 * Plain data for one card, filled by CreateCards from a text line, with CardType separating
 * astrology cards from zodiac cards that carry several icons.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardNewData
{
    public int index;

    public CardType cardType;

    public Sprite sprite;

    public Sprite elementImage;

    public string name;

    public string des;

    public string cardTypeDes;

    public string element;

    public string category;

    public string keywords;

    public string upRight;

    public string reversed;

    public List<Sprite> zodiacImages = new List<Sprite>();

    public enum CardType
    {
        astrology,
        zodiac
    }
}
