// Stand-in for NGUI's widgets, written for this project: a widget keeps its colour, a label its
// text. Clicks are the host's part: it sends OnClick to the clicked object.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = new Color(1, 1, 1, 1);
}

public class UILabel : UIWidget
{
	public string text = "";
}
