// Stand-in for TextMesh Pro: text components holding their text.
using UnityEngine;

namespace TMPro
{
	public class TMP_Text : MonoBehaviour
	{
		string textValue = "";

		public string text
		{
			get { return textValue; }
			set { textValue = value; }
		}
	}

	public class TextMeshPro : TMP_Text
	{
	}
}
