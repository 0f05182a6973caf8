#if USE_CSTRING
using CString = System.String;
#endif

using UnityEngine;
using System.Collections.Generic;
using LuaInterface;

using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;

namespace cs
{
	/// <summary>
	/// 支付管理器
	/// 注意：有一个问题，调用cs代码的时候尽量不要传递lua对象（包括function，不然会发生资源泄漏）
	/// 比如本类支付完成的时候就必须使用C#回调，不能使用Lua回调，因为传递过程中会把lua对象拷贝了赋值给C#的变量。而此对像还没有释放
	/// </summary>
	public class Purchaser : Singleton<Purchaser>, IStoreListener
    {
        // 向LUA提供注册商品信息的接口	
        List<ProductDefinition> m_defines = new List<ProductDefinition>();

        // 付费成功的回调
        LuaFunction m_onPurchaseSuccess;

        // 付费失败的回调
        LuaFunction m_onPurchaseFail;

        // 向LUA提供注册商品信息的接口	
        public List<ProductDefinition> defines
        {
            get
            {
                return m_defines;
            }
        }

        // 付费成功的回调
        public LuaFunction onPruchaseSuccess
        {
            get
            {
                return m_onPurchaseSuccess;
            }

            set
            {
                if (m_onPurchaseSuccess != null)
                    m_onPurchaseSuccess.Dispose();
                m_onPurchaseSuccess = value;
            }
        }

        // 付费失败的回调
        public LuaFunction onPruchaseFail
        {
            get
            {
                return m_onPurchaseFail;
            }

            set
            {
                if (m_onPurchaseFail != null)
                    m_onPurchaseFail.Dispose();
                m_onPurchaseFail = value;
            }
        }

        // 初始化
        public void InitializePurchasing()
        {
            if (_IsInitialized())
            {
                return;
            }

            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            builder.AddProducts(m_defines);
            UnityPurchasing.Initialize(this, builder);
        }

