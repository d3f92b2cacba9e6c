using UnityEngine;
using UnityEngine.Purchasing;

public class _Manager_4_IAP : _Singleton<_Manager_4_IAP>, IStoreListener
{
	IStoreController storeController; //스토어에 있는 정보와 함수
	IExtensionProvider extensionProvider; //확장자

	private void Start()
	{
		// If offline here, the store is never initialized this session, so purchase, restore and
		// ad-removal checks all return false.
		if (!_Manager_9_CheckInternet._Instance._CheckConnection()) return; //인터넷 연결 확인

		ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

		builder.AddProduct(Star_Pack_A, ProductType.Consumable, new IDs
		{
		  { Star_Pack_A, GooglePlay.Name },
		  { Star_Pack_A, AppleAppStore.Name }
		});

		//스타 패키지 2
		builder.AddProduct(Star_Pack_B, ProductType.Consumable, new IDs
		{
		  { Star_Pack_B, GooglePlay.Name },
		  { Star_Pack_B, AppleAppStore.Name }
		});

		//스타 패키지 3
		builder.AddProduct(Star_Pack_C, ProductType.Consumable, new IDs
		{
		  { Star_Pack_C, GooglePlay.Name },
		  { Star_Pack_C, AppleAppStore.Name }
		});

		//광고 제거
		builder.AddProduct(No_AD, ProductType.NonConsumable, new IDs
		{
		  { No_AD, GooglePlay.Name },
		  { No_AD, AppleAppStore.Name }
		});

		//초기화
		UnityPurchasing.Initialize(this, builder);
	}

	//초기화 할 때 불러옴
	public void OnInitialized(IStoreController sc, IExtensionProvider ep)
	{
		// Dropping the callback while offline leaves both fields null, which CheckInit reads as
		// not initialized.
		if (!_Manager_9_CheckInternet._Instance._CheckConnection()) return; //인터넷 연결 확인

		storeController = sc;
		extensionProvider = ep;
	}
	public void OnInitializeFailed(InitializationFailureReason reason)
	{
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
	}
	//구입했을 때 불러옴
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		// Stars are added before returning Complete, which tells Unity IAP the transaction is
		// finished so it is not delivered again.
		var applestoreid = args.purchasedProduct.definition.id;

		if (applestoreid == Star_Pack_A)
		{
			_Singleton<_Data>._Instance._AddStar(100); //별 100개 추가
		}
		else if (applestoreid == Star_Pack_B)
		{
			_Singleton<_Data>._Instance._AddStar(200); //별 200개 추가
		}
		else if (applestoreid == Star_Pack_C)
		{
			_Singleton<_Data>._Instance._AddStar(300); //별 300개 추가
		}
		else if (applestoreid == No_AD)
		{
			//광고만 복구하기로 구입 한 경우
			if (PlayerPrefs.HasKey("RestoreButton"))
			{
				// Restored is set here only when the RestoreButton key exists, and deleting the
				// key limits this to one callback.
				PlayerPrefs.SetString("Restored", "Restored"); //구매 함
				_Singleton<_Manager_5_Ads>._Instance._banner_Remove_Try(); //배너 광고 시도

				PlayerPrefs.DeleteKey("RestoreButton");
			}
		}
		//이전 기록 불러오기는 스타 제공을 계산 할 필요가 없음
		return PurchaseProcessingResult.Complete;
	}

	//초기화 확인~후 초기화 시켜줌
	private bool CheckInit()
	{
		if (!_Manager_9_CheckInternet._Instance._CheckConnection()) return false; //인터넷 연결 확인

		return storeController != null && extensionProvider != null;
	}
	//정보 가져옴
	private bool Purchase(string id)
	{
		if (!CheckInit()) return false; //초기화 끝남


		// Once Restored exists, nothing can be bought, star packs included.
		if (PlayerPrefs.HasKey("Restored"))
			return false;

		Product product = storeController.products.WithID(id); //스토어에서 정보 가져옴
		if (product == null)
			return false;
		if (!product.availableToPurchase)
			return false;
		if (product.hasReceipt && id == No_AD)
			return false;

		// True only means the purchase started; the outcome arrives in ProcessPurchase or
		// OnPurchaseFailed.
		storeController.InitiatePurchase(product); //구매
		return true;
	}
	//이전 기록 불러오기
	public bool _RestorePurchase()
	{
		if (!_Manager_9_CheckInternet._Instance._CheckConnection_withPopup()) return false; //인터넷 연결 확인

		if (PlayerPrefs.HasKey("Restored"))
			return false;

		if (storeController == null)
			return false;

		Product product = storeController.products.WithID(No_AD); //스토어에서 정보 가져옴
		if (product == null)
			return false;
		if (!product.availableToPurchase)
			return false;
		// Uses the receipt known since initialization, and no store restore request is made.
		if (!product.hasReceipt)
			return false;

		PlayerPrefs.SetString("Restored", "Restored"); //구매 함
		_Singleton<_Manager_5_Ads>._Instance._banner_Remove_Try(); //배너 광고 시도

		return true;
	}
	//광고 제거
	public bool Purchase_RemoveAds()
	{
		if (!_Manager_9_CheckInternet._Instance._CheckConnection_withPopup()) return false; //인터넷 연결 확인

		return Purchase(No_AD);
	}
	//광고제거 확인
	public bool Check_AdsRemoved()
	{
		if (!_Manager_9_CheckInternet._Instance._CheckConnection()) return false; //인터넷 연결 확인

		if (storeController == null)
			return false;

		Product product = storeController.products.WithID(No_AD); //스토어에서 정보 가져옴
		if (product == null)
			return false;
		if (!product.availableToPurchase)
			return false;
		if (!product.hasReceipt)
			return false;

		return true;
	}
	//별 구매 아이디
	public string Star_Pack_A = "da_iap_star_a";
	public string Star_Pack_B = "da_iap_star_b";
	public string Star_Pack_C = "da_iap_star_c";
	public string No_AD = "da_iap_noad"; //광고 제거
}
