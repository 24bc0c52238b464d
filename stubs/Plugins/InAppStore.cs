// Stand-in for the app store plug-in, the component on GUI_Main that takes OpenBuy. The store is
// never reachable here, so it answers CantAccessAppStore; only a test's own call to AnswerWith
// makes it answer otherwise.
using System.Collections;
using UnityEngine;

public class InAppStore : MonoBehaviour
{
	string answer = "CantAccessAppStore";

	public void AnswerWith(string message)
	{
		answer = message;
	}

	/// <summary>
	/// Answers on the next frame, as a store's reply comes after the request.
	/// </summary>
	IEnumerator OpenBuy()
	{
		yield return null;
		SendMessage(answer);
	}
}
