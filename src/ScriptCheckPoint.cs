using UnityEngine;

/// <summary>
/// A checkpoint on the mission's path: passing it makes it the place to respawn, and sets how many
/// fight sets count as won.
/// </summary>
public class ScriptCheckPoint : MonoBehaviour
{
	/// <summary>
	/// Fight sets that come before this checkpoint.
	/// </summary>
	public int setWinBefore;
	public bool isLastCheckPoint;

	void OnTriggerEnter(Collider hit)
	{
		if (hit.tag == "Player")
		{
			int index = System.Array.IndexOf(GlobalVar.init.GetComponent<ScriptInit>().checkPoint, transform);
			GlobalVar.init.SendMessage("messsageSetCheckPointActive", index);
			GlobalVar.init.SendMessage("messageSetInMissionWin", setWinBefore);
		}
	}

	/// <summary>
	/// Marks this checkpoint as the place where the player came back.
	/// </summary>
	void messageIsLastCheckPoint()
	{
		isLastCheckPoint = true;
	}
}
