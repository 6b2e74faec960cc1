/*
 * Hides its own GameObject after more than two seconds active; each enable restarts the count.
 */
using UnityEngine;

public class TipDialogScript : MonoBehaviour
{
    float t = 0;
    void Update()
    {
        t += Time.deltaTime;
        if (t > 2)
        {
            this.gameObject.SetActive(false);
        }
    }

    void OnEnable()
    {
        t = 0;
    }

}
