/*
 * Each frame sets its Image's fill to curAmt / maxAmt, so 3 of 12 shows a quarter.
 */
using UnityEngine;
using UnityEngine.UI;

public class radialTimer : MonoBehaviour
{
    public float curAmt;
    public float maxAmt;
    public float rate = 1f;

    Image img;

    void Start()
    {
        img = GetComponent<Image>();
    }

    void Update()
    {
        img.fillAmount = curAmt / maxAmt;
    }
}
