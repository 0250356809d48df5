/*
 * Declares a purchase that exposes a product id and records its outcome as a
 * PurchaseResolutionType.
 */
namespace GoogleMobileAds.Api
{
    public interface ICustomInAppPurchase
    {
        string ProductId { get; }

        void RecordResolution(PurchaseResolutionType resolution);
    }
}
