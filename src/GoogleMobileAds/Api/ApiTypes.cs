/*
 * Ad placement, gender and purchase outcome enums, plus interfaces for in-app purchases. A custom
 * processor is handed a purchase and records its resolution. A default processor checks a SKU,
 * handles a completed result that can be finished, and exposes an Android public key.
 */
namespace GoogleMobileAds.Api
{
	public enum AdPosition
	{
		Top = 0,
		Bottom = 1,
		TopLeft = 2,
		TopRight = 3,
		BottomLeft = 4,
		BottomRight = 5
	}

	public enum Gender
	{
		Unknown,
		Male,
		Female
	}

	public enum PurchaseResolutionType
	{
		Failure = 0,
		Success = 1,
		Cancelled = 2,
		InvalidProduct = 3
	}

	public interface ICustomInAppPurchase
	{
		string ProductId { get; }

		void RecordResolution(PurchaseResolutionType resolution);
	}

	public interface ICustomInAppPurchaseProcessor
	{
		void ProcessInAppPurchase(ICustomInAppPurchase purchase);
	}

	public interface IDefaultInAppPurchaseProcessor
	{
		void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

		bool IsValidPurchase(string sku);

		string AndroidPublicKey { get; }
	}

	public interface IInAppPurchaseResult
	{
		string ProductId { get; }

		void FinishPurchase();
	}
}
