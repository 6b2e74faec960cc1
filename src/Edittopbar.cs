/*
 * A MonoBehaviour that exposes one public, parameterless method named GotoInfoApply.
 */
using UnityEngine;

public class Edittopbar : MonoBehaviour {
    //点击导航栏完成按钮
    public void GotoInfoApply()
    {
        
    }
    
}
