// Stand-in for the app store behind the Reign plug-in's in-app purchases: every purchase is
// answered unpaid. Only a test's own call may make it answer paid.
namespace Reign
{
	public delegate void BuyCallbackMethod(string inAppID, bool succeeded);

	public static class InAppPurchaseManager
	{
		private static bool answerPaid;

		public static void BuyInAppItem(string inAppID, BuyCallbackMethod callback)
		{
			callback(inAppID, answerPaid);
		}

		// For tests only: whether the next purchases are answered paid.
		public static void AnswerPaidForTests(bool paid) { answerPaid = paid; }
	}
}
