/// <summary>
/// Holds one store product's details as strings, including its raw JSON.
/// </summary>
public class GoogleProductTemplate
{
    public string SKU;
    public string price;
    public string title;
    public string description;
    public string priceAmountMicros;
    public string priceCurrencyCode;
    public string originalJson;
}
