// Stand-in for NGUI's text label: it only holds its text, and nothing draws it.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}