        //购买指定product ID的商品
        public void BuyProductID(string productId)
        {
            if (_IsInitialized())
            {
                Product product = m_StoreController.products.WithID(productId);
                if (product != null && product.availableToPurchase)
                {
                    Logger.LogEx("purchaser", "Purchasing product asychronously: '{0}'", product.definition.id);
                    m_StoreController.InitiatePurchase(product);
                }
                else
                {
                    Logger.Error("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                }
            }
            else
            {
                Logger.Error("BuyProductID FAIL. Not initialized.");
            }
        }

        // 确认后台付费订单，用于付费成功，但是服务器未响应，下次重新登录时发送给服务器
        public void ConfirmPendingPurchase(string a_productID, string a_strTransactionID)
        {
            if (!_IsInitialized())
            {
                Logger.Error("BuyProductID FAIL. Not initialized.");
                return;
            }
            Product product = m_StoreController.products.WithID(a_productID);
            if (product != null)
            {
                if (product.transactionID == a_strTransactionID)
                {
                    //移除后台付费信息
                    DeletePendingPurchase(a_productID, a_strTransactionID);

                    m_StoreController.ConfirmPendingPurchase(product);
                }
                else
                {
                    Logger.Error("ConfirmPendingPurchase failed! product {0} transactionID is not same!", a_productID);
                }
            }
            else
            {
                Logger.Error("ConfirmPendingPurchase failed! product {0} is null", a_productID);
            }
        }


        // 恢复应用商店的付费，用于付费出错，退出游戏后恢复上次消费
        // 只支持ios
        public void RestorePurchases()
        {
            if (!_IsInitialized())
            {
                Logger.Error("RestorePurchases FAIL. Not initialized.");
                return;
            }

            if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
            {
                Logger.LogEx("purchaser", "RestorePurchases started ...");

                // Fetch the Apple store-specific subsystem.
                var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
                // Begin the asynchronous process of restoring purchases. Expect a confirmation response in
                // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
                apple.RestoreTransactions((result) =>
                {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Logger.LogEx("purchaser", "RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
                });
            }
            else
            {
                Logger.Error("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
            }
        }


		public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
		{
			Logger.LogEx("purchaser", "OnInitialized: PASS");

			m_StoreController = controller;
			m_StoreExtensionProvider = extensions;
		}


		public void OnInitializeFailed(InitializationFailureReason error)
		{
            Logger.Error("OnInitializeFailed InitializationFailureReason:" + error);
		}


		public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
		{
			Product purchaseInfo = args.purchasedProduct;
            if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
            {
                //备用接口
                var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
                if (apple.GetTransactionReceiptForProduct(purchaseInfo) != purchaseInfo.receipt)
                {
                    Logger.Error("握草，写错了，两个接口含义不一样！");
                }
                else
                {
                    Logger.LogEx("purchaser", "两种写法一模一样");
                }
            }

            //把付费信息储存到本地
            SavePendingPurchase(purchaseInfo.definition.id, purchaseInfo.transactionID, purchaseInfo.receipt);

            Logger.LogEx("purchaser", "商品{0}付费成功，交易ID：{1}", purchaseInfo.definition.id, purchaseInfo.transactionID);

            //驱动LUA付费成功事件
            if (m_onPurchaseSuccess != null)
            {
                m_onPurchaseSuccess.BeginPCall();
                m_onPurchaseSuccess.Push(purchaseInfo.definition.id);
                m_onPurchaseSuccess.Push(purchaseInfo.transactionID);
                m_onPurchaseSuccess.Push(purchaseInfo.receipt);
                m_onPurchaseSuccess.PCall();
                m_onPurchaseSuccess.EndPCall();
            }
            
            //返回Pending，表示没有向服务器发送付费确认之前都是Pending状态，下次登录时发送付费确认。
            //调用ConfirmPendingPurchase表示确认已经发送付费请求给服务器	
            return PurchaseProcessingResult.Pending;
		}


		public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
		{
			Logger.LogEx("purchaser", string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
            if (m_onPurchaseFail != null)
            {
                m_onPurchaseFail.BeginPCall();
                m_onPurchaseFail.Push(product.definition.id);
                m_onPurchaseFail.Push((int)failureReason);
                m_onPurchaseFail.PCall();
                m_onPurchaseFail.EndPCall();
            }
        }



        /// <summary>
		/// Purchaser初始化之后就不再变化
		/// </summary>
		private IStoreController m_StoreController;
		private IExtensionProvider m_StoreExtensionProvider;

        /// <summary>
        /// 获取Pending付费数量,用于付费成功但是服务器无响应，确保下次登陆服务器时可以响应成功
        /// </summary>
        /// <returns></returns>
        public int GetPendingPurchaseCount()
        {
            return PlayerPrefs.GetInt(kPendingPurchaseCount, 0);
        }

        /// <summary>
        /// 付费列表中的Pending付费数量
        /// </summary>
        public const string kPendingPurchaseCount = "pendingPurchaseCount";

        /// <summary>
        /// 获取付费信息-productID
        /// </summary>
        /// <param name="a_idx"></param>
        /// <returns></returns>
        public string GetPendingPurchaseProductID(int a_idx)
        {
            return PlayerPrefs.GetString(string.Format(kPendingPurchaseData_productID, a_idx), null);
        }

        /// <summary>
        /// 获取付费信息-transactionID
        /// </summary>
        /// <param name="a_idx"></param>
        /// <returns></returns>
        public string GetPendingPurchaseTransactionID(int a_idx)
        {
            return PlayerPrefs.GetString(string.Format(kPendingPurchaseData_transactionID, a_idx), null);
        }

        /// <summary>
        /// 获取付费信息-receipt
        /// </summary>
        /// <param name="a_idx"></param>
        /// <returns></returns>
        public string GetPendingPurchaseReceipt(int a_idx)
        {
            return PlayerPrefs.GetString(string.Format(kPendingPurchaseData_receipt, a_idx), null);
        }



        /// <summary>
        /// 移除掉全部Pending付费，用于调试
        /// </summary>
        public void DeleteAllPendingPurchase()
        {
            PlayerPrefs.SetInt(kPendingPurchaseCount, 0);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// 判断某个Pending付费是否存在
        /// </summary>
        /// <param name="a_strProductID"></param>
        /// <param name="a_strTransactionID"></param>
        /// <returns></returns>
        public bool IsPendingPurchaseExist(string a_strProductID, string a_strTransactionID)
        {
            int nCount = PlayerPrefs.GetInt(kPendingPurchaseCount, 0);
            for (int i = 1; i <= nCount; i++)
            {
                string productID = PlayerPrefs.GetString(string.Format(kPendingPurchaseData_productID, i), null);
                string transactionID = PlayerPrefs.GetString(string.Format(kPendingPurchaseData_transactionID, i), null);
                if (!string.IsNullOrEmpty(productID) && productID == a_strProductID && !string.IsNullOrEmpty(transactionID) && transactionID == a_strTransactionID)
                {
                    return true;
                }
            }
            return false;
        }

        public void SavePendingPurchase(string a_strProductID, string a_strTransactionID, string a_strReceipt)
        {
            if (string.IsNullOrEmpty(a_strProductID))
            {
                Logger.Error("SavePendingPurchase Failed! a_strProductID is null");
                return;
            }
            if (string.IsNullOrEmpty(a_strTransactionID))
            {
                Logger.Error("SavePendingPurchase Failed! a_strTransactionID is null");
                return;
            }
            if (string.IsNullOrEmpty(a_strReceipt))
            {
                Logger.Error("SavePendingPurchase Failed! a_strReceipt is null");
                return;
            }

            //这个付费是否已经存在
            if(IsPendingPurchaseExist(a_strProductID, a_strTransactionID))
            {
                Logger.LogEx("purchaser", "付费信息已经存在 {0} {1}", a_strProductID, a_strTransactionID);
                return;
            }

            Logger.LogEx("purchaser", "保存付费信息 {0} {1}", a_strProductID, a_strTransactionID);
            int nCount = PlayerPrefs.GetInt(kPendingPurchaseCount, 0);
            nCount++;
            PlayerPrefs.SetString(string.Format(kPendingPurchaseData_productID, nCount), a_strProductID);
            PlayerPrefs.SetString(string.Format(kPendingPurchaseData_transactionID, nCount), a_strTransactionID);
            PlayerPrefs.SetString(string.Format(kPendingPurchaseData_receipt, nCount), a_strReceipt);
            PlayerPrefs.SetInt(kPendingPurchaseCount, nCount);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// 付费信息-productID
        /// </summary>
        public const string kPendingPurchaseData_productID = "pendingPurchase{0}_productID";

        /// <summary>
        /// 付费信息-transactionID
        /// </summary>
        public const string kPendingPurchaseData_transactionID = "pendingPurchase{0}_transactionID";

        /// <summary>
        /// 付费信息-receipt
        /// </summary>
        public const string kPendingPurchaseData_receipt = "pendingPurchase{0}_receipt";

        /// <summary>
        /// 移除某个Pending付费账单
        /// </summary>
        /// <param name="a_strProductID"></param>
        /// <param name="a_strTransactionID"></param>
        public void DeletePendingPurchase(string a_strProductID, string a_strTransactionID)
        {
            if (string.IsNullOrEmpty(a_strProductID))
            {
                Logger.Error("DeletePendingPurchase Failed! a_strProductID is null");
                return;
            }
            if (string.IsNullOrEmpty(a_strTransactionID))
            {
                Logger.Error("DeletePendingPurchase Failed! a_strTransactionID is null");
                return;
            }

            int nCount = PlayerPrefs.GetInt(kPendingPurchaseCount, 0);
            for (int i = 1; i <= nCount; i++)
            {
                string productID = PlayerPrefs.GetString(string.Format(kPendingPurchaseData_productID, i), null);
                string transactionID = PlayerPrefs.GetString(string.Format(kPendingPurchaseData_transactionID, i), null);
                if (!string.IsNullOrEmpty(productID) && productID == a_strProductID && !string.IsNullOrEmpty(transactionID) && transactionID == a_strTransactionID)
                {
                    //找到这个传入的项目
                    //把这个项目后面的项目往前提一位	
                    string receipt = null;
                    for(int j = i+1; j<= nCount; j++)
                    {
                        productID = PlayerPrefs.GetString(string.Format(kPendingPurchaseData_productID, j), null);
                        transactionID = PlayerPrefs.GetString(string.Format(kPendingPurchaseData_transactionID, j), null);
                        receipt = PlayerPrefs.GetString(string.Format(kPendingPurchaseData_receipt, j), null);
                        int k = j - 1;
                        PlayerPrefs.SetString(string.Format(kPendingPurchaseData_productID, k), productID);
                        PlayerPrefs.SetString(string.Format(kPendingPurchaseData_transactionID, k), transactionID);
                        PlayerPrefs.SetString(string.Format(kPendingPurchaseData_receipt, k), receipt);
                    }
                    //减掉最后一项
                    nCount--;
                    PlayerPrefs.SetInt(kPendingPurchaseCount, nCount);
                    PlayerPrefs.Save();
                    break;
                }
            }
        }

        // Purchaser的实现
        protected override void _Initialize()
		{
			Logger.RegisterModule("purchaser", true, ELogColor.Aqua);
        }


        protected override void _Clear()
        {
        }

        //是否初始化
        private bool _IsInitialized()
		{
			return m_StoreController != null && m_StoreExtensionProvider != null;
		}
    }
}
