/*
 * Interface with one method taking the SKU string of a successful purchase.
 */
namespace TorlaRa
{
    public interface IinAppPurchaseEvents
    {
        void PurchaseSuccessful(string SKU);
    }
}
