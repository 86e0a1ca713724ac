// Stands in for EZ GUI's UITextField: a text entry field. A tap focuses it (UIManager.FocusObject);
// typed text passes the validation delegate, then the commit delegate is called (UIManager.TypeText
// does both for the host). As in EZ GUI, the text shows in the field's "control_text" child label.
using UnityEngine;

public class UITextField : AutoSpriteControlBase, IKeyFocusable
{
	public delegate string ValidationDelegate(UITextField field, string text);

	EZKeyboardCommitDelegate commitDelegate;
	ValidationDelegate validationDelegate;

	public string Content { get { return Text; } }

	public void SetCommitDelegate(EZKeyboardCommitDelegate del) { commitDelegate = del; }
	public void SetValidationDelegate(ValidationDelegate del) { validationDelegate = del; }

	protected override void Respond(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) UIManager.instance.FocusObject = this;
	}

	// Text typed on the keyboard replaces the content, then Return commits it.
	internal void Type(string typed)
	{
		string s = typed ?? "";
		if (validationDelegate != null) s = validationDelegate(this, s);
		Text = s;
		foreach (SpriteText label in GetComponentsInChildren<SpriteText>(true))
			if (label.name == "control_text") label.Text = s;
		if (commitDelegate != null) commitDelegate(this);
	}
}
