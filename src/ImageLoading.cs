using UnityEngine;

/// <summary>
/// Spinner shown over a picture while DownLoadPic fetches it; DownLoadPic destroys it once the
/// picture has arrived. A small icon is a third of the picture's shorter side, a big one a sixth.
/// </summary>
public class ImageLoading : MonoBehaviour
{
    public enum IconType
    {
        ICON_SMALL, ICON_BIG
    }

    private GameObject icon;

    public void showLoading(UITexture texture, IconType iconType)
    {
        icon = NGUITools.AddChild(gameObject, ResourcesManager.LoadResource<GameObject>("CommonPrefabs/ImageLoading"));
        int side = System.Math.Min(texture.width, texture.height) / (iconType == IconType.ICON_SMALL ? 3 : 6);
        UIWidget widget = icon.GetComponent<UIWidget>();
        widget.width = side;
        widget.height = side;
    }

    void Update()
    {
        // 每帧转15度
        icon.transform.localEulerAngles += new Vector3(0, 0, -15);
    }
}
