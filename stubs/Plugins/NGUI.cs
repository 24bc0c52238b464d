// Stand-in for the NGUI plug-in's widgets that the scripts use: UILabel (text, colour) and
// UITexture.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}
