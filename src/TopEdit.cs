/*
 * Plays the pop-up sound and has YXFrame show the edit view for the assigned MineApply object.
 */
using UnityEngine;

public class TopEdit : MonoBehaviour {
	
	public GameObject MineApply;
	
	public void OpenApply()
	{
        SelbeVexAudio.Instanse().Play(SelbeVexAudio.MusicType.PopUp);

        YXFrame.Instanse().ShowMineEdit(MineApply);
	}
}
