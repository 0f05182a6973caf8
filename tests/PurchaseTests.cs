/*
 * Drives the Purchaser singleton against the test store. It covers buying, store-declined and
 * test-completed purchases, logged errors, and the pending-purchase list kept under
 * Application.persistentDataPath. NewPurchaser loads Lua callbacks that append to the global
 * purchaseLog and wires them into a fresh Purchaser. PurchaseLog reads that text back, and Errors
 * captures what an action writes to standard error. Each test destroys the singleton at its end so
 * the next one starts clean.
 */
using System;
using System.IO;
using cs;
using LuaInterface;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class PurchaseTests
{
    // A Purchaser with the product "gem60" and Lua callbacks that append to the global purchaseLog.
    static Purchaser NewPurchaser(TestWorld a_world)
    {
        string strLua = Path.Combine(a_world.dataPath, "Purchase.lua");
        File.WriteAllText(strLua, "purchaseLog = ''\n"
            + "function OnPurchaseFail(id, reason) purchaseLog = purchaseLog .. 'fail ' .. id .. ' ' .. reason .. ';' end\n"
            + "function OnPurchaseSuccess(id, tr, rc) purchaseLog = purchaseLog .. 'ok ' .. id .. ' ' .. tr .. ' ' .. rc .. ';' end\n");
        LuaState lua = Singleton<LuaManager>.Get().luaState;
        lua.DoFile(strLua);
        // Destroying first discards any Purchaser left by an earlier test, so defines holds only
        // gem60.
        Singleton<Purchaser>.Destroy();
        Purchaser purchaser = Singleton<Purchaser>.Get();
        purchaser.defines.Add(new ProductDefinition("gem60", ProductType.Consumable));
        purchaser.onPruchaseFail = lua.GetFunction("OnPurchaseFail");
        purchaser.onPruchaseSuccess = lua.GetFunction("OnPurchaseSuccess");
        return purchaser;
    }

    static string PurchaseLog()
    {
        return (string)Singleton<LuaManager>.Get().luaState.GetTable("_G")["purchaseLog"];
    }

    static string Errors(Action a_action)
    {
        TextWriter stderr = Console.Error;
        StringWriter log = new StringWriter();
        Console.SetError(log);
        // Standard error is restored even if the action throws, and the captured text is read only
        // afterwards.
        try { a_action(); }
        finally { Console.SetError(stderr); }
        return log.ToString();
    }

    [Fact]
    public void Purchase_DeclinedByStoreAndCompletedOnlyByTest()
    {
        using (TestWorld world = new TestWorld())
        {
            Purchaser purchaser = NewPurchaser(world);
            purchaser.InitializePurchasing();
            purchaser.BuyProductID("gem60");
            // The test store declines a buy. The reason reaches Lua as its integer value, and
            // nothing is kept as pending.
            Assert.Equal("fail gem60 " + (int)PurchaseFailureReason.PaymentDeclined + ";", PurchaseLog());
            Assert.Equal(0, purchaser.GetPendingPurchaseCount());

            // CompletePurchase makes the store finish a purchase: processing returns Pending, the
            // success callback runs, and the purchase is saved.
            Assert.Equal(PurchaseProcessingResult.Pending, UnityPurchasing.storeController.CompletePurchase("gem60", "T1", "R1"));
            Assert.EndsWith("ok gem60 T1 R1;", PurchaseLog());
            Assert.Equal(1, purchaser.GetPendingPurchaseCount());
            // Pending purchases are indexed from 1.
            Assert.Equal("gem60", purchaser.GetPendingPurchaseProductID(1));
            Assert.Equal("T1", purchaser.GetPendingPurchaseTransactionID(1));
            Assert.Equal("R1", purchaser.GetPendingPurchaseReceipt(1));

            // Confirming with the matching transaction id removes the saved entry.
            purchaser.ConfirmPendingPurchase("gem60", "T1");
            Assert.Equal(0, purchaser.GetPendingPurchaseCount());
            Singleton<Purchaser>.Destroy();
        }
    }

    [Fact]
    public void Errors_AreLoggedAndBuyNothing()
    {
        RuntimePlatform platform = Application.platform;
        using (TestWorld world = new TestWorld())
        {
            Purchaser purchaser = NewPurchaser(world);
            // Buying before InitializePurchasing only logs an error.
            Assert.Contains("Not initialized", Errors(() => purchaser.BuyProductID("gem60")));
            purchaser.InitializePurchasing();
            Assert.Contains("not found", Errors(() => purchaser.BuyProductID("gem999")));
            // Neither failed call reached a Lua callback, so the log is still empty.
            Assert.Equal("", PurchaseLog());

            UnityPurchasing.storeController.CompletePurchase("gem60", "T1", "R1");
            // A transaction id that differs from the saved one is refused, and the entry stays.
            Assert.Contains("transactionID is not same", Errors(() => purchaser.ConfirmPendingPurchase("gem60", "T0")));
            Assert.Equal(1, purchaser.GetPendingPurchaseCount());

            // Application.platform is switched so RestorePurchases takes its unsupported-platform
            // path; the real value is restored in finally.
            Application.platform = RuntimePlatform.LinuxPlayer;
            try { Assert.Contains("Not supported on this platform", Errors(purchaser.RestorePurchases)); }
            finally { Application.platform = platform; }
            Singleton<Purchaser>.Destroy();
        }
    }

    [Fact]
    public void PendingPurchases_SkipInvalidAndMoveDownOnDelete()
    {
        using (TestWorld world = new TestWorld())
        {
            Purchaser purchaser = NewPurchaser(world);
            purchaser.SavePendingPurchase("gem60", "T1", "R1");
            purchaser.SavePendingPurchase("gem60", "T2", "R2");
            purchaser.SavePendingPurchase("gem60", "T2", "R2");
            purchaser.SavePendingPurchase("gem60", "", "R4");
            purchaser.SavePendingPurchase("gem60", "T3", "R3");
            // Five saves keep three: the repeated T2 and the empty transaction id are not stored.
            Assert.Equal(3, purchaser.GetPendingPurchaseCount());

            purchaser.DeletePendingPurchase("gem60", "T2");
            // With persistentDataPath pointing elsewhere nothing is found. Finding the entries
            // again after switching back shows the list is read from that folder on each call, not
            // held in memory.
            Application.persistentDataPath = Path.Combine(world.dataPath, "other");
            Assert.Equal(0, purchaser.GetPendingPurchaseCount());
            Application.persistentDataPath = world.dataPath;
            Assert.Equal(2, purchaser.GetPendingPurchaseCount());
            Assert.Equal("T1", purchaser.GetPendingPurchaseTransactionID(1));
            // After T2 is deleted the later entry moves down, so T3 is now at index 2.
            Assert.Equal("T3", purchaser.GetPendingPurchaseTransactionID(2));
            Assert.Equal("R3", purchaser.GetPendingPurchaseReceipt(2));
            Singleton<Purchaser>.Destroy();
        }
    }
}
