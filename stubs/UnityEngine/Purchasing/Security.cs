// Stand-in for Unity In-App Purchasing's receipt checks (UnityEngine.Purchasing.Security: CrossPlatformValidator,
// IPurchaseReceipt, IAPSecurityException, Obfuscator; UnityEngine.Purchasing: SubscriptionManager, SubscriptionInfo).
// No store signs anything here: a receipt validates only if the billing stand-in (StandInStore) issued it for a purchase
// a test approved, as its record of issued transactions shows; any other throws the IAPSecurityException callers catch.
// No product is subscribed.

namespace UnityEngine.Purchasing.Security
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class IAPSecurityException : Exception
    {
        public IAPSecurityException(string message) : base(message) { }
    }

    public interface IPurchaseReceipt
    {
        string transactionID { get; }
    }

    public class CrossPlatformValidator
    {
        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId) { }

        public IPurchaseReceipt[] Validate(string unityIAPReceipt)
        {
            if (!(MiniJson.JsonDecode(unityIAPReceipt) is Dictionary<string, object> receipt)
                || !(receipt.GetValueOrDefault("Store") is string store) || !receipt.ContainsKey("Payload"))
                throw new IAPSecurityException("Invalid receipt data");
            string transactionId = receipt.GetValueOrDefault("TransactionID") as string;
            if (store != StandInStore.Name || !StandInStore.Issued(transactionId, unityIAPReceipt))
                throw new IAPSecurityException("Cannot validate a receipt of store " + store + ": not issued by this device's store");
            return new IPurchaseReceipt[] { new Receipt(transactionId) };
        }

        sealed class Receipt : IPurchaseReceipt
        {
            internal Receipt(string transactionID) { this.transactionID = transactionID; }

            public string transactionID { get; }
        }
    }

    // The generated Tangle classes keep their keys XOR-masked; the validator checks no signature, so only the mask is undone.
    public static class Obfuscator
    {
        public static byte[] DeObfuscate(byte[] data, int[] order, int key) => data.Select(b => (byte)(b ^ key)).ToArray();
    }
}

namespace UnityEngine.Purchasing
{
    using System;

    public class SubscriptionManager
    {
        public SubscriptionManager(Product product, string intro_json) { }

        public SubscriptionInfo getSubscriptionInfo() => new SubscriptionInfo();
    }

    // Nothing is subscribed: the subscription never started, so it expired at the start of time.
    public class SubscriptionInfo
    {
        internal SubscriptionInfo() { }

        public DateTime getExpireDate() => DateTime.MinValue;
    }
}
