/*
 * Wires the subclass's OnClick to ActionClick of a sibling DefaultPreviewButton in Awake; without
 * one, OnClick never fires.
 */
using UnityEngine;

public abstract class SAOnClickAction : MonoBehaviour  {
    private void Awake()
    {
        DefaultPreviewButton db = GetComponent<DefaultPreviewButton>();
        if (db != null) {
            db.ActionClick += OnClick;
        }
    }

	

    protected abstract void OnClick();
}
