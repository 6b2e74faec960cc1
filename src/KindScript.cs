using UnityEngine;

/// <summary>
/// 类型按钮显示挂载类,控制某个类型("全部"选项 或 某个种类选项)的选中状态Normal、Press相关显示
/// </summary>
public class KindScript : MonoBehaviour
{
    public GameObject normalContainer;		// 正常状态的显示对象的容器
    public GameObject selectedContainer;	// 选中状态的显示对象的容器
    public GameObject labelNormal;			// 正常状态的显示文本
    public GameObject labelSelected;		// 选中状态的显示文本

	
	/// <summary>
	/// 设置“种类”显示的文本
	/// </summary>
	/// <param name="text"></param>
	public void SetKind (string text)
	{
		labelNormal.GetComponent<UILabel>().text = string.Empty + text;
		labelSelected.GetComponent<UILabel>().text = string.Empty + text;
		// 同时显示需要一点代价，所以先显示一个
		normalContainer.SetActive(true);
		selectedContainer.SetActive(false);           //显示Normal的中心文字颜色对象，不显示Press状态的
	}
	
	/// <summary>
	/// 改变某个类型选项的ciker状态（选择状态Press--普通状态Normal之间的切换）
	/// </summary>
	public void ChangeStatus() 
	{
		// Each state is flipped, so the two stay opposite only if they started that way, as
		// SetKind ensures.
		normalContainer.SetActive(!normalContainer.active);
		selectedContainer.SetActive(!selectedContainer.active);
	}
}
