// Stand-in for 2D Toolkit: tk2dTextMesh, a label holding its text and colour.
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class tk2dTextMesh : MonoBehaviour
{
	string textValue = "";
	Color textColor = Color.white;

	public string text
	{
		get { return textValue; }
		set { textValue = value; }
	}

	public Color color
	{
		get { return textColor; }
		set { textColor = value; }
	}
}
