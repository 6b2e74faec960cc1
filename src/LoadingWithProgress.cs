/*
 * Loading screen whose widget is sized from FrameConst on Start; Show moves the slider and Hide
 * deactivates it.
 */
using UnityEngine;

public class LoadingWithProgress : MonoBehaviour {
    public UISlider silder;

    public LoadingWithProgress() {
    }

    private void Start() {
        UIWidget w=gameObject.GetComponent<UIWidget>();
        w.width=(int) FrameConst.standardWidth;
        w.height=(int) FrameConst.screenHeight;
    }

    public void Show(float progress) {
        // Once hidden, later Show calls are ignored.
        if (gameObject.activeSelf) {
            silder.value=progress;
        }
    }

    public void Hide() {
        gameObject.SetActive(false);
    }
}
