/*
 * Turns a left-button press on an interactable, active UI object into an animated click. It fires
 * the Animator trigger "Pressed", then raises onClick 0.1 seconds later.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class AnimatedButton : UIBehaviour, IPointerDownHandler {
	private Animator m_animator;
	public bool interactable = true;

    [System.Serializable]
    public class ButtonClickedEvent : UnityEngine.Events.UnityEvent {}

    [SerializeField]
    private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

	protected override void Start () {
		base.Start();
		m_animator = GetComponent<Animator>();
	}
	
    public ButtonClickedEvent onClick
    {
        get { return m_OnClick; }
        set { m_OnClick = value; }
    }
	
	public virtual void OnPointerDown(PointerEventData eventData) {
		if (eventData.button != PointerEventData.InputButton.Left || !interactable)
			return;
		
		Press();
	}
	
	private void Press() {
		if (!IsActive())
			return;
		
		m_animator.SetTrigger("Pressed");
		// The target method is found by its string name, so renaming InvokeOnClickAction silently
		// stops every click.
		Invoke("InvokeOnClickAction",0.1f);
	}
	
	private void InvokeOnClickAction() {
		m_OnClick.Invoke();
	}
}
