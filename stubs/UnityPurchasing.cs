// Stand-in for Unity IAP (UnityEngine.Purchasing): no store runs here. The store answers unpaid, so a press of
// the IAPButton ends in onPurchaseFailed; only a test's own call may set storeAnswersPaid.
using System;

namespace UnityEngine.Purchasing
{
    public enum PurchaseFailureReason { PaymentDeclined }

    public class ProductDefinition
    {
        public string id;
    }

    public class Product
    {
        public ProductDefinition definition = new ProductDefinition();
    }

    public class IAPButton : MonoBehaviour
    {
        public static bool storeAnswersPaid;
        public string productId;
        public Action<Product> onPurchaseComplete;
        public Action<Product, PurchaseFailureReason> onPurchaseFailed;

        public void PurchaseProduct()
        {
            Product product = new Product();
            product.definition.id = productId;
            if (storeAnswersPaid)
                onPurchaseComplete(product);
            else
                onPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }
    }
}
