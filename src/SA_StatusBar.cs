/*
 * Sets title and shadow text together; the static text searches the scene for an SA_StatusBar on
 * each access and does nothing without one.
 */
using UnityEngine;


public class SA_StatusBar : MonoBehaviour {


	public TextMesh title;
	public TextMesh shadow;


	public void SetText(string text) {
		title.text = text;
		shadow.text = text;
	}


	public static string text {
		get {

			SA_StatusBar sb = FindObjectOfType<SA_StatusBar>();

			if(sb == null) {
				return string.Empty;
			}

			return sb.title.text;
		}

		set {
			SA_StatusBar sb = FindObjectOfType<SA_StatusBar>();

			if(sb == null) {
				return;
			}
			
			sb.SetText(value);

			
		}
	}
}
