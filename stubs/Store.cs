// Stand-in for the app store's billing service, not the service: it takes no payment, so every
// purchase is answered unpaid. Only a test's own call may set answersPaid.
using System;

public static class AppStore {
	public static bool answersPaid;

	public static void Buy (string productId, Action<bool> done) {
		Console.WriteLine ("[store] " + productId + (answersPaid ? " bought" : " not paid"));
		done (answersPaid);
	}
}
