// Stand-in for the 2D Toolkit plug-in's tk2dTextMesh: text and colour are set, and only Commit
// shows them.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text = string.Empty;
	public Color color = Color.white;
	string shownText = string.Empty;
	Color shownColor = Color.white;

	/// <summary>
	/// What the mesh shows: the text and colour of the last Commit.
	/// </summary>
	public string ShownText { get { return shownText; } }
	public Color ShownColor { get { return shownColor; } }

	public void Commit()
	{
		shownText = text;
		shownColor = color;
	}
}
