// Stand-in for GooglePurchaseData, outside code that no registry serves: it parses a Google Play receipt
// of the purchasing package (Store, TransactionID, Payload) into the purchase's own JSON.
using System.Text.Json;

public class GooglePurchaseData
{
    public class GooglePurchaseJson
    {
        public string productId, orderId, packageName;
        public long purchaseTime;
        public int purchaseState;
        public bool autoRenewing;
    }

    public GooglePurchaseJson json;

    public GooglePurchaseData(string receipt)
    {
        string payload = JsonDocument.Parse(receipt).RootElement.GetProperty("Payload").GetString();
        string purchase = JsonDocument.Parse(payload).RootElement.GetProperty("json").GetString();
        json = JsonSerializer.Deserialize<GooglePurchaseJson>(purchase, new JsonSerializerOptions { IncludeFields = true });
    }
}
