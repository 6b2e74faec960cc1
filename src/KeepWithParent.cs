using UnityEngine;

/// <summary>
/// Copies the parent sprite's fillAmount every frame, so the parent must have a UISprite.
/// </summary>
public class KeepWithParent : MonoBehaviour {
		private UISprite m_sprite;
		private UISprite parentSprite;
	// Use this for initialization
	void Start () {
			m_sprite = GetComponent<UISprite>();
			parentSprite = transform.parent.GetComponent<UISprite>();
	}
	
	// Update is called once per frame
	void Update () {
			m_sprite.fillAmount = parentSprite.fillAmount;
	}
}
