/*
 * Data holder for a store product. The constructor copies one ID into id, appleId and andriodId.
 * CalibrateProduct later replaces storeName and price with store-reported values.
 */
using UnityEngine;

public class StoreObject
{
    public string name;

    public string storeName;
    public string id;

    public string appleId;
    public string andriodId;
    public string price;
    public bool isSC;
    public int units;

    /// <summary>
    /// isSC and units are optional and default to false and 0.
    /// </summary>
    public StoreObject(string name, string id, string price, bool isSC = false, int units = 0)
    {
        this.name = name;

        this.id = id;
        this.appleId = id;
        this.andriodId = id;

        this.price = price;
        this.isSC = isSC;
        this.units = units;
    }

    public void CalibrateProduct(string storeName, string price)
    {
        this.storeName = storeName;
        this.price = price;
    }

    public void BuyMe()
    {
        if (isSC)
        {
        } else
        {
        }
    }
}
