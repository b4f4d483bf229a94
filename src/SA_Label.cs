/*
 * Maps a text property onto the TextMesh components in this object's hierarchy.
 */
using UnityEngine;

public class SA_Label : MonoBehaviour
{
    public string text {
        get {
            if(gameObject == null) {
                return string.Empty;
            }

            // Reads only the first TextMesh found, which may be on this object itself, and returns
            // empty if there is none.
            TextMesh _tm = gameObject.GetComponentInChildren<TextMesh>();
            if(_tm != null) {
                return _tm.text;
            }

            return string.Empty;

        }

        set {
            if(gameObject == null) {
                return;
            }

            // Writes the value to every TextMesh found, so any of them reads it back.
            TextMesh[] _textMeshes = gameObject.GetComponentsInChildren<TextMesh>();
            foreach(TextMesh _tm in _textMeshes) {
                if(_tm != null) {
                    _tm.text = value;
                }
            }
        }
    }
}
